using System.IO;

namespace StreamFilters
{
	/// <summary>
	/// Reads samples of less than a byte, high bits first, from a byte reader.
	/// </summary>
	internal static class BitReader
	{
		/// <summary>
		/// pad holds the current byte and padBits the number of its bits already used; 8 means a
		/// new byte is read first.
		/// </summary>
		internal static void BitPiping(int bits, BinaryReader reader, ref byte pad, ref int padBits, out int value)
		{
			value = 0;
			for (int i = 0; i < bits; i++)
			{
				if (padBits >= 8)
				{
					pad = reader.ReadByte();
					padBits = 0;
				}
				value = (value << 1) | ((pad >> (7 - padBits)) & 1);
				padBits++;
			}
		}
	}
}
