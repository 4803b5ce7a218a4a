namespace ColorSpaces
{
	internal sealed partial class CodeCache : BitGrids.CoderBase
	{
		static CodeCache()
		{
			Seed = 1885564018;
		}
		
		private short[] codes;
		
		private int[][] entries;
		
		private int width;
		
		private int height;
		
		/// <summary>
		/// zvc runs after the base constructor, so Kind, Start and Limit are already set.
		/// </summary>
		internal CodeCache(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			zvc();
		}
	}
}
