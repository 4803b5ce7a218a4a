using System;
using System.Text;
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using BitGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Defines a generic class useful for inheritance of EAN-specific property and method definitions 
	/// that define EAN-13 and EAN-8 barcode symbologies 
	/// </summary>
	public abstract class PDFEANBarcode : PDFUnidimensionalBarcode
	{
		#region Declarations

		/// <summary>
		/// The supplemental string.
		/// </summary>
		protected string supplement;
		/// <summary>
		/// The position of the supplement text.
		/// </summary>
		protected BarcodeTextLocation supplementDisplayLocation;
		/// <summary>
		/// The bar height of the supplement.
		/// </summary>
		protected double supplementYDimension;
		private double barReductionFactor = 0.0;
		/// <summary>
		/// The number of symbols in a group encoded when a barcode is split.
		/// </summary>
		protected int groupEncodeCount;
		/// <summary>
		/// The number of symbols in a group displayed when a barcode is split.
		/// </summary>
		protected int groupDisplayCount;
		private int gapWeight;
		/// <summary>
		/// Indicates whether the barcode should separate the check digit from the rest
		/// of the data.
		/// </summary>
		protected bool separateCheckDigit;
		/// <summary>
		/// Indicates whether the barcode is split (i.e., the data is divided into two
		///  groups of symbols).
		/// </summary>
		protected bool splitData;
		/// <summary>
		/// The character used to separate the start symbol from the first half of the data.
		/// </summary>
		protected char middleSymbol;
		private byte[][] rightEncodingTable;
		private byte[][] rightEncoding;
		private byte[][] rightExtensionEncoding;
		private double extensionOffset = 0;
		#endregion

		#region Constructors		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEANBarcode"/> class.
		/// </summary>
		/// <remarks>
		/// Use this form of the constructor to create a bar code and set its properties
		/// as needed later. You can later set the <see cref="PDFUnidimensionalBarcode.Data"/> 
		/// property to define the data of the bar code. To display the bar code on a Web page 
		/// or in a PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>		
		public PDFEANBarcode()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEANBarcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <param name="left">The position of the left edge of the bar code.</param>
		/// <param name="top">The position of the top edge of the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to directly set the data and coordinates of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the
	 	/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>
		public PDFEANBarcode(string data, double left, double top)
			: base(data, left, top)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEANBarcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to specify the data of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>
		public PDFEANBarcode(string data)
			: this(data, 0, 0)
		{
		}
		
		#endregion

		#region Properties
		
		/// <summary>
		/// Gets or sets the Supplemental string.
		/// </summary>
		/// <value>The Supplemental string.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// <para>The Supplement string contains characters that 
		/// are not accepted by the barcode specification. </para>
		/// 	<para>-or-</para> 
		/// <para>The length of the Supplement can only be 0, 2 or 5 
		/// characters.</para></exception>
		public string Supplement
		{
			get
			{
				return supplement;
			}
			set
			{
				// Null or empty input skips validation and clears the supplement. Non-empty input
				// must use only allowed symbols and be exactly 2 or 5 characters long.
				if (value != null && value.Length > 0)
				{
					for(int n = 0; n < value.Length; n++)
					{
						if (allowedSymbols.IndexOf(value[n]) == -1)
							throw new ArgumentOutOfRangeException("Supplement", value, "Supplement contains characters that are not accepted by the barcode specification");
					}
					if (value.Length!=2 && value.Length!=5)
						throw new ArgumentOutOfRangeException("Supplement", value, "Supplement length must be 2 or 5 digits.");
				}
				supplement = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the position the bar code displays below the barcode.
		/// </summary>
		/// <value>A value that specifies the position the bar code displays below the barcode.</value>
		/// <remarks>
		/// Use the <see cref="BarcodeTextLocation"/> enum to specify the BarcodeTextLocation.
		/// </remarks>
		public BarcodeTextLocation SupplementDisplayLocation
		{
			get
			{
				return supplementDisplayLocation;
			}
			set
			{
				supplementDisplayLocation = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value that determines the bar height.
		/// </summary>
		/// <value>A value that determines the bar height.</value>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Value can not be less than or equal to zero.</exception>
		public double SupplementYDimension
		{
			get
			{
				return supplementYDimension;
			}
			set
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException("SupplementYDimension", "SupplementYDimension can not be less than or equal to zero.");
				supplementYDimension = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the factor to reduce the height of barcodes with text above the bars.
		/// </summary>
		/// <value>A <see cref="System.Double">Double</see> value containing the factor to reduce 
		/// the height of barcodes with text above the bars.</value>
		public double BarReductionFactor
		{
			get
			{
				return barReductionFactor;
			}
			set
			{
				barReductionFactor = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets up the EAN symbol set: the digits 0-9 as left-hand odd (L, characters 0-9), left-hand
		/// even (G, characters 16-25) and right-hand (R, '0'-'9') symbols, the guards, and the parity
		/// patterns chosen by the first digit and by the supplement checksum.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			allowedSymbols = "0123456789";
			enableCheckSum = true;
			intercharacterGapSize = 0;
			gapWeight = 7;
			extensionOffset = 9;
			supplementYDimension = yDimension;
			// L widths, space first; R is the same widths bar first; G is R reversed.
			byte[][] widths = { new byte[] {3, 2, 1, 1}, new byte[] {2, 2, 2, 1}, new byte[] {2, 1, 2, 2}, new byte[] {1, 4, 1, 1}, new byte[] {1, 1, 3, 2},
				new byte[] {1, 2, 3, 1}, new byte[] {1, 1, 1, 4}, new byte[] {1, 3, 1, 2}, new byte[] {1, 2, 1, 3}, new byte[] {3, 1, 1, 2} };
			for (int d = 0; d < 10; d++)
			{
				byte[] w = widths[d];
				barcodeSymbols[(char)d] = new BarcodeSymbol((char)d, d, new byte[] {0, w[0], w[1], w[2], w[3]});
				barcodeSymbols[(char)(d + 16)] = new BarcodeSymbol((char)(d + 16), d, new byte[] {0, w[3], w[2], w[1], w[0]});
				barcodeSymbols[(char)('0' + d)] = new BarcodeSymbol((char)('0' + d), d, new byte[] {w[0], w[1], w[2], w[3]});
			}
			startSymbol = stopSymbol = (char)242;
			middleSymbol = (char)243;
			barcodeSymbols[startSymbol] = new BarcodeSymbol(startSymbol, 0, new byte[] {1, 1, 1});
			barcodeSymbols[middleSymbol] = new BarcodeSymbol(middleSymbol, 0, new byte[] {0, 1, 1, 1, 1, 1});
			barcodeSymbols[(char)240] = new BarcodeSymbol((char)240, 0, new byte[] {1, 1, 2});
			barcodeSymbols[(char)241] = new BarcodeSymbol((char)241, 0, new byte[] {0, 1, 1});
			rightEncodingTable = Parities("LLLLLL", "LLGLGG", "LLGGLG", "LLGGGL", "LGLLGG", "LGGLLG", "LGGGLL", "LGLGLG", "LGLGGL", "LGGLGL");
			rightEncoding = Parities("LL", "LG", "GL", "GG");
			rightExtensionEncoding = Parities("GGLLL", "GLGLL", "GLLGL", "GLLLG", "LGGLL", "LLGGL", "LLLGG", "LGLGL", "LGLLG", "LLGLG");
		}

		// The viewer's EAN barcodes take over this symbol set and these parity tables.
		internal char MiddleSymbol
		{
			get { return middleSymbol; }
		}

		internal byte[][][] ParityTables
		{
			get { return new byte[][][] { rightEncodingTable, rightEncoding, rightExtensionEncoding }; }
		}

		private static byte[][] Parities(params string[] rows)
		{
			byte[][] table = new byte[rows.Length][];
			for (int i = 0; i < rows.Length; i++)
			{
				table[i] = new byte[rows[i].Length];
				for (int j = 0; j < rows[i].Length; j++)
					table[i][j] = (byte)(rows[i][j] == 'G' ? 16 : 0);
			}
			return table;
		}
		
		/// <summary>
		/// Retrieves the first digit of the barcode.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> value containing 
		/// the first digit of the barcode.</returns>
		protected virtual string GetFirstDigit()
		{
			string bcText = GetBarcodeText();
			return bcText.Substring(0, 1);
		}
		
		/// <summary>
		/// Returns the width of barcode calculated using the <see cref="PDFUnidimensionalBarcode.XDimension">XDimension</see>.
		/// </summary>
		/// <returns>The width of the barcode.</returns>
		protected override double GetActualWidth()
		{
			double actualWidth = base.GetActualWidth ();
			// In the embedded layouts the first digit sits to the left of the bars and is counted
			// in the width. The check digit, or a second digit-width space, is added on the right.
			if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded ||
				dataDisplayLocation == BarcodeTextLocation.BelowEmbedded)
			{
				string digit0 = GetFirstDigit();
				if (digit0.Length > 0)
					actualWidth += font.MeasureString (digit0); 
				if (separateCheckDigit)
				{
					char[] chk = GetCheckSumSymbols();
					actualWidth += font.MeasureString (new string(chk));
				}
				else
				{
					if (digit0.Length > 0)
						actualWidth += font.MeasureString (digit0);
				}
			}
			actualWidth += GetSupplementWidth();
			return actualWidth;
		}
		
		/// <summary>
		/// Returns the height of barcode calculated using the <see cref="PDFUnidimensionalBarcode.YDimension">YDimension</see>.
		/// </summary>
		/// <returns>The height of the barcode.</returns>
		protected override double GetActualHeight()
		{
			// The quiet zones are given in modules, so they are scaled by xDimension. Embedded
			// text adds only half the font height, because its other half overlaps the shortened
			// bars.
			double actualHeight = yDimension + ((topQuietZone + bottomQuietZone) * xDimension);
			if (dataDisplayLocation != BarcodeTextLocation.Default)
			{
				double ts = font.Size;
				if (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below)
					actualHeight += ts;
				else if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded ||
					dataDisplayLocation == BarcodeTextLocation.BelowEmbedded)
					actualHeight += ts / 2.0;
			}
			return actualHeight;
		}
		
		/// <summary>
		/// Returns the check sum digits based on the data.
		/// </summary>
		/// <returns>An array containing the check sum digits.</returns>
		protected internal override char[] GetCheckSumSymbols()
		{
			return GetCheckSumSymbols(data);
		}
		/// <summary>
		/// Returns the check sum digit for the data.
		/// </summary>
		/// <returns>An array containing the check sum digit.</returns>
		protected char[] GetCheckSumSymbols(string data)
		{
			char[] chk = new char[1];
			int evenSum = 0;
			bool trip = true;
			// This is the EAN modulo-10 check digit. Working from the rightmost digit, weights of
			// 3 and 1 alternate, and the check digit brings the total up to a multiple of 10.
			// Example: for 4006381 33393 the weighted sum is 89, so the check digit is 1.
			string fullData = GetDataPrefix() + data;
			for (int n = fullData.Length-1; n >= 0; n-- )
			{
				int factor = (trip)? 3 : 1;
				// The data is assumed to be all digits; a non-digit character gives a meaningless
				// value for d here.
				int d = fullData[n] - '0';
				evenSum += d * factor;
				trip = !trip;
			}
			// When the sum is already a multiple of 10 the check digit is 0, not 10.
			if (evenSum % 10 == 0)
				chk[0] = '0';
			else
				chk[0] = (char)((int)'0' + (10 - (evenSum % 10)));
			return chk;
		}
		
		/// <summary>
		/// Returns a string representing the human-readable portion of the barcode.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> value containing 
		/// human-readable portion of the barcode.</returns>
		protected override string GetBarcodeText()
		{
			char[] chk = null;
			string cs = "";
			if (enableCheckSum)
			{
				chk = GetCheckSumSymbols();
				for (int n = 0; n < chk.Length; n++)
					cs = cs + chk[n];
			}

			return GetDataPrefix() + data + cs;
		}
		
		/// <summary>
		/// Retrieves the data prefix.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> value containing 
		/// the data prefix.</returns>
		protected virtual string GetDataPrefix()
		{
			return "";
		}
		
		/// <summary>
		/// Returns a string corresponding to all the symbols to be encoded (start symbol, stop symbol,
		/// human readable text, check sum digits, etc.).
		/// </summary>
		/// <returns>The list of symbols that comprise the barcode.</returns>
		protected override string GetBarcodeSymbols()
		{
			string ss =  (startSymbol != '\x0' && displayStartStopSymbols) ? 
				new string (startSymbol, 1) : "";
			string stopSymbol =  (this.stopSymbol != '\x0' && displayStartStopSymbols) ? 
				new string (this.stopSymbol, 1) : "";
			// BarcodeSymbols get data containing everything but the supplement.
			// text is displayed separately.  
			string bcText = GetBarcodeText();
			return ss + GetDataToEncode(bcText) + stopSymbol;
		}
		
		/// <summary>
		/// Returns the data used to generate the barcode, not necessarily the original data.
		/// </summary>
		/// <param name="originalData">A <see cref="System.String">String</see> value containing 
		/// the original data.</param>
		/// <returns>The data used to generate the barcode.</returns>
		protected override string GetDataToEncode(string originalData)
		{
			StringBuilder barcode = new StringBuilder();
			// The first digit of the original data has an implied value
			// and is not represented in the barcode
			int idx = originalData[0] - '0';
			
			// Next, encode either the odd or even encoding based on the 
			// starting character value
			byte[] pattern = rightEncodingTable[idx];
			// For 13 characters, halfCount is 6. Characters 1 to 6 become left-half symbols, each
			// offset by the parity value from the pattern, and characters 7 to 12 stay as
			// right-half digit characters after the middle symbol.
			int halfCount = (originalData.Length-1)/2;
			for (int start = 1; start <= halfCount; start++)
			{
				int c = originalData[start] - '0';
				c = c + pattern[start-1];
				barcode.Append((char)c);
			}
			
			// Now add the center (middle) character and the rest of the data to the barcode
			barcode.Append(middleSymbol);
			barcode.Append(originalData.Substring(halfCount+1));
			return barcode.ToString();
		}

		private int CalculateChecksumForExtension()
		{
			int checksum = 0;
			// A 2-digit supplement uses its value mod 4; for example, 34 gives 2. A 5-digit
			// supplement weights its digits 3,9,3,9,3 and takes mod 10; for example, 51234 gives
			// (5+2+4)*3 + (1+3)*9 = 69, so 9.
			if (supplement.Length == 2)
			{
				// Int32.Parse throws if a 2-digit supplement is not numeric. The Supplement setter
				// checks only membership in allowedSymbols.
				int val = Int32.Parse(supplement);
				checksum = val % 4;
			}
			if (supplement.Length == 5)
			{
				int d0 = supplement[0]-'0';
				int d1 = supplement[1]-'0';
				int d2 = supplement[2]-'0';
				int d3 = supplement[3]-'0';
				int d4 = supplement[4]-'0';
				int oddSums = (d0 + d2 + d4)*3;
				int evenSums = (d1 + d3)*9;
				checksum = (oddSums + evenSums) % 10;
			}
			return checksum;
		}
		
		private string GetExtension()
		{
			StringBuilder barcode = new StringBuilder();
			// The supplement begins with the symbol mapped to character 240 and puts character 241
			// between its digits. Each digit's parity is chosen by the pattern row selected by the
			// checksum.
			barcode.Append ((char)240);
			int idx = CalculateChecksumForExtension ();
			byte[] pattern;
			
			if (supplement.Length == 2)
				pattern = rightEncoding[idx];
			else
				pattern = rightExtensionEncoding[idx];
			for (int start = 0; start < supplement.Length; start++)
			{
				int c = supplement[start] - '0';
				c = c + pattern[start];
				barcode.Append ((char)c);
				if (start != supplement.Length-1)
					barcode.Append ((char)241);
			}
			return barcode.ToString();
		}
		private double GetSupplementWidth()
		{
			double w = 0;
			if (supplement != null && supplement.Length > 0)
			{
				string ext = GetExtension();
				for (int n = 0; n < ext.Length; n++)
				{
					BarcodeSymbol barcodeChar = (BarcodeSymbol)barcodeSymbols[ext[n]];
					w = w + (barcodeChar.GetWidth (1) * xDimension);
				}
				// The supplement width includes the space before it (extensionOffset) and a right
				// quiet zone, all measured in modules.
				w += (extensionOffset * xDimension) + (rightQuietZone * xDimension);
			}
			return w;
		}

		/// <summary>
		/// Renders the barcode to an <see cref="GARSALIX.Components.PDF4NET.PDFGraphics">PDFGraphics</see> object.
		/// </summary>
		/// <remarks>
		/// This method does all of the work of adding the barcode to the PDF.  Generally, the developer using this class
		/// does not need to use this method, as it is used internally.
		/// </remarks>
		protected internal override void Render()
		{
			double x = xDimension;
			double barHeight = yDimension;
			double height = GetActualHeight();
			double width = Width;
			
			double dataTextWidth = 0;
			double dataTextHeight = 0;
			
			// Get dimensions of the text displayed below the barcode
			string barcodeText = GetBarcodeText();
			dataTextWidth = font.MeasureString(barcodeText);
			dataTextHeight = font.Size;
			
			// In the non-embedded layouts the base class draws the main symbol and the supplement
			// is drawn afterwards. The code below handles only the layouts where the text is
			// embedded in the bars.
			if (dataDisplayLocation != BarcodeTextLocation.AboveEmbedded &&
				dataDisplayLocation != BarcodeTextLocation.BelowEmbedded)
			{
				base.Render ();
				DrawSupplement (height - ((topQuietZone+bottomQuietZone)*x), dataTextHeight);
				return;
			}			

			// Draw barcode
			string barcodeSymbols = GetBarcodeSymbols();
			double widthOfBarcode = GetBarcodeWidth();
			
			if (widthOfBarcode == 0)
				return;
			double top = this.top + topQuietZone * x;
			
			if (backColor != null)
			// Draw a filled rectangle, if Backcolor is defined
				Renderer.FillRectangle(left, this.top, width, height, backColor);
			// From here on, height excludes the quiet zones, which makes it the drawable
			// bar-and-text area.
			height -= (topQuietZone + bottomQuietZone)*x ;

			double digit0W = font.MeasureString(GetFirstDigit ());
			double digitChkW = 0;
			if (separateCheckDigit)
			{
				char[] chk = GetCheckSumSymbols();
				string checkDigit = new string(chk);
				digitChkW = font.MeasureString (checkDigit);
			}

			double currentOffset = digit0W + leftQuietZone*x;
			double barW = 0;
			double currentBarHeight = 0;
			double topOffset = 0;
			
			for (int n = 0; n < barcodeSymbols.Length; n++)
			{
				// The first symbol, the last symbol and, for split data, the middle symbol keep
				// full height as guard bars. The other bars are shortened by half the text height
				// to make room for the digits.
				if (n == 0 || n == barcodeSymbols.Length-1 || (splitData && n == barcodeSymbols.Length/2))
					currentBarHeight = 0;
				else
					currentBarHeight = (dataTextHeight / 2.0);
				if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
					topOffset = currentBarHeight + (dataTextHeight / 2.0);
				barW = RenderSymbol(barcodeSymbols[n],
					currentOffset,
					top + topOffset,
					barHeight - currentBarHeight,
					x);
				currentOffset = currentOffset + barW;
			}
			if (digit0W > 0)
			{
				PDFTextAlign drawMode;
				if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
					drawMode = PDFTextAlign.TopLeft;
				else
					drawMode = PDFTextAlign.BottomLeft;
				Renderer.DrawText(GetFirstDigit(), font, left + leftQuietZone * x, top, digit0W,
					height, digit0W, drawMode, textColor, null);
			}
			PDFTextAlign drawCenterMode;
			if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
				drawCenterMode = PDFTextAlign.TopCenter;
			else
				drawCenterMode = PDFTextAlign.BottomCenter;
			// Three modules is the width of the left guard, so the first digit group starts just
			// past it.
			double gap = 3.0 * x;
			if (splitData)
			{
				// When a first digit is drawn separately, the display text skips its first
				// character before it is split into two groups.
				int offset = (digit0W > 0) ? 1 : 0;
				double grpWidth = (gapWeight * x * this.groupEncodeCount);
				string displayString = barcodeText.Substring( offset, groupDisplayCount);
				dataTextWidth = font.MeasureString (displayString);
				Renderer.DrawText(displayString, font, 
					left + leftQuietZone*x + digit0W + gap, top,
					grpWidth,
					height, dataTextWidth, drawCenterMode, textColor, null);
				displayString = barcodeText.Substring (groupDisplayCount + offset);
				if (separateCheckDigit)
					displayString = displayString.Substring (0, displayString.Length - 1);
				dataTextWidth = font.MeasureString (displayString);
				Renderer.DrawText(displayString, font, 
					left + leftQuietZone*x + digit0W + gap + grpWidth + gap + x,
					top, 
					grpWidth,
					height, dataTextWidth, drawCenterMode, textColor, null);
			}
			else
			{
				dataTextWidth = (gapWeight * x * this.requiredLength[0]) + gap;
				string displayString = barcodeText;
				if (digit0W > 0)
					displayString = displayString.Substring (1);
				if (separateCheckDigit)
					displayString = displayString.Substring (0, displayString.Length - 1);
				Renderer.DrawText(displayString, font,
					left + leftQuietZone*x + digit0W + 1 + gap, top, 
					dataTextWidth, height, dataTextWidth, drawCenterMode, textColor, null);
			}			
			if (separateCheckDigit)
			{
				PDFTextAlign separateMode = drawCenterMode;
				double actualWidth = base.GetActualWidth() - (leftQuietZone+rightQuietZone)*x;
				string checkDigit = barcodeText.Substring (barcodeText.Length-1);
				Renderer.DrawText(checkDigit, font, 
					left + leftQuietZone*x + digit0W + actualWidth,
					top, digitChkW, height,
					digitChkW, separateMode, textColor, null);
			}
			DrawSupplement (height, dataTextHeight);
		}

		internal override double RenderSymbol(char symbol, double horizontalOffset, double topPosition, double barHeight, double xDimension)
		{
			int mult = 1;
			double wAdj = 0;
			switch (symbol)
			{
				// These symbol codes get a per-module width adjustment of barReductionFactor. The
				// sign of mult alternates across the elements, so that the changes to bars and
				// spaces cancel out and the symbol keeps its total width.
				case (char)1:
				case (char)2:
				case (char)23:
					wAdj = barReductionFactor;
					mult = -1;
					break;
				case (char)7:
				case (char)8:
				case (char)17:
				case (char)18:
				case '1':
				case '2':
					wAdj = -barReductionFactor;
					mult = 1;
					break;
				case (char)24:
		
					wAdj = barReductionFactor;
					mult = -1;
					break;
				case '7':
					wAdj = barReductionFactor;
					mult = -1;
					break;
				case '8':
					wAdj = barReductionFactor;
					mult = -1; 
					break;
			}
			BarcodeSymbol barcodeChar = (BarcodeSymbol)barcodeSymbols[symbol];
			double initOffset = horizontalOffset;
			horizontalOffset = horizontalOffset + left;
			if (barcodeChar != null)
			{
				double w = xDimension * wAdj;
				for (int j = 0; j < barcodeChar.Bars.Length; j++)
				{
					if (j % 2 == 0)
					{
						// A bar is drawn only if some width remains after barWidthReduction. The
						// offset still advances by the full element width, so the positions of
						// later bars are unchanged.
						if (barcodeChar.Bars[j] * xDimension - barWidthReduction > 0)
						{
							Renderer.FillRectangle(horizontalOffset + barWidthReduction / 2.0,
								topPosition,  barcodeChar.Bars[j] * xDimension - barWidthReduction - w, barHeight, barColor); 
						}
					}
					if (barcodeChar.Bars[j] > 0)
					{
						horizontalOffset = horizontalOffset + (barcodeChar.Bars[j] * xDimension) + mult * w;
						mult = -mult;
					}
				}
			}
			// The return value is the width actually consumed, measured relative to the incoming
			// offset.
			return horizontalOffset - left - initOffset;
		}
		
		private void DrawSupplement(double barcodeHeight, double textHeight)
		{
			if (supplement != null && supplement.Length > 0)
			{
				double x = xDimension;
				double barHeight = supplementYDimension;
				double height = supplementYDimension;
			
				if (supplementDisplayLocation != BarcodeTextLocation.Default)
					height += textHeight;
				
				double acWidth = GetSupplementWidth() - extensionOffset * x;
				// The supplement is right-aligned: it starts at the total width minus the width of
				// the supplement itself.
				double width = Width - acWidth;
				double barW = 0;
				// The supplement is centred vertically against the main bars. When text appears
				// above it, the bars move down by one text height.
				double top = this.top + topQuietZone * x + (barcodeHeight - height)  /2;
				double currentTop = top;
				if (supplementDisplayLocation == BarcodeTextLocation.Above ||
					supplementDisplayLocation == BarcodeTextLocation.AboveEmbedded)
					currentTop = top + textHeight;
				
				string ext = GetExtension();
				
				for (int n = 0; n < ext.Length; n++)
				{
					barW = RenderSymbol(ext[n], width, currentTop, supplementYDimension, x);
					width += barW;
				}
				
				if (supplementDisplayLocation != BarcodeTextLocation.Default)
				{
					PDFTextAlign drawMode;
					if (supplementDisplayLocation == BarcodeTextLocation.AboveEmbedded ||
						supplementDisplayLocation == BarcodeTextLocation.Above)
						drawMode = PDFTextAlign.TopCenter;
					else
						drawMode = PDFTextAlign.BottomCenter;
					double textW = font.MeasureString(supplement);
					
					Renderer.DrawText(supplement, font, left + Width - acWidth, top, acWidth, height, textW, drawMode, textColor, null);
				}
			}
		}
		#endregion
	}
}
