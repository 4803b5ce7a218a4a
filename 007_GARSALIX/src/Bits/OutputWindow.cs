/*
 * A 32768-byte window whose mask of size minus one wraps indexes, because the size is a power of
 * two.
 */
namespace Bits
{
	internal class OutputWindow
	{
		byte[] window = new byte[WindowSize];
		int windowEnd;
		int windowFilled;

		static int WindowSize = 32768;
		static int WindowMask = WindowSize - 1;

		public OutputWindow()
		{
		}
	}
}
