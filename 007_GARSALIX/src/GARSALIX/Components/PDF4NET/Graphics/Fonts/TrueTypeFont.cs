namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Globalization;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;

	using GARSALIX.Components.PDF4NET.Cos;
	using ByteGrids;
	using CharacterSets;
	using Cloning;
	using Layout;
	using global::Encoding.Tables;

	/// <summary>
	/// Encapsulates a TrueType font that is to be used with a <see cref="T:PDFGraphics"/> object for drawing and measuring string.
	/// </summary>
	public class TrueTypeFont : PDFFontBase
	{
		#region Platform Invoke Methods

		[DllImport("gdi32.dll")]
		internal static extern IntPtr CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);
		[DllImport("gdi32.dll")]
		internal static extern int DeleteDC(IntPtr hdc);
		[DllImport("gdi32.dll")]
		internal static extern int DeleteObject(IntPtr hgdiObj);
		[DllImport("gdi32.dll")]
		internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
		[DllImport("gdi32.dll")]
		internal static extern uint GetFontData(IntPtr hdc, uint dwTable, uint dwOffset, [In, Out] byte[] lpvBuffer, uint cbData);

		#endregion


		/// <summary>
		/// When set, the bold and italic settings cannot be changed.
		/// </summary>
		private bool buildFontsFromDictionaries = false;

		/// <summary>
		/// The font file
		/// </summary>
		private FontParser ttParser;

		/// <summary>
		/// Flag that holds the SubsetFont setting.
		/// </summary>
		private bool subsetFont;

		/// <summary>
		/// The font name
		/// </summary>
		private string friendlyFontName;

		/// <summary>
		/// Inner constructor.
		/// </summary>
		/// <param name="fontDictionaryObject">The font dictionary object.</param>
		/// <param name="buildParser">Flag to determine if parser needs to be build.</param>
		internal TrueTypeFont(PDFCosObject fontDictionaryObject, bool buildParser)
		{
			this.FontDictionaryObject = fontDictionaryObject;

			// Simple fonts carry the descriptor directly; composite fonts hold it in the first
			// descendant font.
			PDFDictionary fontDictionary = FontDictionaryObject.Dictionary.GetDictionary("/FontDescriptor", null);
			if (fontDictionary == null)
			{
				PDFArray descendantFonts = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
				if (descendantFonts != null)
				{
					PDFDictionary descendantFont = descendantFonts.GetDictionary(0);
					if (descendantFont != null)
						fontDictionary = descendantFont.GetDictionary("/FontDescriptor", null);
				}
			}

			if (fontDictionary != null)
			{
				PDFCosObject fontStreamObject = fontDictionary.GetCosObject("/FontFile2", null);

				//try to get decoded stream
				byte[] decodedStream = null;
				if (fontStreamObject != null)
					decodedStream = fontStreamObject.DecodedStream;

				// A parser is built only when the embedded program decodes; otherwise the name
				// comes from /BaseFont.
				if (fontStreamObject != null && buildParser == true && decodedStream != null)
				{
					if (decodedStream != null)
					{
						MemoryStream memStream = new MemoryStream(decodedStream);
						this.ttParser = new StreamFontParser(memStream);
						this.ttParser.ReadFontTables();
						memStream.Close();
						this.friendlyFontName = ttParser.FriendlyName;
					}
				}
				else                         // font not embedded, take the name from the font dictionary.
				{
					// The leading "/" is dropped, and any subset prefix before "+" is removed, so
					// "/ABCDEF+Arial" gives "Arial".
					this.friendlyFontName = fontDictionaryObject.Dictionary.GetText("/BaseFont", "/").Substring(1);

					int idx = this.friendlyFontName.IndexOf("+");
					if (idx != -1)
						this.friendlyFontName = this.friendlyFontName.Substring(idx + 1);
				}
			}

			// Only set when missing, so a resource name already in the dictionary is kept.
			if (this.FontDictionaryObject.Dictionary["/ResName"] == null)
			{
				string fontName = this.FontDictionaryObject.Dictionary.GetText("/BaseFont", "");
				this.FontDictionaryObject.Dictionary.SetName("/ResName", fontName);
			}

			// Runs last, after FontDictionaryObject is set, because it reads the descriptor from
			// it.
			EvalFontMetrics();
		}

		#region Public Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified file.
		/// </summary>
		/// <param name="trueTypeFontFile">A string specifying the path of a TTF/OTF file containing the TrueType font.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		public TrueTypeFont(string trueTypeFontFile, double size, bool embed)
			: this(trueTypeFontFile, size, embed, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified file.
		/// </summary>
		/// <param name="trueTypeFontFile">A string specifying the path of a TTF/OTF file containing the TrueType font.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		/// <param name="unicode">A value indicating whether this font should be encoded as unicode or use an ANSI code page.</param>
		public TrueTypeFont(string trueTypeFontFile, double size, bool embed, bool unicode)
		{
			// The parser reads inside the using block, so all parsing finishes before the file
			// closes.
			using (FileStream ttFileStream = new FileStream(trueTypeFontFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				this.Size = size;
				this.ttParser = new StreamFontParser(ttFileStream);
				this.CreateTrueTypeFont(embed, unicode);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified file.
		/// </summary>
		/// <param name="trueTypeCollectionFile">A string specifying the path of a TTC file containing the TrueType fonts.</param>
		/// <param name="fontIndex">Specifies the zero-based index of the font in the TrueType collection to embed.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		/// <param name="unicode">A value indicating whether this font should be encoded as unicode or use an ANSI code page.</param>
		public TrueTypeFont(string trueTypeCollectionFile, int fontIndex, double size, bool embed, bool unicode)
		{
			using (FileStream ttFileStream = new FileStream(trueTypeCollectionFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				this.Size = size;
				this.ttParser = new StreamFontParser(ttFileStream);
				(this.ttParser as StreamFontParser).FontIndex = fontIndex;
				this.CreateTrueTypeFont(embed, unicode);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified stream.
		/// </summary>
		/// <param name="trueTypeFontStream">Contains the TrueType font.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		public TrueTypeFont(Stream trueTypeFontStream, double size, bool embed)
			: this(trueTypeFontStream, size, embed, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified stream.
		/// </summary>
		/// <param name="trueTypeFontStream">Contains the TrueType font.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		/// <param name="unicode">A value indicating whether this font should be encoded as unicode or use an ANSI code page.</param>
		public TrueTypeFont(Stream trueTypeFontStream, double size, bool embed, bool unicode)
		{
			// The caller's stream is not disposed here and must stay readable until construction
			// ends.
			this.Size = size;
			this.ttParser = new StreamFontParser(trueTypeFontStream);
			this.CreateTrueTypeFont(embed, unicode);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified stream.
		/// </summary>
		/// <param name="trueTypeCollectionStream">Contains the TrueType fonts.</param>
		/// <param name="fontIndex">Specifies the zero-based index of the font in the TrueType collection to embed.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		/// <param name="unicode">A value indicating whether this font should be encoded as unicode or use an ANSI code page.</param>
		public TrueTypeFont(Stream trueTypeCollectionStream, int fontIndex, double size, bool embed, bool unicode)
		{
			this.Size = size;
			this.ttParser = new StreamFontParser(trueTypeCollectionStream);
			(this.ttParser as StreamFontParser).FontIndex = fontIndex;
			this.CreateTrueTypeFont(embed, unicode);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified <see cref="Font"/>.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to take the settings from.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		public TrueTypeFont(Font font, bool embed)
			: this(font, embed, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified <see cref="Font"/>.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to take the settings from.</param>
		/// <param name="embed">If false, only the font name, type, and metrics are included. Set to false if you are going to use the
		/// standard 14 post script fonts (Type 1) that a PDF viewer should have by default. If set to true this means the
		/// full external font file will be embedded in the PDF document.</param>
		/// <param name="unicode">A value indicating whether this font should be encoded as unicode or use an ANSI code page.</param>
		public TrueTypeFont(Font font, bool embed, bool unicode)
		{
			this.Size = font.SizeInPoints;
			this.ttParser = new GdiFontParser(font);
			this.CreateTrueTypeFont(embed, unicode);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TrueTypeFont"/> class from the specified <see cref="TrueTypeFont"/>.
		/// </summary>
		/// <param name="font">The <see cref="Font"/> to take the settings from.</param>
		/// <param name="size">A value specifying the size (in points) of this <see cref="TrueTypeFont"/>.</param>
		public TrueTypeFont(TrueTypeFont font, double size)
		{
			// The dictionary and parser are shared with the source font, not copied, so changes to
			// one affect both.
			this.Size = size;
			this.FontDictionaryObject = font.FontDictionaryObject;
			ttParser = font.Parser;
			friendlyFontName = font.Name;
			Underline = font.Underline;
			Overline = font.Overline;
			Strikethrough = font.Strikethrough;
			EvalFontMetrics();
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		/// Gets or sets a value indicating whether this font is bold.
		/// </summary>
		/// <value>If this font is to be bold, <see langword="true"/>; otherwise, <see langword="false"/>.</value>
		public override bool Bold
		{
			set
			{
				// Fonts built from existing dictionaries ignore style changes; the set is silently
				// dropped.
				if (!buildFontsFromDictionaries)
				{
					bold = value;
					EvaluateFontName();
				}
			}
			get
			{
				return bold;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this font should be rendered in italics.
		/// </summary>
		/// <value>If this font is to be rendered in italics, <see langword="true"/>; otherwise, <see langword="false"/>.</value>
		public override bool Italic
		{
			set
			{
				if (!buildFontsFromDictionaries)
				{
					italic = value;
					EvaluateFontName();
				}
			}
			get
			{
				return italic;
			}
		}

		#endregion

		#region Internal Instance Properties

		internal FontParser Parser
		{
			get
			{
				return this.ttParser;
			}
			set
			{
				ttParser = value;
			}
		}

		internal bool IsFontSubset
		{
			get
			{
				return this.subsetFont;
			}
			set
			{
				// Subsetting can only be turned off: when it is already off, a set is ignored, so
				// it can never be turned back on.
				if (subsetFont)
				{
					this.subsetFont = value;
					this.ttParser.IsFontSubset = this.subsetFont;

					if (!this.subsetFont)
					{
						string baseFont = this.FontDictionaryObject.Dictionary.GetText("/BaseFont", "");
						int idx = baseFont.IndexOf("+");
						// Removes the subset tag so the full font name is written, for example
						// "/ABCDEF+Arial" becomes "/Arial".
						if (idx >= 0)
							baseFont = "/" + baseFont.Substring(idx + 1);
						this.FontDictionaryObject.Dictionary.SetName("/BaseFont", baseFont);
						this.FontDictionaryObject.Dictionary.SetName("/Name", baseFont);
					}
				}
			}
		}

		internal override double AbsoluteHeight
		{
			get
			{
				// Falls back from /Ascent to /CapHeight to 750 in thousandths of an em; at size 10
				// with Ascent 900 this gives 9.
				double height = 750.0;
				PDFDictionary fontDictionary = null;

				if (IsWordSpacingSupported)
				{
					fontDictionary = FontDictionaryObject.Dictionary.GetDictionary("/FontDescriptor", null);
				}
				else
				{
					// The composite branch assumes /DescendantFonts exists; without it this
					// throws.
					PDFArray DescendantFonts = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
					PDFCosObject CIDFont = DescendantFonts.GetCosObject(0);
					fontDictionary = CIDFont.Dictionary.GetDictionary("/FontDescriptor", null);
				}

				height = fontDictionary.GetDouble("/Ascent", -1); if (height < 0)
				{
					height = fontDictionary.GetDouble("/CapHeight", -1); if (height < 0)
						height = 750;
				}
				return Size * height / 1000.0;
			}
		}

		internal override double Height
		{
			get
			{
				double height = this.Size;

				// Ascent plus the magnitude of Descent, in thousandths of an em. Only when it
				// exceeds 1000 is the size scaled, for example 1100 at size 10 gives 11; otherwise
				// the height equals the size.
				double fheight = fontMetrics.Ascent + System.Math.Abs(fontMetrics.Descent);
				if (fheight > 1000.0)
					height = fheight / 1000 * this.Size;

				return height;
			}
		}

		internal override bool IsWordSpacingSupported
		{
			get
			{
				// Simple TrueType fonts use single-byte text where word spacing applies; composite
				// fonts use two-byte glyph codes.
				return FontDictionaryObject.Dictionary.GetText("/Subtype", "") == "/TrueType";
			}
		}

		#endregion

		#region Public Instance Properties

		/// <summary>
		/// Name of the font. This is retrieved internally and can be used as title for the font if embedded.
		/// </summary>
		public string Name
		{
			get
			{
				return this.friendlyFontName;
			}
		}

		/// <summary>
		/// Enable font subsetting.
		/// </summary>
		/// <remarks>One indication of subsetting being enabled is a modified PostScript name</remarks>
		public bool SubsetFont
		{
			get
			{
				return this.subsetFont;
			}
			set
			{
				this.IsFontSubset = value;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Creates a TrueType based font and embeds it into the PDF, if embedding is on.
		/// </summary>
		/// <param name="embed">If set to <c>true</c>, embed font into the document.</param>
		/// <param name="unicode">If set to <c>true</c>, us unicode encoding instead of winAnsi.</param>
		private void CreateTrueTypeFont(bool embed, bool unicode) //create a new ttf font
		{
			// Fonts created from programs start subset, which is why IsFontSubset can only move
			// from on to off.
			this.subsetFont = true;
			this.ttParser.ReadFontTables();
			this.friendlyFontName = ttParser.FriendlyName;
			// Tables must be read before PDFEmbed builds the dictionary from them.
			this.FontDictionaryObject = ttParser.PDFEmbed(embed, unicode);
			string fontName = this.FontDictionaryObject.Dictionary.GetText("/BaseFont", "");
			this.FontDictionaryObject.Dictionary.SetName("/ResName", fontName);
			EvalFontMetrics();
		}

		/// <summary>
		/// Evaluates the font name from the bold and italic settings and stores it as base font and resource name.
		/// </summary>
		private void EvaluateFontName()
		{
			string baseFont = this.FontDictionaryObject.Dictionary.GetText("/BaseFont", "");
			int idx = baseFont.IndexOf(',');
			// Drops any existing ",Style" suffix so styles never pile up when Bold and Italic are
			// changed repeatedly.
			if (idx > 0)
				baseFont = baseFont.Substring(0, idx);
			string fontStyleParam = ",";

			if (bold)
				fontStyleParam += "Bold";
			if (italic)
				fontStyleParam += "Italic";
			// With neither style set the bare name is kept; bold and italic together give
			// ",BoldItalic".
			if (fontStyleParam != ",")
				baseFont += fontStyleParam;

			this.FontDictionaryObject.Dictionary.SetName("/BaseFont", baseFont);
			this.FontDictionaryObject.Dictionary.SetName("/ResName", baseFont);
		}

		/// <summary>
		/// Maps the glyphs to the font encoding scheme.
		/// </summary>
		/// <param name="text">Text to be mapped to the font encoding.</param>
		/// <returns>Encoded bytes of the text.</returns>
		internal override byte[] GetEncodedBytes(string text)
		{
			byte[] encodedText = null;

			if (IsWordSpacingSupported)
			{
				// Simple fonts write a literal string in parentheses; the text is escaped first so
				// brackets and backslashes keep the string intact.
				text = "(" + EscapeString(text) + ")";
				encodedText = CharacterMap.TextEncoding.GetBytes(text);
				string encodingName = "";
				PDFDictionary encodingDictionary = FontDictionaryObject.Dictionary.GetDictionary("/Encoding", null);
				if (encodingDictionary != null)
					encodingName = encodingDictionary.GetText("/BaseEncoding", "");
				else
					encodingName = FontDictionaryObject.Dictionary.GetText("/Encoding", "");

				// Only a MacRoman base encoding is converted; other encodings pass the raw bytes
				// through.
				if (encodingName == "/MacRomanEncoding")
					encodedText = PdfFilterHelper.ConvertToMacExpertEncoding(encodedText);
			}
			else
			{
				//composite font.. for text to the type 0 font, we need to use 2 byte encoding.
				//PDF's tag is the glyphindice.
				StringBuilder encodedTextBuilder = new StringBuilder("<");

				if (this.ttParser != null)
				{
					//for each character, get the corresponding font glyph index
					//drop if not found.
					for (int i = 0; i < text.Length; i++)
					{
						// Characters with no glyph are left out, so the output can have fewer
						// codes than the text has characters.
						int glyphIndex = this.ttParser.GetGlyphIndex(text[i]);
						if (glyphIndex >= 0)
							encodedTextBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}{1:X02}", (glyphIndex >> 8) & 0xff, glyphIndex & 0xff);
					}
				}

				encodedTextBuilder.Append(">");
				encodedText = CharacterMap.TextEncoding.GetBytes(encodedTextBuilder.ToString());
			}

			return encodedText;
		}

		/// <summary>
		/// Maps the glyphs to the font encoding scheme.
		/// </summary>
		/// <param name="glyphs">The value specifying glyph before encoding.</param>
		/// <returns>Encoded bytes of the text.</returns>
		internal byte[] EncodeGlyphs(int[] glyphs)
		{
			byte[] encodedText = null;

			StringBuilder encodedTextBuilder = new StringBuilder("<");

			for (int i = 0; i < glyphs.Length; i++)
			{
				int glyphIndex = glyphs[i];
				// Negative indices are skipped, just as unmapped characters are in
				// GetEncodedBytes.
				if (glyphIndex >= 0)
					encodedTextBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}{1:X02}", (glyphIndex >> 8) & 0xff, glyphIndex & 0xff);
			}

			encodedTextBuilder.Append(">");
			encodedText = CharacterMap.TextEncoding.GetBytes(encodedTextBuilder.ToString());

			return encodedText;
		}

		/// <summary>
		/// Maps the glyphs to the font encoding scheme.
		/// </summary>
		/// <param name="text">Text to be mapped to the font encoding.</param>
		/// <param name="width">The value specifying the expected width before encoding.</param>
		/// <returns>Encoded bytes of the text.</returns>
		internal override byte[] GetJustifiedBytes(string text, double width)
		{
			byte[] encodedText = null;

			if (IsWordSpacingSupported)
				return base.GetJustifiedBytes(text, width);
			else
			{
				int spaceCount = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == ' ')
						spaceCount++;
				}

				string spaceString = "";
				if (spaceCount > 0)
				{
					// The extra width is shared among the spaces and converted to thousandths of
					// text space. For example, width 110, measured 100, 2 spaces and size 10 gives
					// 1000*10/2/10 = 500.
					double spaceWidth = 1000 * (width - MeasureString(text)) / (double)spaceCount / Size;
					// In a TJ array a negative adjustment moves the next glyph right, so the sign
					// is inverted here. The hex string is closed and reopened around the number.
					spaceString = String.Format(CultureInfo.InvariantCulture, ">{0:0.######}<", -spaceWidth);
				}

				StringBuilder encodedTextBuilder = new StringBuilder("<");
				for (int i = 0; i < text.Length; i++)
				{
					// The adjustment is placed before the space glyph, which is still encoded.
					if (text[i] == ' ')
						encodedTextBuilder.Append(spaceString);
					int georef = this.ttParser.GetGlyphIndex(text[i]);
					// Unlike GetEncodedBytes, missing glyphs map to glyph 0 instead of being
					// dropped, so the spacing stays aligned with the text.
					if (georef == -1) //no glyph, use glyph 0 instead
						georef = 0;
					encodedTextBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}{1:X02}", (georef >> 8) & 0xff, georef & 0xff);
				}

				encodedTextBuilder.Append(">");
				encodedText = CharacterMap.TextEncoding.GetBytes(encodedTextBuilder.ToString());
			}
			return encodedText;
		}

		internal void AddGlyphWidths(int[] glyphs)
		{
			// The parser is told about the glyphs before the widths are checked.
			ttParser.GetGlyphIndex(glyphs);
			//update the the font dictionary with new glyph if reqd
			if (!IsWordSpacingSupported)
			{
				PDFArray DescendantFonts = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
				PDFCosObject CIDFont = DescendantFonts.GetCosObject(0);
				PDFArray fontWidths = CIDFont.Dictionary.GetArray("/W", null);
				for (int i = 0; i < glyphs.Length; i++)
				{
					bool found = false;
					int idx = glyphs[i];
					if (idx >= 0)
					{
						// /W holds two forms: "first last width" triples, and "first [w1 w2 ...]"
						// pairs. The loop steps over each entry by its own length.
						for (int j = 0; j < fontWidths.Length; j++)
						{
							double fm = fontWidths.GetDouble(j);
							PDFNumber item = fontWidths.GetItem(j + 1) as PDFNumber;

							if (item != null)
							{
								double fm1 = item.Value;
								if (fm <= idx && idx <= fm1)
								{
									found = true;
									break;
								}
								// Together with the loop's j++, this skips the rest of the
								// three-element range entry.
								j += 2;
							}
							else
							{
								PDFArray Width = fontWidths.GetArray(j + 1);
								if (Width != null)
								{
									if (fm <= idx && idx < fm + Width.Length)
									{
										found = true;
										break;
									}
									// Together with the loop's j++, this skips the array that
									// follows the start index.
									j++;
								}
							}
						}
						if (!found)    //glyph not yet listed in the widths array, add its width.
						{
							double width = ttParser.GetGlyphWidth(idx);
							PDFArray widthArray = new PDFArray(new double[] { width });
							// A missing glyph is appended as a one-element "idx [width]" entry, so
							// repeated calls never list the same glyph twice.
							fontWidths.Add(new PDFNumber(idx));
							fontWidths.Add(widthArray);
						}
					}
				}
			}
		}

		/// <summary>
		/// Registers the glyphs used by the specified text.
		/// </summary>
		/// <param name="text">The text being shown.</param>
		internal override void OnTextShown(string text)
		{
			List<int> glyphs = new List<int>();
			for (int i = 0; i < text.Length; i++)
			{
				int glyphIndex = this.ttParser.GetGlyphIndex(text[i]);
				// Unmapped characters are not registered, so no width entry is made for them.
				if (glyphIndex >= 0)
					glyphs.Add(glyphIndex);
			}
			AddGlyphWidths(glyphs.ToArray());
			// Used characters are recorded so that subsetting keeps these glyphs.
			this.ttParser.AddUsedCharacters(text);
		}

		internal ushort GetGlyphAdvanceWidth(int glyph)
		{
			ushort width = 0;
			if (this.ttParser != null)
			{
				width = this.ttParser.GetAdvanceWidth(glyph);
			}
			return width;
		}

		internal int MeasureGlyphs(int[] glyphs)
		{
			int width = 0;
			// Sums raw advance widths in font units; this is not scaled by size.
			for (int i = 0; i < glyphs.Length; i++)
				width += GetGlyphAdvanceWidth(glyphs[i]);
			return width;
		}

		/// <summary>
		/// Evaluates metrics from the font descriptor.
		/// </summary>
		private void EvalFontMetrics()
		{
			PDFDictionary fontDictionary = FontDictionaryObject.Dictionary.GetDictionary("/FontDescriptor", null);
			if (fontDictionary == null)
			{
				PDFArray descendantFonts = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", null);
				if (descendantFonts != null)
				{
					PDFDictionary descendantFont = descendantFonts.GetDictionary(0);
					if (descendantFont != null)
						fontDictionary = descendantFont.GetDictionary("/FontDescriptor", null);
				}
			}

			if (fontDictionary != null)
			{
				// The leading "/" is stripped before decoding; a missing /FontName gives an empty
				// name.
				string fontName = StreamFilters.StreamDecoder.DecodeName(fontDictionary.GetText("/FontName", "/").Substring(1));
				string fontfontBBoxString = fontDictionary.GetText("/FontBBox", "[0 0 0 0]");
				double ascent = fontDictionary.GetDouble("/Ascent", 0);
				double descent = fontDictionary.GetDouble("/Descent", 0);
				double leading = fontDictionary.GetDouble("/Leading", 0);
				double capHeight = fontDictionary.GetDouble("/CapHeight", 0);
				double xheight = fontDictionary.GetDouble("/XHeight", 0);
				double stdVW = fontDictionary.GetDouble("/StemV", 0);
				double stdHW = fontDictionary.GetDouble("/StemH", 0);
				double avgWidth = fontDictionary.GetDouble("/AvgWidth", 0);
				double maxWidth = fontDictionary.GetDouble("/MaxWidth", 0);
				// Missing entries default to 0, so Height falls back to the font size.
				fontMetrics = new PDFFontMetrics(fontName, ascent, descent, leading, capHeight, xheight, stdVW, stdHW, avgWidth, maxWidth, fontfontBBoxString);
			}
		}

		/// <summary>
		/// Creates a copy of this font with an embedded unicode font dictionary.
		/// </summary>
		/// <returns>The new font.</returns>
		internal TrueTypeFont CloneFont()
		{
			// No parser is built here; the clone gets one below.
			TrueTypeFont clone = new TrueTypeFont(this.FontDictionaryObject, false);
			// The parser built here is also kept on this font, so later calls reuse it.
			if (this.ttParser == null)
			{
				PDFDictionary fontDictionary = FontDictionaryObject.Dictionary.GetDictionary("/FontDescriptor", null);
				if (fontDictionary != null)
				{
					PDFCosObject fontStreamObject = fontDictionary.GetCosObject("/FontFile2", null);
					if (fontStreamObject != null)
					{
						MemoryStream memStream = new MemoryStream(fontStreamObject.DecodedStream);
						this.ttParser = new StreamFontParser(memStream);
						this.ttParser.ReadFontTables();
					}
					else
					{
						// Without an embedded program, a similar system font is loaded through GDI
						// in its place.
						MemoryStream fontStream = CreateStandardFont(this.FontName, 0);
						this.ttParser = new StreamFontParser(fontStream);
						this.ttParser.ReadFontTables();
					}
				}
			}

			if (this.ttParser != null)
			{
				clone.Parser = this.ttParser;
				// The clone always gets an embedded Unicode dictionary, whatever this font used.
				clone.FontDictionaryObject = this.ttParser.PDFEmbed(true, true);
				clone.Size = this.Size;
				clone.EvalFontMetrics();
			}
			return clone;
		}

		/// <summary>
		/// Creates a standard font based on name, bold and italic parameters
		/// </summary>
		/// <param name="fontName">Current name of the font in pdf.</param>
		/// <param name="flags">Current flags of the font description.</param>
		/// <returns>
		/// memory stream containing the font
		/// </returns>
		private MemoryStream CreateStandardFont(string fontName, int flags)
		{
			// Always false, so the generic fallback below is always chosen.
			bool isStandard = false;

			//for standard fonts, the style is appended to the name with , or -.

			if (fontName.IndexOf("-BoldItalic") != -1)
				fontName = fontName.Replace("-BoldItalic", ",BoldItalic");
			// This replacement runs before "-Bold", otherwise "-Bold" would match first and leave
			// "Oblique".
			if (fontName.IndexOf("-BoldOblique") != -1)
				fontName = fontName.Replace("-BoldOblique", ",BoldItalic");
			if (fontName.IndexOf("-Bold") != -1)
				fontName = fontName.Replace("-Bold", ",Bold");
			if (fontName.IndexOf("-Italic") != -1)
				fontName = fontName.Replace("-Italic", ",Italic");
			// Runs after the BoldItalic checks, so plain "-Oblique" is the only match left.
			if (fontName.IndexOf("-Oblique") != -1)
				fontName = fontName.Replace("-Oblique", ",Italic");

			//no bold and no italic by default.
			FontStyle fontStyle = FontStyle.Regular;
			// Each style suffix is checked and cut in turn; 11, 5 and 7 are the lengths of
			// ",BoldItalic", ",Bold" and ",Italic".
			if (fontName.EndsWith(",BoldItalic"))
			{
				fontStyle |= FontStyle.Bold | FontStyle.Italic;
				fontName = fontName.Remove(fontName.Length - 11, 11);
			}
			if (fontName.EndsWith(",Bold"))
			{
				fontStyle |= FontStyle.Bold;
				fontName = fontName.Remove(fontName.Length - 5, 5);
			}
			if (fontName.EndsWith(",Italic"))
			{
				fontStyle |= FontStyle.Italic;
				fontName = fontName.Remove(fontName.Length - 7, 7);
			}

			if (!isStandard)
			{
				if (fontName.EndsWith(" Black") || fontName.EndsWith("-Black"))
					fontStyle |= FontStyle.Bold;

				//not standard font , assign some default
				//Courier New: Fixed  - Flag =1
				//Times New Roman: Serif - Flag=2
				//Arial - Sans Serif - Default

				fontName = "Arial";
				// Flag bit 1 selects a fixed-pitch face, bit 2 a serif face, and bit 64 italic.
				// Serif wins if both bits are set; with neither, the face is Arial.
				if ((flags & 1) == 1)
					fontName = "Courier New";
				if ((flags & 2) == 2)
					fontName = "Times New Roman";
				if ((flags & 64) == 64)
					fontStyle |= FontStyle.Italic;
			}

			MemoryStream fontMemStream = null;
			byte[] fontData = null;

			//create the font using some default size, which we discard later...
			Font f = new Font(fontName, 10, fontStyle);

			// GDI needs a device context with the font selected before GetFontData can read the
			// font program.
			IntPtr dc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
			//now create font and select it

			IntPtr fHnd = f.ToHfont();
			IntPtr previousFont = SelectObject(dc, fHnd);

			// A table value of 0 asks for the whole font file, starting from offset 0.
			uint dwTable = 0;
			uint dwOffset = 0;
			//get the length
			uint length = GetFontData(dc, dwTable, dwOffset, null, 0);
			// The buffer is one byte longer than the font, so the stream ends with one extra zero
			// byte.
			fontData = new byte[length + 1];

			//retrieve the font data into the allocated variable
			GetFontData(dc, dwTable, dwOffset, fontData, length);

			// The GDI handles are released only after the data is copied; a font is deleted only
			// once the device context no longer has it selected.
			SelectObject(dc, previousFont);
			DeleteObject(fHnd);
			DeleteDC(dc);
			f.Dispose();

			// The stream is writable with an exposed buffer over the whole array.
			if (fontData != null)
				fontMemStream = new MemoryStream(fontData, 0, fontData.Length, true, true);

			return fontMemStream;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the width of the specified glyph in font units.
		/// </summary>
		/// <param name="glyph">The glyph index.</param>
		/// <returns>The glyph width, or 0 if no font program is available.</returns>
		public int GetGlyphEmWidth(int glyph)
		{
			int width = 0;
			// Without a parser this returns 0 and reads no width from the dictionary.
			if (this.ttParser != null)
				width = this.ttParser.GetAdvanceWidth(glyph);
			return width;
		}

		/// <summary>
		/// Gets the width of the specified character.
		/// </summary>
		/// <param name="charCode">The character.</param>
		/// <returns>The character width.</returns>
		public override double GetCharWidth(char charCode)
		{
			double width = 0;
			if (this.ttParser != null)
			{
				// The glyph index is used without a -1 check, so unmapped characters are measured
				// by whatever the parser returns for -1.
				int glyphIndex = this.ttParser.GetGlyphIndex(charCode);
				width = this.ttParser.GetGlyphWidth(glyphIndex);
			}
			else
			{
				// Without a parser, widths come from /Widths indexed by the character code minus
				// /FirstChar. Out-of-range codes, or a missing array, give 0.
				int firstChar = FontDictionaryObject.Dictionary.GetInt("/FirstChar", 0);
				PDFArray widths = FontDictionaryObject.Dictionary["/Widths"] as PDFArray;
				if (widths != null)
				{
					int idx = charCode - firstChar;
					if (idx >= 0 && idx < widths.Length)
						width = widths.GetDouble(idx);
					else
						width = 0;
				}
			}
			return width;
		}

		#endregion
	}
}
