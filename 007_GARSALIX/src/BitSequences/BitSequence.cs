using System;
using System.Text;

namespace BitSequences
{
	/// <summary>
	/// A sequence of bits of a fixed length, stored in an array of ints.
	/// </summary>
	internal sealed partial class BitSequence
	{
		internal int[] bits;
		internal int length;

		internal BitSequence(int size)
		{
			// A size of 1 is accepted; only values below 1 throw.
			if (size < 1)
			{
				throw new System.ArgumentException("Array size must be greater than 1.");
			}
			length = size;
			bits = MakeArray(size);
		}

		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(length);
			for (int i = 0; i < length; i++)
			{
				// A space is put before every group of 8 bits, including the first.
				if ((i & 7) == 0)
				{
					result.Append(' ');
				}
				result.Append(Get(i) ? 'X' : '.');
			}
			return result.ToString();
		}

		/// <summary>
		/// One int holds 32 bits, so size bits need (size + 31) / 32 ints.
		/// </summary>
		private static int[] MakeArray(int size)
		{
			return new int[(size + 31) >> 5];
		}

		/// <summary>
		/// Bit i lies in int i / 32, at position i % 32 counted from the low bit.
		/// </summary>
		internal bool Get(int i)
		{
			return (bits[i >> 5] & (1 << (i & 0x1F))) != 0;
		}
	}
}
