using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using System;
using System.Collections;
using System.Drawing;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes 
{
	/// <summary>
	/// Represents an abstract PDF unidimensional barcode.</summary>
	public abstract class PDFUnidimensionalBarcode : PDFBarcode 
	{
		protected double barWidthReduction;
		protected bool enableCheckSum;
		protected PDFFontBase font;
		protected BarcodeTextLocation dataDisplayLocation;
		protected bool displayCheckSum;
		protected bool displayStartStopSymbols;

		protected int[] requiredLength;
		protected char startSymbol;
		protected char stopSymbol;
		protected double intercharacterGapSize;
		protected string allowedSymbols;
		protected Hashtable barcodeSymbols;

		/// <summary>
		/// Initializes a new instance of the PDFUnidimensionalBarcode class.</summary>
		public PDFUnidimensionalBarcode() : base() 
		{
			enableCheckSum = false;
			xDimension = 0.864F;
			font = new PDFFont(PDFFontFace.Helvetica, 10);
			dataDisplayLocation = BarcodeTextLocation.Below;
			displayCheckSum = false;
			displayStartStopSymbols = true;

			intercharacterGapSize = 1;
			// Top and bottom zones keep the base value of 2.
			leftQuietZone = rightQuietZone = 2;
			requiredLength = null;
			startSymbol = (char)0;
			stopSymbol = (char)0;
			// With an empty symbol set, every non-empty Data fails validation until Initialize
			// fills allowedSymbols.
			allowedSymbols = "";
			barcodeSymbols = new Hashtable();
			barWidthReduction = 0;

			// This virtual call runs a subclass override before that subclass's constructor body,
			// so only its field initializers have run.
			Initialize();
		}
		
		/// <summary>
		/// Initializes a new instance of the PDFUnidimensionalBarcode class with initial data, position.</summary>
		/// <param name="data">
        /// The default data content.</param>
		/// <param name="left">
        /// The left position.</param>
		/// <param name="top">
        /// The top position.</param>
		public PDFUnidimensionalBarcode(string data, double left, double top) : this() 
		{
			// Data goes through the property, so it is checked against the tables Initialize set
			// up.
			this.Data = data;
			this.left = left;
			this.top = top;
		}
		
		/// <summary>
		/// Gets or sets a value indicating the amount by which the bar width is reduced.</summary>
		public double BarWidthReduction 
		{
			get 
			{
				return barWidthReduction;
			}

			set 
			{
				// This reduction is in absolute units and is not scaled by xDimension. Bars no
				// wider than the reduction are not drawn.
				barWidthReduction = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the checksum symbols has to be calculated automatically.</summary>
		public bool EnableCheckSum 
		{
			get 
			{
				return enableCheckSum;
			}
			set 
			{
				enableCheckSum = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode display text font.</summary>
		public PDFFontBase Font 
		{
			get 
			{
				return font;
			}
			set 
			{
				font = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode display text location.</summary>
		public BarcodeTextLocation DataDisplayLocation 
		{
			get 
			{
				return dataDisplayLocation;
			}
			set 
			{
				dataDisplayLocation = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the checksum symbols has to be displayed.</summary>
		public bool DisplayCheckSum 
		{
			get 
			{
				return displayCheckSum;
			}
			set 
			{
				displayCheckSum = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the start and stop symbols has to be displayed.</summary>
		public bool DisplayStartStopSymbols 
		{
			get 
			{
				return displayStartStopSymbols;
			}
			set 
			{
				displayStartStopSymbols = value;
			}
		}

		internal int[] RequiredLength 
		{
			get 
			{
				return requiredLength;
			}
			set 
			{
				requiredLength = value;
			}
		}

		internal char StartSymbol 
		{
			get 
			{
				return startSymbol;
			}
			set 
			{
				startSymbol = value;
			}
		}

		internal char StopSymbol 
		{
			get 
			{
				return stopSymbol;
			}
			set 
			{
				stopSymbol = value;
			}
		}

		internal double IntercharacterGapSize 
		{
			get 
			{
				return intercharacterGapSize;
			}
			set 
			{
				intercharacterGapSize = value;
			}
		}

		internal string AllowedSymbols 
		{
			get 
			{
				return allowedSymbols;
			}
			set 
			{
				allowedSymbols = value;
			}
		}

		internal Hashtable BarcodeSymbols 
		{
			get 
			{
				return barcodeSymbols;
			}
			set 
			{
				barcodeSymbols = value;
			}
		}

		/// <summary>
		/// Initializes the object.</summary>
		protected override void Initialize() 
		{
		}
		
		/// <summary>
		/// Gets the actual width.</summary>
		/// <returns>
        /// Returns the actual width.</returns>
		protected override double GetActualWidth() 
		{
			// GetBarcodeWidth counts modules, including quiet zones and gaps; scaling happens
			// here.
			return GetBarcodeWidth() * xDimension;
		}
		
		/// <summary>
		/// Gets the actual height.</summary>
		/// <returns>
        /// Returns the actual height.</returns>
		protected override double GetActualHeight() 
		{
			// With the defaults, 40 + (2 + 2) * 0.864 + 10 = 53.456. Font size is added only for
			// Above and Below, so embedded text shares the bar area.
			double totalVQZ = (topQuietZone + bottomQuietZone) * xDimension;

			double actualHeight = yDimension + totalVQZ;

			if(dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below) 
			{
				if(font != null)
					actualHeight += font.Size;
			}

			return actualHeight;
		}
		
		/// <summary>
		/// Validates the data content.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the data is valid or not.
		/// </returns>
		/// <param name="rawData">
        /// The raw data to validate.</param>
		protected internal override bool ValidateData(string rawData) 
		{

			// Null and empty data are accepted without checking requiredLength.
			if(rawData == null || rawData.Length == 0) 
				return true;
			
			for(int i = 0; i < rawData.Length; i++) 
			{
				if(allowedSymbols.IndexOf(rawData[i]) == -1) 
				{
					return false;
				}
			}

			// requiredLength lists the accepted lengths; any match passes, and null allows any
			// length.
			if(requiredLength != null) 
			{
				for(int i = 0; i < requiredLength.Length; i++) 
				{
					if(rawData.Length == requiredLength[i]) 
					{
						return true;
					}
				}

				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Renders the barcode.
		/// </summary>
		protected internal override void Render() 
		{
			string symbols = GetBarcodeSymbols();

			double totalWidth = GetBarcodeWidth() * xDimension;

			// When the width is zero, nothing is drawn, not even the background.
			if(totalWidth == 0) 
				return;

			double textWidth = 0;
			double textHeight = 0;

			double totalHeight = Height;

			double totalWidthWithLQZ = Width;

			double topPos = top + topQuietZone * xDimension;

			string text = GetBarcodeText();

			if(dataDisplayLocation != BarcodeTextLocation.None) 
			{
				// font must be non-null whenever a text location other than None is chosen.
				textWidth = font.MeasureString(text);

				textHeight = font.Size;

			}

			if(backColor != null) 
			{
				// The background covers the quiet zones and the text area.
				Renderer.FillRectangle(left, top, totalWidthWithLQZ, totalHeight, backColor);
			}

			// From here on, totalHeight holds only the bars plus the text.
			totalHeight -= (topQuietZone + bottomQuietZone) * xDimension;

			double barsHeight = totalHeight;

			if(dataDisplayLocation != BarcodeTextLocation.None) 
			{
				if(dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below) 
				{
					// One unit separates text and bars. With the defaults, 50 - 10 - 1 leaves bars
					// 39 high, one less than yDimension.
					barsHeight = totalHeight - textHeight - 1;
					if(dataDisplayLocation == BarcodeTextLocation.Above) 
					{
						topPos = topPos + textHeight + 1;
					}
				}
			}

			// Offsets are relative to left; RenderSymbol adds left itself.
			double offsetX = leftQuietZone * xDimension;

			for(int i = 0; i < symbols.Length; i++) 
			{
				double symbolWidth = RenderSymbol(symbols[i], offsetX, topPos, barsHeight, xDimension);
				offsetX = offsetX + symbolWidth + intercharacterGapSize * xDimension;
			}

			if(dataDisplayLocation != BarcodeTextLocation.None) 
			{
				PDFTextAlign textAlign = (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.AboveEmbedded) ? PDFTextAlign.TopCenter : PDFTextAlign.BottomCenter;
				// The text box spans the full width including quiet zones, so the text centres
				// over the whole barcode.
				Renderer.DrawText(text, font, left, top + topQuietZone * xDimension, totalWidth, totalHeight, textWidth, textAlign, textColor, backColor);
			}
		}

		/// <summary>
		/// The parameter xDimension hides the field. Even entries are bars and odd entries are
		/// spaces.
		/// </summary>
		internal override double RenderSymbol(char symbol, double horizontalOffset, double topPosition, double barHeight, double xDimension) 
		{

			// A Hashtable returns null for a missing key, so an unknown symbol draws nothing and
			// returns 0.
			BitGrids.BarcodeSymbol barcodeSymbol = (BitGrids.BarcodeSymbol)barcodeSymbols[symbol];

			double offsetX = horizontalOffset;

			horizontalOffset = left + horizontalOffset;

			if(barcodeSymbol != null) 
			{
				for(int i = 0; i < barcodeSymbol.Bars.Length; i++) 
				{
					if(i % 2 == 0 && barcodeSymbol.Bars[i] * xDimension - barWidthReduction > 0) 
					{
						// Half the reduction is trimmed from each side. With Bars {1,1,2},
						// xDimension 0.864 and reduction 0.2, the first bar is 0.664 wide, starts
						// 0.1 in, and the call returns 3.456.
						Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2, topPosition, barcodeSymbol.Bars[i] * xDimension - barWidthReduction, barHeight, barColor);
					}
					horizontalOffset = horizontalOffset + barcodeSymbol.Bars[i] * xDimension;
				}
			}

			return horizontalOffset - left - offsetX;
		}

		internal virtual double GetSymbolWidth(char symbol) 
		{
			BitGrids.BarcodeSymbol barCode = (BitGrids.BarcodeSymbol)barcodeSymbols[symbol];

			// Symbols missing from the table count as zero modules.
			if(barCode == null) 
				return 0;

			return barCode.GetWidth(1);
		}

		/// <summary>
		/// Gets the actual barcode width with data, start stop symbols and also calculated checksum characters.
		/// </summary>
		/// <returns>
		/// Returns the barcode width.</returns>
		protected internal virtual double GetBarcodeWidth() 
		{
			// The result is in modules, with gaps only between symbols. Two 11-module symbols give
			// 2 + 11 + 1 + 11 + 2 = 27, which is 23.328 at the default xDimension.
			double totalWidth = leftQuietZone;

			string symbols = GetBarcodeSymbols();

			for(int i = 0; i < symbols.Length; i++) 
			{
				totalWidth += GetSymbolWidth(symbols[i]);

				if(i != symbols.Length - 1)
					totalWidth += intercharacterGapSize;
			}

			totalWidth += rightQuietZone;

			return totalWidth;
		}

		/// <summary>
		/// Returns the char specifies by a value.
		/// </summary>
		/// <returns>
		/// Returns the char as a value.</returns>
		/// <param name="checkValue">
		/// The check value to convert.</param>
		protected char GetSymbolByValue(int checkValue) 
		{
			// Hashtable enumeration order is not defined, so with duplicate CheckValues the
			// returned symbol is not fixed.
			foreach(DictionaryEntry entry in barcodeSymbols) 
			{
				BitGrids.BarcodeSymbol barcodeSymbol = (BitGrids.BarcodeSymbol)entry.Value;

				if (barcodeSymbol.CheckValue == checkValue) 
				{
					return barcodeSymbol.Symbol;
				}
			}
			// When nothing matches, (char)0 is returned, the same value that marks an absent start
			// or stop symbol.
			return (char)0;
		}

		/// <summary>
		/// Gets the barcode checksum symbols.
		/// </summary>
		/// <returns>
		/// Returns the checksum symbols.</returns>
		protected internal virtual char[] GetCheckSumSymbols() 
		{
			return null;
		}

  		/// <summary>
		/// Gets the symbols to encode, including start, stop and checksum symbols.
		/// </summary>
		/// <returns>
		/// Returns the symbols to encode.</returns>
		protected virtual string GetBarcodeSymbols() 
		{
			char[] checkSumSymbols = null;
			string checkSumString = "";

			checkSumSymbols = GetCheckSumSymbols();

			if(checkSumSymbols != null) 
			{
				for(int i = 0; i < checkSumSymbols.Length; i++) 
				{
					checkSumString += checkSumSymbols[i];
				}
			}

			// DisplayStartStopSymbols drops the start and stop symbols from the bars, not only
			// from the text.
			string prefix = (startSymbol != (char)0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "";
			string suffix = (stopSymbol != (char)0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "";

			// Checksum symbols are always encoded, whatever displayCheckSum says. A null data
			// value concatenates as empty.
			return prefix + GetDataToEncode(data) + checkSumString + suffix;
		}
   
		/// <summary>
		/// Returns the string to display below the barcode bars.
		/// </summary>
		/// <returns>
		/// Returns the string to display.</returns>
		protected virtual string GetBarcodeText() 
		{
			// The shown text never includes start or stop symbols; checksum symbols appear only
			// when displayCheckSum is set.
			string text = data;

			char[] checkSumSymbols = GetCheckSumSymbols();

			if(displayCheckSum && checkSumSymbols != null) 
			{
				for(int i = 0; i < checkSumSymbols.Length; i++) 
				{
					text += checkSumSymbols[i];
				}
			}

			return text;
		}

		/// <summary>
		/// Gets the prepared barcode data to encode.
		/// </summary>
		/// <returns>
		/// Returns the prepared data.</returns>
		/// <param name="originalData">
		/// The original data.</param>
		protected virtual string GetDataToEncode(string originalData) 
		{
			return originalData;
		}
	}
}
