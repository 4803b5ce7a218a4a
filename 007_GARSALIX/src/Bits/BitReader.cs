/*
 * Holds a position, an available count, a value and a byte buffer, with no behaviour.
 */
namespace Bits
{
	internal class BitReader
	{
		internal int Position;
		internal int Available;
		internal int Value;
		internal byte[] Buffer;
	}
}
