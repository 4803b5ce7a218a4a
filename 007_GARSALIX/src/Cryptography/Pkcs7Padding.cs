/*
 * Adds and strips padding where every pad byte holds the pad count, so Unpad reads the last byte
 * and checks that many trailing bytes.
 */
using System;

namespace Cryptography
{
	internal class Pkcs7Padding
	{
		// Set trailing pad bytes.
		public int Pad(byte[] block, int offset)
		{
			// The pad count is the number of bytes after offset; for example, length 16 and offset
			// 13 give three bytes of 3.
			byte value = (byte)(block.Length - offset);

			while (offset < block.Length) block[offset++] = value;

			return value;
		}

		// Remove trailing pad bytes
		public int Unpad(byte[] block)
		{
			int count = block[block.Length - 1] & 0xFF;
			if (count > block.Length) throw new ArgumentException("pad block corrupted");

			for (int i = 1; i <= count; i++)
			{
				if (block[block.Length - i] != count) throw new ArgumentException("pad block corrupted");
			}

			return count;
		}
	}
}
