using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CharacterSets;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace Fonts
{
	/// <summary>
	/// What the fonts of a page need besides their own dictionaries: the glyph names of the
	/// standard encodings and their Unicode values, the standard 14 fonts (names, metrics and the
	/// installed font file to draw them with), /Differences, and /W arrays of CID fonts.
	/// </summary>
	internal static partial class FontLoader
	{
		/// <summary>
		/// Names by which each standard font (in PdfFilterHelper.FontNames order) may be asked
		/// for, each followed by '*'.
		/// </summary>
		internal static readonly string[] StandardFontAliases =
		{
			"Helvetica*Arial*ArialMT*", "Helvetica-Bold*Arial,Bold*Arial-BoldMT*", "Helvetica-Oblique*Arial,Italic*Arial-ItalicMT*", "Helvetica-BoldOblique*Arial,BoldItalic*Arial-BoldItalicMT*",
			"Times-Roman*TimesNewRoman*TimesNewRomanPSMT*", "Times-Bold*TimesNewRoman,Bold*TimesNewRomanPS-BoldMT*", "Times-Italic*TimesNewRoman,Italic*TimesNewRomanPS-ItalicMT*", "Times-BoldItalic*TimesNewRoman,BoldItalic*TimesNewRomanPS-BoldItalicMT*",
			"Courier*CourierNew*CourierNewPSMT*", "Courier-Bold*CourierNew,Bold*CourierNewPS-BoldMT*", "Courier-Oblique*CourierNew,Italic*CourierNewPS-ItalicMT*", "Courier-BoldOblique*CourierNew,BoldItalic*CourierNewPS-BoldItalicMT*",
			"Symbol*", "ZapfDingbats*",
		};

		/// <summary>
		/// The standard font names, as PdfFilterHelper.FontNames without the slash, and their
		/// ascents, descents and cap heights.
		/// </summary>
		internal static readonly string[] StandardFontNames = Array.ConvertAll(PdfFilterHelper.FontNames, name => name.Substring(1));
		internal static readonly double[] StandardAscents = PdfFilterHelper.Ascents;
		internal static readonly double[] StandardDescents = PdfFilterHelper.Descents;
		internal static readonly double[] StandardCapHeights = PdfFilterHelper.CapHeights;

		// Installed TrueType fonts that draw the standard fonts, by the same index: the Windows
		// core fonts, Liberation, then DejaVu. The glyph source draws TrueType outlines.
		private static readonly string[][] StandardFiles =
		{
			new[] { "ArialMT", "LiberationSans-Regular", "DejaVuSans" }, new[] { "Arial-BoldMT", "LiberationSans-Bold", "DejaVuSans-Bold" }, new[] { "Arial-ItalicMT", "LiberationSans-Italic", "DejaVuSans-Oblique" }, new[] { "Arial-BoldItalicMT", "LiberationSans-BoldItalic", "DejaVuSans-BoldOblique" },
			new[] { "TimesNewRomanPSMT", "LiberationSerif-Regular", "DejaVuSerif" }, new[] { "TimesNewRomanPS-BoldMT", "LiberationSerif-Bold", "DejaVuSerif-Bold" }, new[] { "TimesNewRomanPS-ItalicMT", "LiberationSerif-Italic", "DejaVuSerif-Italic" }, new[] { "TimesNewRomanPS-BoldItalicMT", "LiberationSerif-BoldItalic", "DejaVuSerif-BoldItalic" },
			new[] { "CourierNewPSMT", "LiberationMono-Regular", "DejaVuSansMono" }, new[] { "CourierNewPS-BoldMT", "LiberationMono-Bold", "DejaVuSansMono-Bold" }, new[] { "CourierNewPS-ItalicMT", "LiberationMono-Italic", "DejaVuSansMono-Oblique" }, new[] { "CourierNewPS-BoldItalicMT", "LiberationMono-BoldItalic", "DejaVuSansMono-BoldOblique" },
			new[] { "SymbolMT", "DejaVuSans" }, new[] { "Wingdings-Regular", "DejaVuSans" },
		};

		// Glyph names of WinAnsiEncoding from code 32 on.
		private static readonly string[] WinAnsiNames = ("space exclam quotedbl numbersign dollar percent ampersand quotesingle parenleft parenright asterisk plus comma hyphen period slash zero one two three four five six seven eight nine colon semicolon less equal greater question " +
			"at A B C D E F G H I J K L M N O P Q R S T U V W X Y Z bracketleft backslash bracketright asciicircum underscore grave a b c d e f g h i j k l m n o p q r s t u v w x y z braceleft bar braceright asciitilde bullet " +
			"Euro bullet quotesinglbase florin quotedblbase ellipsis dagger daggerdbl circumflex perthousand Scaron guilsinglleft OE bullet Zcaron bullet bullet quoteleft quoteright quotedblleft quotedblright bullet endash emdash tilde trademark scaron guilsinglright oe bullet zcaron Ydieresis " +
			"space exclamdown cent sterling currency yen brokenbar section dieresis copyright ordfeminine guillemotleft logicalnot hyphen registered macron degree plusminus twosuperior threesuperior acute mu paragraph periodcentered cedilla onesuperior ordmasculine guillemotright onequarter onehalf threequarters questiondown " +
			"Agrave Aacute Acircumflex Atilde Adieresis Aring AE Ccedilla Egrave Eacute Ecircumflex Edieresis Igrave Iacute Icircumflex Idieresis Eth Ntilde Ograve Oacute Ocircumflex Otilde Odieresis multiply Oslash Ugrave Uacute Ucircumflex Udieresis Yacute Thorn germandbls " +
			"agrave aacute acircumflex atilde adieresis aring ae ccedilla egrave eacute ecircumflex edieresis igrave iacute icircumflex idieresis eth ntilde ograve oacute ocircumflex otilde odieresis divide oslash ugrave uacute ucircumflex udieresis yacute thorn ydieresis").Split(' ');

		// Names of StandardEncoding and MacRomanEncoding that WinAnsiEncoding lacks, with their
		// Unicode values.
		private static readonly string[] ExtraNames = { "fraction", "fi", "fl", "dotlessi", "Lslash", "lslash", "ring", "breve", "dotaccent", "hungarumlaut", "ogonek", "caron", "minus", "currency1" };
		private static readonly ushort[] ExtraCodes = { 0x2044, 0xFB01, 0xFB02, 0x0131, 0x0141, 0x0142, 0x02DA, 0x02D8, 0x02D9, 0x02DD, 0x02DB, 0x02C7, 0x2212, 0x00A4 };

		/// <summary>
		/// Glyph names (GlyphNames) and their Unicode values (GlyphUnicodes), entry by entry.
		/// </summary>
		internal static readonly string[] GlyphNames;
		internal static readonly ushort[] GlyphUnicodes;

		private static readonly Dictionary<FontType, string[]> encodings = new Dictionary<FontType, string[]>();

		static FontLoader()
		{
			List<string> names = new List<string>();
			List<ushort> codes = new List<ushort>();
			System.Text.Encoding ansi = System.Text.Encoding.GetEncoding(1252);
			for (int i = 0; i < WinAnsiNames.Length; i++)
			{
				// Codes that WinAnsiEncoding leaves unused are shown as bullets; only code 149
				// is the bullet itself.
				if (names.Contains(WinAnsiNames[i]) || (WinAnsiNames[i] == "bullet" && i + 32 != 149))
					continue;
				names.Add(WinAnsiNames[i]);
				codes.Add(ansi.GetChars(new byte[] { (byte)(i + 32) })[0]);
			}
			names.AddRange(ExtraNames);
			codes.AddRange(ExtraCodes);
			GlyphNames = names.ToArray();
			GlyphUnicodes = codes.ToArray();
		}

		/// <summary>
		/// The kind of encoding an /Encoding name gives.
		/// </summary>
		internal static FontType GetEncodingType(string encodingName)
		{
			switch (encodingName)
			{
				case "/WinAnsiEncoding": return FontType.Winansi;
				case "/MacRomanEncoding": return FontType.MacRoman;
				case "/MacExpertEncoding": return FontType.AnsiExpert;
				case "/StandardEncoding":
				case "": return FontType.Standard;
				case "/Identity-H": return FontType.Font_2ByteIdentityH;
				case "/Identity-V": return FontType.IdentityV;
				default: return FontType.Custom;
			}
		}

		/// <summary>
		/// The glyph name of each code 0 to 255 in an encoding (WinAnsi, MacRoman, else
		/// StandardEncoding); codes without one are ".notdef".
		/// </summary>
		internal static string[] GetEncodingNames(FontType encoding)
		{
			if (encoding != FontType.Winansi && encoding != FontType.MacRoman)
				encoding = FontType.Standard;
			string[] names;
			lock (encodings)
			{
				if (!encodings.TryGetValue(encoding, out names))
				{
					names = new string[256];
					for (int i = 0; i < 256; i++)
						names[i] = ".notdef";
					if (encoding == FontType.Winansi)
						Array.Copy(WinAnsiNames, 0, names, 32, WinAnsiNames.Length);
					else if (encoding == FontType.MacRoman)
					{
						System.Text.Encoding mac = System.Text.Encoding.GetEncoding(10000);
						for (int code = 32; code < 256; code++)
						{
							int index = Array.IndexOf(GlyphUnicodes, (ushort)mac.GetChars(new byte[] { (byte)code })[0]);
							if (index >= 0)
								names[code] = GlyphNames[index];
						}
					}
					else
					{
						foreach (string pair in App.Internals.StandardEncodingProvider.StandardEncodingNames.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
						{
							int star = pair.LastIndexOf('*');
							names[int.Parse(pair.Substring(star + 1), CultureInfo.InvariantCulture)] = pair.Substring(0, star);
						}
					}
					encodings[encoding] = names;
				}
			}
			return (string[])names.Clone();
		}

		/// <summary>
		/// Applies a /Differences array to the glyph names: a number sets the next code, each name
		/// after it replaces the name of that code and moves on.
		/// </summary>
		internal static string[] ApplyDifferences(string fontName, string[] names, PdfArray differences)
		{
			string[] result = (string[])names.Clone();
			int code = 0;
			for (int i = 0; i < differences.Length; i++)
			{
				PdfNumber number = differences[i] as PdfNumber;
				PdfName name = differences[i] as PdfName;
				if (number != null)
					code = (int)number.Value;
				else if (name != null && code >= 0 && code < result.Length)
					result[code++] = StreamFilters.StreamDecoder.DecodeName(name.Value.Substring(1));
			}
			return result;
		}

		/// <summary>
		/// The widths of a standard font for each code, by the glyph name the code has.
		/// </summary>
		internal static double[] GetStandardWidths(int standardFontIndex, string[] names)
		{
			double[] widths = new double[256];
			double[] byAnsiCode = PdfFilterHelper.CharWidths[standardFontIndex];
			for (int code = 0; code < names.Length && code < 256; code++)
			{
				int index = Array.IndexOf(WinAnsiNames, names[code]);
				widths[code] = index >= 0 && index + 32 < byAnsiCode.Length ? byAnsiCode[index + 32] : 0;
			}
			return widths;
		}

		/// <summary>
		/// The text of each glyph name: by the name table, "uniXXXX" or "uXXXX[XX]"; a one-letter
		/// name stands for itself. Other names give null.
		/// </summary>
		internal static string[] GetGlyphTexts(string[] names)
		{
			string[] result = new string[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				if (name == null)
					continue;
				int dot = name.IndexOf('.');
				if (dot > 0)
					name = name.Substring(0, dot);
				int index = Array.IndexOf(GlyphNames, name);
				int value;
				if (index >= 0)
					result[i] = ((char)GlyphUnicodes[index]).ToString();
				else if (name.StartsWith("uni") && name.Length >= 7 && int.TryParse(name.Substring(3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
					result[i] = ((char)value).ToString();
				else if (name.StartsWith("u") && name.Length >= 5 && name.Length <= 7 && int.TryParse(name.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) && value <= 0x10FFFF)
					result[i] = char.ConvertFromUtf32(value);
				else if (name.Length == 1)
					result[i] = name;
			}
			return result;
		}

		/// <summary>
		/// The widths of a CID font's /W array ("[c [w1 w2 ...] cfirst clast w ...]"), keyed
		/// "CID:" and the CID as the renderers and text extraction look them up.
		/// </summary>
		internal static Hashtable ParseCidWidths(string wArray, double defaultWidth)
		{
			Hashtable widths = new Hashtable();
			List<object> items = new List<object>();
			List<double> group = null;
			int depth = 0;
			foreach (string token in wArray.Replace("[", " [ ").Replace("]", " ] ").Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			{
				double value;
				if (token == "[")
				{
					if (++depth == 2)
						group = new List<double>();
				}
				else if (token == "]")
				{
					if (depth-- == 2)
					{
						items.Add(group);
						group = null;
					}
				}
				else if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					if (group != null)
						group.Add(value);
					else
						items.Add(value);
				}
			}
			for (int i = 0; i + 1 < items.Count; )
			{
				int first = (int)(double)items[i];
				List<double> list = items[i + 1] as List<double>;
				if (list != null)
				{
					for (int k = 0; k < list.Count; k++)
						widths["CID:" + (first + k).ToString(CultureInfo.InvariantCulture)] = list[k];
					i += 2;
				}
				else if (i + 2 < items.Count && items[i + 2] is double)
				{
					int last = (int)(double)items[i + 1];
					for (int cid = first; cid <= last && cid - first < 65536; cid++)
						widths["CID:" + cid.ToString(CultureInfo.InvariantCulture)] = (double)items[i + 2];
					i += 3;
				}
				else
					break;
			}
			return widths;
		}

		/// <summary>
		/// The path of the installed TrueType file that draws a font: the file for a standard font,
		/// a file named after the font, or else Times (serif fonts, flag 2) or Helvetica. Null when
		/// none is installed.
		/// </summary>
		internal static string FindFontFile(string fontName, int flags, string ordering, out FontSourceKind kind)
		{
			kind = FontSourceKind.None;
			lock (typeof(FontLoader))
			{
				if (installedFonts == null)
					installedFonts = FindInstalledFonts(0);
			}
			string name = (fontName ?? "").TrimStart('/');
			if (name.Length > 7 && name[6] == '+')
				name = name.Substring(7);
			List<string> wanted = new List<string>();
			for (int i = 0; i < StandardFontAliases.Length; i++)
				if (StandardFontAliases[i].IndexOf(name + "*", StringComparison.OrdinalIgnoreCase) >= 0)
					wanted.AddRange(StandardFiles[i]);
			wanted.Add(name);
			wanted.AddRange(StandardFiles[(flags & 2) != 0 ? 4 : 0]);
			string path;
			foreach (string candidate in wanted)
				if (installedFonts.TryGetValue(Normalize(candidate), out path) && IsTrueType(path))
					return path;
			return null;
		}

		private static bool IsTrueType(string path)
		{
			string extension = Path.GetExtension(path).ToLowerInvariant();
			return extension == ".ttf" || extension == ".ttc";
		}

		/// <summary>
		/// The installed font file that draws a font, read into memory; a sans font stands in
		/// when there is no better match.
		/// </summary>
		internal static Stream OpenFontFile(string fontName, int index)
		{
			FontSourceKind kind;
			string path = FindFontFile(fontName, 0, null, out kind);
			return path != null ? new MemoryStream(File.ReadAllBytes(path)) : GetResourceFromBase(fontName, index);
		}
	}
}
