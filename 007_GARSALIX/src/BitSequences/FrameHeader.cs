/*
 * Holds two unsigned positions, a size, a step and a payload array, with no behaviour.
 */
namespace BitSequences
{
	internal class FrameHeader
	{
		internal uint Start;
		internal uint End;
		internal int Size;
		internal int Step;
		internal byte[] Payload;
	}
}
