using System;

using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// USPS horizontal bar barcode drawn vertically: each bar is a horizontal stripe stacked
	/// downward, so width and height are swapped relative to the base class.
	/// </summary>
	public class PDFUSPSHorizontalBarcode : PDFUnidimensionalBarcode 
	{
		public PDFUSPSHorizontalBarcode() : base()
		{
		}

		public PDFUSPSHorizontalBarcode(string data) : this(data, 0,0)
		{
		}		

		public PDFUSPSHorizontalBarcode(string data, double left, double top) : this()
		{
			// Set after the default constructor so that Initialize has already run before Data is
			// validated.
			this.Data = data;

			this.left = left;
			this.top = top;
		}

		protected override void Initialize() 
		{
			this.leftQuietZone = this.rightQuietZone 
				= this.topQuietZone = this.bottomQuietZone = 1;
			
			this.stopSymbol = 'E';
			this.dataDisplayLocation = BarcodeTextLocation.None;
			
			this.allowedSymbols = "1";
			this.xDimension =  9;
			// yDimension is the bar length across the barcode; xDimension is bar thickness, so
			// width and height use them swapped.
			this.yDimension = 72; // dimensions are expressed in points;  1 inch=72 points

			this.intercharacterGapSize = 0;

			this.barcodeSymbols['1'] = new BitGrids.BarcodeSymbol('1', 1, new byte[] {1,1});
			this.barcodeSymbols['E'] = new BitGrids.BarcodeSymbol('E', 1, new byte[] {1});
		}
			
		protected override double GetActualWidth()
		{
			// Width is the bar length plus the top and bottom quiet zones, which are measured in
			// xDimension units. Example: 72 + (1+1)*9 = 90 points.
			double actualWidth = yDimension + (topQuietZone + bottomQuietZone)*xDimension;

			if(dataDisplayLocation == BarcodeTextLocation.Above 
				|| dataDisplayLocation == BarcodeTextLocation.Below)
				if(font != null)
					actualWidth += font.Size;

			return actualWidth;
		}
 
		protected override double GetActualHeight() 
		{
			// Height follows the number of encoded modules times the bar thickness.
			return GetBarcodeWidth() * xDimension;
		}

		protected internal override void Render() 
		{
			string barCode = GetBarcodeSymbols();
	
			double barCodeWidth = GetActualWidth();
			// A zero width means nothing can be drawn.
			if(barCodeWidth == 0)
				return;

			// get teh text size and the text height
			double textSize = 0;
			double textHeight = 0;

			double barCodeHeight = Height;
			double barCodeTotalWidth = Width; 

			double y = top + topQuietZone * xDimension;
			
			string text = GetBarcodeText();

			if(dataDisplayLocation != BarcodeTextLocation.None)
			{
				textSize = (double)font.MeasureString(text);
				textHeight = (double)font.Size;
			}

			// first draw the background
			if(backColor != null)
			{				
				Renderer.FillRectangle(left, top, barCodeTotalWidth, barCodeHeight, backColor);
			}

			// set the height for the bars taking into consideration the 
			// quiet zones only
			barCodeHeight -= (topQuietZone + bottomQuietZone) * xDimension;

			// if we have text to display
			if(dataDisplayLocation != BarcodeTextLocation.None) 
			{
				// we have place for the text only if the height of the barcode 
				// is greater than height of the text; 
				// also we are displaying the text above or below the barcode
				if(dataDisplayLocation == BarcodeTextLocation.Above 
					|| dataDisplayLocation == BarcodeTextLocation.Below)
				{
					// Text above pushes the bars down by its height plus a 1-point margin.
					if(dataDisplayLocation == BarcodeTextLocation.Above)
						y += (textHeight+1);	// 1= margin between bars and text
				}
			}

			double x = left + leftQuietZone * xDimension;

			// draw the bars (symbols);
			// go trough the symbols of the barcode
			for(int i=0; i< barCode.Length; i++) 
			{
				// draw a bar
				Renderer.FillRectangle(x, y, yDimension, xDimension, this.barColor);

				// move y to the next bar, leaving a gap of one bar
				y+=2*xDimension;

			} // end for - draw the symbols

			// display the text

			if(dataDisplayLocation != BarcodeTextLocation.None) 
			{
				// create the alignment
				PDFTextAlign textAlign = (PDFTextAlign)
					((dataDisplayLocation == BarcodeTextLocation.Above
					|| dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
					? PDFTextAlign.TopCenter
					: PDFTextAlign.BottomCenter);

				Renderer.DrawText(text, font, left,
					top + topQuietZone*xDimension, barCodeWidth, barCodeHeight,
					textSize, textAlign,textColor,backColor);
			}
		}			


		protected override string GetDataToEncode(string originalData) 
		{
			// The data only gives a count: one '1' per character minus one; the digits themselves
			// are not encoded. Empty data makes the length -1, and the String constructor throws.
			string paddedData = (new String('1', originalData.Length-1));

			return paddedData;
		}
	}
}
