/*
 * Lays out and draws EAN-style barcodes: the main digits, an optional separate check digit, and an
 * optional 2- or 5-digit supplement to the right. Initialize copies the symbol widths, start, stop
 * and middle symbols and three parity tables from a library EAN13 instance. The subclasses then
 * set lengths and group sizes. GetBarcodeText gives the digits plus check digit. GetDataToEncode
 * turns them into symbol characters, shifting left-half digits by the parity row that the first
 * digit picks. With text outside the bars, Render defers to the base and then draws the
 * supplement. With embedded text it draws each symbol itself so the bars can be shortened under
 * the digits, then places the text groups. Supplement sizing and drawing both rely on
 * GetSupplementSymbols, so width and layout stay in step.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using GARSALIX.Components.PDFView4NET.Graphics;
using BarcodeInternals;
using PdfContent;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// Specifies the base class that represents the EAN style barcodes.
	/// </summary>
	public abstract class PDFEANBarcode : PDFUnidimensionalBarcode
	{
		/// <summary>
		/// Either null, empty, or 2 or 5 accepted characters, as enforced by the Supplement setter.
		/// </summary>
		protected string supplement;
		protected BarcodeTextLocation supplementDisplayLocation;
		/// <summary>
		/// Bar height of the supplement. Initialize sets it to the main yDimension.
		/// </summary>
		protected double supplementYDimension;
		/// <summary>
		/// Width, in modules, that RenderCharacter takes off or adds to the bars of certain
		/// symbols.
		/// </summary>
		private double barReductionFactor;
		/// <summary>
		/// Number of symbols in each half of the bars. Render uses it to size the text area above
		/// or below each half.
		/// </summary>
		protected int groupEncodeCount;
		/// <summary>
		/// Number of characters of barcode text drawn under each half.
		/// </summary>
		protected int groupDisplayCount;
		/// <summary>
		/// Modules per data symbol; set to 7 in Initialize.
		/// </summary>
		private int symbolModuleCount;
		/// <summary>
		/// When true, the check digit is drawn to the right of the bars instead of inside the digit
		/// groups.
		/// </summary>
		protected bool separateCheckDigit;
		/// <summary>
		/// When true, the text is drawn in two groups and the middle symbol keeps full bar height.
		/// </summary>
		protected bool splitData;
		protected char middleSymbol;
		/// <summary>
		/// Indexed by the first digit. Each row gives the offsets added to the left-half digits.
		/// </summary>
		private byte[][] dataParityPatterns;
		private byte[][] twoDigitSupplementParity;
		private byte[][] fiveDigitSupplementParity;
		/// <summary>
		/// Gap between the main bars and the supplement, in modules.
		/// </summary>
		private double supplementSpacing;

		#region Costructor.
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFEANBarcode()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinates of the barcode.</param>
		/// <param name="top">The top coordinates of the barcode.</param>
		public PDFEANBarcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFEANBarcode(string data) : this(data, 0, 0)
		{
		}

		#endregion

		/// <summary>
		/// Gets or sets this EAN barcode supplement.
		/// </summary>
		public string Supplement
		{
			get
			{
				return supplement;
			}
			set
			{
				// Null or empty clears the supplement without validation. Otherwise every
				// character must be in allowedSymbols, and the length must be 2 or 5.
				if (value != null && value.Length > 0)
				{
					for (int i = 0; i < value.Length; i++)
					{
						if (allowedSymbols.IndexOf(value[i]) == -1)
						{
							throw new ArgumentOutOfRangeException("Supplement", "Supplement contains characters that are not accepted by the barcode specification");
						}
					}
					// The character check runs before the length check, so an invalid character is
					// reported even when the length is also wrong.
					if (value.Length != 2 && value.Length != 5)
					{
						throw new ArgumentOutOfRangeException("Supplement", "Supplement length must be 2 or 5 digits.");
					}
				}
				supplement = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode supplement text location relative to the barcode symbols.
		/// </summary>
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
		/// Gets or sets the YDimension of the barcode supplement symbols, specified in points.
		/// </summary>
		public double SupplementYDimension
		{
			get
			{
				return supplementYDimension;
			}
			set
			{
				// Zero or negative heights are rejected; any positive value is stored.
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("SupplementYDimension", "SupplementYDimension can not be less than or equal to zero.");
				}
				supplementYDimension = value;
			}
		}

		/// <summary>
		/// Gets or sets the bar reduction factor for this EAN barcodes. That is the amount of width (in Xdimension) to reduce odd bars in underencoding and to add in overencoding.
		/// </summary>
		public double BarReductionFactor
		{
			get
			{
				return barReductionFactor;
			}
			// Any value is accepted; RenderCharacter narrows or widens bars by this many modules,
			// depending on the symbol.
			set
			{
				barReductionFactor = value;
			}
		}

		/// <summary>
		/// Takes over the symbol set and the parity tables that PDF4NET's EAN barcodes set up.
		/// </summary>
		protected override void Initialize()
		{
			// The base runs first, and everything after it overwrites the base's values.
			base.Initialize();
			// A throwaway library EAN13 barcode supplies the symbol widths, start, stop and middle
			// characters, and parity tables. Its symbols are copied into this class's own
			// BarcodeSymbol type.
			PDF4NET.Graphics.Barcodes.PDFEAN13Barcode ean = new PDF4NET.Graphics.Barcodes.PDFEAN13Barcode();
			foreach (System.Collections.DictionaryEntry entry in ean.BarcodeSymbols)
				barcodeSymbols[entry.Key] = new BarcodeSymbol((char)entry.Key, ((BitGrids.BarcodeSymbol)entry.Value).CheckValue, ((BitGrids.BarcodeSymbol)entry.Value).Bars);
			allowedSymbols = ean.AllowedSymbols;
			enableCheckSum = true;
			intercharacterGapSize = 0;
			// Seven modules per symbol. Render uses this to size each digit group.
			symbolModuleCount = 7;
			supplementSpacing = 9;
			// Copies the current yDimension. A later change to YDimension does not update the
			// supplement height.
			supplementYDimension = yDimension;
			startSymbol = ean.StartSymbol;
			stopSymbol = ean.StopSymbol;
			middleSymbol = ean.MiddleSymbol;
			// ParityTables[0] is used for the main data, [1] for 2-digit supplements and [2] for
			// 5-digit supplements.
			dataParityPatterns = ean.ParityTables[0];
			twoDigitSupplementParity = ean.ParityTables[1];
			fiveDigitSupplementParity = ean.ParityTables[2];
		}

		/// <summary>
		/// Defaults to the first character of the barcode text, which Render draws outside the bars
		/// in embedded mode. A subclass returns "" to drop it.
		/// </summary>
		protected virtual string GetFirstDigit()
		{
			string barcodeText = GetBarcodeText();
			return barcodeText.Substring(0, 1);
		}

		protected override double GetActualWidth()
		{
			double num = base.GetActualWidth();
			// Only embedded text needs room beside the bars, for the first digit and the check
			// digit. Supplement width is added in every case.
			if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded || dataDisplayLocation == BarcodeTextLocation.BelowEmbedded)
			{
				string firstDigit = GetFirstDigit();
				if (firstDigit.Length > 0)
				{
					num += font.MeasureString(firstDigit);
				}
				if (separateCheckDigit)
				{
					char[] checkSumSymbols = GetCheckSumSymbols();
					num += font.MeasureString(new string(checkSumSymbols));
				}
				else if (firstDigit.Length > 0)
				{
					num += font.MeasureString(firstDigit);
				}
			}
			num += GetSupplementWidth();
			return num;
		}

		protected override double GetActualHeight()
		{
			// Bar height plus the top and bottom quiet zones, which are given in modules and
			// scaled by xDimension.
			double num = yDimension + (topQuietZone + bottomQuietZone) * xDimension;
			// A non-zero location adds text height. Text outside the bars adds the full font size;
			// embedded text adds half, because the rest overlaps the shortened bars.
			if (dataDisplayLocation != 0)
			{
				double size = font.Size;
				if (dataDisplayLocation == BarcodeTextLocation.Above || dataDisplayLocation == BarcodeTextLocation.Below)
				{
					num += size;
				}
				if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded || dataDisplayLocation == BarcodeTextLocation.BelowEmbedded)
				{
					num += size / 2;
				}
			}
			return num;
		}

		internal protected override char[] GetCheckSumSymbols()
		{
			return GetCheckSumSymbols(data);
		}

		/// <summary>
		/// Weights digits 3, 1, 3, … starting from the rightmost digit of prefix plus data. For
		/// example, "123" gives 3×3 + 2×1 + 1×3 = 14, and 14 % 10 = 4, so the check digit is 10 − 4
		/// = 6, giving '6'.
		/// </summary>
		protected char[] GetCheckSumSymbols(string data)
		{
			char[] array = new char[1];
			int num = 0;
			bool flag = true;
			string text = GetDataPrefix() + data;
			for (int num2 = text.Length - 1; num2 >= 0; num2--)
			{
				int num3 = (flag ? 3 : 1);
				int num4 = text[num2] - 48;
				num += num4 * num3;
				flag = !flag;
			}
			// A sum that is a multiple of 10 gives '0' rather than the character one past '9'.
			if (num % 10 == 0)
			{
				array[0] = '0';
			}
			else
			{
				array[0] = (char)(48 + 10 - num % 10);
			}
			return array;
		}

		/// <summary>
		/// Gives prefix + data + check digit. Render takes substrings of this string by position,
		/// so its layout must stay as it is.
		/// </summary>
		protected override string GetBarcodeText()
		{
			char[] array = null;
			string text = "";
			if (enableCheckSum)
			{
				array = GetCheckSumSymbols();
				for (int i = 0; i < array.Length; i++)
				{
					text += array[i];
				}
			}
			return GetDataPrefix() + data + text;
		}

		protected virtual string GetDataPrefix()
		{
			return "";
		}

		protected override string GetBarcodeSymbols()
		{
			string str = ((startSymbol != 0 && displayStartStopSymbols) ? new string(startSymbol, 1) : "");
			string str2 = ((stopSymbol != 0 && displayStartStopSymbols) ? new string(stopSymbol, 1) : "");
			string barcodeText = GetBarcodeText();
			return str + GetDataToEncode(barcodeText) + str2;
		}

		/// <summary>
		/// The first digit selects the parity row and is not encoded itself. For example, with 13
		/// characters num2 is (13 − 1) / 2 = 6. Characters 1 to 6 become digit value plus offset,
		/// then the middle symbol follows, then characters 7 to 12 are copied unchanged as '0' to
		/// '9'.
		/// </summary>
		protected override string GetDataToEncode(string originalData)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			int num = originalData[0] - 48;
			byte[] array = dataParityPatterns[num];
			int num2 = (originalData.Length - 1) / 2;
			for (int i = 1; i <= num2; i++)
			{
				int num3 = originalData[i] - 48;
				// The result is a character code (digit plus offset), not an ASCII digit. This is
				// why RenderCharacter's switch mixes control codes with '1', '2', '7' and '8'.
				num3 += array[i - 1];
				stringBuilder.Append((char)num3);
			}
			stringBuilder.Append(middleSymbol);
			stringBuilder.Append(originalData.Substring(num2 + 1));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// For 2 digits the index is value % 4; for example, "34" gives 2. For 5 digits, positions
		/// 1, 3 and 5 are weighted 3 and positions 2 and 4 are weighted 9; for example, "12345"
		/// gives (1+3+5)×3 + (2+4)×9 = 81, and 81 % 10 = 1.
		/// </summary>
		private int GetSupplementParityIndex()
		{
			int result = 0;
			if (supplement.Length == 2)
			{
				int num = int.Parse(supplement);
				result = num % 4;
			}
			if (supplement.Length == 5)
			{
				int num2 = supplement[0] - 48;
				int num3 = supplement[1] - 48;
				int num4 = supplement[2] - 48;
				int num5 = supplement[3] - 48;
				int num6 = supplement[4] - 48;
				int num7 = (num2 + num4 + num6) * 3;
				int num8 = (num3 + num5) * 9;
				result = (num7 + num8) % 10;
			}
			return result;
		}

		private string GetSupplementSymbols()
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append('ð');
			int num = GetSupplementParityIndex();
			// The supplement length picks the table; any length other than 2 uses the five-digit
			// table.
			byte[] array = ((supplement.Length != 2) ? fiveDigitSupplementParity[num] : twoDigitSupplementParity[num]);
			for (int i = 0; i < supplement.Length; i++)
			{
				int num2 = supplement[i] - 48;
				num2 += array[i];
				stringBuilder.Append((char)num2);
				if (i != supplement.Length - 1)
				{
					// 'ñ' goes between consecutive digits but not after the last one. So "34"
					// becomes 'ð', digit, 'ñ', digit.
					stringBuilder.Append('ñ');
				}
			}
			return stringBuilder.ToString();
		}

		private double GetSupplementWidth()
		{
			double num = 0;
			if (supplement != null && supplement.Length > 0)
			{
				string text = GetSupplementSymbols();
				for (int i = 0; i < text.Length; i++)
				{
					BarcodeSymbol obj = (BarcodeSymbol)barcodeSymbols[text[i]];
					num += obj.CalculateWidth(1) * xDimension;
				}
				// Adds the spacing and the right quiet zone, so this width covers everything from
				// the gap after the bars to the right edge.
				num = num + supplementSpacing * xDimension + rightQuietZone * xDimension;
			}
			return num;
		}

		internal protected override void Render()
		{
			double num = xDimension;
			double num2 = yDimension;
			double actualHeight = GetActualHeight();
			double width = Width;
			double num3 = 0;
			double num4 = 0;
			string barcodeText = GetBarcodeText();
			num3 = font.MeasureString(barcodeText);
			num4 = font.Size;
			// Text outside the bars needs no bar shortening, so the base draws the main barcode
			// and only the supplement is drawn here.
			if (dataDisplayLocation != BarcodeTextLocation.AboveEmbedded && dataDisplayLocation != BarcodeTextLocation.BelowEmbedded)
			{
				base.Render();
				RenderSupplement(actualHeight - (topQuietZone + bottomQuietZone) * num, num4);
				return;
			}
			string barcodeSymbols = GetBarcodeSymbols();
			double barcodeWidth = GetBarcodeWidth();
			// Nothing is drawn when the bars have zero width.
			if (barcodeWidth == 0)
			{
				return;
			}
			double num5 = top + topQuietZone * num;
			if (backColor != null)
			{
				this.Canvas.FillBar(left, top, width, actualHeight, backColor);
			}
			// From here on, actualHeight is the height without the quiet zones. It is used as the
			// box height for the text.
			actualHeight -= (topQuietZone + bottomQuietZone) * num;
			double num6 = font.MeasureString(GetFirstDigit());
			double num7 = 0;
			char[] array;
			if (separateCheckDigit)
			{
				array = GetCheckSumSymbols();
				num7 = font.MeasureString(new string(array));
			}
			// Bars start after the left quiet zone plus the width of the first digit, which is
			// drawn in that margin.
			double num8 = num6 + leftQuietZone * num;
			double num9 = 0;
			double num10 = 0;
			double num11 = 0;
			for (int i = 0; i < barcodeSymbols.Length; i++)
			{
				// Full height is kept for the first and last symbols and, with split data, for the
				// symbol at index length/2. For example, with 6 + 6 digits there are 15 symbols,
				// and index 7 is the middle symbol. All other symbols lose half the font size.
				if (i == 0 || i == barcodeSymbols.Length - 1 || (splitData && i == barcodeSymbols.Length / 2))
				{
					num10 = 0;
				}
				else
				{
					num10 = num4 / 2;
				}
				if (dataDisplayLocation == BarcodeTextLocation.AboveEmbedded)
				{
					// With text above, every bar is moved down by half the font size plus its own
					// shortening, so all bars share the same bottom edge.
					num11 = num10 + num4 / 2;
				}
				// RenderCharacter takes x relative to left and returns how far it advanced, which
				// moves the next symbol along.
				num9 = RenderCharacter(barcodeSymbols[i], num8, num5 + num11, num2 - num10, num);
				num8 += num9;
			}
			if (num6 > 0)
			{
				TextAlignment num12 = ((dataDisplayLocation == BarcodeTextLocation.AboveEmbedded) ? TextAlignment.TopLeft : TextAlignment.BottomLeft);
				this.Canvas.DrawTextAligned(GetFirstDigit(), font, left + leftQuietZone * num, num5, num6, actualHeight, num6, num12, textColor, null);
			}
			TextAlignment t = ((dataDisplayLocation == BarcodeTextLocation.AboveEmbedded) ? TextAlignment.TopCenter : TextAlignment.BottomCenter);
			// Three modules of offset before the first group's text and between groups.
			double num13 = 3 * num;
			if (splitData)
			{
				// Skips the first character of the text when the first digit is drawn separately
				// in the margin.
				int num14 = ((num6 > 0) ? 1 : 0);
				double num15 = symbolModuleCount * num * groupEncodeCount;
				// The first group's text is centred over groupEncodeCount × 7 modules.
				string text = barcodeText.Substring(num14, groupDisplayCount);
				num3 = font.MeasureString(text);
				this.Canvas.DrawTextAligned(text, font, left + leftQuietZone * num + num6 + num13, num5, num15, actualHeight, num3, t, textColor, null);
				// The second group takes the rest of the text, without the check digit when that
				// is drawn separately.
				string text2 = barcodeText.Substring(groupDisplayCount + num14);
				if (separateCheckDigit)
				{
					text2 = text2.Substring(0, text2.Length - 1);
				}
				num3 = font.MeasureString(text2);
				this.Canvas.DrawTextAligned(text2, font, left + leftQuietZone * num + num6 + num13 + num15 + num13 + num, num5, num15, actualHeight, num3, t, textColor, null);
			}
			else
			{
				// Without splitting, one text box spans requiredLength[0] symbols plus the
				// 3-module offset.
				num3 = symbolModuleCount * num * requiredLength[0] + num13;
				string text3 = barcodeText;
				if (num6 > 0)
				{
					text3 = text3.Substring(1);
				}
				if (separateCheckDigit)
				{
					text3 = text3.Substring(0, text3.Length - 1);
				}
				this.Canvas.DrawTextAligned(text3, font, left + leftQuietZone * num + num6 + 1 + num13, num5, num3, actualHeight, num3, t, textColor, null);
			}
			if (separateCheckDigit)
			{
				// The separate check digit is placed just past the main bars, whose width is the
				// base width minus both quiet zones.
				double num16 = base.GetActualWidth() - (leftQuietZone + rightQuietZone) * num;
				string text4 = barcodeText.Substring(barcodeText.Length - 1);
				this.Canvas.DrawTextAligned(text4, font, left + leftQuietZone * num + num6 + num16, num5, num7, actualHeight, num7, t, textColor, null);
			}
			RenderSupplement(actualHeight - (topQuietZone + bottomQuietZone) * num, num4);
		}

		/// <summary>
		/// The switch picks a bar width adjustment. For the symbols in the first case the bars
		/// shrink by barReductionFactor modules; for the second case they grow. In both, the space
		/// that follows absorbs the difference, because the sign of the position shift flips after
		/// each element. Returns the total horizontal advance.
		/// </summary>
		internal override double RenderCharacter(char symbol, double x, double y, double height, double moduleWidth)
		{
			int num = 1;
			double num2 = 0;
			switch (symbol)
			{
				case '\u0001':
				case '\u0002':
				case '\u0017':
				case '\u0018':
				case '7':
				case '8':
				{
					num2 = barReductionFactor;
					num = -1;
					break;
				}
				case '\u0007':
				case '\b':
				case '\u0011':
				case '\u0012':
				case '1':
				case '2':
				{
					num2 = -barReductionFactor;
					num = 1;
					break;
				}
			}
			BarcodeSymbol obj = (BarcodeSymbol)barcodeSymbols[symbol];
			double num3 = x;
			// The incoming x is relative to left. num3 keeps the original so the return value is
			// just the advance.
			x = left + x;
			if (obj != null)
			{
				double num4 = moduleWidth * num2;
				for (int i = 0; i < obj.GetWidths().Length; i++)
				{
					if (i % 2 == 0 && obj.GetWidths()[i] * moduleWidth - (double)barWidthReduction > 0)
					{
						// Only even-indexed widths are bars, and they are drawn only while their
						// scaled width exceeds barWidthReduction. The bar is centred by shifting
						// it half the reduction to the right.
						this.Canvas.FillBar(x + (double)barWidthReduction / 2, y, obj.GetWidths()[i] * moduleWidth - (double)barWidthReduction - num4, height, barColor);
					}
					if (obj.GetWidths()[i] > 0)
					{
						// Zero-width elements neither move x nor flip the sign, so the alternation
						// stays in step with the drawn elements.
						x = x + obj.GetWidths()[i] * moduleWidth + (double)num * num4;
						num = -num;
					}
				}
			}
			return x - (double)left - num3;
		}

		/// <summary>
		/// Draws the supplement right-aligned and vertically centred on the main bars, with its
		/// text above or below it.
		/// </summary>
		private void RenderSupplement(double barsHeight, double fontSize)
		{
			if (supplement != null && supplement.Length > 0)
			{
				double num = xDimension;
				double num2 = supplementYDimension;
				double num3 = num2;
				// A non-zero location reserves one font size above or below the supplement bars.
				if (supplementDisplayLocation != 0)
				{
					num3 += fontSize;
				}
				// Removing the spacing leaves the supplement bars plus the right quiet zone, so
				// num5 starts the bars at that distance from the right edge of Width.
				double num4 = GetSupplementWidth() - supplementSpacing * num;
				double num5 = Width - num4;
				double symbolWidth = 0;
				// Centres the supplement bars and text block within the main bar height.
				double num6 = top + topQuietZone * num + (barsHeight - num3) / 2;
				double num7 = num6;
				if (supplementDisplayLocation == BarcodeTextLocation.Above || supplementDisplayLocation == BarcodeTextLocation.AboveEmbedded)
				{
					// With text above, the bars move down one font size to leave room for it.
					num7 += fontSize;
				}
				string text = GetSupplementSymbols();
				for (int i = 0; i < text.Length; i++)
				{
					symbolWidth = RenderCharacter(text[i], num5, num7, num2, num);
					num5 += symbolWidth;
				}
				if (supplementDisplayLocation != 0)
				{
					TextAlignment halign = ((supplementDisplayLocation != BarcodeTextLocation.AboveEmbedded && supplementDisplayLocation != BarcodeTextLocation.Above) ? TextAlignment.BottomCenter : TextAlignment.TopCenter);
					double num8 = font.MeasureString(supplement);
					// The supplement text is aligned within the same width as the bars and quiet
					// zone.
					this.Canvas.DrawTextAligned(supplement, font, left + Width - num4, num6, num4, num3, num8, halign, textColor, null);
				}
			}
		}
	}
}
