namespace ByteOrder
{
	/// <summary>
	/// Big-endian readers for the ICC profile and JPEG 2000 header records (Boxes, Headers).
	/// </summary>
	internal static class yb
	{
		internal static int iqs(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		internal static short ReadShort(byte[] data, int offset)
		{
			return (short)((data[offset] << 8) | data[offset + 1]);
		}

		internal static Headers.IntTriple iqo(byte[] data, int offset)
		{
			return new Headers.IntTriple(iqs(data, offset), iqs(data, offset + 4), iqs(data, offset + 8));
		}

		internal static Headers.ByteTuple iqp(byte[] data, int offset)
		{
			return new Headers.ByteTuple(data[offset], data[offset + 1], data[offset + 2], data[offset + 3]);
		}

		internal static Headers.ShortHeader iqq(byte[] data, int offset)
		{
			return new Headers.ShortHeader(ReadShort(data, offset), ReadShort(data, offset + 2), ReadShort(data, offset + 4), ReadShort(data, offset + 6), ReadShort(data, offset + 8), ReadShort(data, offset + 10));
		}
	}
}
