using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace Cloning
{
	/// <summary>
	/// The TrueType program behind a PDF4NET TrueTypeFont: glyphs and widths of its characters,
	/// the characters used, and the PDF font (PDFEmbed). The tables are read by a font program of
	/// FontFileParsers, from a font file (StreamFontParser) or from GDI (GdiFontParser).
	/// </summary>
	internal abstract class FontParser
	{
		protected FontFileParsers.FontProgram Program;
		internal bool IsFontSubset;
		private List<int> usedGlyphs = new List<int>();

		internal string FriendlyName
		{
			get { return Program.GetFontName(); }
		}

		internal void ReadFontTables()
		{
			Program.Parse();
		}

		/// <summary>
		/// The glyph of a character; -1 when the font has none.
		/// </summary>
		internal int GetGlyphIndex(char c)
		{
			return Program._GetGlyphIndex(c);
		}

		/// <summary>
		/// Records glyphs that text shows by glyph index.
		/// </summary>
		internal void GetGlyphIndex(int[] glyphs)
		{
			foreach (int glyph in glyphs)
				if (!usedGlyphs.Contains(glyph))
					usedGlyphs.Add(glyph);
		}

		internal double GetGlyphWidth(int glyph)
		{
			return Program._GetGlyphWidth(glyph);
		}

		/// <summary>
		/// The advance of a glyph in font units.
		/// </summary>
		internal ushort GetAdvanceWidth(int glyph)
		{
			ushort[] widths = Program.AdvanceWidths;
			return widths.Length == 0 ? (ushort)0 : widths[System.Math.Max(0, System.Math.Min(glyph, widths.Length - 1))];
		}

		internal void AddUsedCharacters(string text)
		{
			Program._AddText(text);
		}

		/// <summary>
		/// The PDF font: with unicode a Type 0 font (Identity-H) over a CIDFontType2 whose /W the
		/// text adds to, else a TrueType font in WinAnsiEncoding; with embed the program is put
		/// in /FontFile2.
		/// </summary>
		internal PDFCosObject PDFEmbed(bool embed, bool unicode)
		{
			FontFileParsers.FontProgram p = Program;
			string baseName = "/" + StreamFilters.StreamDecoder.EncodeName(p.PostScriptName.Length > 0 ? p.PostScriptName : "TrueTypeFont");
			double scale = 1000.0 / p.UnitsPerEm;
			PDFCosObject descriptor = new PDFCosObject();
			PDFDictionary fd = descriptor.Dictionary;
			fd.SetName("/Type", "/FontDescriptor");
			fd.SetName("/FontName", baseName);
			fd.SetInteger("/Flags", p.Symbolic ? 4 : 32);
			fd.SetArray("/FontBBox", new PDFArray(new double[] { p.BoundingBox[0] * scale, p.BoundingBox[1] * scale, p.BoundingBox[2] * scale, p.BoundingBox[3] * scale }));
			fd.SetNumber("/ItalicAngle", p.ItalicAngle);
			fd.SetNumber("/Ascent", p.Ascender * scale);
			fd.SetNumber("/Descent", p.Descender * scale);
			fd.SetNumber("/CapHeight", p.CapHeight * scale);
			fd.SetNumber("/StemV", 80);
			if (embed)
				fd.SetCosObject("/FontFile2", CompressedStream(p.BuildFontFile(), true));
			PDFCosObject font = new PDFCosObject();
			PDFDictionary dictionary = font.Dictionary;
			dictionary.SetName("/Type", "/Font");
			dictionary.SetName("/BaseFont", baseName);
			if (!unicode)
			{
				dictionary.SetName("/Subtype", "/TrueType");
				dictionary.SetName("/Encoding", "/WinAnsiEncoding");
				dictionary.SetInteger("/FirstChar", 32);
				dictionary.SetInteger("/LastChar", 255);
				double[] widths = new double[224];
				System.Text.Encoding ansi = System.Text.Encoding.GetEncoding(1252);
				for (int code = 32; code < 256; code++)
				{
					int glyph = p._GetGlyphIndex(ansi.GetChars(new byte[] { (byte)code })[0]);
					widths[code - 32] = p._GetGlyphWidth(glyph < 0 ? 0 : glyph);
				}
				dictionary.SetArray("/Widths", new PDFArray(widths));
				dictionary.SetCosObject("/FontDescriptor", descriptor);
				return font;
			}
			dictionary.SetName("/Subtype", "/Type0");
			dictionary.SetName("/Encoding", "/Identity-H");
			PDFCosObject cidFont = new PDFCosObject();
			PDFDictionary cid = cidFont.Dictionary;
			cid.SetName("/Type", "/Font");
			cid.SetName("/Subtype", "/CIDFontType2");
			cid.SetName("/BaseFont", baseName);
			PDFDictionary systemInfo = new PDFDictionary();
			systemInfo.SetText("/Registry", "Adobe");
			systemInfo.SetText("/Ordering", "Identity");
			systemInfo.SetInteger("/Supplement", 0);
			cid.SetDictionary("/CIDSystemInfo", systemInfo);
			cid.SetCosObject("/FontDescriptor", descriptor);
			cid.SetNumber("/DW", p._GetGlyphWidth(0));
			cid.SetArray("/W", new PDFArray());
			cid.SetName("/CIDToGIDMap", "/Identity");
			PDFArray descendants = new PDFArray();
			descendants.Add(cidFont);
			dictionary.SetArray("/DescendantFonts", descendants);
			dictionary.SetCosObject("/ToUnicode", CompressedStream(System.Text.Encoding.ASCII.GetBytes(p.CreateToUnicodeCMap()), false));
			return font;
		}

		private static PDFCosObject CompressedStream(byte[] data, bool withLength1)
		{
			PDFCosObject stream = new PDFCosObject();
			stream.Stream = ByteGrids.CharacterMap.EncodeStream(data);
			stream.Dictionary.SetName("/Filter", "/FlateDecode");
			if (withLength1)
				stream.Dictionary.SetInteger("/Length1", data.Length);
			return stream;
		}
	}
}
