namespace BitSequences
{
	using App.Buffering;
	
	internal abstract class ScanBase : IPointCalculator
	{
		internal IPointCalculator Source;
		internal int Position;
		internal abstract int SetHeight(int param0);
		internal abstract ColorSpaces.mi Project(ColorSpaces.mi param0, int param1);
		internal abstract ColorSpaces.mi Unproject(ColorSpaces.mi param0, int param1);
		/// <summary>
		/// Source is assigned before any derived constructor body runs, so derived setup can use
		/// it.
		/// </summary>
		protected internal ScanBase(IPointCalculator param0)
		{
			Source = param0;
		}
	}
}
