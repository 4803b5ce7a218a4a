/*
 * Holds ready, first and last flags, a position and an eight-byte buffer allocated per instance.
 */
namespace BitSequences
{
	internal class ScratchState
	{
		internal bool Ready;
		internal int Position;
		internal bool First;
		internal bool Last;
		internal byte[] Buffer = new byte[8];
	}
}
