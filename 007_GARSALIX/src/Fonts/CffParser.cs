/*
 * Parses a CFF font held in memory into the pieces a charstring interpreter needs. The constructor
 * copies the whole stream into data, and Parse must run before any lookup. Parse walks the
 * header's INDEXes, reads the first Top DICT, then loads the charstrings, the Private DICT
 * subroutines, the charset, any per-dictionary subroutines and FDSelect, and the encoding, in that
 * order. GetCharString resolves a name, CID or one-character code to a charstring and reports its
 * font dictionary. The caller passes that dictionary back to GetLocalSubroutine so subroutine
 * calls use the matching set.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fonts
{
	/// <summary>
	/// Reads a Compact Font Format program (FontFile3 /Type1C and /CIDFontType0C, or the 'CFF '
	/// table of an OpenType font): glyph charstrings by name or CID, the global and local
	/// subroutines, the font matrix and the built-in encoding.
	/// </summary>
	internal class CffParser
	{
		// Standard strings of the format (SIDs 0 to 390).
		private static readonly string[] StandardStrings = (".notdef space exclam quotedbl numbersign dollar percent ampersand quoteright parenleft parenright asterisk plus comma hyphen period slash zero one two three four five six seven eight nine colon semicolon less equal greater question at A B C D E F G H I J K L M N O P Q R S T U V W X Y Z bracketleft backslash bracketright asciicircum underscore quoteleft a b c d e f g h i j k l m n o p q r s t u v w x y z braceleft bar braceright asciitilde exclamdown cent sterling fraction yen florin section currency quotesingle quotedblleft guillemotleft guilsinglleft guilsinglright fi fl endash dagger daggerdbl periodcentered paragraph bullet quotesinglbase quotedblbase quotedblright guillemotright ellipsis perthousand questiondown grave acute circumflex tilde macron breve dotaccent dieresis ring cedilla hungarumlaut ogonek caron emdash AE ordfeminine Lslash Oslash OE ordmasculine ae dotlessi lslash oslash oe germandbls onesuperior logicalnot mu trademark Eth onehalf plusminus Thorn onequarter divide brokenbar degree thorn threequarters twosuperior registered minus eth multiply threesuperior copyright Aacute Acircumflex Adieresis Agrave Aring Atilde Ccedilla Eacute Ecircumflex Edieresis Egrave Iacute Icircumflex Idieresis Igrave Ntilde Oacute Ocircumflex Odieresis Ograve Otilde Scaron Uacute Ucircumflex Udieresis Ugrave Yacute Ydieresis Zcaron aacute acircumflex adieresis agrave aring atilde ccedilla eacute ecircumflex edieresis egrave iacute icircumflex idieresis igrave ntilde oacute ocircumflex odieresis ograve otilde scaron uacute ucircumflex udieresis ugrave yacute ydieresis zcaron " +
			"exclamsmall Hungarumlautsmall dollaroldstyle dollarsuperior ampersandsmall Acutesmall parenleftsuperior parenrightsuperior twodotenleader onedotenleader zerooldstyle oneoldstyle twooldstyle threeoldstyle fouroldstyle fiveoldstyle sixoldstyle sevenoldstyle eightoldstyle nineoldstyle commasuperior threequartersemdash periodsuperior questionsmall asuperior bsuperior centsuperior dsuperior esuperior isuperior lsuperior msuperior nsuperior osuperior rsuperior ssuperior tsuperior ff ffi ffl parenleftinferior parenrightinferior Circumflexsmall hyphensuperior Gravesmall Asmall Bsmall Csmall Dsmall Esmall Fsmall Gsmall Hsmall Ismall Jsmall Ksmall Lsmall Msmall Nsmall Osmall Psmall Qsmall Rsmall Ssmall Tsmall Usmall Vsmall Wsmall Xsmall Ysmall Zsmall colonmonetary onefitted rupiah Tildesmall exclamdownsmall centoldstyle Lslashsmall Scaronsmall Zcaronsmall Dieresissmall Brevesmall Caronsmall Dotaccentsmall Macronsmall figuredash hypheninferior Ogoneksmall Ringsmall Cedillasmall questiondownsmall oneeighth threeeighths fiveeighths seveneighths onethird twothirds zerosuperior foursuperior fivesuperior sixsuperior sevensuperior eightsuperior ninesuperior zeroinferior oneinferior twoinferior threeinferior fourinferior fiveinferior sixinferior seveninferior eightinferior nineinferior centinferior dollarinferior periodinferior commainferior Agravesmall Aacutesmall Acircumflexsmall Atildesmall Adieresissmall Aringsmall AEsmall Ccedillasmall Egravesmall Eacutesmall Ecircumflexsmall Edieresissmall Igravesmall Iacutesmall Icircumflexsmall Idieresissmall Ethsmall Ntildesmall Ogravesmall Oacutesmall Ocircumflexsmall Otildesmall Odieresissmall OEsmall Oslashsmall Ugravesmall Uacutesmall Ucircumflexsmall Udieresissmall Yacutesmall Thornsmall Ydieresissmall 001.000 001.001 001.002 001.003 Black Bold Book Light Medium Regular Roman Semibold").Split(' ');

		/// <summary>
		/// Every offset the DICTs give is absolute into this array.
		/// </summary>
		private byte[] data;
		private bool knownSubset;
		/// <summary>
		/// The String INDEX; SIDs from 391 upward index into it.
		/// </summary>
		private byte[][] strings = new byte[0][];
		private byte[][] globalSubrs = new byte[0][];
		private byte[][] charStrings = new byte[0][];
		private byte[][] localSubrs = new byte[0][];
		/// <summary>
		/// Local subroutines per font dictionary, indexed by the numbers fdSelect holds; this stays
		/// null unless the Top DICT gives key 1236.
		/// </summary>
		private byte[][][] fdSubrs;
		/// <summary>
		/// One font-dictionary number per glyph, or null when no FDSelect offset is given.
		/// </summary>
		private byte[] fdSelect;
		/// <summary>
		/// For each glyph, its SID in a name-keyed font or its CID in a CID font; glyph 0 keeps 0.
		/// </summary>
		private int[] glyphSids;
		/// <summary>
		/// Maps a glyph name, or a CID as decimal text, to its glyph index; the first glyph with a
		/// given name keeps it.
		/// </summary>
		private Dictionary<string, int> glyphByName = new Dictionary<string, int>();
		/// <summary>
		/// This default matrix is used when the Top DICT gives none; it means 1000 units to the em.
		/// </summary>
		private double[] fontMatrix = { 0.001, 0, 0, 0.001, 0, 0 };
		private string[] encoding;
		private bool cidFont;

		internal CffParser(Stream stream, bool knownSubset)
		{
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			data = copy.ToArray();
			this.knownSubset = knownSubset;
		}

		/// <summary>
		/// Parses the font: its first Top DICT, the charset, the encoding and the subroutines.
		/// </summary>
		internal void Parse()
		{
			// The header's third byte is its size, so the first INDEX starts there. That INDEX is
			// skipped, and the Top DICT, String and Global Subr INDEXes follow in that order.
			int position = data[2];
			ReadIndex(ref position);
			byte[][] topDicts = ReadIndex(ref position);
			strings = ReadIndex(ref position);
			globalSubrs = ReadIndex(ref position);
			// Only the first Top DICT is used.
			Dictionary<int, List<double>> top = ReadDict(topDicts[0], 0, topDicts[0].Length);
			// Key 1207 holds the whole matrix, and the presence of key 1230 alone makes this a CID
			// font.
			if (top.ContainsKey(1207))
				fontMatrix = top[1207].ToArray();
			cidFont = top.ContainsKey(1230);
			// Operand gives the last operand of a key, here the absolute offset of the charstrings
			// INDEX, or 0 when the key is absent.
			int offset = Operand(top, 17, 0);
			charStrings = ReadIndex(ref offset);
			localSubrs = ReadPrivateSubrs(top);
			// The charset needs the charstring count, and the encoding needs the charset's SIDs,
			// so this order is fixed.
			ReadCharset(Operand(top, 15, 0));
			if (cidFont)
				ReadFontDicts(Operand(top, 1236, 0), Operand(top, 1237, 0));
			ReadEncoding(Operand(top, 16, 0));
		}

		internal string[] get_Encoding()
		{
			return encoding;
		}

		/// <summary>
		/// The scale of the font matrix across: 1 for the usual 1000 units to the em.
		/// </summary>
		internal double GetScaleX()
		{
			// A matrix value of 0.0005 (2000 units to the em) gives 0.5.
			return fontMatrix[0] * 1000.0;
		}

		internal double GetScaleY()
		{
			return fontMatrix[3] * 1000.0;
		}

		/// <summary>
		/// The charstring of a glyph: by glyph name, or for a CID font by CID (a number). fd gives
		/// the font dictionary whose subroutines it calls, -1 for the font's own.
		/// </summary>
		internal byte[] GetCharString(string name, out int fd)
		{
			fd = -1;
			int glyph;
			int cid;
			// Lookup order is the glyph name first, then for CID fonts the CID parsed as a number,
			// then a one-character name taken as a code through the built-in encoding.
			if (!glyphByName.TryGetValue(name, out glyph))
			{
				if (cidFont && int.TryParse(name, out cid))
					glyph = Array.IndexOf(glyphSids, cid);
				else if (name.Length == 1 && encoding != null && name[0] < encoding.Length && encoding[name[0]] != null)
					glyphByName.TryGetValue(encoding[name[0]], out glyph);
				else
					glyph = -1;
			}
			// When the encoding lookup fails, TryGetValue leaves glyph at 0, so that code gets
			// glyph 0's charstring.
			if (glyph < 0 || glyph >= charStrings.Length)
				return null;
			// A glyph past the end of fdSelect keeps fd -1 and uses the Private DICT's
			// subroutines.
			if (fdSelect != null && glyph < fdSelect.Length)
				fd = fdSelect[glyph];
			return charStrings[glyph];
		}

		/// <summary>
		/// A local subroutine: of font dictionary fd, or of the font's Private DICT when fd is -1.
		/// </summary>
		internal byte[] GetLocalSubroutine(int fd, int number, bool biased)
		{
			// An fd with no matching font dictionary falls back to the Private DICT subroutines.
			byte[][] subrs = fd >= 0 && fdSubrs != null && fd < fdSubrs.Length ? fdSubrs[fd] : localSubrs;
			return Subroutine(subrs, number, biased);
		}

		internal byte[] GetGlobalSubroutine(int number, bool biased)
		{
			return Subroutine(globalSubrs, number, biased);
		}

		private static byte[] Subroutine(byte[][] subrs, int number, bool biased)
		{
			if (subrs == null)
				return null;
			// Subroutine numbers in charstrings are biased: with fewer than 1240 subroutines add
			// 107, with fewer than 33900 add 1131, else 32768. With 100 subroutines, call number
			// -107 reaches subroutine 0.
			if (biased)
				number += subrs.Length < 1240 ? 107 : subrs.Length < 33900 ? 1131 : 32768;
			return number >= 0 && number < subrs.Length ? subrs[number] : null;
		}

		private string SidName(int sid)
		{
			// SIDs below 391 name standard strings; higher ones index the String INDEX from 0, so
			// SID 391 is its first string. A SID beyond both gives null.
			if (sid < StandardStrings.Length)
				return StandardStrings[sid];
			sid -= StandardStrings.Length;
			return sid < strings.Length ? System.Text.Encoding.ASCII.GetString(strings[sid]) : null;
		}

		private void ReadCharset(int offset)
		{
			// Glyph 0 has SID 0 and no charset entry, so the table lists glyphs from 1.
			int count = charStrings.Length;
			glyphSids = new int[count];
			// Offset 0 is the identity charset: glyph n has SID n.
			if (offset == 0)
			{
				for (int i = 0; i < count; i++)
					glyphSids[i] = i;
			}
			else if (offset > 2)
			{
				int format = data[offset++];
				for (int glyph = 1; glyph < count; )
				{
					if (format == 0)
					{
						// Format 0 lists one two-byte SID per glyph.
						glyphSids[glyph++] = U16(offset);
						offset += 2;
						continue;
					}
					int first = U16(offset);
					// Formats 1 and 2 give ranges: a first SID and a count of further glyphs, one
					// byte in format 1 and two in format 2. A first SID of 100 with a count of 2
					// covers SIDs 100, 101 and 102.
					int left = format == 1 ? data[offset + 2] : U16(offset + 2);
					offset += format == 1 ? 3 : 4;
					for (int k = 0; k <= left && glyph < count; k++)
						glyphSids[glyph++] = first + k;
				}
			}
			for (int i = 0; i < count; i++)
			{
				// CID fonts are keyed by the CID as decimal text, so GetCharString finds a CID
				// through glyphByName before trying Array.IndexOf.
				string name = cidFont ? glyphSids[i].ToString() : SidName(glyphSids[i]);
				if (name != null && !glyphByName.ContainsKey(name))
					glyphByName[name] = i;
			}
		}

		/// <summary>
		/// The built-in encoding: 0 is StandardEncoding, a table offset gives codes for the
		/// glyphs in charset order (format 0 a list, format 1 ranges), plus supplements.
		/// </summary>
		private void ReadEncoding(int offset)
		{
			encoding = new string[256];
			// Offsets 0 and 1 both load the table from StandardEncodingNames, whose entries are
			// name*code pairs separated by '|'; the last '*' splits the name from the code.
			if (offset == 0 || offset == 1)
			{
				foreach (string pair in App.Internals.StandardEncodingProvider.StandardEncodingNames.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int star = pair.LastIndexOf('*');
					encoding[int.Parse(pair.Substring(star + 1))] = pair.Substring(0, star);
				}
				return;
			}
			int format = data[offset++];
			// Encoded glyphs start at 1, as glyph 0 gets no code.
			int glyph = 1;
			// The low seven bits select the format, and the high bit announces supplements.
			if ((format & 0x7F) == 0)
			{
				// Format 0 is a count and one code per glyph, in charset order.
				int count = data[offset++];
				for (int i = 0; i < count; i++, glyph++)
					encoding[data[offset++]] = GlyphName(glyph);
			}
			else
			{
				int ranges = data[offset++];
				for (int i = 0; i < ranges; i++)
				{
					// Each range is a first code and a count of further codes; codes past 255 are
					// skipped but still use up glyphs.
					int first = data[offset], left = data[offset + 1];
					offset += 2;
					for (int k = 0; k <= left; k++, glyph++)
						if (first + k < 256)
							encoding[first + k] = GlyphName(glyph);
				}
			}
			if ((format & 0x80) != 0)
			{
				// Supplements are three bytes each, a code then a two-byte SID, and can give a
				// second code to a glyph already encoded.
				int supplements = data[offset++];
				for (int i = 0; i < supplements; i++, offset += 3)
					encoding[data[offset]] = SidName(U16(offset + 1));
			}
		}

		private string GlyphName(int glyph)
		{
			return glyph < glyphSids.Length ? SidName(glyphSids[glyph]) : null;
		}

		private byte[][] ReadPrivateSubrs(Dictionary<int, List<double>> dict)
		{
			List<double> privateEntry;
			// The Private entry carries the size then the offset; the Subrs offset read below is
			// relative to the start of the Private DICT.
			if (!dict.TryGetValue(18, out privateEntry) || privateEntry.Count < 2)
				return new byte[0][];
			int size = (int)privateEntry[0], start = (int)privateEntry[1];
			Dictionary<int, List<double>> privateDict = ReadDict(data, start, start + size);
			if (!privateDict.ContainsKey(19))
				return new byte[0][];
			int offset = start + Operand(privateDict, 19, 0);
			return ReadIndex(ref offset);
		}

		private void ReadFontDicts(int fdArrayOffset, int fdSelectOffset)
		{
			if (fdArrayOffset > 0)
			{
				byte[][] fontDicts = ReadIndex(ref fdArrayOffset);
				// Each font dictionary gets its own Private DICT subroutines, kept in
				// font-dictionary order so the numbers in fdSelect index them directly.
				fdSubrs = new byte[fontDicts.Length][][];
				for (int i = 0; i < fontDicts.Length; i++)
					fdSubrs[i] = ReadPrivateSubrs(ReadDict(fontDicts[i], 0, fontDicts[i].Length));
			}
			if (fdSelectOffset <= 0)
				return;
			fdSelect = new byte[charStrings.Length];
			// Format 0 is one font-dictionary byte per glyph; any other format is read as ranges.
			int format = data[fdSelectOffset];
			if (format == 0)
			{
				Array.Copy(data, fdSelectOffset + 1, fdSelect, 0, Math.Min(fdSelect.Length, data.Length - fdSelectOffset - 1));
				return;
			}
			// A range is a two-byte first glyph and a one-byte font dictionary, ended by the next
			// range's first glyph or the trailing sentinel. Ranges (0, 0) and (10, 1) with
			// sentinel 20 give glyphs 0 to 9 dictionary 0 and glyphs 10 to 19 dictionary 1.
			int ranges = U16(fdSelectOffset + 1);
			int position = fdSelectOffset + 3;
			for (int i = 0; i < ranges; i++, position += 3)
			{
				int first = U16(position), fd = data[position + 2], next = U16(position + 3);
				for (int glyph = first; glyph < next && glyph < fdSelect.Length; glyph++)
					fdSelect[glyph] = (byte)fd;
			}
		}

		private int U16(int offset)
		{
			return (data[offset] << 8) | data[offset + 1];
		}

		/// <summary>
		/// An INDEX: a count, an offset size and count + 1 offsets, then the data.
		/// </summary>
		private byte[][] ReadIndex(ref int position)
		{
			int count = U16(position);
			position += 2;
			// An empty INDEX is just its two count bytes, with no offset size or offsets.
			if (count == 0)
				return new byte[0][];
			int offSize = data[position++];
			int[] offsets = new int[count + 1];
			for (int i = 0; i <= count; i++)
			{
				int value = 0;
				// Each offset takes offSize bytes, big-endian.
				for (int k = 0; k < offSize; k++)
					value = (value << 8) | data[position++];
				offsets[i] = value;
			}
			// Offsets count from 1 at the byte before the data, so start plus offset 1 is the
			// first data byte.
			int start = position - 1;
			byte[][] items = new byte[count][];
			for (int i = 0; i < count; i++)
			{
				items[i] = new byte[offsets[i + 1] - offsets[i]];
				Array.Copy(data, start + offsets[i], items[i], 0, items[i].Length);
			}
			// Leaves position just after the last item, where the next structure begins.
			position = start + offsets[count];
			return items;
		}

		private static int Operand(Dictionary<int, List<double>> dict, int key, int defaultValue)
		{
			List<double> values;
			// Takes the last operand, which for single-operand keys is the only one.
			return dict.TryGetValue(key, out values) && values.Count > 0 ? (int)values[values.Count - 1] : defaultValue;
		}

		/// <summary>
		/// A DICT: operands, then the operator they belong to. Two-byte operators (12 x) are keyed
		/// 1200 + x.
		/// </summary>
		private static Dictionary<int, List<double>> ReadDict(byte[] bytes, int start, int end)
		{
			Dictionary<int, List<double>> dict = new Dictionary<int, List<double>>();
			List<double> operands = new List<double>();
			int i = start;
			while (i < end)
			{
				int b0 = bytes[i++];
				// Bytes 0 to 21 are operators; the operands gathered so far belong to that
				// operator, and a repeated operator replaces the earlier ones.
				if (b0 <= 21)
				{
					int key = b0 == 12 ? 1200 + bytes[i++] : b0;
					dict[key] = operands;
					operands = new List<double>();
				}
				else if (b0 == 28)
				{
					// Byte 28 starts a 16-bit signed integer and byte 29 a 32-bit one. Single
					// bytes 32 to 246 stand for b0 - 139, and bytes 247 to 254 start two-byte
					// values: F7 00 gives 108 and FB 00 gives -108.
					operands.Add((short)((bytes[i] << 8) | bytes[i + 1]));
					i += 2;
				}
				else if (b0 == 29)
				{
					operands.Add((bytes[i] << 24) | (bytes[i + 1] << 16) | (bytes[i + 2] << 8) | bytes[i + 3]);
					i += 4;
				}
				else if (b0 == 30)
				{
					System.Text.StringBuilder text = new System.Text.StringBuilder();
					bool done = false;
					while (!done && i < end)
					{
						int b = bytes[i++];
						// Each byte holds two nibbles, high first: bytes E2 A5 FF give -2.5.
						// Nibble 13 adds nothing, and 15 ends the number.
						foreach (int nibble in new int[] { b >> 4, b & 15 })
						{
							if (nibble <= 9) text.Append((char)('0' + nibble));
							else if (nibble == 10) text.Append('.');
							else if (nibble == 11) text.Append('E');
							else if (nibble == 12) text.Append("E-");
							else if (nibble == 14) text.Append('-');
							else if (nibble == 15) { done = true; break; }
						}
					}
					double value;
					// Text that doesn't parse becomes 0.
					operands.Add(double.TryParse(text.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0);
				}
				else if (b0 <= 246)
					operands.Add(b0 - 139);
				else if (b0 <= 250)
					operands.Add((b0 - 247) * 256 + bytes[i++] + 108);
				else if (b0 <= 254)
					operands.Add(-(b0 - 251) * 256 - bytes[i++] - 108);
			}
			return dict;
		}
	}
}
