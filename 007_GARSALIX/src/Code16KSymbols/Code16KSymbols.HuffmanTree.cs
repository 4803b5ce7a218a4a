using System;

namespace Code16KSymbols
{
	internal partial class HuffmanTree
	{
		static int maxBitLength = 15;
		short[] tree;

		public static HuffmanTree FixedLiteralTree;
		public static HuffmanTree FixedDistanceTree;
		static HuffmanTree()
		{
			try
			{
				// Literal lengths: 0-143 get 8, 144-255 get 9, 256-279 get 7, 280-287 get 8.
				byte[] cLengths = new byte[288];
				int i = 0;
				while (i < 144) cLengths[i++] = 8;
				while (i < 256) cLengths[i++] = 9;
				while (i < 280) cLengths[i++] = 7;
				while (i < 288) cLengths[i++] = 8;
				FixedLiteralTree = new HuffmanTree(cLengths);

				// All 32 distance codes get length 5.
				cLengths = new byte[32];
				i = 0;
				while (i < 32) cLengths[i++] = 5;
				FixedDistanceTree = new HuffmanTree(cLengths);
			}
			catch (Exception)
			{
				throw new ApplicationException("InflaterHuffmanTree: static tree length illegal");
			}
		}

		/// <param name="codeLengths"></param>
		public HuffmanTree(byte[] codeLengths)
		{
			this.BuildTree(codeLengths);
		}
	}
}
