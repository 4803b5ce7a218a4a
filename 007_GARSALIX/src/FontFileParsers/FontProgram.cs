/*
 * Holds the metrics and character map of a TrueType or OpenType program and turns them into PDF
 * font objects. A subclass's Load fills Header and Tables, and the protected ReadFontTables pulls
 * each table through GetTableData to set the metric fields, CharToGlyph and Symbolic. GetTableData
 * caches the table bytes in each entry, and BuildFontFile writes those cached bytes back out.
 * Parse runs Load at most once per object. _AddText records the glyphs of the text written for
 * GetCidSet, while CreateFontDictionary derives the descriptor, widths and ToUnicode CMap from the
 * shared fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace FontFileParsers
{
	/// <summary>
	/// A TrueType or OpenType font program: Load reads the table directory (from a file or from
	/// GDI), ReadFontTables reads the tables that text layout and embedding need, and
	/// CreateFontDictionary makes the PDF font of the viewer's object model.
	/// </summary>
	internal abstract class FontProgram
	{
		/// <summary>
		/// These are the two sources GetTableData reads uncached tables from; Reader wins when both
		/// are set.
		/// </summary>
		internal Stream FontStream;
		internal BinaryReader Reader;
		internal OffsetTable Header;
		/// <summary>
		/// Keyed by four-character table tag; GetTableData fills each entry's Data on first read,
		/// and BuildFontFile writes only entries whose bytes it can get.
		/// </summary>
		internal Dictionary<string, TableEntry> Tables;

		/// <summary>
		/// Stays 1000 when head is absent or shorter than 54 bytes; every conversion to PDF's
		/// 1000-unit space divides by it.
		/// </summary>
		internal ushort UnitsPerEm = 1000;
		internal short[] BoundingBox = new short[4];
		internal short IndexToLocFormat;
		internal short Ascender;
		internal short Descender;
		internal short CapHeight;
		internal double ItalicAngle;
		internal int GlyphCount;
		/// <summary>
		/// One advance per glyph in font units, indexed by glyph; while it is empty every width
		/// comes out as 0.
		/// </summary>
		internal ushort[] AdvanceWidths = new ushort[0];
		internal Dictionary<char, int> CharToGlyph = new Dictionary<char, int>();
		/// <summary>
		/// Set when the chosen cmap subtable is platform 3 encoding 0; _GetGlyphIndex then also
		/// tries codes in the F000 page, and the descriptor flags become 4 instead of 32.
		/// </summary>
		internal bool Symbolic;
		internal string PostScriptName = "";

		private bool parsed;
		private bool subset;
		/// <summary>
		/// Maps each character passed to _AddText to its glyph, or to -1 when the font can't map
		/// it; GetCidSet reads only the values.
		/// </summary>
		private Dictionary<char, int> usedCharacters = new Dictionary<char, int>();

		protected abstract void Load();

		protected abstract TableEntry GetTable(string tag);

		internal Dictionary<string, TableEntry> GetTables()
		{
			return Tables;
		}

		/// <summary>
		/// Big-endian, as font files store numbers: bytes 00 01 00 00 read as 0x00010000.
		/// </summary>
		internal uint ReadUInt32(BinaryReader reader)
		{
			byte[] b = reader.ReadBytes(4);
			return (uint)((b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3]);
		}

		internal ushort ReadUInt16(BinaryReader reader)
		{
			byte[] b = reader.ReadBytes(2);
			return (ushort)((b[0] << 8) | b[1]);
		}

		/// <summary>
		/// Packs the four tag characters big-endian, the first in the high byte, as the table
		/// directory stores tags.
		/// </summary>
		internal uint TagToUInt32(string tag)
		{
			return (uint)((tag[0] << 24) | (tag[1] << 16) | (tag[2] << 8) | tag[3]);
		}

		/// <summary>
		/// Loads the font once; later calls do nothing.
		/// </summary>
		internal void Parse()
		{
			if (parsed)
				return;
			// parsed is set only after Load returns, so a Load that throws leaves it false and the
			// next Parse runs Load again.
			Load();
			parsed = true;
		}

		internal string GetFontName()
		{
			return PostScriptName;
		}

		internal void SetSubset(bool value)
		{
			subset = value;
		}

		internal bool IsSubset()
		{
			return subset;
		}

		/// <summary>
		/// The /CIDSet stream data: one bit per CID (= glyph index), the high bit of the first
		/// byte for CID 0, set for CID 0 and the glyphs of the text added.
		/// </summary>
		internal byte[] GetCidSet()
		{
			// Rounds up to whole bytes: with GlyphCount 10 this gives 2 bytes, and glyph 9 sets
			// 0x80 >> 1 = 0x40 in the second byte. A GlyphCount of 0 still gives one byte.
			byte[] bits = new byte[(Math.Max(GlyphCount, 1) + 7) / 8];
			bits[0] |= 0x80;
			// Characters the font lacks were stored as -1 and are skipped here, as are glyphs past
			// GlyphCount.
			foreach (int glyph in usedCharacters.Values)
				if (glyph >= 0 && glyph / 8 < bits.Length)
					bits[glyph / 8] |= (byte)(0x80 >> (glyph % 8));
			return bits;
		}

		internal void _AddText(string text)
		{
			// A repeated character overwrites its own entry, so the map holds each character once.
			foreach (char c in text)
				usedCharacters[c] = _GetGlyphIndex(c);
		}

		/// <summary>
		/// The glyph of a character by the font's cmap; -1 when the font has none.
		/// </summary>
		internal int _GetGlyphIndex(char c)
		{
			int glyph;
			if (CharToGlyph.TryGetValue(c, out glyph))
				return glyph;
			// Symbol fonts map their codes into the F000 page.
			if (Symbolic && c < 0x100 && CharToGlyph.TryGetValue((char)(0xF000 + c), out glyph))
				return glyph;
			return -1;
		}

		/// <summary>
		/// The advance width of a glyph in thousandths of the em.
		/// </summary>
		internal double _GetGlyphWidth(int glyph)
		{
			// Glyph numbers are clamped into the array: -1 reads glyph 0, and a glyph past the end
			// reads the last width. With UnitsPerEm 2048, an advance of 1024 gives 500.
			if (AdvanceWidths.Length == 0)
				return 0;
			return AdvanceWidths[Math.Max(0, Math.Min(glyph, AdvanceWidths.Length - 1))] * 1000.0 / UnitsPerEm;
		}

		/// <summary>
		/// The bytes of a table: as the reader fetched them, or read from the font file at the
		/// table's offset. A missing table gives null.
		/// </summary>
		internal byte[] GetTableData(string tag)
		{
			TableEntry entry = GetTable(tag);
			if (entry == null)
				return null;
			// Bytes are read once and cached in the entry, so BuildFontFile and later calls reuse
			// them; with neither a reader nor a stream, the entry's Data is returned as is.
			if (entry.Data == null && (Reader != null || FontStream != null))
			{
				BinaryReader reader = Reader ?? new BinaryReader(FontStream);
				// The entry offset counts from the start of the font file.
				reader.BaseStream.Seek(entry.Offset, SeekOrigin.Begin);
				entry.Data = reader.ReadBytes((int)entry.Length);
			}
			return entry.Data;
		}

		/// <summary>
		/// Reads head, hhea, maxp, hmtx, cmap, name, post and OS/2.
		/// </summary>
		protected void ReadFontTables()
		{
			byte[] head = GetTableData("head");
			// 54 bytes cover every field read here: unitsPerEm at 18, four signed bounding box
			// values from 36, and indexToLocFormat at 50.
			if (head != null && head.Length >= 54)
			{
				UnitsPerEm = U16(head, 18);
				for (int i = 0; i < 4; i++)
					BoundingBox[i] = (short)U16(head, 36 + 2 * i);
				IndexToLocFormat = (short)U16(head, 50);
			}
			byte[] maxp = GetTableData("maxp");
			// Without maxp, GlyphCount stays 0, so AdvanceWidths ends up as long as the hmtx
			// metric count.
			if (maxp != null && maxp.Length >= 6)
				GlyphCount = U16(maxp, 4);
			byte[] hhea = GetTableData("hhea");
			int metricCount = 0;
			if (hhea != null && hhea.Length >= 36)
			{
				Ascender = (short)U16(hhea, 4);
				Descender = (short)U16(hhea, 6);
				// This is the count of full hmtx entries; widths are read only when it is above
				// zero.
				metricCount = U16(hhea, 34);
			}
			byte[] hmtx = GetTableData("hmtx");
			if (hmtx != null && metricCount > 0)
			{
				// Each hmtx entry is four bytes, advance then side bearing. Glyphs past the metric
				// count repeat the last advance, so with 3 metrics and 5 glyphs, glyphs 3 and 4
				// take glyph 2's width.
				AdvanceWidths = new ushort[Math.Max(metricCount, GlyphCount)];
				for (int i = 0; i < AdvanceWidths.Length; i++)
					AdvanceWidths[i] = i < metricCount && 4 * i + 1 < hmtx.Length ? U16(hmtx, 4 * i) : AdvanceWidths[metricCount - 1];
			}
			byte[] os2 = GetTableData("OS/2");
			// The cap height sits at byte 88 of an OS/2 table of at least 90 bytes; shorter or
			// missing tables fall back to the ascender.
			CapHeight = os2 != null && os2.Length >= 90 ? (short)U16(os2, 88) : Ascender;
			byte[] post = GetTableData("post");
			// The italic angle is 16.16 fixed point: bytes FFF3 8000 give -13 + 0.5 = -12.5.
			if (post != null && post.Length >= 8)
				ItalicAngle = (short)U16(post, 4) + U16(post, 6) / 65536.0;
			// ReadCmap sets Symbolic, which _GetGlyphIndex and the descriptor flags rely on.
			ReadCmap(GetTableData("cmap"));
			ReadNames(GetTableData("name"));
		}

		private void ReadCmap(byte[] cmap)
		{
			if (cmap == null)
				return;
			// Each encoding record is eight bytes from byte 4: platform, encoding, then a 32-bit
			// subtable offset.
			int count = U16(cmap, 2);
			int best = -1, bestRank = 0;
			for (int i = 0; i < count; i++)
			{
				int platform = U16(cmap, 4 + 8 * i), encoding = U16(cmap, 6 + 8 * i);
				// Platform 3 encoding 1 ranks 3, platform 3 encoding 0 ranks 2, and platform 1
				// encoding 0 ranks 1. Other records rank 0 and are never chosen, and among equal
				// ranks the first record wins.
				int rank = platform == 3 && encoding == 1 ? 3 : platform == 3 && encoding == 0 ? 2 : platform == 1 && encoding == 0 ? 1 : 0;
				if (rank > bestRank)
				{
					bestRank = rank;
					best = (int)U32(cmap, 8 + 8 * i);
				}
			}
			// When no ranked subtable exists, CharToGlyph stays empty and Symbolic stays false.
			if (best < 0)
				return;
			Symbolic = bestRank == 2;
			ReadCmapSubtable(cmap, best, CharToGlyph);
		}

		/// <summary>
		/// Formats 0 (bytes), 4 (segments) and 6 (trimmed array) of a cmap subtable.
		/// </summary>
		internal static void ReadCmapSubtable(byte[] cmap, int offset, Dictionary<char, int> map)
		{
			int format = U16(cmap, offset);
			if (format == 0)
			{
				// Format 0 is a 6-byte header followed by 256 one-byte glyph numbers, which are
				// stored even when zero.
				for (int c = 0; c < 256; c++)
					map[(char)c] = cmap[offset + 6 + c];
			}
			else if (format == 4)
			{
				// The header stores the segment count doubled. End codes start at byte 14, and
				// start codes follow after a two-byte pad, then the deltas and the range offsets.
				int segments = U16(cmap, offset + 6) / 2;
				int ends = offset + 14, starts = ends + 2 * segments + 2, deltas = starts + 2 * segments, ranges = deltas + 2 * segments;
				for (int s = 0; s < segments; s++)
				{
					int end = U16(cmap, ends + 2 * s), start = U16(cmap, starts + 2 * s);
					int delta = (short)U16(cmap, deltas + 2 * s), rangeOffset = U16(cmap, ranges + 2 * s);
					// Code FFFF is never mapped, which drops the closing segment.
					for (int c = start; c <= end && c != 0xFFFF; c++)
					{
						int glyph;
						// Deltas add modulo 65536: a segment starting at 0x20 with delta -29 maps
						// the space to glyph 3.
						if (rangeOffset == 0)
							glyph = (c + delta) & 0xFFFF;
						else
						{
							// A range offset counts bytes from its own slot in the range-offset
							// array to the glyph entry for start; each later code steps two bytes
							// further.
							int position = ranges + 2 * s + rangeOffset + 2 * (c - start);
							glyph = position + 1 < cmap.Length ? U16(cmap, position) : 0;
							if (glyph != 0)
								glyph = (glyph + delta) & 0xFFFF;
						}
						// Glyph 0 is not stored, so lookups for such codes fail and _GetGlyphIndex
						// returns -1.
						if (glyph != 0)
							map[(char)c] = glyph;
					}
				}
			}
			else if (format == 6)
			{
				// Format 6 gives the first code at byte 6, the count at byte 8, and one two-byte
				// glyph per code from byte 10.
				int first = U16(cmap, offset + 6), count = U16(cmap, offset + 8);
				for (int i = 0; i < count; i++)
					map[(char)(first + i)] = U16(cmap, offset + 10 + 2 * i);
			}
		}

		/// <summary>
		/// The PostScript name (name id 6), or else the full name (4) without spaces.
		/// </summary>
		private void ReadNames(byte[] name)
		{
			if (name == null)
				return;
			// count is the number of name records, and strings is the offset of string storage
			// within the table; each record's offset adds to it.
			int count = U16(name, 2), strings = U16(name, 4);
			string full = null;
			for (int i = 0; i < count; i++)
			{
				// Name records are 12 bytes each from byte 6: platform, then encoding and
				// language, the name id at +6, the length at +8 and the offset at +10.
				int record = 6 + 12 * i;
				int platform = U16(name, record), id = U16(name, record + 6);
				int length = U16(name, record + 8), offset = strings + U16(name, record + 10);
				// Records whose string would run past the table are skipped.
				if ((id != 6 && id != 4) || offset + length > name.Length)
					continue;
				// Platforms 3 and 0 store UTF-16 big-endian; all others are read as ASCII.
				string text = platform == 3 || platform == 0 ? System.Text.Encoding.BigEndianUnicode.GetString(name, offset, length) : System.Text.Encoding.ASCII.GetString(name, offset, length);
				// The first record of each id wins; a full name such as My Font Bold becomes
				// MyFontBold.
				if (id == 6 && PostScriptName.Length == 0)
					PostScriptName = text;
				else if (id == 4 && full == null)
					full = text.Replace(" ", "");
			}
			if (PostScriptName.Length == 0 && full != null)
				PostScriptName = full;
		}

		/// <summary>
		/// A font file made of the tables read: offset table, directory and the table data, each
		/// on a four-byte boundary.
		/// </summary>
		internal byte[] BuildFontFile()
		{
			// Only tables whose bytes GetTableData can supply are written; that call also loads
			// them into Data for the loops below.
			List<string> tags = new List<string>();
			foreach (KeyValuePair<string, TableEntry> pair in Tables)
				if (pair.Value != null && GetTableData(pair.Key) != null)
					tags.Add(pair.Key);
			// The directory lists tags in ascending order, and an ordinal sort compares the
			// character codes.
			tags.Sort(string.CompareOrdinal);
			MemoryStream output = new MemoryStream();
			int power = 1, log = 0;
			// power ends as the largest power of two not above the table count: 10 tables give
			// power 8 and log 3, so searchRange 128, entrySelector 3 and rangeShift 160 - 128 =
			// 32.
			while (power * 2 <= tags.Count) { power *= 2; log++; }
			// The offset table is version 1.0, the table count, then the three binary-search
			// fields.
			WriteBytes(output, 0x00010000, 4);
			WriteBytes(output, tags.Count, 2);
			WriteBytes(output, power * 16, 2);
			WriteBytes(output, log, 2);
			WriteBytes(output, tags.Count * 16 - power * 16, 2);
			// Table data starts after the 12-byte offset table and 16 bytes per directory entry.
			int offset = 12 + 16 * tags.Count;
			foreach (string tag in tags)
			{
				byte[] data = Tables[tag].Data;
				WriteBytes(output, TagToUInt32(tag), 4);
				WriteBytes(output, Tables[tag].Checksum, 4);
				WriteBytes(output, offset, 4);
				WriteBytes(output, data.Length, 4);
				// Offsets advance by the length rounded up to four bytes: a 13-byte table takes
				// 16.
				offset += (data.Length + 3) & ~3;
			}
			foreach (string tag in tags)
			{
				byte[] data = Tables[tag].Data;
				output.Write(data, 0, data.Length);
				// Pads with zeros to the same four-byte boundary that the directory offsets
				// assume.
				output.Write(new byte[((data.Length + 3) & ~3) - data.Length], 0, ((data.Length + 3) & ~3) - data.Length);
			}
			return output.ToArray();
		}

		/// <summary>
		/// The PDF font: with unicode a Type 0 font (Identity-H) over a CIDFontType2 whose /W the
		/// text adds to, else a TrueType font in WinAnsiEncoding. With embed the font program goes
		/// into /FontFile2.
		/// </summary>
		internal PdfStreamObject CreateFontDictionary(bool embed, bool unicode)
		{
			// Uses the PostScript name written as a PDF name, or TrueTypeFont when the font has
			// none.
			string baseName = "/" + StreamFilters.StreamDecoder.EncodeName(PostScriptName.Length > 0 ? PostScriptName : "TrueTypeFont");
			// Converts font units to PDF's 1000-unit glyph space: with UnitsPerEm 2048, an
			// ascender of 1854 becomes about 905.3.
			double scale = 1000.0 / UnitsPerEm;
			PdfStreamObject descriptor = new PdfStreamObject();
			PdfDictionary fd = descriptor.GetDictionary();
			fd.SetName("/Type", "/FontDescriptor");
			fd.SetName("/FontName", baseName);
			// Flag 4 marks a symbolic font and 32 a nonsymbolic one.
			fd.SetInt("/Flags", Symbolic ? 4 : 32);
			fd.SetArray("/FontBBox", new PdfArray(new double[] { BoundingBox[0] * scale, BoundingBox[1] * scale, BoundingBox[2] * scale, BoundingBox[3] * scale }));
			fd.SetNumber("/ItalicAngle", ItalicAngle);
			fd.SetNumber("/Ascent", Ascender * scale);
			fd.SetNumber("/Descent", Descender * scale);
			fd.SetNumber("/CapHeight", CapHeight * scale);
			fd.SetNumber("/StemV", 80);
			if (embed)
			{
				byte[] program = BuildFontFile();
				PdfStreamObject fontFile = new PdfStreamObject();
				fontFile.SetRawStream(ByteGrids.CharacterMap.EncodeStream(program));
				fontFile.GetDictionary().SetName("/Filter", "/FlateDecode");
				// /Length1 is the program's length before the stream encoding.
				fontFile.GetDictionary().SetInt("/Length1", program.Length);
				fd.SetStreamObject("/FontFile2", fontFile);
			}
			PdfStreamObject font = new PdfStreamObject();
			PdfDictionary dictionary = font.GetDictionary();
			dictionary.SetName("/Type", "/Font");
			dictionary.SetName("/BaseFont", baseName);
			if (!unicode)
			{
				dictionary.SetName("/Subtype", "/TrueType");
				dictionary.SetName("/Encoding", "/WinAnsiEncoding");
				dictionary.SetInt("/FirstChar", 32);
				dictionary.SetInt("/LastChar", 255);
				// Codes 32 to 255 give 224 widths. Each code is turned into its Windows-1252
				// character, and a character the font lacks takes glyph 0's width.
				double[] widths = new double[224];
				System.Text.Encoding ansi = System.Text.Encoding.GetEncoding(1252);
				for (int code = 32; code < 256; code++)
				{
					char c = ansi.GetChars(new byte[] { (byte)code })[0];
					int glyph = _GetGlyphIndex(c);
					widths[code - 32] = _GetGlyphWidth(glyph < 0 ? 0 : glyph);
				}
				dictionary.SetArray("/Widths", new PdfArray(widths));
				dictionary.SetStreamObject("/FontDescriptor", descriptor);
				return font;
			}
			dictionary.SetName("/Subtype", "/Type0");
			dictionary.SetName("/Encoding", "/Identity-H");
			PdfStreamObject cidFont = new PdfStreamObject();
			PdfDictionary cid = cidFont.GetDictionary();
			cid.SetName("/Type", "/Font");
			cid.SetName("/Subtype", "/CIDFontType2");
			cid.SetName("/BaseFont", baseName);
			PdfDictionary systemInfo = new PdfDictionary();
			systemInfo.SetString("/Registry", "Adobe");
			systemInfo.SetString("/Ordering", "Identity");
			systemInfo.SetInt("/Supplement", 0);
			cid.SetDictionaryValue("/CIDSystemInfo", systemInfo);
			cid.SetStreamObject("/FontDescriptor", descriptor);
			// Glyphs not listed in /W take the width of glyph 0.
			cid.SetNumber("/DW", _GetGlyphWidth(0));
			cid.SetArray("/W", new PdfArray());
			// With Identity-H and an identity CIDToGIDMap, each two-byte code is itself the glyph
			// index.
			cid.SetName("/CIDToGIDMap", "/Identity");
			PdfArray descendants = new PdfArray();
			descendants.Add(cidFont);
			dictionary.SetArray("/DescendantFonts", descendants);
			dictionary.SetStreamObject("/ToUnicode", CreateToUnicode());
			return font;
		}

		private PdfStreamObject CreateToUnicode()
		{
			PdfStreamObject stream = new PdfStreamObject();
			stream.SetRawStream(ByteGrids.CharacterMap.EncodeStream(System.Text.Encoding.ASCII.GetBytes(CreateToUnicodeCMap())));
			stream.GetDictionary().SetName("/Filter", "/FlateDecode");
			return stream;
		}

		/// <summary>
		/// A CMap from each glyph back to the first character the cmap gives it.
		/// </summary>
		internal string CreateToUnicodeCMap()
		{
			// Sorting by glyph makes the bfchar entries come out in ascending order; a glyph
			// reached by several characters keeps the one the enumeration meets first.
			SortedDictionary<int, char> glyphs = new SortedDictionary<int, char>();
			foreach (KeyValuePair<char, int> pair in CharToGlyph)
				if (!glyphs.ContainsKey(pair.Value))
					glyphs[pair.Value] = pair.Key;
			StringBuilder cmap = new StringBuilder();
			cmap.Append("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n/CMapName /Adobe-Identity-UCS def\n/CMapType 2 def\n1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n");
			List<KeyValuePair<int, char>> entries = new List<KeyValuePair<int, char>>(glyphs);
			// Entries go out in blocks of at most 100 per beginbfchar: 250 glyphs give blocks of
			// 100, 100 and 50.
			for (int i = 0; i < entries.Count; i += 100)
			{
				int count = Math.Min(100, entries.Count - i);
				cmap.Append(count).Append(" beginbfchar\n");
				for (int k = i; k < i + count; k++)
					cmap.AppendFormat("<{0:X4}> <{1:X4}>\n", entries[k].Key, (int)entries[k].Value);
				cmap.Append("endbfchar\n");
			}
			cmap.Append("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n");
			return cmap.ToString();
		}

		/// <summary>
		/// Big-endian: bytes 01 00 give 256.
		/// </summary>
		internal static ushort U16(byte[] data, int offset)
		{
			return (ushort)((data[offset] << 8) | data[offset + 1]);
		}

		internal static uint U32(byte[] data, int offset)
		{
			return (uint)((data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3]);
		}

		private static void WriteBytes(Stream output, long value, int count)
		{
			// Writes the low count bytes most significant first: 0x00010000 with count 4 gives 00
			// 01 00 00.
			for (int i = count - 1; i >= 0; i--)
				output.WriteByte((byte)(value >> (8 * i)));
		}
	}
}
