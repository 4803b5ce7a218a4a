/*
 * Declares the fields of CodecState and of its nested records. Each record holds a back reference
 * to its CodecState, which only that record's own code can set, because SetOuter is private.
 * CodecState, ChannelState and StereoState copy themselves through MemberwiseClone, which is a
 * shallow copy.
 */
using System;
using System.Collections;

namespace App.Forms
{
	/// <summary>
	/// The tables and the nested records the constructors fill. Each nested record keeps the
	/// state it belongs to; the cloneable ones copy themselves member by member.
	/// </summary>
	internal partial class CodecState
	{
		/// <summary>
		/// Clone copies these references, so a clone shares all eight tables with the original.
		/// </summary>
		private Hashtable drz, dsa, dsb, dsc, dsd, dse, dsf, dsg;

		/// <summary>
		/// Value fields are copied, but reference fields point to the same objects as the original.
		/// </summary>
		public object Clone() => MemberwiseClone();

		internal partial class BlockBuffer
		{
			private int[] yzf;
			private CodecState outer;
			/// <summary>
			/// The back reference is set after construction, so outer stays null until SetOuter
			/// runs.
			/// </summary>
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class ChannelState
		{
			private int[] yzt;
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
			/// <summary>
			/// The copy shares the yzt array with the original and keeps the same outer CodecState.
			/// </summary>
			public object Clone() => MemberwiseClone();
		}

		internal partial class ScaleTable
		{
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class WindowState
		{
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class FrameCache
		{
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class RangeTracker
		{
			private int zat, zav;
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class RangeWindow
		{
			private int zaz, zbb;
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class HuffmanTable
		{
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}

		internal partial class StereoState
		{
			private int zbz, zca, zcb;
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
			/// <summary>
			/// The three ints are copied by value, and the copy points to the same outer
			/// CodecState.
			/// </summary>
			public object Clone() => MemberwiseClone();
		}

		internal partial class ReorderBuffer
		{
			private CodecState outer;
			private void SetOuter(CodecState outerInstance) => outer = outerInstance;
		}
	}
}
