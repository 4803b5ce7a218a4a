/*
 * Common base of the font types. It holds the font's PDF dictionary, size and style flags, and
 * measures text from per-character widths given in thousandths of the font size. It uses those
 * measurements to fit text into lines and to build justified string operands. CreateFont picks the
 * concrete subclass by reading /Subtype and related keys of an existing font dictionary.
 * ResourceName, BaseFont and FontName all read that dictionary, so FontDictionaryObject must be
 * set before any of them is used.
 */
using System;
using System.Globalization;
using System.Text;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	public abstract partial class PDFFontBase
	{
		protected string label;
		protected PDFFontMetrics fontMetrics;

		internal PDFFontBase()
		{
			// The seed adds each of the 16 GUID bytes times a power of two, from 2^15 down to 1,
			// and then adds TickCount, so the seed does not depend on the tick count alone.
			Guid guid = Guid.NewGuid();
			byte[] bytes = guid.ToByteArray();
			int seed = 0;

			for (int i = 0; i < bytes.Length; i++)
			{
				seed += bytes[i] * (1 << (bytes.Length - 1 - i));
			}

			Random rnd = new Random(Environment.TickCount + seed);

			// Next(26) + 65 gives 65 to 90, the codes of 'A' to 'Z', so the label looks like
			// "/QKZMAP+".
			int c1 = rnd.Next(26) + 65;
			int c2 = rnd.Next(26) + 65;
			int c3 = rnd.Next(26) + 65;
			int c4 = rnd.Next(26) + 65;
			int c5 = rnd.Next(26) + 65;
			int c6 = rnd.Next(26) + 65;

			label = string.Format(CultureInfo.InvariantCulture,
				"/{0}{1}{2}{3}{4}{5}+",
				(char)c1, (char)c2, (char)c3, (char)c4, (char)c5, (char)c6);
		}

		public PDFFontMetrics Metrics
		{
			get
			{
				return this.fontMetrics;
			}
		}

		private PDFCosObject fontDictionaryObject;
		internal PDFCosObject FontDictionaryObject
		{
			get
			{
				return this.fontDictionaryObject;
			}
			set
			{
				this.fontDictionaryObject = value;
			}
		}

		internal string ResourceName
		{
			get
			{
				return this.fontDictionaryObject.Dictionary.GetText("/ResName", "");
			}
			set
			{
				this.fontDictionaryObject.Dictionary.SetName("/ResName", value);
			}
		}

		internal string FontName
		{
			get
			{
				string baseFont = this.BaseFont;
				// This drops any tag before '+' but keeps the slash, so "/ABCDEF+Helvetica" gives
				// "/Helvetica". Without a '+', the value is returned as it is, and an absent
				// /BaseFont gives "".
				int iPlus = baseFont.IndexOf("+");
				if (iPlus >= 0)
					baseFont = "/" + baseFont.Substring(iPlus + 1);

				return baseFont;
			}
		}

		internal string BaseFont
		{
			get
			{
				return this.fontDictionaryObject.Dictionary.GetText("/BaseFont", "");
			}
		}

		private double orientation;
		internal double Orientation
		{
			get
			{
				return this.orientation;
			}
			set
			{
				this.orientation = value;
			}
		}

		internal virtual byte[] GetJustifiedBytes(string text, double width)
		{
			// Spaces are counted before escaping; escaping adds backslashes but no spaces.
			int space = 0;
			for (int i = 0; i < text.Length; i++)
				if (text[i] == ' ')
					space++;
			text = EscapeString(text);

			double extraCharSpace = 0;
			if (space > 0)
			{
				// The missing width is spread over the spaces in thousandths of text space.
				// Example: with width 100, a measured width of 90, 4 spaces and size 10, the
				// result is 1000·10/4/10 = 250. It is written as -250, which widens each gap.
				extraCharSpace = 1000 * (width - this.MeasureString(text)) / space / Size;
				// The invariant culture keeps '.' as the decimal mark in the content stream, and
				// the format writes at most six decimals.
				string extraCharSpaceStr = string.Format(CultureInfo.InvariantCulture,
					"){0:0.######}( ",
					-extraCharSpace);
				// Each space ends the string, places a TJ offset that widens or narrows the gap, and
				// opens a new string.
				text = text.Replace(" ", extraCharSpaceStr);
			}

			text = "(" + text + ")";

			return ByteGrids.CharacterMap.TextEncoding.GetBytes(text);
		}

		internal virtual string EscapeString(string text)
		{
			StringBuilder sb = new StringBuilder(text);
			// Backslashes must be doubled first; otherwise the backslashes added by the later
			// replacements would be doubled as well.
			sb.Replace("\\", "\\\\");
			sb.Replace("\n", "\\n");
			sb.Replace("\r", "\\r");
			sb.Replace("\t", "\\t");
			sb.Replace("\b", "\\b");
			sb.Replace("\f", "\\f");
			sb.Replace("(", "\\(");
			sb.Replace(")", "\\)");

			return sb.ToString();
		}

		/// <summary>
		/// Called when the text is shown.
		/// </summary>
		/// <param name="text">The text.</param>
		internal virtual void OnTextShown(string text)
		{

		}

		/// <summary>
		/// Return die number of chars that allow full qualified usage of <see cref="GARSALIX.Components.PDF4NET.Graphics.Shapes.PDFTextRectangle.Align"/>
		/// </summary>
		/// <param name="text">The text that must be broken up into lines..</param>
		/// <param name="width">The width of the rectangle to be used.</param>
		/// <param name="tfo">The tfo.</param>
		/// <returns>Int that tells how many chars fit in the rectangle under the current param./></returns>
		protected internal virtual int GetFittedTextLength(string text, double width, PDFTextFormatOptions tfo)
		{
			int len = 0;
			int charsToAdd = 0;
			int removedLeftChars = 0;
			double actualWidth = 0;
			char[] waitspace = new char[] { ' ' };
			char[] whitespace = new char[] { '\r', ' ' };
			bool foundWS = false;

			bool firstWord = true;

			string textToBreak;

			// Leading spaces are kept only with KeepWhiteSpaces and an alignment ordered before
			// Justify. Otherwise they are trimmed, and their count is added back to the result so
			// that it still indexes into the original text.
			if (tfo.KeepWhiteSpaces && tfo.Align < PDFTextAlign.Justify)
				textToBreak = text;
			else
			{
				textToBreak = text.TrimStart(waitspace);
				removedLeftChars = text.Length - textToBreak.Length;
			}

			do
			{
				// Each pass takes one token: a single space or '\r' at the start, or else the word
				// up to the next such character, or else the rest of the text.
				int foundWhiteSpace = textToBreak.IndexOfAny(whitespace);
				string testString;
				if (foundWhiteSpace >= 0)
				{
					// A whitespace token leaves foundWS false, so it is always added and never
					// ends the line because of width.
					if (foundWhiteSpace == 0)
					{
						charsToAdd = 1;
						foundWS = false;
					}
					else
					{
						charsToAdd = foundWhiteSpace;
						foundWS = true;
					}

					testString = textToBreak.Substring(0, charsToAdd);
					textToBreak = textToBreak.Substring(charsToAdd);
				}
				else
				{
					testString = textToBreak;
					charsToAdd = testString.Length;
					textToBreak = "";
					foundWS = true;
				}

				double testWidth = MeasureString(testString);
				// Only a word that is not the first can end the line, because the first word is
				// always taken. Example: with width 50, "Hello"=30, " "=5 and "World"=30, the
				// total after "Hello " is 35. Since 35 + 30 > 50, the result is 6, trailing space
				// included.
				if (foundWS && actualWidth + testWidth > width && !firstWord)
					break;
				else
				{
					actualWidth += testWidth;
					len += charsToAdd;

					if (foundWS)
					{
						// Word is not fitting into one line.
						if (firstWord)
						{
							// firstWord turns false only on a word token, so leading spaces kept
							// by KeepWhiteSpaces do not count as the first word.
							firstWord = false;
							if (testWidth > width)
							{
								// An overwide first word is cut after the last character that
								// fits, and that count is returned at once. If the per-character
								// widths never pass the limit, len ends at the word's length.
								if (tfo.BreakLongWords)
								{
									double extendWith = 0;
									double charWidth = 0;
									// need to break string
									len = 0;
									len = 0;
									for (; len < testString.Length; len++)
									{
										charWidth = MeasureString(testString.Substring(len, 1));
										if (extendWith + charWidth > width)
											return len + removedLeftChars;
										extendWith += charWidth;
									}
									break;
								}
								else
								{
									// Without BreakLongWords, the word's negated length tells the
									// caller that it cannot fit, and removedLeftChars is still
									// added at the end.
									len = -len;
									break;
								}
							}
						}
					}

					// A '\r' token is counted in the result and ends the line.
					if (testString != "" && testString[0] == '\r')
						break;
				}
			} while (!(textToBreak == "")); // Is paragraph finished?

			return len + removedLeftChars;
		}

		double size;
		public double Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		protected bool bold;
		public virtual bool Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		protected bool italic;
		public virtual bool Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		bool underline;
		public bool Underline
		{
			get { return this.underline; }
			set { this.underline = value; }
		}

		bool strikethrough;
		public bool Strikethrough
		{
			get { return this.strikethrough; }
			set { this.strikethrough = value; }
		}

		bool overline;
		public bool Overline
		{
			get { return this.overline; }
			set { this.overline = value; }
		}

		/// <summary>
		/// Width of a character in thousandths of the font size.
		/// </summary>
		public abstract double GetCharWidth(char charCode);

		/// <summary>
		/// Height of the capital letters above the baseline at the current size.
		/// </summary>
		internal abstract double AbsoluteHeight { get; }

		/// <summary>
		/// Line height at the current size.
		/// </summary>
		internal abstract double Height { get; }

		/// <summary>
		/// Whether the Tw operator widens the spaces of this font, which holds only for single-byte
		/// encodings.
		/// </summary>
		internal abstract bool IsWordSpacingSupported { get; }

		/// <summary>
		/// The text as a content-stream string operand in the encoding of this font.
		/// </summary>
		internal abstract byte[] GetEncodedBytes(string text);

		public virtual double MeasureString(string text)
		{
			double width = 0;
			if (text != null)
			{
				for (int i = 0; i < text.Length; i++)
					width += this.GetCharWidth(text[i]);
			}
			double italicBoldWidth = 0;
			// The bold-italic extra is a fixed Size/10·0.39 added once per call, not once per
			// character. Example: widths of 500 and 500 at size 12 give 12, plus 0.468 when both
			// flags are set. Null text measures as 0 plus that extra.
			if (Bold && Italic)
				italicBoldWidth = (Size / 10) * 0.39;

			return (width * Size / 1000) + italicBoldWidth;
		}

		internal static PDFFontBase CreateFont(PDFCosObject fontDictionaryObject)
		{
			PDFFontBase result = null;

			// Unknown subtypes give null, as do Type0 fonts that have neither a nameTable match
			// nor /DescendantFonts, so callers must handle a null result.
			string subType = fontDictionaryObject.Dictionary.GetText("/Subtype", "");
			string baseFont = fontDictionaryObject.Dictionary.GetText("/BaseFont", "");
			switch (subType)
			{
				case "/Type1":
					PDFCosObject fontDescriptorObject = fontDictionaryObject.Dictionary.GetCosObject("/FontDescriptor", null);
					if (fontDescriptorObject == null)
					{
						// A Type1 font without a font descriptor becomes a PDFFont. When /Encoding
						// is absent, it is set to /WinAnsiEncoding in the given dictionary itself.
						result = new PDFFont(fontDictionaryObject);
						if (fontDictionaryObject.Dictionary["/Encoding"] == null)
							fontDictionaryObject.Dictionary["/Encoding"] = new PDFName("/WinAnsiEncoding");
						break;
					}
					// A Type1 font with a descriptor stays a PDFFont only if its base font is in
					// PdfFilterHelper.FontNames and it has no /Widths; otherwise it becomes a
					// PostScriptFont.
					int fontIndex = Array.IndexOf(CharacterSets.PdfFilterHelper.FontNames, baseFont);
					if (fontIndex != -1 && fontDictionaryObject.Dictionary["/Widths"] == null)
						result = new PDFFont(fontDictionaryObject);
					else
						result = new PostScriptFont(fontDictionaryObject);
					break;

				case "/TrueType":
					result = new TrueTypeFont(fontDictionaryObject, false);
					break;

				case "/Type0":
					// A base font found in nameTable at an index above 0 becomes a CJKFont.
					// Otherwise the first descendant font decides: /CIDFontType2 gives a
					// TrueTypeFont flagged true, and any other subtype gives a Type0Font.
					if (Array.IndexOf(Layout.LookupTables.nameTable, baseFont) > 0)
						result = new CJKFont(fontDictionaryObject);
					else
					{
						PDFArray arr = fontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
						if (arr != null)
						{
							PDFDictionary sd = arr.GetDictionary(0);
							subType = sd.GetText("/Subtype", "");
							if (subType == "/CIDFontType2")
								result = new TrueTypeFont(fontDictionaryObject, true);
							else
								result = new Type0Font(fontDictionaryObject);
						}
					}
					break;

				default:
					break;
			}

			return result;
		}
	}
}
