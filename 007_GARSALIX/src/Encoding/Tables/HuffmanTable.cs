/*
 * Keeps one code range: a code length, the first and last codes as bytes and as big-endian
 * numbers, and a list of entries that starts empty.
 */
namespace Encoding.Tables 
{
	using System.Collections;
	using System.Runtime.CompilerServices;
	
	internal class HuffmanTable
	{
		/// <summary>
		/// Stays 1 until SetCodeLength is called.
		/// </summary>
		private int codeLength = 1;
		private byte[] startBytes;
		private int start;
		private byte[] endBytes;
		private int end;
		private ArrayList entries;

		internal HuffmanTable()
		{
			entries = new ArrayList();
		}

		internal void SetCodeLength(int length)
		{
			codeLength = length;
		}

		/// <summary>
		/// The first code of the range, as bytes and as a big-endian number.
		/// </summary>
		internal void SetStart(byte[] bytes)
		{
			startBytes = bytes;
			// Only the reference to the array is kept, so later changes to it show in startBytes
			// but not in start.
			start = ToNumber(bytes);
		}

		internal void SetEnd(byte[] bytes)
		{
			endBytes = bytes;
			end = ToNumber(bytes);
		}

		internal void ClearEntries()
		{
			entries.Clear();
		}

		/// <summary>
		/// Folds the bytes big-endian: {0x01, 0x02} gives 0x0102 = 258, and an empty array gives 0.
		/// </summary>
		private static int ToNumber(byte[] bytes)
		{
			int value = 0;
			foreach (byte b in bytes)
				value = (value << 8) | b;
			return value;
		}

		public override string ToString()
		{
			return string.Format("Start: {0}; End: {1}; Code length: {2}; Entries: {3}", new object[] { start, end, codeLength, entries.Count });
		}
	}
}
