/*
 * Holds decoder state (repeat tables, a code-length reading order, a HuffmanTree and counters),
 * none of which the constructor sets.
 */
using Code16KSymbols;

namespace Annotations
{
	internal class Inflater
	{
		static readonly int[] repeatMin = new int[] { 3, 3, 11 };
		static readonly int[] repeatBits = new int[] { 2, 3, 7 };
		static readonly int[] codeLengthOrder = new int[]
		{ 16, 17, 18, 0, 8, 7, 9, 6, 10, 5,
			11, 4, 12, 3, 13, 2, 14, 1, 15 };
		byte[] block, codeLengths;
		HuffmanTree tree;
		int state, count, dataLength, literalCount, distanceCount, position;
		byte lastLength;
		int total;

		public Inflater()
		{
		}
	}
}
