/*
 * Parses a frame's marker stream. The constructor stores the codec state, records Size from
 * Initialize, and returns early, leaving the reader unparsed, if the first 16-bit value is not
 * -177. Otherwise it hands each following 16-bit value to bid, then moves two bytes back from the
 * current position and calls zvi.
 */
namespace BitSequences
{
	using System.IO;
	
	internal partial class FrameReader
	{
		private int start = -1;
		
		private int end = -1;
		
		internal int[] Values;
		
		internal int Size;
		
		private App.Utilities.nm utility;
		
		private System.Collections.Hashtable markers;
		
		private int rows;
		
		private int columns;
		
		private int planes;
		
		private int flags;
		
		private int depth;
		
		private int[][] tiles;
		
		private int tileCount;
		
		private int tileIndex;
		
		private int partIndex;
		
		private MemoryStream[] streams;
		
		private byte[][] buffers;
		
		private System.Collections.ArrayList segments;
		
		private byte[][][][] packets;
		
		internal bool Done;
		internal FrameReader(Cloning.ISequenceWriter param0, Cloning.nx param1, App.Forms.CodecState param2)
		{
			dej = param2;
			Size = param0.Initialize();
			if (param0.WriteInt16() != -177) return;
			// flags is zeroed so the exit test on bit 64 starts clear; the loop ends only when bid
			// sets that bit.
			flags = 0;
			do
			{
				this.bid(param0.WriteInt16(), param0);
			}
			while ((flags & 64) == 0);
			param0.WriteValue(param0.Initialize() - 2);
			zvi();
		}
	}
}
