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

		/// <summary>
		/// Builds the canonical Huffman codes of the lengths into a lookup table that is indexed by
		/// the next maxBitLength input bits, least significant bit first as deflate reads them; each
		/// entry holds the symbol shifted left by 4 and the code length.
		/// </summary>
		void BuildTree(byte[] codeLengths)
		{
			int[] blCount = new int[maxBitLength + 1];
			for (int i = 0; i < codeLengths.Length; i++)
				if (codeLengths[i] != 0) blCount[codeLengths[i]]++;
			int[] nextCode = new int[maxBitLength + 1];
			int code = 0;
			for (int bits = 1; bits <= maxBitLength; bits++)
			{
				nextCode[bits] = code;
				code = (code + blCount[bits]) << 1;
				if (nextCode[bits] + blCount[bits] > (1 << bits)) throw new ApplicationException("Code lengths are over-subscribed");
			}
			tree = new short[1 << maxBitLength];
			for (int symbol = 0; symbol < codeLengths.Length; symbol++)
			{
				int len = codeLengths[symbol];
				if (len == 0) continue;
				int c = nextCode[len]++, reversed = 0;
				for (int b = 0; b < len; b++) reversed |= ((c >> b) & 1) << (len - 1 - b);
				for (int i = reversed; i < tree.Length; i += 1 << len)
					tree[i] = (short)((symbol << 4) | len);
			}
		}
	}
}
