using System;
using System.Text;

namespace App.Digest
{
	/// <summary>
	/// A simple, fast array of bits.
	/// </summary>
	internal sealed partial class BitBuffer
	{
		private const int ARRAY_SIZE = 32;
		private int size;
		private byte[] bits;

		internal BitBuffer()
		{
			this.size = 0;
			// Starts with room for 32 bytes while holding no bits.
			this.bits = new byte[BitBuffer.ARRAY_SIZE];
		}

		/// <summary>
		/// The bit at an index, high bit of each byte first.
		/// </summary>
		internal int Get(int index)
		{
			return (this.bits[index >> 3] >> (7 - (index & 7))) & 1;
		}

		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(size);
			for (int i = 0; i < size; i++)
			{
				// Using If construct istead of Switch
				if (Get(i) == 0)
				{
					result.Append('0');
				}
				else if (Get(i) == 1)
				{
					result.Append('1');
				}
			}
			return result.ToString();
		}
	}
}
