/*
 * Holds an origin, length, position, count, capacity, an unsigned accumulator and a byte buffer.
 */
namespace Bits
{
	internal class BitWriter
	{
		internal int Origin;
		internal int Length;
		internal byte[] Buffer;
		internal int Position;
		internal int Count;
		internal int Capacity;
		internal uint Accumulator;
	}
}
