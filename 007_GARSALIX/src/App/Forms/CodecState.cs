/*
 * Constructors for CodecState and its nested helper classes. The outer constructor gives each of
 * its eight Hashtable fields its own empty synchronized table. Every nested constructor takes the
 * CodecState it belongs to and passes it to SetOuter as its final step, after setting any fields
 * of its own.
 */
using System;

namespace App.Forms
{
	internal partial class CodecState : ICloneable
	{
		public CodecState()
		{
			// Synchronized wraps each table so that a single add, remove or lookup takes a lock,
			// but enumerating a table still needs a lock on its SyncRoot. Each field gets a
			// separate table, so no two fields share entries.
			drz = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsa = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsb = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsc = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsd = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dse = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsf = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
			dsg = System.Collections.Hashtable.Synchronized(new System.Collections.Hashtable());
		}

		internal partial class BlockBuffer
		{
			internal BlockBuffer(CodecState outerInstance)
			{
				// yzf is allocated before SetOuter runs, so SetOuter gets the outer instance with a
				// one-element array already in place. ChannelState does the same with yzt.
				yzf = new int[1];
				SetOuter(outerInstance);
			}
		}

		internal partial class ChannelState : ICloneable
		{
			internal ChannelState(CodecState outerInstance)
			{
				yzt = new int[1];
				SetOuter(outerInstance);
			}
		}

		internal partial class ScaleTable
		{
			/// <summary>
			/// ScaleTable, WindowState, FrameCache, HuffmanTable and ReorderBuffer set no fields in
			/// their constructors before SetOuter.
			/// </summary>
			internal ScaleTable(CodecState outerInstance) => SetOuter(outerInstance);
		}

		internal partial class WindowState
		{
			internal WindowState(CodecState outerInstance) => SetOuter(outerInstance);
		}

		internal partial class FrameCache
		{
			internal FrameCache(CodecState outerInstance) => SetOuter(outerInstance);
		}

		internal partial class RangeTracker
		{
			internal RangeTracker(CodecState outerInstance)
			{
				// The -1 starting values are set before SetOuter runs, so SetOuter sees -1 rather than the
				// default 0.
				zat = -1;
				zav = -1;
				SetOuter(outerInstance);
			}
		}

		internal partial class RangeWindow
		{
			internal RangeWindow(CodecState outerInstance)
			{
				zaz = -1;
				zbb = -1;
				SetOuter(outerInstance);
			}
		}

		internal partial class HuffmanTable
		{
			internal HuffmanTable(CodecState outerInstance) => SetOuter(outerInstance);
		}

		internal partial class StereoState : ICloneable
		{
			internal StereoState(CodecState outerInstance)
			{
				// StereoState sets three fields to -1 before SetOuter, in the same order as
				// RangeTracker and RangeWindow.
				zbz = -1;
				zca = -1;
				zcb = -1;
				SetOuter(outerInstance);
			}
		}

		internal partial class ReorderBuffer
		{
			internal ReorderBuffer(CodecState outerInstance) => SetOuter(outerInstance);
		}
	}
}
