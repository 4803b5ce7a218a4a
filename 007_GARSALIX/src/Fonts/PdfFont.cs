/*
 * Builds a font model from a PDF font dictionary, then uses it to turn shown text back into
 * Unicode and to measure and wrap strings. Load reads the subtype, base name and encoding. It
 * picks a glyph program from an embedded font stream, a bundled standard font, Type3 CharProcs,
 * the first descendant of a composite font, or a font file found on disk. It then fills per-code
 * widths, glyph name tables and a Unicode map. DecodeText reads the encoding type, names and
 * ToUnicode map stored on the instance, while WrapText, GetFittedTextLength, MeasureString and
 * MeasureChar build on each other over the widths, so Load (or the setters) must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using GARSALIX.Components.PDFRender4NET.Exceptions;

using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfCore;
using System.Text;
using System.Globalization;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace Fonts
{
	//Font class
	//contains all the info about the font
	internal class PdfFont
	{
		//font name
		private string baseName;
		/// <summary>
		/// Full decoded /BaseFont name, including any subset prefix before '+', which BaseName
		/// drops.
		/// </summary>
		private string fontName;
		private string subtype;

		/// <summary>
		/// One width per single-byte code (256 entries), in thousandths of the font size, as
		/// MeasureChar divides by 1000.
		/// </summary>
		private double[] widths;//char widths

		//glyph names
		private string[] glyphNames;

		private string[] encodingNames;
		//font Encoding name
		private FontType encodingType;
		private bool hasDifferences;
		private bool isCid;
		private bool useIdentityEncoding;

		/// <summary>
		/// CID widths read by MeasureChar with keys of the form "CID:n" and integer values; used
		/// only when IsCid is true.
		/// </summary>
		private Hashtable cidWidths;

		private double capHeight;
		private double missingWidth;
		private double defaultWidth;
		private double ascent;
		private double descent;

		/// <summary>
		/// Set only for Type3 fonts, where it defaults to a 1/1000 scale when the dictionary has
		/// none.
		/// </summary>
		private double[] fontMatrix;

		/// <summary>
		/// Code-to-text table indexed by byte code; after Load it has at least 256 entries, either
		/// from ToUnicode, from glyph names, or from code page 1252.
		/// </summary>
		private string[] unicodeMap;

		private ToUnicodeMap toUnicodeCMap;

		private int firstChar;
		private int lastChar;

		/// <summary>
		/// Raw decoded bytes of a /CIDToGIDMap stream; stays null when that entry is not a stream.
		/// </summary>
		private byte[] cidToGidMap;

		private GlyphProvider program;

		public PdfFont()
		{
		}

		public string BaseName
		{
			get
			{
				return this.baseName;
			}
			set
			{
				this.baseName = value;
			}
		}

		public string FontName
		{
			get
			{
				return this.fontName;
			}
			set
			{
				this.fontName = value;
			}
		}

		internal string Subtype
		{
			set
			{
				this.subtype = value;
			}
		}

		public double[] Widths
		{
			get
			{
				return this.widths;
			}
			set
			{
				this.widths = value;
			}
		}

		public string[] GlyphNames
		{
			set
			{
				this.glyphNames = value;
			}
		}

		public string[] Encoding
		{
			get
			{
				return this.encodingNames;
			}
			set
			{
				this.encodingNames = value;
			}
		}

		internal FontType EncodingType
		{
			get
			{
				return this.encodingType;
			}
			set
			{
				this.encodingType = value;
			}
		}

		internal bool HasDifferences
		{
			get
			{
				return this.hasDifferences;
			}
			set
			{
				this.hasDifferences = value;
			}
		}

		public bool IsCid
		{
			get
			{
				return this.isCid;
			}
			set
			{
				this.isCid = value;
			}
		}

		public bool UseIdentityEncoding
		{
			get
			{
				return this.useIdentityEncoding;
			}
			set
			{
				this.useIdentityEncoding = value;
			}
		}

		public Hashtable CidWidths
		{
			get
			{
				return this.cidWidths;
			}
			set
			{
				this.cidWidths = value;
			}
		}

		public double CapHeight
		{
			get
			{
				// A zero cap height counts as unset, so the ascent is returned instead; a font
				// whose descriptor has /CapHeight 0 and /Ascent 718 reports 718.
				if (this.capHeight != 0)
				{
					return this.capHeight;
				}
	
				return this.ascent;
			}
			set
			{
				this.capHeight = value;
			}
		}

		public double MissingWidth
		{
			get
			{
				return this.missingWidth;
			}
			set
			{
				this.missingWidth = value;
			}
		}

		public double DefaultWidth
		{
			get
			{
				return this.defaultWidth;
			}
			set
			{
				this.defaultWidth = value;
			}
		}

		public double Ascent
		{
			get
			{
				return this.ascent;
			}
			set
			{
				this.ascent = value;
			}
		}

		public double Descent
		{
			set
			{
				this.descent = value;
			}
		}

		internal double[] FontMatrix
		{
			get
			{
				return this.fontMatrix;
			}
			set
			{
				this.fontMatrix = value;
			}
		}

		public string[] UnicodeMap
		{
			get
			{
				return this.unicodeMap;
			}
			set
			{
				this.unicodeMap = value;
			}
		}

		public ToUnicodeMap ToUnicodeCMap
		{
			get
			{
				return this.toUnicodeCMap;
			}
			set
			{
				this.toUnicodeCMap = value;
			}
		}

		public int FirstChar
		{
			get
			{
				return this.firstChar;
			}
			set
			{
				this.firstChar = value;
			}
		}

		public int LastChar
		{
			get
			{
				return this.lastChar;
			}
			set
			{
				this.lastChar = value;
			}
		}

		public byte[] CidToGidMap
		{
			get
			{
				return this.cidToGidMap;
			}
			set
			{
				this.cidToGidMap = value;
			}
		}

		public GlyphProvider Program
		{
			get
			{
				return this.program;
			}
			set
			{
				this.program = value;
			}
		}

		//create new font, from font dictionary
		public static PdfFont Load(PdfDictionary param0)
		{
			// Loads font programs by default and passes no font path map.
			return Load(param0, true);
		}

		//create new font, from font dictionary
		public static PdfFont Load(PdfDictionary param0, bool param1)
		{
			// Any exception from the full overload, including FontParserException, is swallowed
			// here and turned into a null result, so callers of this overload must check for null.
			try
			{
				return Load(param0, param1, null);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// param1 decides whether glyph programs are loaded from embedded, bundled or fallback
		/// files; param2 maps font names (or "*") to font file paths for the final fallback.
		/// Exceptions are not caught here.
		/// </summary>
		public static PdfFont Load(PdfDictionary param0, bool param1, Dictionary<string,string> param2)
		{
			Hashtable cidWidths = null;
			byte[] cidToGidMap = null;

			PdfFont font = new PdfFont();
			// Every code starts at width 750 so codes that no later step fills still measure with
			// a nonzero width.
			font.Widths = new double[256];

			int slot = 0;
			while (slot < font.Widths.Length)
			{
				font.Widths[slot] = 750;
				slot++;
			}

			font.FontName = "Helvetica";
			font.EncodingType = FontType.Standard;
			font.Subtype = param0.GetObjectText("/Subtype", "");
			string baseFont = param0.GetObjectText("/BaseFont", "");
			if (baseFont.Length > 0)
			{
				// Substring(1) drops the leading '/' of the PDF name before escapes are decoded.
				font.FontName = StreamFilters.StreamDecoder.DecodeName(baseFont.Substring(1));
				font.BaseName = font.FontName;
				// A subset name such as "ABCDEF+Name" gives BaseName "Name", while FontName keeps
				// the full string.
				int plusIndex = font.BaseName.IndexOf("+");
				if (plusIndex != -1)
				{
					font.BaseName = font.BaseName.Substring(plusIndex + 1);
				}
			}

			PdfArray differences = null;
			string encodingName = "";
			bool identityEncoding = false;
			if (param0["/Encoding"] != null)
			{
				// /Encoding may be a name or a dictionary; the name form maps straight to an
				// encoding type.
				object encodingObject = param0["/Encoding"] as PdfName;
				if(encodingObject != null)
				{
					encodingName = StreamFilters.StreamDecoder.DecodeName(param0.GetObjectText("/Encoding", ""));
					font.EncodingType = FontLoader.GetEncodingType(encodingName);
				}
				else
				{
					PdfDictionary encodingDict = param0.GetSubDictionary("/Encoding", null);
					if (encodingDict != null)
					{
						string typeName = encodingDict.GetObjectText("/Type", "");
						// Only CMap dictionaries whose /CMapName is one of the names checked below
						// become identity or UCS2 encodings; any other CMap name leaves
						// encodingName empty, which falls back to the standard encoding below.
						if (typeName == "/CMap")
						{
							string cmapName = encodingDict.GetObjectText("/CMapName", "");
							if (cmapName == "/DLIdent-H")
							{
								encodingName = "/Identity-H";
							}
							else
							{
								if (cmapName == "/GB-EUC-H")
								{
									encodingName = "/UniGB-UCS2-H";
								}
								else
								{
									if (cmapName.IndexOf("/Cypress_3M") != -1)
									{
										encodingName = "/Identity-H";
										font.UseIdentityEncoding = true;
										identityEncoding = true;
									}
								}
							}
							// Runs after the chain above, so these two names also turn on identity
							// encoding on both the font and the local flag used for Type0 fonts.
							if (cmapName == "/OneByteIdentityH" || cmapName == "/cmap")
							{
								encodingName = "/Identity-H";
								font.UseIdentityEncoding = true;
								identityEncoding = true;
							}
						}
						else
						{
							// A non-CMap dictionary supplies its base encoding, which may be
							// absent and then defaults to the standard encoding.
							encodingName = encodingDict.GetObjectText("/BaseEncoding", "");
						}
						font.EncodingType = FontLoader.GetEncodingType(string.IsNullOrEmpty(encodingName) ? "/StandardEncoding" : encodingName);
						// Differences are held back and applied to the name table near the end,
						// unless a symbolic embedded program clears them first.
						differences = encodingDict.GetArray("/Differences", null);
					}
				}
			}
			else
			{
				// A font with no /Encoding at all starts as Symbol; the checks below can still
				// change this.
				font.EncodingType = FontType.Symbol;
			}

			// The named symbolic fonts use the Standard encoding type unless the dictionary asked
			// for AnsiExpert.
			if (font.FontName == "Symbol" || font.FontName == "ZapfDingbats" || font.FontName.IndexOf("Wingdings") != -1)
			{
				if (font.EncodingType != FontType.AnsiExpert)
				{
					font.EncodingType = FontType.Standard;
				}
			}

			string subtype = param0.GetObjectText("/Subtype", "");
			subtype = ((subtype.Length > 0) ? subtype.Substring(1) : "");
			// A Type1 font with no /Encoding stays Symbol when it has no descriptor (other than
			// the two named symbolic fonts), or when its name is one of the listed base fonts.
			if (subtype == "Type1" && param0["/Encoding"] == null)
			{
				if ((param0["/FontDescriptor"] == null && font.FontName != "Symbol" && font.FontName != "ZapfDingbats") || (font.FontName == "Helvetica" || font.FontName == "Times-Roman" || font.FontName == "Times-Bold" || font.FontName == "Times-BoldItalic" || font.FontName == "Times-Italic"))
				{
					font.EncodingType = FontType.Symbol;
				}
			}

			// names is the 256-entry code-to-glyph-name table; the branches below may replace it
			// with an embedded font's encoding or fill it with "CID:n" names.
			string[] names = FontLoader.GetEncodingNames(font.EncodingType);
			// flags holds the descriptor /Flags for the glyph sources; standardFontIndex stays -1
			// unless a built-in font alias matches, and only a match turns on built-in widths near
			// the end.
			int flags = 0;
			int standardFontIndex = -1;
			// TrueType fonts and CIDFontType2 descendants read metrics and embedded programs here;
			// with no descriptor they are handled as Type1 in the next block.
			if (subtype == "TrueType" || subtype == "CIDFontType2")
			{
				if (param0["/FontDescriptor"] != null)
				{
					PdfDictionary descriptor = param0.GetSubDictionary("/FontDescriptor", null);
					font.Ascent = descriptor.GetSingle("/Ascent", 0);
					font.Descent = descriptor.GetSingle("/Descent", 0);
					font.CapHeight = descriptor.GetSingle("/CapHeight", 0);
					font.MissingWidth = descriptor.GetSingle("/MissingWidth", 0);
					flags = descriptor.GetInt("/Flags", 0);
					if (descriptor["/FontFile"] != null || descriptor["/FontFile2"] != null)
					{
						if(param1)
						{
							// /FontFile2 wins when both entries are present.
							PdfStreamObject fontFile = descriptor["/FontFile2"] as PdfStreamObject;
							if(fontFile == null)
							{
								fontFile = descriptor["/FontFile"] as PdfStreamObject;
							}

							// The embedded stream is decoded with the filter named in its own
							// dictionary.
							byte[] fontData = StreamFilters.StreamDecoder.Decode(fontFile.GetRawStream(), fontFile.GetDictionary().GetObjectText("/Filter", ""));
							if (fontData != null)
							{
								MemoryStream memoryStream = new MemoryStream(fontData);
								FontFileParser parser = null;
								bool parsed = true;
								try
								{
									// An exception while parsing becomes a FontParserException
									// naming the base font and subtype; TryParse returning false
									// instead retries with the bundled file for FontName.
									parser = new FontFileParser(memoryStream, baseFont);
									parsed = parser.TryParse();
									memoryStream.Close();
									memoryStream = null;
								}
								catch (Exception ex)
								{
									string message = "Error parsing font: " + baseFont + ", " + subtype;
									throw new FontParserException(message, ex);
								}

								if (!parsed)
								{
									Stream resourceStream = FontLoader.OpenFontFile(font.FontName, 0);
									try
									{
										parser = new FontFileParser(resourceStream, baseFont);
										parsed = parser.TryParse();
										resourceStream.Close();
										resourceStream = null;
									}
									catch (Exception ex)
									{
										string message = "Error parsing font: " + baseFont + ", " + subtype;
										throw new FontParserException(message, ex);
									}
								}

                                // Non-CFF data gets a FontGlyphSource; CFF data found in this slot
                                // gets a CompositeFont.
                                if (!parser.IsCff())
                                {
                                    FontGlyphSource glyphSource = new FontGlyphSource(parser, flags, param0, font.FontName, true);
                                    font.Program = glyphSource;
                                    // A symbolic program under a non-Standard encoding gets names
                                    // "CID:0" to "CID:255" so codes address glyphs directly;
                                    // differences go to the glyph source and are cleared so they
                                    // are not applied again to names.
                                    if (glyphSource.IsSymbolic && font.EncodingType != FontType.Standard)
                                    {
                                        for (int j = 0; j < 256; j++)
                                        {
                                            names[j] = "CID:" + j.ToString(CultureInfo.InvariantCulture);
                                        }

                                        if (differences != null)
                                        {
                                            glyphSource.SetGlyphNames(FontLoader.ApplyDifferences(font.FontName, names, differences));
                                        }

                                        differences = null;
                                        font.Program.Encoding = FontType.Winansi;
                                    }

                                    // The program always ends up with the font's encoding type.
                                    font.Program.Encoding = font.EncodingType;
                                }
                                else
                                {
                                    CompositeFont compositeFont = new CompositeFont(parser, flags, param0, font.FontName, true);
                                    font.Program = compositeFont;
                                    font.Program.Encoding = font.EncodingType;
                                    if (parser.IsCff())
                                    {
                                        // The CFF's own encoding replaces names when the PDF gave
                                        // no encoding name or flag bit 4 is set.
                                        if (string.IsNullOrEmpty(encodingName) || (flags & 4) == 4)
                                        {
                                            names = parser.GetCffParser().get_Encoding();
                                        }
                                    }
                                    else
                                    {
                                        if (compositeFont.IsSymbolic)
                                        {
                                            for (int k = 0; k < 256; k++)
                                            {
                                                names[k] = "CID:" + k.ToString(CultureInfo.InvariantCulture);
                                            }

                                            differences = null;
                                        }
                                    }
                                }
                            }
                        }
					}
					// Checked separately from /FontFile and /FontFile2, so a /FontFile3 program
					// replaces any program set above.
					if (descriptor["/FontFile3"] != null)
					{
						if(param1)
						{
							PdfStreamObject fontFile3 = descriptor["/FontFile3"] as PdfStreamObject;
							byte[] fontData3 = StreamFilters.StreamDecoder.Decode(fontFile3.GetRawStream(), fontFile3.GetDictionary().GetObjectText("/Filter", ""));
							MemoryStream fontStream3 = new MemoryStream(fontData3);
							object program = null;
							string fontFileSubtype = fontFile3.GetDictionary().GetObjectText("/Subtype", "");
							// OpenType data is recognised by its /Subtype or by its first four
							// bytes matching a fixed signature; anything else is parsed as bare
							// CFF.
							if (fontFileSubtype == "/OpenType" || (fontData3[0] == 79 && fontData3[1] == 84 && fontData3[2] == 84 && fontData3[3] == 79))
							{
								FontFileParser openTypeParser = null;
								try
								{
									openTypeParser = new FontFileParser(fontStream3, baseFont);
									openTypeParser.TryParse();
									fontStream3.Close();
									fontStream3 = null;
								}
								catch (Exception ex)
								{
									string message = "Error parsing font: " + baseFont + ", " + subtype;
									throw new FontParserException(message, ex);
								}
								program = new CompositeFont(openTypeParser, flags, param0, font.FontName, true);
								if (openTypeParser.IsCff())
								{
									if (string.IsNullOrEmpty(encodingName) || (flags & 4) == 4)
									{
										names = openTypeParser.GetCffParser().get_Encoding();
									}
								}
								else
								{
									if (((CompositeFont)program).IsSymbolic)
									{
										for (int l = 0; l < 256; l++)
										{
											names[l] = "CID:" + l.ToString(CultureInfo.InvariantCulture);
										}

										differences = null;
									}
								}
							}
							else
							{
								try
								{
									// CFF parse errors are swallowed here and leave program null.
									CffParser cffParser = new CffParser(fontStream3, false);
									cffParser.Parse();
									fontStream3.Close();
									fontStream3 = null;
									if (string.IsNullOrEmpty(encodingName))
									{
										names = cffParser.get_Encoding();
									}

									program = new Type1GlyphSource(cffParser);
								}
								catch
								{
								}
							}
							font.Program = (GlyphProvider)program;
							font.Program.Encoding = font.EncodingType;
						}
					}
				}
				else
				{
					// With no descriptor, loading is forced on and the font is treated as Type1,
					// so the next block looks up built-in metrics and a bundled file by name.
					param1 = true;
					subtype = "Type1";
				}
			}
			
			if (subtype == "Type1" || subtype == "CIDFontType0")
			{
				// The two named symbolic fonts always take the built-in path below, even with a
				// descriptor.
				if (param0["/FontDescriptor"] != null && font.FontName != "ZapfDingbats" && font.FontName != "Symbol")
				{
					PdfDictionary descriptor = param0.GetSubDictionary("/FontDescriptor", null);
					font.Ascent = descriptor.GetSingle("/Ascent", 0);
					font.Descent = descriptor.GetSingle("/Descent", 0);
					font.CapHeight = descriptor.GetSingle("/CapHeight", 0);
					font.MissingWidth = descriptor.GetSingle("/MissingWidth", 0);
					flags = descriptor.GetInt("/Flags", 0);
					// With no embedded program, only the alias index is recorded: widths come from
					// built-in tables near the end, and Program stays null so the final fallback
					// loads a file.
					if (descriptor["/FontFile"] == null && descriptor["/FontFile3"] == null)
					{
						for (int i = 0; i < FontLoader.StandardFontAliases.Length; i++)
						{
							// An alias entry matches when it contains the font name followed by
							// '*'; the first matching entry wins.
							if (FontLoader.StandardFontAliases[i].IndexOf(font.FontName + "*") != -1)
							{
								standardFontIndex = i;
								break;
							}
						}
					}

					// A Type1 program's own encoding is used only when the PDF named no encoding.
					if (descriptor["/FontFile"] != null)
					{
						if(param1)
						{
							PdfStreamObject fontFile = (PdfStreamObject)descriptor["/FontFile"];
							byte[] fontData = StreamFilters.StreamDecoder.Decode(fontFile.GetRawStream(), fontFile.GetDictionary().GetObjectText("/Filter", ""));
							MemoryStream memoryStream = new MemoryStream(fontData);
							Type1FontParser type1Parser = null;
							type1Parser = new Type1FontParser(memoryStream);
							type1Parser.Parse();
							memoryStream.Close();
							memoryStream = null;
							Type1FontGlyphSource type1Source = new Type1FontGlyphSource(type1Parser);
							font.Program = type1Source;
							font.Program.Encoding = font.EncodingType;

							if (string.IsNullOrEmpty(encodingName))
							{
								names = type1Parser.Encoding;
							}
						}
					}
					if (descriptor["/FontFile3"] != null)
					{
						if(param1)
						{
							PdfStreamObject fontFile3 = descriptor["/FontFile3"] as PdfStreamObject;
							byte[] fontData3 = StreamFilters.StreamDecoder.Decode(fontFile3.GetRawStream(), fontFile3.GetDictionary().GetObjectText("/Filter", ""));
							MemoryStream fontStream3 = new MemoryStream(fontData3);
							object program = null;
							string fontFileSubtype = fontFile3.GetDictionary().GetObjectText("/Subtype", "");
							// Unlike the TrueType branch, OpenType is detected only by the stream
							// /Subtype here.
							if (fontFileSubtype == "/OpenType")
							{
								FontFileParser openTypeParser = null;
								try
								{
									openTypeParser = new FontFileParser(fontStream3, baseFont);
									openTypeParser.TryParse();
									fontStream3.Close();
									fontStream3 = null;
								}
								catch (Exception ex)
								{
									string message = "Error parsing font: " + baseFont + ", " + subtype;
									throw new FontParserException(message, ex);
								}
								program = new CompositeFont(openTypeParser, flags, param0, font.FontName, true);
								if (openTypeParser.IsCff())
								{
									if (string.IsNullOrEmpty(encodingName) || (flags & 4) == 4)
									{
										names = openTypeParser.GetCffParser().get_Encoding();
									}
								}
								else
								{
									if (((CompositeFont)program).IsSymbolic)
									{
										for (int m = 0; m < 256; m++)
										{
											names[m] = "CID:" + m.ToString(CultureInfo.InvariantCulture);
										}

										differences = null;
									}
								}
							}
							else
							{
								try
								{
									// A fixed set of base font names passes true as the second
									// CffParser argument.
									bool knownSubsetFont = baseFont.IndexOf("ArialMT") != -1 || baseFont.IndexOf("Arial-BoldMT") != -1 || baseFont == "/ENJGYE+TimesNewRomanPS-ItalicMT" || baseFont == "/ENJGYE+TimesNewRomanPS-BoldMT" || baseFont == "/PGGJBI+TimesNewRomanPS-BoldMT" || baseFont == "/NQMXZM+TimesNewRomanPS-ItalicMT" || baseFont == "/ENJGYE+Wingdings";
									CffParser cffParser = new CffParser(fontStream3, knownSubsetFont);
									cffParser.Parse();
									fontStream3.Close();
									fontStream3 = null;
									if (string.IsNullOrEmpty(encodingName))
									{
										names = cffParser.get_Encoding();
									}

									program = new Type1GlyphSource(cffParser);
								}
								catch
								{
									// A failed CFF parse turns loading off, so the final fallback
									// does not load a substitute file and Program keeps whatever
									// /FontFile set, or stays null.
									param1 = false;
								}
							}

							if (program != null)
							{
								font.Program = (GlyphProvider)program;
								font.Program.Encoding = font.EncodingType;
							}
						}
					}
				}
				else
				{
					//predefined Fonts
					for (int n = 0; n < FontLoader.StandardFontAliases.Length; n++)
					{
						// A font named only by a built-in alias gets its metrics from the standard
						// tables at the matched index.
						if (FontLoader.StandardFontAliases[n].IndexOf(font.FontName + "*") != -1)
						{
							standardFontIndex = n;
							break;
						}
					}

					if (standardFontIndex >= 0)
					{
						font.Ascent = FontLoader.StandardAscents[standardFontIndex];
						font.Descent = FontLoader.StandardDescents[standardFontIndex];
						font.CapHeight = FontLoader.StandardCapHeights[standardFontIndex];
						if(param1)
						{
							// With loading on, FontName is replaced by the canonical built-in
							// name, which also selects the bundled file.
							font.FontName = FontLoader.StandardFontNames[standardFontIndex];
							Stream manifestResourceStream = FontLoader.OpenFontFile(font.FontName, 0);
							FontFileParser standardParser = null;
							try
							{
								standardParser = new FontFileParser(manifestResourceStream, baseFont);
								standardParser.TryParse();
								manifestResourceStream.Close();
								manifestResourceStream = null;

							}
							catch (Exception ex)
							{
								string message = "Error parsing font: " + baseFont + ", " + subtype;
								throw new FontParserException(message, ex);
							}

							// Built-in fonts at index 12 and above get flags 4, the rest 0.
							flags = (standardFontIndex >= 12) ? 4 : 0;
							font.Program = new FontGlyphSource(standardParser, flags, param0, font.FontName, false);
							font.Program.Encoding = font.EncodingType;
						}
					}
				}
			}

			// Reset so Type3 fonts and the fallback lookup below use flags 0 whatever the
			// descriptor said.
			flags = 0;

			if (subtype == "Type3")
			{
				PdfDictionary charProcs = param0.GetSubDictionary("/CharProcs", null);
				PdfDictionary resources = param0.GetSubDictionary("/Resources", null);
				double[] fontBBox = param0.GetArray("/FontBBox", null).ToDoubleArray();
				PdfArray fontMatrix = param0.GetArray("/FontMatrix", null);
				// With no /FontMatrix, [0.001 0 0 0.001 0 0] scales glyph space by 1/1000.
				if (fontMatrix == null)
				{
					double[] matrixValues = new double[6];
					matrixValues[0] = 0.001;
					matrixValues[3] = 0.001;
					fontMatrix = new PdfArray(matrixValues);
				}

				font.FontMatrix = fontMatrix.ToFloatArray();

				// Type3 glyphs come from the /CharProcs streams with the font's /Resources,
				// bounding box and matrix.
				Type3GlyphSource type3Source = new Type3GlyphSource(charProcs, resources, fontBBox, font.FontMatrix);
				font.Program = type3Source;
				font.Program.Encoding = font.EncodingType;
			}

			if (subtype == "Type0")
			{
				if (param0["/DescendantFonts"] != null)
				{
					PdfArray descendantFonts = param0["/DescendantFonts"] as PdfArray;
					PdfDictionary descendantDict = null;
					// Only the first descendant is used; it may be a stream (its dictionary is
					// taken) or a plain dictionary.
					PdfStreamObject descendantStream = descendantFonts[0] as PdfStreamObject;
					if (descendantStream != null)
					{
						descendantDict = descendantStream.GetDictionary();
					}

					if (descendantDict == null)
					{
						descendantDict = (descendantFonts[0] as PdfDictionary);
					}

					// The recursive call replaces font, so the Type0 encoding type is saved first
					// and put back on the descendant font and its program; the recursion always
					// loads programs and reuses param2.
					FontType encodingType = font.EncodingType;
					font = Load(descendantDict, true, param2);
					font.EncodingType = encodingType;
					if (font.Program != null)
					{
						font.Program.Encoding = encodingType;
						FontGlyphSource descendantSource = font.Program as FontGlyphSource;
						if (descendantSource != null)
						{
							// The descendant's FontGlyphSource has its GID map set to null.
							descendantSource.SetGidMap(null);
						}
					}
				}
			}
			
			// Final fallback: any non-Type0 font still without a program gets one from a file, if
			// loading is on.
			if (font.Program == null && subtype != "Type0")
			{
				if(param1)
				{
					string ordering = "";
					PdfDictionary cidSystemInfo = param0.GetSubDictionary("/CIDSystemInfo", null);
					if (cidSystemInfo != null)
					{
						ordering = cidSystemInfo.GetObjectText("/Ordering", "");
					}

					FontFileParser fallbackParser = null;
					// param2 is checked by exact FontName first, then by the "*" key; a map
					// holding only "*" sends every unresolved font to that file. An empty path
					// fails File.Exists and moves on to the lookup below.
					if(param2 != null)
					{
						string fontPath = "";
						if (param2.ContainsKey(font.FontName))
						{
							fontPath = param2[font.FontName];
						}

						if (fontPath == "" && param2.ContainsKey("*"))
						{
							fontPath = param2["*"];
						}

						if (System.IO.File.Exists(fontPath))
						{
							System.IO.FileStream fileStream = new System.IO.FileStream(fontPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
							try
							{
								fallbackParser = new FontFileParser(fileStream, baseFont);
								fallbackParser.TryParse();
								fileStream.Close();
								fileStream = null;
							}
							catch (Exception ex)
							{
								string message = "Error parsing font: " + baseFont + ", " + subtype;
								throw new FontParserException(message, ex);
							}
						}
					}

					if(fallbackParser == null)
					{
                        string fontPath = null;
                        Stream stream = null;
                        FontSourceKind sourceKind;
                        // FindFontFile picks a file from the name, flags (always 0 here) and the
                        // CIDSystemInfo ordering, and reports what kind of source it is.
                        fontPath = FontLoader.FindFontFile(font.FontName, flags, ordering, out sourceKind);
                        try
                        {
                            fallbackParser = new FontFileParser(stream, fontPath, sourceKind);
                            fallbackParser.TryParse();
                            if (stream != null)
                                stream.Dispose();
                        }
                        catch (Exception ex)
                        {
                            string message = "Error parsing font: " + baseFont + ", " + subtype;
                            throw new FontParserException(message, ex);
                        }
					}

					font.Program = new FontGlyphSource(fallbackParser, flags, param0, font.FontName, false);
					font.Program.Encoding = font.EncodingType;
					// Widths are rebuilt from the fallback font by glyph name per code; codes
					// whose name is not found stay 0. Built-in widths or /Widths below can still
					// overwrite them.
					font.Widths = new double[256];
					for (int charCode = 0; charCode < font.Widths.Length; charCode++)
					{
						int glyphIndex = fallbackParser.LookupGlyphByName(names[charCode]);
						if (glyphIndex != -1)
						{
							font.Widths[charCode] = fallbackParser.GetGlyphWidth(glyphIndex);
						}
					}
				}
			}
			
			//widths
			font.FirstChar = param0.GetInt("/FirstChar", 0);
			// FirstChar and LastChar default to 0 when absent.
			font.LastChar = param0.GetInt("/LastChar", 0);
			// Differences are applied here unless an embedded symbolic program already cleared
			// them, and the font is marked as having them.
			if (differences != null)
			{
				names = FontLoader.ApplyDifferences(font.FontName, names, differences);
				font.HasDifferences = true;
			}

			// Built-in widths are computed for the final names, after differences.
			if (standardFontIndex >= 0)
			{
				font.Widths = FontLoader.GetStandardWidths(standardFontIndex, names);
			}

			// Text for each glyph name in the final table; it becomes GlyphNames for simple fonts
			// unless ToUnicode replaces it.
			string[] unicodeNames = FontLoader.GetGlyphTexts(names);

			//widths
			if (subtype == "CIDFontType0")
			{
				// /DW defaults to 1000; /W is parsed from its text form with that default.
				font.DefaultWidth = param0.GetSingle("/DW", 1000);
				if (param0["/W"] != null)
				{
					cidWidths = FontLoader.ParseCidWidths(param0["/W"].ToString(), font.DefaultWidth);
				}

				// Only a stream /CIDToGIDMap is decoded; a name value leaves the map null.
				PdfStreamObject cidToGidStream = param0["/CIDToGIDMap"] as PdfStreamObject;
				if (cidToGidStream != null)
				{
					cidToGidMap = StreamFilters.StreamDecoder.Decode(cidToGidStream.GetRawStream(), cidToGidStream.GetDictionary().GetObjectText("/Filter", ""));
				}
			}
			else
			{
				if (subtype == "CIDFontType2")
				{
					// Same CID width and map handling as CIDFontType0.
					font.DefaultWidth = param0.GetSingle("/DW", 1000);
					if (param0["/W"] != null)
					{
						cidWidths = FontLoader.ParseCidWidths(param0["/W"].ToString(), font.DefaultWidth);
					}

					PdfStreamObject cidToGidStream = param0["/CIDToGIDMap"] as PdfStreamObject;
					if (cidToGidStream != null)
					{
						cidToGidMap = StreamFilters.StreamDecoder.Decode(cidToGidStream.GetRawStream(), cidToGidStream.GetDictionary().GetObjectText("/Filter", ""));
					}
				}
				else
				{
					// Simple fonts take widths from /Widths, starting at /FirstChar.
					font.FirstChar = param0.GetInt("/FirstChar", 0);
					font.LastChar = param0.GetInt("/LastChar", 0);

					if (param0["/Widths"] != null)
					{
						font.Widths = new double[256];
						int widthIndex = 0;
						while (widthIndex < font.Widths.Length)
						{
							// -1 marks codes that /Widths does not cover; codes below FirstChar
							// keep it.
							font.Widths[widthIndex] = -1;
							widthIndex++;
						}

						// Fonts whose name contains "Courier" start every code at 600 before
						// /Widths is applied.
						if (font.FontName.IndexOf("Courier") != -1)
						{
							for (int courierIndex = 0; courierIndex < font.Widths.Length; courierIndex++)
							{
								font.Widths[courierIndex] = 600;
							}
						}

						double[] widthValues = (param0["/Widths"] as PdfArray).ToDoubleArray();
						// A one-entry /Widths array is spread to all 256 codes with the range
						// reset to 0 to 255.
						if (widthValues.Length == 1)
						{
							double singleWidth = widthValues[0];
							widthValues = new double[256];
							for (int fillIndex = 0; fillIndex < widthValues.Length; fillIndex++)
							{
								widthValues[fillIndex] = singleWidth;
							}

							font.FirstChar = 0;
							font.LastChar = 255;
						}

						// At most 256 entries are copied. Example: FirstChar 32, LastChar 34,
						// /Widths [250 333 408 500] gives codes 32, 33 and 34 the widths 250, 333
						// and 408, code 35 gets 0, and codes past 255 are dropped.
						int count = (widthValues.Length < font.Widths.Length) ? widthValues.Length : font.Widths.Length;
						for (int index = 0; index < count; index++)
						{
							if (index + font.FirstChar < font.Widths.Length)
							{
								if (index + font.FirstChar <= font.LastChar)
								{
									font.Widths[index + font.FirstChar] = widthValues[index];
								}
								else
								{
									font.Widths[index + font.FirstChar] = 0;
								}
							}
						}
					}
				}
			}

			// Simple and CID descendant fonts store their name, width and map tables here; a Type0
			// font keeps the tables its descendant set and is marked CID.
			if (subtype != "Type0")
			{
				font.GlyphNames = unicodeNames;
				font.Encoding = names;
				font.IsCid = false;
				font.CidWidths = cidWidths;
				font.CidToGidMap = cidToGidMap;
			}
			else
			{
				font.IsCid = true;
				font.UseIdentityEncoding = identityEncoding;
			}

			//to unicode
			object toUnicodeObject = param0["/ToUnicode"] as PdfStreamObject;
			// /ToUnicode is used only when it is a stream.
			PdfStreamObject toUnicodeStream = toUnicodeObject as PdfStreamObject;
			if(toUnicodeStream != null)
			{
				byte[] toUnicodeData = StreamFilters.StreamDecoder.Decode(toUnicodeStream.GetRawStream(), toUnicodeStream.GetDictionary().GetObjectText("/Filter", ""));
				// A parse failure is swallowed; if it leaves UnicodeMap null, the code page 1252
				// fallback below fills it.
				try
				{
					font.ToUnicodeCMap = ToUnicodeMap.Create(toUnicodeData);
					font.UnicodeMap = font.ToUnicodeCMap.GetGlyphNames();
					font.GlyphNames = font.UnicodeMap;
				}
				catch
				{
				}
			}
			else
			{
				// Without ToUnicode, the map comes from the glyph names.
				font.UnicodeMap = FontLoader.GetGlyphTexts(names);
			}

			//fix char codes to unicode
			bool hasUnicode = false;
			// Only the first 256 entries are checked for any non-empty text.
			if (font.UnicodeMap != null)
			{
				for (int unicodeIndex = 0; unicodeIndex < 256; unicodeIndex++)
				{
					if (font.UnicodeMap[unicodeIndex] != null && font.UnicodeMap[unicodeIndex].Length > 0)
					{
						hasUnicode = true;
						break;
					}
				}
			}

			if (!hasUnicode)
			{
				// When no entry has text, each byte maps through code page 1252, so byte 65
				// becomes "A".
				System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
				byte[] codeByte = new byte[1];
				font.UnicodeMap = new string[256];
				for (int codeIndex = 0; codeIndex < font.UnicodeMap.Length; codeIndex++)
				{
					codeByte[0] = (byte)codeIndex;
					font.UnicodeMap[codeIndex] = encoding.GetString(codeByte);
				}
			}

			if (font.Program != null)
			{
				// The program gets the final FontName, which for built-in fonts may be the
				// canonical name.
				font.Program.FontName = font.FontName;
			}

			return font;
		}

		/// <summary>
		/// Decoding order per string token: the ToUnicode map, then glyph-name lookup for simple
		/// encodings, then two-byte identity codes, then Shift-JIS; tokens under any other encoding
		/// type add nothing.
		/// </summary>
		public string DecodeText(byte[] param0, List<int> param1)//param0:raw text stream, param1:array to indexes of extra space char position
		{
			StringBuilder stringBuilder = new StringBuilder();
			
			ArrayList tokens = null;
			// A leading byte of 91 sends the input to the array tokenizer; anything else is
			// treated as one string token.
			if (param0[0] == 91)
			{
				tokens = PdfTokenizer.ParseArrayTokens(param0);
			}
			else
			{
				tokens = new ArrayList();
				tokens.Add(param0);
			}

			// Sum of the counts ToUnicode decoding reports through consumed; it is subtracted from
			// each recorded space position.
			int skipped = 0;
			for (int i = 0; i < tokens.Count; i++)
			{
				byte[] token = (byte[])tokens[i];
				if (PdfTokenizer.GetTokenType(token) == TokenKind.Ev_Numerical_Value)
				{
					double adjustment = PdfTokenizer.ParseReal(token);
					// Only negative adjustments beyond 200 thousandths add a space: -250 gives
					// 0.25 and inserts one, while -150 or +300 do not. No space is added at the
					// start or after an existing space.
					if (Math.Abs(adjustment) / 1000.0 > 0.2 && adjustment < 0.0)
					{
						if (stringBuilder.Length > 0 && stringBuilder[stringBuilder.Length - 1] != ' ')
						{
							stringBuilder.Append(" ");
							param1.Add(stringBuilder.Length - 1 - skipped);
						}
					}
				}
				else if (toUnicodeCMap != null)
				{
					int consumed = 0;
					string value = toUnicodeCMap.DecodeText(token, encodingType, encodingNames, out consumed);
					stringBuilder.Append(value);
					skipped += consumed;
				}
				else
				{
					if (encodingType == FontType.Symbol || encodingType == FontType.ZapfDingbats || encodingType == FontType.Standard || encodingType == FontType.Winansi || encodingType == FontType.MacRoman)
					{
						// Byte 0 of each token is skipped; each later byte maps through
						// encodingNames to a glyph name and then to a Unicode value from the
						// FontLoader tables, and bytes outside the table or with unknown names are
						// dropped.
						for (int j = 1; j < token.Length; j++)
						{
							if (token[j] < encodingNames.Length)
							{
								string glyphName = encodingNames[(int)token[j]];
								int nameIndex = Array.IndexOf<string>(FontLoader.GlyphNames, glyphName);
								if (nameIndex != -1 && nameIndex < FontLoader.GlyphUnicodes.Length)
								{
									ushort unicode = FontLoader.GlyphUnicodes[nameIndex];
									stringBuilder.Append(Convert.ToChar(unicode));
								}
							}
						}
					}
					else
					{
						if (encodingType == FontType.Font_1ByteIdentityH || encodingType == FontType.Font_1ByteIdentityV || encodingType == FontType.Font_2ByteIdentityH || encodingType == FontType.Font_2ByteIdentityV || encodingType == FontType.Font_DLIdent_H)
						{
							// Identity codes are big-endian byte pairs after byte 0: 0x00 0x41
							// gives 65, which appends 'A'.
							for (int k = 1; k < token.Length; k += 2)
							{
								int code = token[k] * 256 + token[k + 1];
								stringBuilder.Append(Convert.ToChar(code));
							}
						}
						else
						{
							if (encodingType == FontType.ShiftJIS)
							{
								// Code page 932 decodes every byte after the first.
								System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(932);
								string text = encoding.GetString(token, 1, token.Length - 1);
								stringBuilder.Append(text);
							}
						}
					}
				}
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// param1 is the line width and param2 the font size; the result holds at least one line.
		/// </summary>
		internal List<string> WrapText(string param0, double param1, double param2)
		{
			int length = 0;
			StringBuilder stringBuilder = new StringBuilder(param0);
			// Tabs become four spaces and every line break becomes a single CR, which
			// GetFittedTextLength treats as a forced break.
			stringBuilder.Replace("\t", "    ");
			stringBuilder.Replace("\r\n", "\r");
			stringBuilder.Replace("\n", "\r");
			param0 = stringBuilder.ToString();
			List<string> list = new List<string>();
			while (true)
			{
				// The width gets 0.01 extra, so a part that fits exactly is not pushed to the next
				// line by rounding.
				length = this.GetFittedTextLength(param0, param1 + 0.01f, param2);
				if (length == 0)
				{
					break;
				}

				string item = param0.Substring(0, length);
				list.Add(item);
				if (length == param0.Length)
				{
					// When the last piece ends in a line break, an empty line follows it.
					if (item.EndsWith("\r"))
					{
						list.Add("");
					}
					break;
				}
				param0 = param0.Substring(length);
			}
			// Empty input gives one empty line.
			if (list.Count == 0)
			{
				list.Add("");
			}
			return list;
		}

		//get the length that can fit to width
		protected virtual int GetFittedTextLength(string param0, double param1, double param2)
		{
			// Returns how many leading characters fit in width param1 at size param2, including
			// leading spaces and the trailing space or CR taken with the last part.
			int length = 0;
			int partLength = 0;
			int leadingSpaces = 0;
			double width = 0;
			char[] separator = new char[]
			{
				' '
			};
			char[] separator2 = new char[]
			{
				' ',
				'\r'
			};
			bool isWord = false;
			bool isFirstWord = true;
			// Leading spaces are cut off before measuring and added back to the result without
			// counting toward the width.
			string rest = param0.TrimStart(separator);
			leadingSpaces = param0.Length - rest.Length;
			do
			{
				// The rest is split into words and single space or CR parts; separator parts are
				// never tested against the width, so trailing spaces stay on the line.
				int separatorIndex = rest.IndexOfAny(separator2);
				string part;
				if (separatorIndex >= 0)
				{
					if (separatorIndex == 0)
					{
						partLength = 1;
						isWord = false;
					}
					else
					{
						partLength = separatorIndex;
						isWord = true;
					}
					part = rest.Substring(0, partLength);
					rest = rest.Substring(partLength);
				}
				else
				{
					part = rest;
					partLength = part.Length;
					rest = "";
					isWord = true;
				}
				double partWidth = MeasureString(part, param2);
				// Example: chars 2 wide each, limit 9, "ab cd": "ab" gives 4, the space gives 6,
				// "cd" would give 10 > 9, so the result is 3 ("ab "). The first word is always
				// taken.
				if (isWord && width + partWidth > param1 && !isFirstWord)
				{
					break;
				}
				width += partWidth;
				length += partLength;
				if (isWord && isFirstWord)
				{
					isFirstWord = false;
					// A first word wider than the line is cut to the characters that fit, and
					// length is reset to that count.
					if (partWidth > param1)
					{
						double charsWidth = 0.0;
						for (length = 0; length < part.Length; length++)
						{
							double charWidth = MeasureString(part.Substring(length, 1), param2);
							if (charsWidth + charWidth > param1)
							{
								break;
							}
							charsWidth += charWidth;
						}
						break;
					}
				}
				// A CR part ends the line and is counted in the result.
				if (part != "" && part[0] == '\r')
				{
					break;
				}
			}
			while (rest != "");
			return length + leadingSpaces;
		}

		/// <summary>
		/// Sum of MeasureChar over each char, in the same units as the font size.
		/// </summary>
		internal double MeasureString(string param0, double param1)//param0:string, param1:font size
		{
			double width = 0;
			for (int i = 0; i < param0.Length; i++)
			{
				width += MeasureChar(param0[i], param1);
			}
			return width;
		}

		internal double MeasureChar(int param0, double param1)//param0:char code, param1:font size
		{
			// 1000 is used for CID codes with no entry in CidWidths; DefaultWidth is not read
			// here.
			int wid = 1000;
			if (IsCid)
			{
				Hashtable hashtable = CidWidths;
				if (hashtable != null)
				{
					string key = "CID:" + param0.ToString(CultureInfo.InvariantCulture);
					if (hashtable[key] != null)
					{
						wid = (int)hashtable[key];
					}
				}
			}
			else
			{
				// The code is cast to a byte, so 0x141 measures as 0x41.
				wid = (int)this.Widths[(byte)param0];
			}
			// Widths are in thousandths: size 12 and width 500 give 12 * 500 / 1000 = 6.
			return param1 * (double)wid / 1000.0;
		}
	}
}
