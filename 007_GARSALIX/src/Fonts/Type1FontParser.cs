/*
 * Reads a Type 1 font program from a seekable stream in two parts: the clear text up to eexec,
 * then the eexec-encrypted rest. It decrypts the encrypted part and searches it for lenIV, the
 * Subrs and the CharStrings, each of which is decrypted again with the charstring key. Parse must
 * run once before GetCharString, GetSubr, GetFontScale or Encoding return font data; until then
 * they give null or the constructor's defaults. The encoding starts from
 * Type1FontGlyphSource.StandardGlyphNames and is overridden by an explicit /Encoding array.
 */
using System;
using System.Collections.Generic;

using PdfCore;

namespace Fonts
{
	internal class Type1FontParser
	{
		private System.IO.Stream stream;
		private int length1;
		private int length2;
		private int length3;
		private Dictionary<string, object> fontInfo;
		/// <summary>
		/// Decrypted subroutines by index, with the lenIV lead bytes already removed.
		/// </summary>
		private Dictionary<int, byte[]> subrs;
		/// <summary>
		/// Decrypted charstrings keyed by glyph name without the leading slash.
		/// </summary>
		private Dictionary<string, byte[]> charStrings;
		/// <summary>
		/// 1000 times the first FontMatrix entry; stays 1 when no matrix is found.
		/// </summary>
		private double fontScale;
		private string[] encoding;
		/// <summary>
		/// Number of lead bytes dropped from each decrypted charstring or subr: 4 unless /lenIV
		/// says otherwise.
		/// </summary>
		private int lenIV;
		public Type1FontParser(System.IO.Stream str)
			:
			this(str, 0, 0, 0)
		{;
		}
		public Type1FontParser(System.IO.Stream str, int l1, int l2, int l3)
		{;
			stream = str;
			length1 = l1;
			length2 = l2;
			length3 = l3;
			fontScale = 1;
			fontInfo = new Dictionary<string, object>();
			subrs = new Dictionary<int, byte[]>();
			charStrings = new Dictionary<string, byte[]>();
			lenIV = 4;
			encoding = new string[256];
			// Every code defaults to .notdef. Each nonempty '|' entry has the form name*code and
			// sets that code's name.
			for (int i = 0; i < encoding.Length; i++) encoding[i] = ".notdef";
			string[] codes = Type1FontGlyphSource.StandardGlyphNames.Split('|');
			for (int i = 0; i < codes.Length; i++)
			{
				if (codes[i].Length > 0)
				{
					string[] chars = codes[i].Split('*');
					int char1 = int.Parse(chars[1]);
					encoding[char1] = chars[0];
				}
			}
		}
		public double GetFontScale() { return fontScale; }
		public string[] Encoding { get { return encoding; } }
		/// <summary>
		/// Boyer–Moore search that uses only the bad-character skip table and compares each window
		/// from the pattern's last byte backwards; returns the 0-based start of the first match, or
		/// -1. For example, a 3-byte pattern matching at indices 5 to 7 leaves dataPos at 5, and
		/// callers add the pattern length to move past it.
		/// </summary>
		private int FindBytes(byte[] data, byte[] pattern)
		{;
			int[] skip = new int[256];
			int patternPos;
			for (int i = 0; i < 256; i++) skip[i] = pattern.Length;
			for (patternPos = 1; patternPos <= pattern.Length; patternPos++) skip[pattern[patternPos - 1]] = pattern.Length - patternPos;
			int patternLength = pattern.Length;
			int dataLength = data.Length;
			int dataPos = patternLength;
			patternPos = dataPos;
			do
			{
				if (data[dataPos - 1] == pattern[patternPos - 1])
				{
					dataPos--;
					patternPos--;
				}
				else
				{
					if (patternLength - patternPos + 1 > skip[data[dataPos - 1]]) dataPos += (patternLength - patternPos) + 1; else dataPos += skip[data[dataPos - 1]];
					patternPos = patternLength;
				}
			} while ((patternPos >= 1) && (dataPos <= dataLength));
			if (dataPos >= dataLength) return -1;
			return dataPos;
		}
		/// <summary>
		/// Type 1 decryption: each plain byte is the cipher byte XOR bits 8 to 15 of r, and r then
		/// absorbs the cipher byte. r is never masked to 16 bits, but addition and multiplication
		/// carry only upward, so bits 8 to 15 match the 16-bit algorithm. The first skipBytes plain
		/// bytes are dropped, so the result is count - skipBytes long.
		/// </summary>
		private byte[] Decrypt(byte[] data, int offset, int count, int key, int skipBytes)
		{;
			if ((offset < 0) || (count < 0) || (offset > data.Length - count)) throw new ArgumentOutOfRangeException("count");
			if (skipBytes < 0) skipBytes = 0;
			if (skipBytes > count) throw new ArgumentOutOfRangeException("skipBytes");
			byte[] result = new byte[count - skipBytes];
			int c1 = 0xCE6D;
			int c2 = 0x58BF;
			ulong r = (ulong)key;
			for (int i = offset; i < offset + count; i++)
			{
				if ((i - offset) >= skipBytes) result[i - offset - skipBytes] = (byte)(data[i] ^ (r >> 8));
				r = ((data[i] + r) * (ulong)c1) + (ulong)c2;
			}
			return result;
		}
		/// <summary>
		/// Reads one byte at a time until the bytes read end with eexec, checking each time a 'c'
		/// arrives. The returned clear text includes eexec. ReadByte throws at end of stream if
		/// eexec never appears.
		/// </summary>
		private byte[] ReadClearText(System.IO.BinaryReader reader)
		{;
			List<byte> bytes = new List<byte>(256);
			while (true)
			{
				Byte current = reader.ReadByte();
				bytes.Add(current);
				if (current == 0x63)
				{
					string marker = "eexec";
					int markerPos = 4;
					int bytePos = bytes.Count - 1;
					bool found = true;
					for (; (bytePos >= 0) && (markerPos >= 0); bytePos--, markerPos--) if (bytes[bytePos] != marker[markerPos])
						{
							found = false;
							break;
						}
					// Running out of bytes before all five marker bytes were compared means no
					// match.
					if (markerPos > 0) found = false;
					if (found)
					{;
						break;
					}
				}
			}
			return bytes.ToArray();
		}
		/// <summary>
		/// Skips spaces, LF and CR after eexec, steps back onto the first other byte, and reads the
		/// rest of the stream. The stream must therefore support Position and Length.
		/// </summary>
		private byte[] ReadEncryptedData(System.IO.BinaryReader reader)
		{;
			Byte current = reader.ReadByte();
			while ((current == 0x20) || (current == 0x0A) || (current == 0x0D))
				current = reader.ReadByte();
			reader.BaseStream.Position--;
			return reader.ReadBytes((int)(reader.BaseStream.Length - reader.BaseStream.Position));
		}
		/// <summary>
		/// Extracts /FontMatrix, /FontBBox and a custom /Encoding from the clear text. With [0.001
		/// 0 0 0.001 0 0], fontScale becomes 1. fontInfo.Add throws on a repeated key, so this can
		/// run only once per instance.
		/// </summary>
		private void ParseClearText(byte[] data)
		{;
			string text = System.Text.Encoding.GetEncoding("windows-1252").GetString(data);
			int pos = text.IndexOf("/FontMatrix");
			if (pos != -1)
			{;
				pos = pos + "/FontMatrix".Length;
				int end = text.IndexOf("]", pos);
				if (end != -1)
				{;
					string matrixText = text.Substring(pos, end - pos + 1).Trim();
					fontInfo.Add("/FontMatrix", matrixText);
					double[] matrix = PdfTokenizer.ParseRealArray(System.Text.Encoding.ASCII.GetBytes(matrixText));
					fontScale = matrix[0] * 1000;
				}
			}
			pos = text.IndexOf("/FontBBox");
			if (pos != -1)
			{;
				pos = pos + "/FontBBox".Length;
				int bboxEnd = text.IndexOf("}", pos);
				if (bboxEnd != -1)
				{;
					// Braces in the bbox are rewritten to brackets so it reads as an array.
					string bbox = text.Substring(pos, bboxEnd - pos + 1).Replace("{", "[");
					fontInfo.Add("/FontBBox", bbox.Replace("}", "]"));
				}
			}
			pos = text.IndexOf("/Encoding");
			if (pos != -1)
			{;
				pos = pos + "/Encoding".Length;
				string encodingToken = PdfTokenizer.ParseToken(data, pos, out pos);
				if (encodingToken != "StandardEncoding")
				{;
					int count = 0;
					// An encoding that starts with a number is a list of "dup code /name put"
					// entries. State 1 expects the code after dup and state 2 the name, which is
					// stored without its slash. Scanning stops at readonly, end or eexec, or at a
					// code that is not an integer.
					if (int.TryParse(encodingToken, out count))
					{;
						int state = -1;
						int code = 0;
						String token = PdfTokenizer.ParseToken(data, pos, out pos);
						while ((token != "readonly") && (token != "end") && (token != "eexec"))
						{;
							token = PdfTokenizer.ParseToken(data, pos, out pos);
							if (token == "dup") state = 1;
							else if (state == 1)
							{;
								if (!int.TryParse(token, out code))
								{
									break;
								}
								state = 2;
							}
							else if (state == 2)
							{;
								string glyphName = token;
								if ((code >= 0) && (code < encoding.Length) && (glyphName.Length > 0)) encoding[code] = glyphName.Substring(1);
								state = -1;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Reads one "dup index length RD binary NP" entry. The RD-style token is skipped, pos++
		/// steps over the single space before the binary data, and after decrypting, pos moves on
		/// to the line end.
		/// </summary>
		private void ReadSubr(byte[] data, ref int pos)
		{;
			String token = PdfTokenizer.ParseToken(data, pos, out pos);
			if (token != "dup") return;
			int index = PdfTokenizer.ParseInt(data, pos, out pos);
			int length = PdfTokenizer.ParseInt(data, pos, out pos);
			token = PdfTokenizer.ParseToken(data, pos, out pos);
			pos++;
			byte[] subr = Decrypt(data, pos, length, 0x10EA, lenIV);
			subrs[index] = subr;
			pos = pos + length;
			while ((data[pos] != 0x0A) && (data[pos] != 0x0D)) pos++;
		}
		private void ReadSubrs(byte[] data)
		{;
			int pos = FindBytes(data, System.Text.Encoding.ASCII.GetBytes("/Subrs"));
			if (pos == -1) return;
			pos = pos + "/Subrs".Length;
			int count = PdfTokenizer.ParseInt(data, pos, out pos);
			string token = PdfTokenizer.ParseToken(data, pos, out pos);
			while (token != "dup")
			{
				token = PdfTokenizer.ParseToken(data, pos, out pos);
				if (token.Length == 0)
				{
					break;
				}
			}
			if (token == "dup")
			{;
				// Steps back so the first ReadSubr call sees the dup it expects. A subr that
				// throws is skipped.
				pos = pos - "dup".Length;
				for (int i = 0; i < count; i++)
				{
					try
					{
						ReadSubr(data, ref pos);
					}
					catch
					{
					}
				}
			}
		}
		private void ReadCharString(byte[] data, ref int pos)
		{;
			// Reads one "/name length RD binary ND" entry and stores the decrypted charstring;
			// returns without reading anything unless pos is at a '/'.
			if ((pos >= data.Length) || (data[pos] != 0x2F)) return;
			string name = PdfTokenizer.ParseToken(data, pos, out pos);
			name = name.Substring(1);
			int length = PdfTokenizer.ParseInt(data, pos, out pos);
			PdfTokenizer.ParseToken(data, pos, out pos);
			pos++;
			byte[] charString = Decrypt(data, pos, length, 0x10EA, lenIV);
			charStrings[name] = charString;
			pos = pos + length;
			PdfTokenizer.ParseToken(data, pos, out pos);
			while (PdfTokenizer.IsWhitespace(data[pos])) pos++;
		}
		private void ReadCharStrings(byte[] data)
		{;
			int pos = FindBytes(data, System.Text.Encoding.ASCII.GetBytes("/CharStrings"));
			if (pos == -1) return;
			pos = pos + "/CharStrings".Length;
			int count = PdfTokenizer.ParseInt(data, pos, out pos);
			// Advances to the first glyph name after the count.
			for (; data[pos] != 0x2F; pos++) { }
			for (int i = 0; i < count; i++) ReadCharString(data, ref pos);
		}
		private void ReadLenIV(byte[] data)
		{;
			int pos = FindBytes(data, System.Text.Encoding.ASCII.GetBytes("/lenIV"));
			if (pos == -1) return;
			pos = pos + "/lenIV".Length;
			lenIV = PdfTokenizer.ParseInt(data, pos, out pos);
		}
		public byte[] GetCharString(string name)
		{;
			byte[] result = null;
			if (charStrings.ContainsKey(name)) result = charStrings[name];
			return result;
		}
		public byte[] GetSubr(int index)
		{;
			byte[] result = null;
			if (subrs.ContainsKey(index)) result = subrs[index];
			return result;
		}
		public void Parse()
		{;
			System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
			byte[] clearText = ReadClearText(reader);
			byte[] encrypted = ReadEncryptedData(reader);
			reader = null;
			int start = 0;
			// A leading 0x80 followed by 1 or 2 is a six-byte PFB segment header, which is skipped
			// before the eexec decryption drops its four lead bytes.
			if (encrypted[0] == 0x80)
				if ((encrypted[1] == 0x01) || (encrypted[1] == 0x02))
					start = 6;
			encrypted = Decrypt(encrypted, start, encrypted.Length - start, 0xD971, 4);
			ParseClearText(clearText);
			// lenIV must be read before the subrs and charstrings, because it sets how many lead
			// bytes their decryption drops.
			ReadLenIV(encrypted);
			ReadSubrs(encrypted);
			ReadCharStrings(encrypted);
		}
	}
}
