/*
 * Parses the header and table directory of a font held in a stream, selecting one font by index
 * when the stream starts with a collection header. Load reads through Reader and fills Header and
 * Tables. It then calls the inherited ReadFontTables and drops Reader, so the directory must be
 * complete before that call. SetCollectionIndex must run before Load to pick a font other than the
 * first.
 */
namespace FontFileParsers
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	internal class FontCollectionReader : FontProgram
	{
		/// <summary>
		/// Zero-based position of the font within a collection; it is read only when the stream
		/// starts with a collection header.
		/// </summary>
		private int collectionIndex;

		internal FontCollectionReader(Stream param0)
		{
			this.FontStream = param0;
		}

		internal void SetCollectionIndex(int param0)
		{
			this.collectionIndex = param0;
		}

		protected override void Load()
		{
			bool flag = true;
			if (this.FontStream != null)
			{
				this.Reader = new BinaryReader(this.FontStream);
				uint num = 0x74727565;
				uint num2 = 0x4f54544f;
				uint num3 = 0x74746366;
				uint num4 = this.ReadUInt32(this.Reader);
				// When the first word matches num3, one word is skipped, a count is read, and that
				// many absolute offsets follow. A count of zero always throws, because no index
				// passes the check.
				if (num4 == num3)
				{
					this.ReadUInt32(this.Reader);
					uint num5 = this.ReadUInt32(this.Reader);
					if ((this.collectionIndex < 0) || (this.collectionIndex >= num5))
					{
						throw new ArgumentOutOfRangeException("fontIndex", "Font index cannot be less than zero or greater than number of fonts in the collection.");
					}
					uint[] numArray = new uint[num5 - 1 + 1];
					for (int i = 0; i <= (num5 - 1); i++)
					{
						numArray[i] = this.ReadUInt32(this.Reader);
					}
					// Jump to the chosen font's own header and re-read its first word, so the rest
					// of Load parses that font exactly as a standalone stream.
					this.Reader.BaseStream.Seek((long) numArray[this.collectionIndex], SeekOrigin.Begin);
					num4 = this.ReadUInt32(this.Reader);
				}
				this.Header = new OffsetTable();
				// The word is read as 16.16 fixed point, so 0x00010000 gives 1.0. Any other value
				// not matching num or num2 sets flag false, which skips the directory and
				// ReadFontTables.
				this.Header.Version = ((float) num4) / 65536f;
				if (((this.Header.Version == 1.0) || (num4 == num)) || (num4 == num2))
				{
					this.Header.NumTables = this.ReadUInt16(this.Reader);
					this.Header.SearchRange = this.ReadUInt16(this.Reader);
					this.Header.EntrySelector = this.ReadUInt16(this.Reader);
					this.Header.RangeShift = this.ReadUInt16(this.Reader);
					this.Tables = new Dictionary<string, TableEntry>();
					// Each directory entry is four words. A repeated tag overwrites the earlier
					// entry, and a NumTables of zero reads no entries.
					for (int j = 0; j <= (this.Header.NumTables - 1); j++)
					{
						TableEntry item = new TableEntry();
						item.Tag = this.ReadUInt32(this.Reader);
						item.Checksum = this.ReadUInt32(this.Reader);
						item.Offset = this.ReadUInt32(this.Reader);
						item.Length = this.ReadUInt32(this.Reader);
						this.GetTables()[item.TagName()] = item;
					}
				}
				else
				{
					flag = false;
				}
			}
			if (flag)
			{
				this.ReadFontTables();
				this.Reader = null;
			}
		}

		protected override TableEntry GetTable(string param0)
		{
			TableEntry item = null;
			if (this.GetTables().ContainsKey(param0))
			{
				item = this.GetTables()[param0];
			}
			return item;
		}
	}
}
