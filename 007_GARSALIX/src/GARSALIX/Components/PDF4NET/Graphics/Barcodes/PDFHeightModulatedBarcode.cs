using GARSALIX.Components.PDF4NET.Graphics;
using Content;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Abstract base class for height modulated barcodes.
	/// </summary>
	public abstract class PDFHeightModulatedBarcode : PDFUnidimensionalBarcode
	{
		#region Contructor

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFHeightModulatedBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode</param>
		/// <param name="left">The left coordinate for the barcode inner box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode inner box in parent object space.</param>
		public PDFHeightModulatedBarcode(
			string data, 
			double left, 
			double top):
			base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode</param>
		public PDFHeightModulatedBarcode(
			string data):
			this(data, 0, 0)
		{
		}

		#endregion

		#region Initialization

		/// <summary>
		/// Initializes the barcode. 
		/// This method is called first in the Constructor.
		/// </summary>
		protected override void Initialize()
		{
			this.enableCheckSum = true;
		}

		#endregion

		#region Barcode Rendering


		/// <summary>
		/// Used to draw the barcode.
		/// </summary>
		protected internal override void Render()
		{
			// Get symbols to print
			string barcodeSymbols = this.GetBarcodeSymbols();
			double barcodeWidth = this.GetBarcodeWidth();
			// A zero width means nothing can be laid out, so drawing stops before any background
			// or text is drawn.
			if (barcodeWidth == 0)
				return;

			// Compose variables needed for drawing
			double textWidth = 0;
			double textSize = 0;
			double modulesHeight = this.Height;
			// The top and bottom quiet zones are given in modules, so they are scaled by the
			// module width to get points.
			double quietZonesTopHeight = (this.topQuietZone + this.bottomQuietZone) * this.xDimension;
			double barsHeight = modulesHeight - quietZonesTopHeight;
			double outerWidth = this.Width;
			double modulesTop = this.Top + this.topQuietZone * this.xDimension;
			string textData = this.GetBarcodeText();
			// Take into consideration if text under barcode
			if (this.dataDisplayLocation != BarcodeTextLocation.None)
			{
				textWidth = this.font.MeasureString(textData);
				textSize = this.font.Size;
				// The text height and a 1-point gap are taken from the bar height, so a font
				// larger than the space left gives zero or negative bar heights.
				barsHeight = barsHeight - textSize - 1.0f;
				if (this.dataDisplayLocation == BarcodeTextLocation.Above ||
					this.dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
					modulesTop = this.Top + this.topQuietZone * this.xDimension + textSize + 1.0f;
			}
			// Draw the background
			if (backColor != null)
				Renderer.FillRectangle(this.Left, this.Top, outerWidth, modulesHeight, this.backColor);

			// Render barcode symbol by symbol
			double horizontalOffset = this.leftQuietZone * this.xDimension;
			for (int i = 0; i < barcodeSymbols.Length; i++)
			{
				double symbolWidth = this.RenderSymbol(barcodeSymbols[i], horizontalOffset, modulesTop, barsHeight, this.xDimension);
				// Each symbol's width is followed by the inter-character gap, which is also in
				// modules.
				horizontalOffset += symbolWidth + this.intercharacterGapSize * this.xDimension;
			}
			// Print human readable text under the barcode if requested
			if (this.dataDisplayLocation != BarcodeTextLocation.None)
			{
				PDFTextAlign align = (this.dataDisplayLocation == BarcodeTextLocation.Above || this.dataDisplayLocation == BarcodeTextLocation.AboveEmbedded) ? PDFTextAlign.HCenter | PDFTextAlign.Top : PDFTextAlign.HCenter | PDFTextAlign.Bottom;
				// The text box covers the whole area inside the quiet zones; the alignment alone
				// decides whether the text sits above or below the bars.
				Renderer.DrawText(textData, this.font, this.Left, this.Top + this.topQuietZone * this.xDimension, this.Width, modulesHeight - (this.topQuietZone + this.bottomQuietZone) * this.xDimension, textWidth, align, this.textColor, this.backColor);
			}
		}

		/// <summary>
		/// Draws an individual symbol in the barcode.
		/// </summary>
		/// <param name="symbol">The symbol to draw.</param>
		/// <param name="horizontalOffset">The inner horizontal offset to start drawing the symbol from.</param>
		/// <param name="topPosition">The top position of the barcode.</param>
		/// <param name="barHeight">The height of the bars.</param>
		/// <param name="xDimension">The width of the narrow bar.</param>
		/// <returns>The width of the rendered symbol.</returns>
		internal override double RenderSymbol(char symbol, double horizontalOffset, double topPosition, double barHeight, double xDimension)
		{
			// The lookup table must hold StandardBarcodeSymbol entries, and a symbol with no entry
			// draws nothing and takes up no width.
			StandardBarcodeSymbol symRepr = (StandardBarcodeSymbol)barcodeSymbols[symbol];
			double startHorizontalOffset = horizontalOffset;
			// From here the offset is absolute, and the method's return value turns it back into a
			// width relative to where the symbol started.
			horizontalOffset = this.Left + horizontalOffset;
			if (symRepr != null)	// just for safety
			{
				for (int i = 0; i < symRepr.Bars.Length; i++)
				{
					// Lower half bar
					if (symRepr.Bars[i] == 1)
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition + barHeight / 2, xDimension - barWidthReduction, barHeight / 2, barColor);
					// Full height bar
					if (symRepr.Bars[i] == 2)
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition, xDimension - barWidthReduction, barHeight, barColor);
					// Ascender bar
					if (symRepr.Bars[i] == 3)
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition, xDimension - barWidthReduction, barHeight * 0.625, barColor);
					// Tracker bar
					if (symRepr.Bars[i] == 0)
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition + barHeight * 0.375, xDimension - barWidthReduction, barHeight * 0.25, barColor);
					// Descender bar
					if (symRepr.Bars[i] == 6)
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition + barHeight * 0.375, xDimension - barWidthReduction, barHeight * 0.625, barColor);
					// Advance position
					horizontalOffset += xDimension;
					// Between bars there is one module void space
					if (i != symRepr.Bars.Length - 1)
						horizontalOffset += xDimension;
				}
			}
			// This returns only the width used by this symbol, which the caller adds to its
			// running offset.
			return horizontalOffset - this.Left - startHorizontalOffset;
		}

		/// <summary>
		/// The width in modules that RenderSymbol takes: one module a bar, one between bars (the bar
		/// values are heights, not widths), as a height bar symbol counts it.
		/// </summary>
		internal override double GetSymbolWidth(char symbol)
		{
			StandardBarcodeSymbol symRepr = (StandardBarcodeSymbol)barcodeSymbols[symbol];
			return symRepr == null ? 0 : new BarcodeInternals.HeightBarSymbol(symbol, 0, symRepr.Bars).CalculateWidth(1);
		}

		#endregion
	}
}
