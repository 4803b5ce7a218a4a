/*
 * Parses a TrueType or OpenType font program and exposes what glyph drawing needs. TryParse must
 * run first: it rewinds the stream, lets the base reader parse the tables, copies units per em and
 * advance widths, and keeps the raw 'glyf' and 'loca' bytes. It also turns 'cmap' into sorted
 * code-to-glyph subtables and 'post' into one name per glyph. After that, CharacterMapToUse and
 * LookupGlyphByName answer from those decoded tables, and GetGlyph uses 'loca' to cut one glyph's
 * bytes out of 'glyf' and decodes them as a simple or composite outline. CFF outlines are not
 * decoded here; GetCffParser hands the 'CFF ' table to a separate parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GARSALIX.Components.PDFView4NET;

namespace Fonts
{
	/// <summary>
	/// Reads a TrueType or OpenType font program for drawing its glyphs: the tables the font
	/// program loads, plus the cmap subtables, the glyph names of 'post' and the outlines of
	/// 'glyf'. An OpenType font with CFF outlines hands them to a CffParser.
	/// </summary>
	internal class FontFileParser : FontFileParsers.FontCollectionReader
	{
		/// <summary>
		/// Holds only the units per em that TryParse copies from the parsed font; outline
		/// coordinates are in these units.
		/// </summary>
		internal class HeadTable
		{
			internal ushort unitsPerEm;
		}

		internal class MetricTable
		{
			/// <summary>
			/// Advance width per glyph as the base reader supplies it, set by TryParse.
			/// </summary>
			internal ushort[] advanceWidth;
		}

		// The 258 standard Macintosh glyph names that 'post' tables refer to by index.
		private static readonly string[] MacGlyphNames = (".notdef .null nonmarkingreturn space exclam quotedbl numbersign dollar percent ampersand quotesingle parenleft parenright asterisk plus comma hyphen period slash zero one two three four five six seven eight nine colon semicolon less equal greater question at A B C D E F G H I J K L M N O P Q R S T U V W X Y Z bracketleft backslash bracketright asciicircum underscore grave a b c d e f g h i j k l m n o p q r " +
			"s t u v w x y z braceleft bar braceright asciitilde Adieresis Aring Ccedilla Eacute Ntilde Odieresis Udieresis aacute agrave acircumflex adieresis atilde aring ccedilla eacute egrave ecircumflex edieresis iacute igrave icircumflex idieresis ntilde oacute ograve ocircumflex odieresis otilde uacute ugrave ucircumflex udieresis dagger degree cent sterling section bullet paragraph germandbls registered copyright trademark acute dieresis notequal AE Oslash infinity plusminus lessequal greaterequal yen mu partialdiff summation product pi integral ordfeminine ordmasculine Omega ae oslash questiondown exclamdown logicalnot radical florin approxequal Delta guillemotleft guillemotright ellipsis " +
			"nonbreakingspace Agrave Atilde Otilde OE oe endash emdash quotedblleft quotedblright quoteleft quoteright divide lozenge ydieresis Ydieresis fraction currency guilsinglleft guilsinglright fi fl daggerdbl periodcentered quotesinglbase quotedblbase perthousand Acircumflex Ecircumflex Aacute Edieresis Egrave Iacute Icircumflex Idieresis Igrave Oacute Ocircumflex apple Ograve Uacute Ucircumflex Ugrave dotlessi circumflex tilde macron breve dotaccent ring cedilla hungarumlaut ogonek caron Lslash lslash Scaron scaron Zcaron zcaron brokenbar Eth eth Yacute yacute Thorn thorn minus multiply onesuperior twosuperior threesuperior onehalf onequarter threequarters franc Gbreve gbreve Idotaccent Scedilla scedilla Cacute cacute Ccaron ccaron dcroat").Split(' ');

		/// <summary>
		/// These four stay null until TryParse reaches them; Grid also stays null when the font has
		/// no 'cmap'.
		/// </summary>
		internal HeadTable Head;
		internal MetricTable HorizontalMetricTable;
		internal Encoding.Tables.CmapTable Grid;
		internal Encoding.Tables.PostScriptInfo PostTable;
		private string baseFont;
		/// <summary>
		/// Raw 'glyf' and 'loca' bytes; GetGlyph returns null while either is missing, as in a font
		/// with CFF outlines.
		/// </summary>
		private byte[] glyf;
		private byte[] loca;

		internal FontFileParser(Stream stream, string baseFont) : base(stream)
		{
			this.baseFont = baseFont;
		}

		/// <summary>
		/// A system font: read from fontPath when no stream is given.
		/// </summary>
		internal FontFileParser(Stream stream, string fontPath, FontSourceKind kind) : this(stream ?? (fontPath != null ? new MemoryStream(File.ReadAllBytes(fontPath)) : null), fontPath)
		{
		}

		internal string FontName
		{
			// Prefers the PostScript name read from the font, then the name the constructor was
			// given, and never returns null.
			get { return PostScriptName.Length > 0 ? PostScriptName : (baseFont ?? ""); }
		}

		internal int NumberOfGlyphs
		{
			get { return GlyphCount; }
		}

		/// <summary>
		/// Parses the font; false when it can't be read.
		/// </summary>
		internal bool TryParse()
		{
			// Any exception while parsing becomes false, so fields assigned before the failure
			// keep their values.
			try
			{
				if (FontStream == null)
					return false;
				// Rewinding lets the same stream be parsed again from its first byte.
				FontStream.Position = 0;
				// Parse must run before the lines below, which read the counts, widths and table
				// bytes it loads.
				Parse();
				Head = new HeadTable { unitsPerEm = UnitsPerEm };
				HorizontalMetricTable = new MetricTable { advanceWidth = AdvanceWidths };
				glyf = GetTableData("glyf");
				loca = GetTableData("loca");
				ReadSubtables(GetTableData("cmap"));
				ReadGlyphNames(GetTableData("post"));
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal bool IsCff()
		{
			// Table tags are four characters, so the CFF tag carries a trailing space.
			return GetTables() != null && GetTables().ContainsKey("CFF ");
		}

		internal CffParser GetCffParser()
		{
			// Meant for fonts where IsCff is true; the table bytes are wrapped in their own stream
			// and parsed at once.
			CffParser parser = new CffParser(new MemoryStream(GetTableData("CFF ")), false);
			parser.Parse();
			return parser;
		}

		internal double GetGlyphWidth(int glyph)
		{
			return _GetGlyphWidth(glyph);
		}

		/// <summary>
		/// The subtable for a platform and encoding: EndCodes holds the character codes and
		/// StartCodes the glyph of each. Null when the font has none.
		/// </summary>
		internal Bits.CmapSubtable CharacterMapToUse(int platform, int encoding)
		{
			if (Grid == null)
				return null;
			// Returns the first record in table order that matches both ids, so a later duplicate
			// pair is never returned.
			foreach (Bits.CmapSubtable table in Grid.Subtables)
				if (table.PlatformId == platform && table.EncodingId == encoding)
					return table;
			return null;
		}

		/// <summary>
		/// The glyph a 'post' name stands for; -1 when no glyph has it.
		/// </summary>
		internal int LookupGlyphByName(string name)
		{
			if (PostTable == null || name == null)
				return -1;
			// Array.IndexOf gives the first glyph with that name, or -1; format 2 entries can be
			// null and never match a non-null name.
			return Array.IndexOf(PostTable.GlyphNames, name);
		}

		private void ReadSubtables(byte[] cmap)
		{
			if (cmap == null)
				return;
			Grid = new Encoding.Tables.CmapTable();
			// The cmap header holds a version at offset 0 and the record count at offset 2; each
			// 8-byte record from offset 4 holds platform, encoding and a 32-bit offset to its
			// subtable.
			Grid.TableCount = FontFileParsers.FontProgram.U16(cmap, 2);
			Grid.Subtables = new Bits.CmapSubtable[Grid.TableCount];
			for (int i = 0; i < Grid.TableCount; i++)
			{
				Bits.CmapSubtable table = new Bits.CmapSubtable();
				table.PlatformId = FontFileParsers.FontProgram.U16(cmap, 4 + 8 * i);
				table.EncodingId = FontFileParsers.FontProgram.U16(cmap, 6 + 8 * i);
				table.Offset = (int)FontFileParsers.FontProgram.U32(cmap, 8 + 8 * i);
				table.Format = FontFileParsers.FontProgram.U16(cmap, table.Offset);
				// The SortedDictionary puts the codes in ascending order, so EndCodes comes out
				// sorted: codes read as 66 then 65 are stored as 65, 66, with their glyphs
				// alongside.
				SortedDictionary<char, int> codes = new SortedDictionary<char, int>();
				Dictionary<char, int> map = new Dictionary<char, int>();
				FontFileParsers.FontProgram.ReadCmapSubtable(cmap, table.Offset, map);
				foreach (KeyValuePair<char, int> pair in map)
					codes[pair.Key] = pair.Value;
				table.EndCodes = new ushort[codes.Count];
				table.StartCodes = new ushort[codes.Count];
				int k = 0;
				foreach (KeyValuePair<char, int> pair in codes)
				{
					table.EndCodes[k] = pair.Key;
					// Glyph ids are narrowed to 16 bits to fit the array.
					table.StartCodes[k++] = (ushort)pair.Value;
				}
				Grid.Subtables[i] = table;
			}
		}

		/// <summary>
		/// Glyph names of the 'post' table: format 1 has the standard Macintosh names, format 2
		/// indexes them or its own strings; other formats name no glyphs.
		/// </summary>
		private void ReadGlyphNames(byte[] post)
		{
			PostTable = new Encoding.Tables.PostScriptInfo();
			PostTable.GlyphNames = new string[0];
			// A 'post' header is 32 bytes; a shorter or absent table leaves an empty name list and
			// no italic angle.
			if (post == null || post.Length < 32)
				return;
			PostTable.ItalicAngle = ItalicAngle;
			if (FontFileParsers.FontProgram.U32(post, 0) == 0x00010000)
				PostTable.GlyphNames = (string[])MacGlyphNames.Clone();
			// Format 1, format 3 and any other format stop here; only format 2 goes on to read its
			// own index array.
			if (FontFileParsers.FontProgram.U32(post, 0) != 0x00020000 || post.Length < 34)
				return;
			// Format 2 layout: glyph count at 32, one 16-bit name index per glyph from 34, then
			// length-prefixed strings to the end of the table.
			int count = FontFileParsers.FontProgram.U16(post, 32);
			int strings = 34 + 2 * count;
			List<string> names = new List<string>();
			// Each string starts with its length byte; Math.Min trims a last string that runs past
			// the end.
			for (int position = strings; position < post.Length; position += post[position] + 1)
				names.Add(System.Text.Encoding.ASCII.GetString(post, position + 1, Math.Min(post[position], post.Length - position - 1)));
			PostTable.GlyphNames = new string[count];
			for (int i = 0; i < count; i++)
			{
				int index = FontFileParsers.FontProgram.U16(post, 34 + 2 * i);
				// Indexes below 258 pick a Macintosh name; higher ones count into the table's
				// strings, so index 260 takes the third string, and an index past the strings
				// gives null.
				PostTable.GlyphNames[i] = index < 258 ? MacGlyphNames[index] : index - 258 < names.Count ? names[index - 258] : null;
			}
		}

		/// <summary>
		/// The outline of a glyph; null for a glyph without one or an index out of range.
		/// </summary>
		internal GlyphOutline GetGlyph(int index)
		{
			// The range check against the glyph count keeps each 'loca' read within the table,
			// since 'loca' has one more entry than there are glyphs.
			if (glyf == null || loca == null || index < 0 || index >= GlyphCount)
				return null;
			int start, end;
			// The short 'loca' format 0 stores offsets halved: entries 10 and 25 give bytes 20 to
			// 50 of 'glyf'.
			if (IndexToLocFormat == 0)
			{
				start = 2 * FontFileParsers.FontProgram.U16(loca, 2 * index);
				end = 2 * FontFileParsers.FontProgram.U16(loca, 2 * index + 2);
			}
			else
			{
				start = (int)FontFileParsers.FontProgram.U32(loca, 4 * index);
				end = (int)FontFileParsers.FontProgram.U32(loca, 4 * index + 4);
			}
			// Equal offsets mean a glyph without an outline, such as a space; an end past 'glyf'
			// gives null in the same way.
			if (end <= start || end > glyf.Length)
				return null;
			// The contour count is signed; a negative value marks a composite glyph.
			int contours = (short)FontFileParsers.FontProgram.U16(glyf, start);
			return contours >= 0 ? ReadSimpleGlyph(start, contours) : ReadCompositeGlyph(start);
		}

		private GlyphOutline ReadSimpleGlyph(int start, int contours)
		{
			GlyphOutline glyph = new GlyphOutline();
			glyph.ContourCount = contours;
			glyph.EndPointIndices = new int[contours];
			// Skips the contour count and the four 16-bit bounding-box values.
			int position = start + 10;
			for (int i = 0; i < contours; i++, position += 2)
				glyph.EndPointIndices[i] = FontFileParsers.FontProgram.U16(glyf, position);
			// End-point indices are zero-based, so the last one plus one is the point count; a
			// glyph with no contours has no points.
			int pointCount = contours > 0 ? glyph.EndPointIndices[contours - 1] + 1 : 0;
			// Skips the instruction length word and the instruction bytes after it.
			position += 2 + FontFileParsers.FontProgram.U16(glyf, position);
			glyph.PointFlags = new byte[pointCount];
			for (int i = 0; i < pointCount; )
			{
				byte flag = glyf[position++];
				glyph.PointFlags[i++] = flag;
				// Bit 8 means the next byte repeats this flag that many more times; the i <
				// pointCount guard keeps a too-large count from overrunning the array.
				if ((flag & 8) != 0)
					for (int repeat = glyf[position++]; repeat > 0 && i < pointCount; repeat--)
						glyph.PointFlags[i++] = flag;
			}
			// X uses bits 2 and 16 and Y bits 4 and 32, and all X values precede all Y values, so
			// the two calls must stay in this order on the shared position.
			int[] xs = ReadCoordinates(glyph.PointFlags, ref position, 2, 16);
			int[] ys = ReadCoordinates(glyph.PointFlags, ref position, 4, 32);
			glyph.Points = new PDFPoint[pointCount];
			for (int i = 0; i < pointCount; i++)
			{
				glyph.Points[i] = new PDFPoint(xs[i], ys[i]);
				// Only the on-curve bit is kept once the coordinates are read.
				glyph.PointFlags[i] &= 1;
			}
			return glyph;
		}

		/// <summary>
		/// Delta-coded coordinates: shortBit marks a one-byte delta whose sign sameBit gives, else
		/// sameBit repeats the last value and a two-byte delta follows otherwise.
		/// </summary>
		private int[] ReadCoordinates(byte[] flags, ref int position, int shortBit, int sameBit)
		{
			int[] values = new int[flags.Length];
			int value = 0;
			for (int i = 0; i < flags.Length; i++)
			{
				if ((flags[i] & shortBit) != 0)
				{
					int delta = glyf[position++];
					// With both bits set and a byte of 5, the value rises by 5; with only shortBit
					// set, it falls by 5.
					value += (flags[i] & sameBit) != 0 ? delta : -delta;
				}
				else if ((flags[i] & sameBit) == 0)
				{
					// With neither bit set, a signed 16-bit delta follows; sameBit alone leaves
					// the value unchanged and reads nothing.
					value += (short)FontFileParsers.FontProgram.U16(glyf, position);
					position += 2;
				}
				values[i] = value;
			}
			return values;
		}

		private GlyphOutline ReadCompositeGlyph(int start)
		{
			List<GlyphMetrics> parts = new List<GlyphMetrics>();
			int position = start + 10;
			int flags;
			// Bit 32 of each record's flags says another component follows, so the loop reads
			// records until one lacks it.
			do
			{
				GlyphMetrics part = new GlyphMetrics();
				// Each component record starts with its flags and its glyph index, stored here in
				// XMin and YMin.
				flags = FontFileParsers.FontProgram.U16(glyf, position);
				part.XMin = flags;
				part.YMin = FontFileParsers.FontProgram.U16(glyf, position + 2);
				position += 4;
				// Bit 1 says the two arguments are signed 16-bit words; otherwise they are signed
				// bytes. They land in XMax and YMax.
				if ((flags & 1) != 0)
				{
					part.XMax = (short)FontFileParsers.FontProgram.U16(glyf, position);
					part.YMax = (short)FontFileParsers.FontProgram.U16(glyf, position + 2);
					position += 4;
				}
				else
				{
					part.XMax = (sbyte)glyf[position];
					part.YMax = (sbyte)glyf[position + 1];
					position += 2;
				}
				// Scale fields follow according to the flags: bit 8 gives one uniform scale, bit
				// 64 separate x and y scales, bit 128 a 2x2 matrix; with none of them, no scale is
				// read.
				if ((flags & 8) != 0)
				{
					part.Advance = part.LeftBearing = F2Dot14(position);
					position += 2;
				}
				else if ((flags & 64) != 0)
				{
					part.Advance = F2Dot14(position);
					part.LeftBearing = F2Dot14(position + 2);
					position += 4;
				}
				else if ((flags & 128) != 0)
				{
					part.Advance = F2Dot14(position);
					part.RightBearing = F2Dot14(position + 2);
					part.Width = F2Dot14(position + 4);
					part.LeftBearing = F2Dot14(position + 6);
					position += 8;
				}
				parts.Add(part);
			}
			while ((flags & 32) != 0);
			GlyphOutline glyph = new GlyphOutline();
			// A composite outline carries only its component records and has no points or contours
			// of its own here.
			glyph.Components = parts.ToArray();
			return glyph;
		}

		private double F2Dot14(int position)
		{
			// A signed 16-bit value divided by 16384, so 0x4000 gives 1.0, 0x2000 gives 0.5 and
			// 0xC000 gives -1.0.
			return (short)FontFileParsers.FontProgram.U16(glyf, position) / 16384.0;
		}
	}
}
