/*
 * Base of the box coders: the constructor takes the stream and box offset, fills eight bytes of a
 * buffer, decodes Kind from the first four, and fixes Limit and Start from them.
 */
namespace BitGrids
{
	using System;
	
	internal abstract class CoderBase
	{
		internal static readonly string LineSeparator = Environment.NewLine;
		/// <summary>
		/// One static shared by every derived class, so each derived static constructor overwrites
		/// it.
		/// </summary>
		internal static int Seed;
		internal int Kind;
		internal int Start;
		internal int Offset;
		internal int Limit;
		internal Cloning.ISequenceWriter Stream;
		protected CoderBase(Cloning.ISequenceWriter param0, int param1)
		{
			byte[] a = new byte[16];
			this.Stream = param0;
			this.Offset = param1;
			this.Stream.WriteValue(this.Offset);
			this.Stream.WriteBlock(a, 0, 8);
			this.Limit = param1 + 8;
			this.Kind = StreamFilters.StreamDecoder.ReadInt(a, 0, 4);
			// With offset 100 and Kind 20, Limit is 108 and Start 120, leaving 12 bytes after the
			// header.
			this.Start = param1 + this.Kind;
			if (this.Kind == 1) throw new Exception();
		}
	}
}
