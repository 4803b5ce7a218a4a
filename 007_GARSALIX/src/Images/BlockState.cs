/*
 * Holds one block's decoding state: a dictionary, a link to another BlockState, input bytes and
 * offset, checksum and mask, dimensions, node and channel lists, and depth, index and count
 * fields.
 */
namespace Images
{
	using System.Collections.Generic;
	
	internal class BlockState
	{
		internal Buffers.TableOptions Dictionary;
		internal BlockState Parent;
		internal byte[] Input;
		internal int InputOffset;
		internal uint Checksum;
		internal uint Mask;
		internal Cloning.SequenceKind Cursor;
		internal byte Flags;
		internal int Width;
		internal int Height;
		internal List<NodeEntry> Nodes;
		internal int Depth;
		internal int Index;
		internal int Remaining;
		internal int Limit;
		internal System.Collections.Generic.List<Code16KSymbols.ChannelState> Entries;
	}
}
