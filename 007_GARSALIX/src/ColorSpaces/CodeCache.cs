namespace ColorSpaces
{
	internal sealed partial class CodeCache : BitGrids.CoderBase
	{
		static CodeCache()
		{
			Seed = 1885564018;
		}
		
		private short[] codes;
		
		private int[][] entries;
		
		private int width;
		
		private int height;
		
		/// <summary>
		/// The palette is read after the base constructor, so Kind, Start and Limit are already set.
		/// </summary>
		internal CodeCache(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			ReadPalette();
		}

		/// <summary>
		/// Reads the palette box: the entry count (height), the column count (width), each
		/// column's bit depth less one (high bit set when signed) into codes, then every entry's
		/// value of each column in ceil(depth / 8) bytes, first byte highest.
		/// </summary>
		private void ReadPalette()
		{
			height = Stream.WriteInt16() & 0xFFFF;
			width = Stream.WriteByte();
			codes = new short[width];
			for (int c = 0; c < width; c++)
				codes[c] = Stream.WriteByte();
			entries = new int[height][];
			for (int e = 0; e < height; e++)
			{
				entries[e] = new int[width];
				for (int c = 0; c < width; c++)
				{
					int bytes = ((codes[c] & 0x7F) + 8) / 8;
					int value = 0;
					for (int b = 0; b < bytes; b++)
						value = (value << 8) | Stream.WriteByte();
					entries[e][c] = value;
				}
			}
		}
	}
}
