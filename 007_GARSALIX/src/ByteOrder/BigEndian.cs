/*
 * Reads big-endian values from a byte array at an offset, most significant byte first, and groups
 * consecutive values into header records. No bounds are checked, so a short array throws
 * IndexOutOfRangeException.
 */
namespace ByteOrder
{
	/// <summary>
	/// Big-endian readers for the ICC profile and JPEG 2000 header records (Boxes, Headers).
	/// </summary>
	internal static class BigEndian
	{
		internal static int ReadInt(byte[] data, int offset)
		{
			// Shifting the first byte by 24 can set the sign bit: bytes FF 00 00 01 give
			// -16777215.
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		internal static short ReadShort(byte[] data, int offset)
		{
			// The cast keeps the sign: bytes 80 00 give -32768.
			return (short)((data[offset] << 8) | data[offset + 1]);
		}

		internal static Headers.IntTriple ReadIntTriple(byte[] data, int offset)
		{
			return new Headers.IntTriple(ReadInt(data, offset), ReadInt(data, offset + 4), ReadInt(data, offset + 8));
		}

		internal static Headers.ByteTuple ReadByteTuple(byte[] data, int offset)
		{
			return new Headers.ByteTuple(data[offset], data[offset + 1], data[offset + 2], data[offset + 3]);
		}

		internal static Headers.ShortHeader ReadShortHeader(byte[] data, int offset)
		{
			// Six shorts at 2-byte steps, spanning 12 bytes.
			return new Headers.ShortHeader(ReadShort(data, offset), ReadShort(data, offset + 2), ReadShort(data, offset + 4), ReadShort(data, offset + 6), ReadShort(data, offset + 8), ReadShort(data, offset + 10));
		}
	}
}
