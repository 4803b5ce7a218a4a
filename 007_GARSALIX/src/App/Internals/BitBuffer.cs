/*
 * Declares a byte buffer with start and end indexes and a uint bit accumulator; the constructor is
 * empty.
 */
namespace App.Internals
{
	internal class BitBuffer
	{
		byte[] buffer;
		int start;
		int end;
		uint bits;
		int bitsInBuffer;
		public BitBuffer()
		{
		}
	}
}
