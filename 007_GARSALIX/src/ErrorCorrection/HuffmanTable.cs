/*
 * Holds one Huffman table's arrays: 17 per-code-length entries each and 256 symbol values.
 */
namespace ErrorCorrection
{
	class HuffmanTable
	{
		internal int[] maxCode = new int[17];
		
		internal short[] valuePtr = new short[17];
		internal short[] minCode = new short[17];
		internal int[] symbolValues = new int[256];

		public HuffmanTable()
		{
		}
	}
}
