/*
 * Base of the filter stages. It extends the pass-through chain with per-component weights,
 * indices, levels, shifts and offsets, plus working copies. The constructor links Source through
 * ScanBase and then calls blx. Next it stores Calculator, the same object as Source, and Context,
 * and finally calls dcc. So blx runs while Context is still null, and only dcc can rely on it.
 */
namespace ColorSpaceModels
{
	using System;
	
	internal abstract partial class FilterBase : BitSequences.ScanBase
	{
		protected internal sealed partial class Cursor
		{
			/// <summary>
			/// Every cursor field reads -1 until the yys calls in the constructor assign it.
			/// </summary>
			private int startX = -1;
			private int startY = -1;
			private int endX = -1;
			private int endY = -1;
			private int index = -1;
			private int count = -1;
			private FilterBase owner;
			internal Cursor(FilterBase param0)
			{
				yys(param0);
				yys();
			}
		}
		
		protected internal static readonly string LineSeparator = Environment.NewLine;
		internal FilterBase.Cursor Tracker;
		internal Encoding.Tables.Context Context;
		internal double[][] Weights;
		internal int[][] Indices;
		internal int[] Levels;
		internal mj[] Components;
		internal Annotations.mk[] Markers;
		internal int[] Shifts;
		internal int Size;
		internal Cloning.nx Options;
		internal int[] Offsets;
		internal App.Buffering.IPointCalculator Calculator;
		internal Bookmarks.DataBlock[] Points;
		internal double[][] WorkWeights;
		internal int[][] WorkIndices;
		internal mj[] WorkComponents;
		internal Annotations.mk[] WorkMarkers;
		protected internal FilterBase(App.Buffering.IPointCalculator param0, Encoding.Tables.Context param1) : base(param0)
		{
			blx();
			Calculator = param0;
			Context = param1;
			dcc();
		}
	}
}
