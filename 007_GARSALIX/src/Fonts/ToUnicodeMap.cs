/*
 * Parses a CMap-style byte buffer into code-space ranges, each holding mapping ranges, and uses
 * them to turn character-code bytes into text. Create scans tokens from the first begin keyword it
 * finds, gathering operands until the matching end keyword, then builds CodeSpaceRange objects or
 * MappingRange entries. Each entry is attached to its owning code-space range through
 * updateMapOwner. DecodeText picks a code-space range by the leading byte, matches an entry byte
 * by byte, and falls back to encoding tables when nothing matches. Both range classes keep byte
 * arrays plus big-endian integer values that must be recomputed whenever the bytes change.
 */
namespace Fonts
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;

	internal class ToUnicodeMap
	{
		private CodeSpaceRange[] codeSpaceRanges;

		/// <summary>
		/// Starts with one 2-byte code space from 0000 to FFFF and no entries, so a buffer with no
		/// sections still decodes through the fallback paths; ComputeValues is needed because
		/// CodeSpaceRange setters do not derive the values.
		/// </summary>
		protected ToUnicodeMap() 
		{
			this.codeSpaceRanges = new CodeSpaceRange[] { new CodeSpaceRange() };
			this.codeSpaceRanges[0].SetCodeLength(2);
			this.codeSpaceRanges[0].SetStartBytes(new byte[2]);
			this.codeSpaceRanges[0].SetEndBytes(new byte[] { 0xff, 0xff });
			this.codeSpaceRanges[0].ComputeValues();
		}

		internal CodeSpaceRange[] GetCodeSpaceRanges() { return this.codeSpaceRanges; }
		/// <summary>
		/// Replaces the whole array; entries attached to the previous ranges are not carried over.
		/// </summary>
		internal void SetCodeSpaceRanges(CodeSpaceRange[] value) { this.codeSpaceRanges = value; }

		internal static ToUnicodeMap Create(byte[] readBuf) 
		{
			ToUnicodeMap toUnicode = new ToUnicodeMap();
			bool cidsPresent = false;
			bool cidrsPresent = false;
			bool cidcsPresent = false;
			bool bfsPresent = false;
			bool bfrsPresent = false;
			bool bfcsPresent = false;
			bool cidrsStart = false;
			bool cidcsStart = false;
			bool bfrsStart = false;
			bool bfcsStart = false;
			ArrayList working = new ArrayList();
			ArrayList others = new ArrayList();
			int next = 0;
			// A missing keyword becomes int.MaxValue so the Math.Min below picks the earliest
			// section present; with none present the default map is returned unchanged.
			int codespace = PdfCore.ByteSequenceSearch.IndexOf(Encoding.UTF8.GetBytes("begincodespacerange"), readBuf);
			if(codespace == -1)
				codespace = int.MaxValue;
			int ciddef = PdfCore.ByteSequenceSearch.IndexOf(Encoding.UTF8.GetBytes("begincidrange"), readBuf);
			if(ciddef == -1)
				ciddef = int.MaxValue;
			int bfdef = PdfCore.ByteSequenceSearch.IndexOf(Encoding.UTF8.GetBytes("beginbfrange"), readBuf);
			if(bfdef == -1)
				bfdef = int.MaxValue;
			int cidchar = PdfCore.ByteSequenceSearch.IndexOf(Encoding.UTF8.GetBytes("begincidchar"), readBuf);
			if(cidchar == -1)
				cidchar = int.MaxValue;
			int bfchar = PdfCore.ByteSequenceSearch.IndexOf(Encoding.UTF8.GetBytes("beginbfchar"), readBuf);
			if(bfchar == -1)
				bfchar = int.MaxValue;

			next = Math.Min(Math.Min(Math.Min(codespace, ciddef), Math.Min(bfdef, cidchar)), bfchar);
			if(next < int.MaxValue) 
			{
				byte[] word = PdfCore.PdfTokenizer.ParseNextToken(readBuf, next, out next);
				while(word != null) 
				{
					// An empty token moves the position on by one byte before parsing resumes.
					if(word.Length > 0) 
					{
						if(word[0] == 'b' || word[0] == 'e') 
						{
							// Every token starting with 'b' or 'e' resets all ten flags and sets
							// at most one; read each flag by the string it is compared to, e.g.
							// bfcsPresent marks "beginbfrange" and cidrsStart marks "endbfrange".
							string both = Encoding.ASCII.GetString(word);
							cidsPresent = (both == "begincodespacerange");
							cidrsPresent = (both == "endcodespacerange");
							bfsPresent = (both == "begincidrange");
							bfrsPresent = (both == "endcidrange");
							bfcsPresent = (both == "beginbfrange");
							cidrsStart = (both == "endbfrange");
							cidcsPresent = (both == "begincidchar");
							cidcsStart = (both == "endcidchar");
							bfrsStart = (both == "beginbfchar");
							bfcsStart = (both == "endbfchar");

							// A begin keyword discards operands gathered so far, such as the count
							// written before it, and is not itself collected.
							if(cidsPresent || bfsPresent || bfcsPresent || cidcsPresent || bfrsStart) 
							{
								others.Clear();
								bfrsStart = bfcsPresent = cidcsPresent = bfsPresent = cidsPresent = false;
								word = PdfCore.PdfTokenizer.ParseNextToken(readBuf, next, out next);
								continue;
							}
						}
					} 
					else 
					{
						++next;
					}
					if(cidsPresent || bfsPresent || bfcsPresent || cidcsPresent || bfrsStart) 
					{
						others.Clear();
						bfrsStart = bfcsPresent = cidcsPresent = bfsPresent = cidsPresent = false;
					}

					// On endcodespacerange the operands are read as start/end pairs; the first
					// byte of each token is dropped, and end bytes missing past a short end token
					// stay zero. working accumulates across blocks, so the array set here holds
					// every codespace block seen so far.
					if(cidrsPresent) 
					{
						for(int k = 0; k + 1 < others.Count; k += 2) 
						{
							byte[] s = (byte[])others[k];
							byte[] e = (byte[])others[k+1];
							CodeSpaceRange map = new CodeSpaceRange();
							map.SetCodeLength(Math.Max(0, s.Length - 1));
							map.SetStartBytes(new byte[map.GetCodeLength()]);
							map.SetEndBytes(new byte[map.GetCodeLength()]);
							for(int j = 1; j < s.Length; ++j) 
							{
								map.GetStartBytes()[j - 1] = s[j];
								if(j < e.Length)
									map.GetEndBytes()[j - 1] = e[j];
							}
							map.ComputeValues();
							working.Add(map);
						}
						cidrsPresent = false;

						toUnicode.SetCodeSpaceRanges((CodeSpaceRange[])working.ToArray(typeof(CodeSpaceRange)));
					}
					// On endcidrange or endbfrange the operands are read as start, end, target
					// triples; a leftover one or two operands are ignored, and an entry with no
					// owner is discarded.
					if(bfrsPresent || cidrsStart)
					{
						bfrsPresent = cidrsStart = false;
						for(int k = 0; k + 2 < others.Count; k += 3) 
						{
							byte[] csp = (byte[])others[k];
							byte[] cep = (byte[])others[k + 1];
							byte[] cmp = (byte[])others[k + 2];

							MappingRange c = createCidMap(csp, cep, cmp);
							CodeSpaceRange owner = updateMapOwner(toUnicode.GetCodeSpaceRanges(), c);
							if(owner != null)
								owner.GetEntries().Add(c);
						}
					}
					// On endcidchar or endbfchar the operands are code/target pairs, each becoming
					// a one-code range by passing the code as both start and end.
					if(cidcsStart || bfcsStart) 
					{
						cidcsStart = bfcsStart = false;
						for(int k = 0; k + 1 < others.Count; k += 2) 
						{
							byte[] csp = (byte[])others[k];
							byte[] cmp = (byte[])others[k + 1];

							MappingRange c = createCidMap(csp, csp, cmp);
							CodeSpaceRange owner = updateMapOwner(toUnicode.GetCodeSpaceRanges(), c);
							if(owner != null)
								owner.GetEntries().Add(c);
						}
					}
					// Every token not consumed above, including counts and end keywords, is
					// collected until the next begin keyword clears the list.
					others.Add(word);
					word = PdfCore.PdfTokenizer.ParseNextToken(readBuf, next, out next);
				}
			}
			return toUnicode;
		}

		/// <summary>
		/// Builds one entry whose target token is hex ('#' then raw bytes), an array ('['), or
		/// decimal digits. offsets starts at 0 and gets one boundary per target group, so
		/// GetMappedValuesAt can slice mappedValues per group.
		/// </summary>
		private static MappingRange createCidMap(byte[] start, byte[] end, byte[] target) 
		{
			MappingRange c = new MappingRange();
			List<int> ints = new List<int>();
			List<int> offsets = new List<int>();
			offsets.Add(0);
			if(target.Length > 0 && target[0] == '#') 
			{
				int result = 0;
				int mult = 1;
				// A one-byte hex target yields a single value with offsets left as [0]; DecodeText
				// then takes its single-value path.
				if(target.Length == 2) 
				{
					ints.Add(target[1]);
				} 
				else 
				{
					mult = 256;
					result = 0;
					// Bytes are paired big-endian: 0x00 0x66 0x00 0x69 gives 0x66 then 0x69, with
					// offsets [0, 2]. A lone trailing byte is never added.
					for(int k = 1; k < target.Length; ++k) 
					{
						result += target[k] * mult;
						mult /= 256;
						if((k % 2) == 0) 
						{
							ints.Add(result);
							mult = 256;
							result = 0;
						}
					}
					offsets.Add(ints.Count);
				}
			} 
			else if(target.Length > 0 && target[0] == '[') 
			{
				ArrayList sections = PdfCore.PdfTokenizer.ParseArrayTokens(target);
				for(int k = 0; k < sections.Count; ++k) 
				{
					byte[] section = (byte[])sections[k];
					int sectionStart = ints.Count;
					int result = 0;
					int mult = 1;
					int count = 1;
					// Each section is read from its last byte back to index 1. Longer sections
					// insert each finished pair at sectionStart, which keeps source order: bytes
					// 00 66 00 69 insert 0x69 and then 0x66 in front of it.
					for(int j = section.Length - 1; j >= 1; --j) 
					{
						result += section[j] * mult;
						mult *= 256;
						if((count % 2) == 0) 
						{
							if(section.Length <= 3)
								ints.Add(result);
							else
								ints.Insert(sectionStart, result);
							result = 0;
							mult = 1;
						}
						++count;
					}
					// Each section's end index is recorded, so element i of the array maps to
					// offset i.
					offsets.Add(ints.Count);
				}
			} 
			else 
			{
				// Digits are summed right to left by powers of ten, e.g. "65" gives 65; the first
				// byte is included here, and no byte is checked for being a digit.
				int result = 0;
				int mult = 1;
				for(int j = target.Length - 1; j >= 0; --j) 
				{
					result += ((int)target[j] - 0x30) * mult;
					mult *= 10;
				}
				ints.Add(result);
				offsets.Add(ints.Count);
			}
			c.SetMappedValues(ints.ToArray());
			c.SetOffsets(offsets.ToArray());

			// Start and end bytes drop the token's first byte, as in the codespace pairs.
			c.SetStartBytes(new byte[Math.Max(0, start.Length - 1)]);
			c.SetEndBytes(new byte[Math.Max(0, end.Length - 1)]);
			for(int j = 1; j < start.Length; ++j) 
			{
				c.GetStartBytes()[j - 1] = start[j];
			}
			for(int j = 1; j < end.Length; ++j) 
			{
				c.GetEndBytes()[j - 1] = end[j];
			}
			c.ComputeValues();
			return c;
		}

		/// <summary>
		/// Returns the first code-space range with the same code length that contains the entry's
		/// start, either byte by byte or by integer value. With only one range, that range is
		/// returned even when the lengths differ.
		/// </summary>
		private static CodeSpaceRange updateMapOwner(CodeSpaceRange[] owners, MappingRange map) 
		{
			for(int k = 0; k < owners.Length; ++k) 
			{
				if(owners[k].GetCodeLength() != map.GetStartBytes().Length)
					continue;

				bool foundOwner = true;
				for(int j = 0; j < owners[k].GetCodeLength(); ++j) 
				{
					if(map.GetStartBytes()[j] < owners[k].GetStartBytes()[j] || map.GetStartBytes()[j] > owners[k].GetEndBytes()[j]) 
					{
						foundOwner = false;
						break;
					}
				}
				if(!foundOwner && map.GetStartValue() >= owners[k].GetStartValue() && map.GetStartValue() <= owners[k].GetEndValue())
					foundOwner = true;
				if(foundOwner)
					return owners[k];
			}
			if(owners.Length == 1)
				return owners[0];
			return null;
		}

		internal string[] GetGlyphNames() { return null; }

		/// <summary>
		/// Walks charCodes from index 1, so byte 0 is never decoded. At each position it tries the
		/// mapping entries of the code-space range chosen by the current byte, otherwise falls back
		/// by fontEncoding. ligatureExpansion counts characters added beyond one per ligature.
		/// </summary>
		internal string DecodeText(byte[] charCodes, FontType fontEncoding, string[] encodingData, out int ligatureExpansion) 
		{
			StringBuilder sb = new StringBuilder();
			ligatureExpansion = 0;
			int len = 1;
			for(int k = 1; k < charCodes.Length; k += len) 
			{
				CodeSpaceRange m = FindCodeSpaceRange(charCodes[k]);
				if(m != null) 
				{

					// A leading entry spanning 0..0xff is moved to the end so narrower entries are
					// tried first; this reorders the shared list and the change persists across
					// calls.
					if(m.GetEntries().Count > 0) 
					{
						MappingRange map = (MappingRange)m.GetEntries()[0];
						if(map.GetStartValue() == 0 && map.GetEndValue() == 0xff) 
						{
							m.GetEntries().RemoveAt(0);
							m.GetEntries().Add(map);
						}
					}
					bool good = (m.GetEntries().Count != 0);
					for(int i = 0; i < m.GetEntries().Count; ++i) 
					{
						good = true;
						MappingRange map = (MappingRange)m.GetEntries()[i];
						// Skips entries with empty start bytes, entries that would read past the
						// input, and entries whose end bytes are shorter than the start.
						if(map.GetStartBytes().Length == 0 || k + map.GetStartBytes().Length > charCodes.Length || map.GetEndBytes().Length < map.GetStartBytes().Length) 
						{
							good = false;
							continue;
						}
						for(int j = 0; j < map.GetStartBytes().Length; ++j) 
						{
							if(charCodes[k + j] < map.GetStartBytes()[j] || charCodes[k + j] > map.GetEndBytes()[j]) 
							{
								good = false;
								break;
							}
						}
						if(good) 
						{
							// Found a good map
							len = map.GetStartBytes().Length;
							// Example: input bytes 00 42 against an entry starting at 0x0041 with
							// the single value 0x0061 give offset 1, so the output is 0x0062.
							int[] result = new int[1];
							int m2 = 1;
							for(int j = k + map.GetStartBytes().Length - 1; j >= k; --j) 
							{
								result[0] += charCodes[j] * m2;
								m2 *= 256;
							}
							int offset = result[0] - map.GetStartValue();
							if(map.GetMappedValues().Length == 1) 
							{
								result[0] = offset + map.GetMappedValues()[0];
							}
							else 
							{
								// With several values, the offset selects one target group, and
								// out-of-range offsets are clamped inside GetMappedValuesAt.
								result = map.GetMappedValuesAt(offset);
							}
							for(int j = 0; j < result.Length; ++j) 
							{
								// Values U+FB00 to U+FB06 (except U+FB05) are written as their
								// letter sequences; ff adds 1 to ligatureExpansion, ffi adds 2.
								switch(result[j])
								{ // double-byte ligatures
								case 0xFB00: // "ﬀ"
									sb.Append("ff");
									++ligatureExpansion;
									break;
								case 0xFB01: // "ﬁ"
									sb.Append("fi");
									++ligatureExpansion;
									break;
								case 0xFB02: // "ﬂ"
									sb.Append("fl");
									++ligatureExpansion;
									break;
								case 0xFB03: // "ﬃ"
									sb.Append("ffi");
									ligatureExpansion = ligatureExpansion + 2;
									break;
								case 0xFB04: // "ﬄ"
									sb.Append("ffl");
									ligatureExpansion = ligatureExpansion + 2;
									break;
								case 0xFB06: // "ﬆ"
									sb.Append("st");
									++ligatureExpansion;
									break;
								default:
									sb.Append((char)result[j]);
									break;
								}
							}
							break;
						}

					}
					// good is true here only when an entry matched and len was set to its byte
					// length.
					if(good)
						continue;
				}

				len = 1;

				// Single-byte encodings go byte, then glyph name in encodingData, then index in
				// FontLoader.GlyphNames, then code in GlyphUnicodes; a byte with no match produces
				// nothing.
				if(fontEncoding == FontType.Standard || fontEncoding == FontType.Winansi ||
					fontEncoding == FontType.MacRoman || fontEncoding == FontType.AnsiExpert ||
					fontEncoding == FontType.Symbol || fontEncoding == FontType.ZapfDingbats ||
					fontEncoding == FontType.Custom || fontEncoding == FontType.TrueType ||
					fontEncoding == FontType.Type3) 
				{
					if(charCodes[k] < encodingData.Length) 
					{
						string ch = encodingData[(int)charCodes[k]];
						int index = Array.IndexOf(FontLoader.GlyphNames, ch);
						if(index != -1 && index < FontLoader.GlyphUnicodes.Length)
							sb.Append((char)FontLoader.GlyphUnicodes[index]);
					}
				} 
				else if(fontEncoding == FontType.Font_2ByteIdentityH ||
					fontEncoding == FontType.Font_2ByteIdentityV ||
					fontEncoding == FontType.IdentityV || fontEncoding == FontType.Unicode ||
					fontEncoding == FontType.CIDFontType1 ||
					fontEncoding == FontType.CIDFontType2) 
				{
					// Two-byte encodings combine the byte pair big-endian; a lone final byte is
					// dropped, though len still advances by 2. Any other font type skips the byte.
					if(k + 1 < charCodes.Length) 
					{
						int ch = (charCodes[k] * 256) + charCodes[k + 1];
						sb.Append((char)ch);
					}
					len = 2;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Chooses the first range whose first-byte bounds contain k. If none does, the only range
		/// is returned when exactly one exists; otherwise the result is null.
		/// </summary>
		private CodeSpaceRange FindCodeSpaceRange(byte k) 
		{
			for(int i = 0; i < codeSpaceRanges.Length; ++i)
				if(codeSpaceRanges[i].GetStartBytes().Length > 0 && codeSpaceRanges[i].GetEndBytes().Length > 0 &&
					codeSpaceRanges[i].GetStartBytes()[0] <= k && codeSpaceRanges[i].GetEndBytes()[0] >= k)
					return codeSpaceRanges[i];
			if(codeSpaceRanges.Length == 1)
				return codeSpaceRanges[0];
			return null;
		}
	};

	/// <summary>
	/// Stores byte bounds and their integer values; codeLength comes from its setter and is not
	/// checked against the byte arrays.
	/// </summary>
	internal class CodeSpaceRange 
	{
		private int codeLength;
		private byte[] startBytes;
		private int startValue;
		private byte[] endBytes;
		private int endValue;
		private ArrayList entries;

		internal CodeSpaceRange() 
		{
			this.codeLength = 1;
			this.entries = new ArrayList();
		}

		internal int GetCodeLength() { return this.codeLength; }
		internal void SetCodeLength(int value) { this.codeLength = value; }

		internal byte[] GetStartBytes() { return this.startBytes; }
		internal void SetStartBytes(byte[] value) { this.startBytes = value; }

		internal int GetStartValue() { return this.startValue; }

		internal byte[] GetEndBytes() { return this.endBytes; }
		internal void SetEndBytes(byte[] value) { this.endBytes = value; }

		internal int GetEndValue() { return this.endValue; }

		internal ArrayList GetEntries() { return this.entries; }

		/// <summary>
		/// Reads the bytes as big-endian integers, e.g. [0x01, 0x02] gives 258; a null array gives
		/// 0.
		/// </summary>
		internal void ComputeValues() 
		{
			this.startValue = 0;
			if(this.startBytes != null) 
			{
				int m = 1;
				for(int i = this.startBytes.Length - 1; i >= 0; --i) 
				{
					this.startValue += this.startBytes[i] * m;
					m *= 256;
				}
			}
			this.endValue = 0;
			if(this.endBytes != null) 
			{
				int m = 1;
				for(int i = this.endBytes.Length - 1; i >= 0; --i) 
				{
					this.endValue += this.endBytes[i] * m;
					m *= 256;
				}
			}
		}

		public override string ToString() 
		{
			return string.Format("Start: {0}; End: {1}; Code length: {2}; Entries: {3}", this.startValue, this.endValue, this.codeLength, this.entries.Count);
		}
	};

	/// <summary>
	/// One mapping entry. Its setters compute startValue and endValue immediately, unlike
	/// CodeSpaceRange.
	/// </summary>
	internal class MappingRange 
	{
		private byte[] startBytes;
		private int startValue;
		private byte[] endBytes;
		private int endValue;
		private int[] mappedValues;
		private int[] offsets;

		internal MappingRange() 
		{
		}
		internal byte[] GetStartBytes() { return this.startBytes; }
		internal void SetStartBytes(byte[] value) 
		{
			this.startBytes = value;
			this.startValue = 0;
			if(this.startBytes != null) 
			{
				int m = 1;
				for(int i = this.startBytes.Length - 1; i >= 0; --i) 
				{
					this.startValue += this.startBytes[i] * m;
					m *= 256;
				}
			}
		}

		internal int GetStartValue() { return this.startValue; }

		internal byte[] GetEndBytes() { return this.endBytes; }
		internal void SetEndBytes(byte[] value) 
		{
			this.endBytes = value;
			this.endValue = 0;
			if(this.endBytes != null) 
			{
				int m = 1;
				for(int i = this.endBytes.Length - 1; i >= 0; --i) 
				{
					this.endValue += this.endBytes[i] * m;
					m *= 256;
				}
			}
		}

		internal int GetEndValue() { return this.endValue; }

		internal int[] GetMappedValues() { return this.mappedValues; }
		internal void SetMappedValues(int[] value) { this.mappedValues = value; }

		internal void SetOffsets(int[] value) { this.offsets = value; }

		/// <summary>
		/// Returns the slice of mappedValues between offsets[k] and offsets[k+1], with k clamped to
		/// 0..offsets.Length-2. With offsets [0, 2, 3], k = 1 returns element 2 and k = 9 also
		/// does. Missing or inconsistent data gives an empty array.
		/// </summary>
		internal int[] GetMappedValuesAt(int k) 
		{
			if(this.offsets == null || this.offsets.Length < 2 || this.mappedValues == null)
				return new int[0];
			if(k < 0)
				k = 0;
			if(k + 1 >= this.offsets.Length) 
			{
				k = this.offsets.Length - 2;
				if(k < 0)
					k = 0;
			}
			int start = this.offsets[k];
			int end = this.offsets[k+1];
			if(start < 0 || end < start || end > this.mappedValues.Length)
				return new int[0];
			int[] ret = new int[end-start];
			Array.Copy(this.mappedValues, start, ret, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Repeats the setters' computation, so calling it after both setters leaves the values
		/// unchanged.
		/// </summary>
		internal void ComputeValues() 
		{
			this.startValue = 0;
			if(this.startBytes != null) 
			{
				int m = 1;
				for(int i = this.startBytes.Length - 1; i >= 0; --i) 
				{
					this.startValue += this.startBytes[i] * m;
					m *= 256;
				}
			}
			this.endValue = 0;
			if(this.endBytes != null) 
			{
				int m = 1;
				for(int i = this.endBytes.Length - 1; i >= 0; --i) 
				{
					this.endValue += this.endBytes[i] * m;
					m *= 256;
				}
			}
		}

		public override string ToString() 
		{
			return string.Format("Start: {0}; End: {1}; Code: {2}; Char: {3}", this.startValue, this.endValue, this.mappedValues[0], (char)this.mappedValues[0]);
		}
	};
}
