/*
 * Wraps a byte array as a Base 256 segment: the byte 231, then a one- or two-byte length, then the
 * data. Every byte after the first is shifted by a position-dependent value.
 */
using System;

namespace BarcodeInternals
{
	/// <summary>
	/// Base 256 encodation with a length header and randomized codewords.
	/// </summary>
	internal class Base256Encoder : BarcodeDataEncoder
	{
		internal Base256Encoder()
		{
			
		}

		// Base256 single character transformation method
		private byte Transform(byte temp, int position) 
		{
			// For position 1 this gives 149*2=298, then 298%255=43, then +1 = 44. The result
			// always lies in 1..255.
			int pseudoRandom = ((149 * (position + 1)) % 255)+1;
			int tmp = temp + pseudoRandom;
			// Sums above 255 wrap by subtracting 256, so 250+44=294 becomes 38.
			if (tmp <= 255) 
				return (byte)tmp;
			else
				return (byte)(tmp - 256);
		}

		public byte[] Transform(byte[] data)
		{
			if (data == null) return null;
			int extLen = 1;
			// Lengths up to 249 fit in one byte, and longer ones take two. For example, 300 gives
			// 300/250+249=250 and 300%250=50.
			if (data.Length > 249)
				extLen = 2;
			byte[] efficientEncodation = new byte[1 + extLen + data.Length];
			efficientEncodation[0] = 231;
			if (data.Length <= 249)
				efficientEncodation[1] = (byte)data.Length;
			else {
				efficientEncodation[1] = (byte)(data.Length / 250 + 249);
				efficientEncodation[2] = (byte)(data.Length % 250);
			}
			Array.Copy(data, 0, efficientEncodation, 1 + extLen, data.Length);
			// The loop starts at 1, so the leading 231 is never shifted.
			for(int j = 1; j < efficientEncodation.Length; j++) 
			{
				efficientEncodation[j] = Transform(efficientEncodation[j], j);
			}

			return efficientEncodation;
		}
	}
}
