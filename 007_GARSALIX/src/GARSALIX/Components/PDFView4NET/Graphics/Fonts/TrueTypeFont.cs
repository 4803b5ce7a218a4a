using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Globalization;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
	public class TrueTypeFont : PDFFontBase
	{
		private FontFileParsers.FontProgram _display;
		private bool _embed;
		private string _font_face;

		#region Constructors
		/// <summary>
		/// This builds a font from an existing font dictionary. With getDetails set, it also loads
		/// the font program from /FontFile2 or by name.
		/// </summary>
		internal TrueTypeFont(PdfStreamObject fontDictionary, bool getDetails)
		{
			SetFontObject(fontDictionary);

			PdfDictionary descriptor = GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);

			if(descriptor == null)
			{
				// A Type0 font keeps its descriptor in its first descendant font.
				PdfArray descendantfonts = fontDictionary.GetDictionary().GetArray("/DescendantFonts", null);
				if(descendantfonts != null)
				{
					PdfDictionary descendant = descendantfonts.GetDictionary(0);
					descriptor = descendant.GetSubDictionary("/FontDescriptor", null);
				}
			}

			_font_face = FontName;
			// Drops the leading '/' of the PDF name.
			if(!string.IsNullOrEmpty(_font_face))
				_font_face = _font_face.Substring(1);

			if(descriptor != null)
			{
				if(getDetails)
				{
					PdfStreamObject fontfile2 = descriptor.GetStreamObject("/FontFile2", null);
					byte[] stream = null;
					if(fontfile2 != null)
						stream = fontfile2.GetDecodedData();
					if(stream != null)
					{
						MemoryStream strmFont = new MemoryStream(stream);
						_display = new FontFileParsers.FontCollectionReader(strmFont);
						_display.Parse();
						// The name inside the font program replaces the dictionary name.
						_font_face = _display.GetFontName();
						strmFont.Close();
					}
					else
					{
						Stream strmFont	= global::Fonts.FontLoader.GetResourceFromBase(FontName, 0);
						_display = new FontFileParsers.FontCollectionReader(strmFont);
						_display.Parse();
						_font_face = _display.GetFontName();
						strmFont = null;
					}
				}
			}

			string name = GetFontObject().GetDictionary().GetObjectText("/BaseFont", "");
			GetFontObject().GetDictionary().SetName("/ResName", name);

			ProcessFontDescriptor();
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font file specified.
		/// </summary>
		/// <param name="trueTypeFontFile">The TrueType font file to load</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		public TrueTypeFont(string trueTypeFontFile, double size, bool embed)
			: this(trueTypeFontFile, size, embed, false)
		{
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font file specified.
		/// </summary>
		/// <param name="trueTypeFontFile">The TrueType font file to load</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		/// <param name="unicode">create a unicode font</param>
		public TrueTypeFont(string trueTypeFontFile, double size, bool embed, bool unicode)
		{
			// The file stays open only while InitFont parses it, so everything needed must be read
			// before the using block ends.
			using(FileStream file = new FileStream(trueTypeFontFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				this.Size		= size;
				_display		= new FontFileParsers.FontCollectionReader(file);
				InitFont(embed, unicode);
			}
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font collection specified.
		/// </summary>
		/// <param name="trueTypeCollectionFile">The TrueType font collection file to load</param>
		/// <param name="fontIndex">The font to extract from the collection</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		/// <param name="unicode">create a unicode font</param>
		public TrueTypeFont(string trueTypeCollectionFile, int fontIndex, double size, bool embed, bool unicode)
		{
			using(FileStream file = new FileStream(trueTypeCollectionFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				this.Size		= size;
				_display		= new FontFileParsers.FontCollectionReader(file);
				(_display as FontFileParsers.FontCollectionReader).SetCollectionIndex(fontIndex);
				InitFont(embed, unicode);
			}
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font stream specified.
		/// </summary>
		/// <param name="trueTypeFontStream">The TrueType font stream</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		public TrueTypeFont(Stream trueTypeFontStream, double size, bool embed)
			: this(trueTypeFontStream, size, embed, false)
		{
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font stream specified.
		/// </summary>
		/// <param name="trueTypeFontStream">The TrueType font stream</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		/// <param name="unicode">create a unicode font</param>
		public TrueTypeFont(Stream trueTypeFontStream, double size, bool embed, bool unicode)
		{
			this.Size		= size;
			_display		= new FontFileParsers.FontCollectionReader(trueTypeFontStream);
			InitFont(embed, unicode);
		}

		/// <summary>
		/// Creates a TrueTypeFont from the true type font collection specified.
		/// </summary>
		/// <param name="trueTypeCollectionStream">The TrueType font collection stream</param>
		/// <param name="fontIndex">The font to extract from the collection</param>
		/// <param name="size">The starting size of the font</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		/// <param name="unicode">create a unicode font</param>
		public TrueTypeFont(Stream trueTypeCollectionStream, int fontIndex, double size, bool embed, bool unicode)
		{
			this.Size		= size;
			_display		= new FontFileParsers.FontCollectionReader(trueTypeCollectionStream);
			(_display as FontFileParsers.FontCollectionReader).SetCollectionIndex(fontIndex);
			InitFont(embed, unicode);
		}

		/// <summary>
		/// Creates a TrueTypeFont from a .Net font object
		/// </summary>
		/// <param name="font">.Net font object</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		public TrueTypeFont(Font font, bool embed)
			: this(font, embed, false)
		{
		}

		/// <summary>
		/// Creates a TrueTypeFont from a .Net font object
		/// </summary>
		/// <param name="font">.Net font object</param>
		/// <param name="embed">Embeded the font into the PDF document</param>
		/// <param name="unicode">create a unicode font</param>
		public TrueTypeFont(Font font, bool embed, bool unicode)
		{
			this.Size			= font.SizeInPoints;
			_display			= new FontFileParsers.GdiFontTableReader(font);
			InitFont(embed, unicode);
		}

		/// <summary>
		/// Creates a TrueTypeFont from an existing TrueTypeFont object
		/// </summary>
		/// <param name="font">TrueTypeFont</param>
		/// <param name="size">the starting font size</param>
		public TrueTypeFont(TrueTypeFont font, double size)
		{
			this.Size		= size;
			// Shares the source font's dictionary and program. Only the size differs.
			SetFontObject(font.GetFontObject());

			_display		= font.GetFontProgram();
			_font_face		= font.Name;

			ProcessFontDescriptor();
		}
		#endregion

		#region Properties
		internal FontFileParsers.FontProgram GetFontProgram()
		{
			return _display;
		}

		internal void SetFontProgram(FontFileParsers.FontProgram value)
		{
			_display = value;
		}
	
		/// <summary>
		/// This only acts while embedding is on. Once it is turned off, a later call cannot turn it
		/// back on.
		/// </summary>
		internal void ApplySubsetting(bool value)
		{
			if(_embed)
			{
				_embed = value;
				_display.SetSubset(_embed);
				if(!_embed)
				{
					string name = this.GetFontObject().GetDictionary().GetObjectText("/BaseFont", "");
					// Without subsetting, the "ABCDEF+" tag is removed from the base font name.
					// For example, "/ABCDEF+Arial" becomes "/Arial".
					int p = name.IndexOf("+");
					if(p >= 0)
						name = "/" + name.Substring(p+1);
					this.GetFontObject().GetDictionary().SetName("/BaseFont", name);
				}		    
			}
		}

		internal override double GetCapHeight()
		{
			double height = 750;
			PdfDictionary descriptor = null;
			if(IsTrueType() == true)
				descriptor = this.GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);
			else
			{
				PdfArray descendantfonts = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null);
				PdfStreamObject descendant = descendantfonts.GetReference(0);
				descriptor = descendant.GetDictionary().GetSubDictionary("/FontDescriptor", null);
			}

			height = descriptor.GetNumber("/CapHeight", -1);
			// Values under 100, including the default of -1, are treated as missing. CapHeight
			// falls back to Ascent, and then to 750.
			if(height < 100)
			{
				height = descriptor.GetNumber("/Ascent", -1);
				if(height < 100)
					height = 750;
			}
			// Descriptor metrics are in thousandths of the font size. For example, size 12 with a
			// CapHeight of 700 gives 8.4.
			return this.Size * height / 1000;
		}

		internal override bool IsTrueType()
		{
			return (this.GetFontObject().GetDictionary().GetObjectText("/Subtype", "") == "/TrueType");
		}

		/// <summary>
		/// Gets the name of the font
		/// </summary>
		public string Name
		{
			get { return _font_face; }
		}
		#endregion

		#region Private Methods
		private void InitFont(bool embed, bool unicode)
		{
			// This marks the font so that ApplySubsetting can later change it. The embed argument
			// only affects the dictionary that is created.
			_embed	= true;
			_display.Parse();
			_font_face = _display.GetFontName();
			// The name must be read after Parse, because the program supplies it.
			SetFontObject(_display.CreateFontDictionary(embed, unicode));
			string name = this.GetFontObject().GetDictionary().GetObjectText("/BaseFont", "");
			// The resource name follows the base font name.
			GetFontObject().GetDictionary().SetName("/ResName", name);

			ProcessFontDescriptor();
		}

		/// <summary>
		/// Create a font resource for an existing page
		/// </summary>
		/// <param name="unicode">create an unicode font</param>
		/// <returns>TrueTypeFont object</returns>
		internal TrueTypeFont CreateSubset(bool unicode)
		{
			// With getDetails false, the new resource loads no program of its own; it is given
			// this one below.
			TrueTypeFont pFntResource = new TrueTypeFont(this.GetFontObject(), false);

			// We need to fetch the display object to complete font information
			if(_display == null)
			{
				PdfDictionary fntDescriptor = this.GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);
				if(fntDescriptor != null)
				{
					// try to fetch embedded true-type font
					PdfStreamObject fontfile2 = fntDescriptor.GetStreamObject("/FontFile2", null);
					if(fontfile2 != null)
					{
						MemoryStream strmFont = new MemoryStream(fontfile2.GetDecodedData());
						_display = new FontFileParsers.FontCollectionReader(strmFont);
						_display.Parse();
						strmFont = null;
					}
					else
					{
						// otherwise load the true-type font by its name
						Stream strmFont = global::Fonts.FontLoader.GetResourceFromBase(FontName, 0);
						_display = new FontFileParsers.FontCollectionReader(strmFont);
						_display.Parse();
						strmFont = null;
					}
				}
			}

			if(_display != null)
			{
				pFntResource.SetFontProgram(_display);
				// Subset resources are always created with embedding enabled, whatever this font's
				// embed setting is.
				pFntResource.SetFontObject(_display.CreateFontDictionary(true, unicode));
				pFntResource.Size = this.Size;
				pFntResource.ProcessFontDescriptor();

				// Use the base font name as the resource name
				string name = pFntResource.GetFontObject().GetDictionary().GetObjectText("/BaseFont", "");
				pFntResource.GetFontObject().GetDictionary().SetName("/ResName", name);
			}
			return pFntResource;			
		}

		private void ProcessFontDescriptor()
		{
			PdfDictionary descriptor	= this.GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);

			if(descriptor == null)
			{
				PdfArray descfonts = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null);
				if(descfonts != null)
				{
					PdfDictionary descfont	= descfonts.GetDictionary(0);
					if(descfont != null)
						descriptor = descfont.GetSubDictionary("/FontDescriptor", null);
				}
			}

			if(descriptor != null)
			{
				StreamFilters.StreamDecoder.DecodeName(descriptor.GetObjectText("/FontName", "/").Substring(1));
				descriptor.GetObjectText("/FontBBox", "[0 0 0 0]");
				descriptor.GetNumber("/Ascent", 0);
				descriptor.GetNumber("/Descent", 0);
				descriptor.GetNumber("/Leading", 0);
				descriptor.GetNumber("/CapHeight", 0);
				descriptor.GetNumber("/XHeight", 0);
				descriptor.GetNumber("/StemV", 0);
				descriptor.GetNumber("/StemH", 0);
				descriptor.GetNumber("/AvgWidth", 0);
				descriptor.GetNumber("/MaxWidth", 0);
			}
		}

		internal override bool CanEncode(string pszText)
		{
			bool bText = true;
			// Empty or null text, or a font without a loaded program, is always reported as
			// encodable.
			if((!string.IsNullOrEmpty(pszText)) && (_display != null))
			{
				for(int i = 0; i < pszText.Length; i++)
				{
					int gid = _display._GetGlyphIndex(pszText[i]);
					// A space is accepted even when the font has no glyph for it.
					if((gid < 0) && (pszText[i] != ' '))
					{
						bText = false;
						break;
					}
				}
			}
			return bText;
		}
    
		internal override byte[] EncodeText(string text)
		{
			byte[] bytesToDraw = null;

			if(IsTrueType() == true)
			{
				// Simple TrueType fonts draw a literal string of single bytes in code page 1252, or
				// in MacRoman when that is the base encoding.
				text				= "(" + this.EscapeText(text) + ")";
				System.Text.Encoding winEnc		= System.Text.Encoding.GetEncoding(1252);
				bytesToDraw			= winEnc.GetBytes(text);

				string BaseEncoding			= "";
				PdfDictionary objEncodingDictionary	= this.GetFontObject().GetDictionary().GetSubDictionary("/Encoding", null);
				if(objEncodingDictionary != null)
					BaseEncoding			= objEncodingDictionary.GetObjectText("/BaseEncoding", "");
				else
					BaseEncoding			= this.GetFontObject().GetDictionary().GetObjectText("/Encoding", "");

				if(BaseEncoding == "/MacRomanEncoding")
				{
					bytesToDraw			= System.Text.Encoding.GetEncoding(10000).GetBytes(text);
				}
			}
			else
			{
				StringBuilder builder = new StringBuilder("<");
				for(int i = 0; i < text.Length; i++)
				{
					int gid = _display._GetGlyphIndex(text[i]);
					// Characters without a glyph are dropped from the hex string rather than
					// encoded.
					if(gid >= 0)
						builder.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}{1:X02}", ((gid >> 8) & 0xFF), (gid & 0xFF));
				}
				builder.Append(">");
				bytesToDraw = System.Text.Encoding.ASCII.GetBytes(builder.ToString());
			}
			return bytesToDraw;
		}

		internal override void AddGlyphWidths(string text)
		{
			// The font program records the text so that the glyphs it needs are known when the
			// program is embedded.
			if(_display != null)
				_display._AddText(text);

			if(!IsTrueType())
			{
				PdfArray DescendantFonts = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null);
				PdfStreamObject DescendantFontDictionary	= DescendantFonts.GetReference(0);
				PdfArray W = DescendantFontDictionary.GetDictionary().GetArray("/W", null);

				for(int i = 0; i < text.Length; i++)
				{
					bool pushWidth	= false;
					int gid			= _display._GetGlyphIndex(text[i]);
					if(gid >= 0)
					{
						// /W holds two forms of entry: "first [w1 w2 ...]" and "first last w". The
						// loop detects which form it is by whether the element after the start
						// code is a number or an array.
						for(int k = 0; k < W.Length; k++)
						{
							double s = W.GetNumber(k);
							PdfNumber r1 = W.GetItem(k+1) as PdfNumber;
							if(r1 != null)
							{
								if((s <= gid) && (gid <= r1.Value))
								{
									pushWidth = true;
									break;
								}
								else
									k += 2;
							}
							else
							{
								PdfArray r2 = W.GetArray(k+1);
								if(r2 != null)
								{
									// An array entry covers the codes from s to s + count - 1. For
									// example, "10 [500 600]" covers codes 10 and 11.
									if((s <= gid) && (gid < (s + r2.Length)))
									{
										pushWidth = true;
										break;
									}
									else
										k++;
								}
							}
						}
						// A missing glyph gets its own one-element group "gid [w]". Later calls
						// then find it and add no duplicate.
						if(pushWidth == false)
						{
							double glyphwidth = _display._GetGlyphWidth(gid);
							PdfArray NewGroup = new PdfArray(new double[]{glyphwidth});
							W.Add(new PdfNumber(gid));
							W.Add(NewGroup);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the width of the specified character
		/// </summary>
		/// <param name="charCode">The character</param>
		/// <returns>The character width</returns>
		public override double GetCharWidth(char charCode)
		{
			double width = 0;
			if(_display != null)
			{
				// A glyph lookup on the program is used when one is loaded. Otherwise the /Widths
				// array is indexed from /FirstChar.
				int gid = _display._GetGlyphIndex(charCode);
				width = _display._GetGlyphWidth(gid);
			}
			else
			{
				int firstChar = this.GetFontObject().GetDictionary().GetInt("/FirstChar", 0);
				PdfArray widths = this.GetFontObject().GetDictionary()["/Widths"] as PdfArray;
				if(widths != null)
				{
					// Codes outside the /Widths range give a width of 0. For example, with
					// FirstChar 32, code 65 reads entry 33.
					int index = charCode - firstChar;
					if((index >= 0) && (index < widths.Length))
						width = widths.GetNumber(index);
					else
						width = 0;
				}
			}
			return width;
		}

		// Embeds the pending font programs of the resources and of nested form XObjects
		internal static void EmbedFontPrograms(PdfDictionary objForm)
		{
			PdfDictionary fonts = objForm.GetSubDictionary("/Font", null);
			if(fonts != null)
			{
				string[] f = fonts.GetKeys();
				for(int j = 0; j < f.Length; j++)
				{
					PdfDictionary o = fonts.GetSubDictionary(f[j], null);
					if(o!= null)
					{
						// The marker entry holds the pending FontProgram. Only fonts that still
						// carry it get a program embedded.
						PDFCustomObject cidFontHack = o["/PDFVIEW4NET:TTP"] as PDFCustomObject;
						if(cidFontHack != null)
						{
							FontFileParsers.FontProgram stream = cidFontHack.Value as FontFileParsers.FontProgram;
							byte[] font = stream.BuildFontFile();
							bool tag = stream.IsSubset();
							byte[] cidset = stream.GetCidSet();


							string base_font = o.GetObjectText("/BaseFont", "");
							if(!tag)
							{
								// Drops the leading slash, the six-letter subset tag and the '+',
								// which is 8 characters. For example, "/ABCDEF+Arial" becomes
								// "/Arial". The PDF convention is that only subset fonts carry
								// this tag.
								base_font = "/" + base_font.Substring(8);
								o.SetName("/BaseFont", base_font);
							}

							PdfDictionary fontdescriptor = o.GetSubDictionary("/FontDescriptor", null);

							if(fontdescriptor == null)
							{
								PdfArray fonts2 = o.GetArray("/DescendantFonts", null);
								if(fonts2 != null)
								{
									// From here on, o refers to the descendant CIDFont, because a
									// Type0 font keeps its descriptor there.
									o = fonts2.GetDictionary(0);
									if(o != null)
										fontdescriptor = o.GetSubDictionary("/FontDescriptor", null);
								}
							}

							if(fontdescriptor != null)
							{
								fontdescriptor.SetName("/FontName", base_font);

								PdfStreamObject fontfile2 = new PdfStreamObject();
								fontfile2.SetRawStream(ByteGrids.CharacterMap.EncodeStream(font));
								fontfile2.GetDictionary().SetName("/Filter", "/FlateDecode");
								// Length1 holds the uncompressed size of the font program. The
								// stream itself is stored Flate-compressed.
								fontfile2.GetDictionary().SetInt("/Length1", font.Length);
								fontdescriptor.SetStreamObject("/FontFile2", fontfile2);

								// A CIDSet is only rewritten when the descriptor already has one.
								// It is rebuilt from the program's current glyph set.
								if(fontdescriptor["/CIDSet"] != null)
								{
									PdfStreamObject cid = new PdfStreamObject();
									cid.SetRawStream(ByteGrids.CharacterMap.EncodeStream(cidset));
									cid.GetDictionary().SetName("/Filter", "/FlateDecode");
									fontdescriptor["/CIDSet"] = cid;
								}
							}
							// Removing the marker stops a later call from embedding this font
							// again.
							o["/PDFVIEW4NET:TTP"] = null;
						}
					}
				}
			}

			PdfDictionary formxobjects = objForm.GetSubDictionary("/XObject", null);
			if(formxobjects != null)
			{
				string[] keys = formxobjects.GetKeys();
				for(int i = 0; i < keys.Length; i++)
				{
					PdfDictionary o = formxobjects.GetSubDictionary(keys[i], null);
					if(o != null)
					{
						string subtype = o.GetObjectText("/Subtype", "");
						if(subtype == "/Form")
						{
							// Form XObjects carry their own resources, so their fonts are handled
							// by recursing into them.
							objForm = o.GetSubDictionary("/Resources", null);
							if(objForm != null)
								EmbedFontPrograms(objForm);
						}
					}
				}
			}
		}
		#endregion
	}
}
