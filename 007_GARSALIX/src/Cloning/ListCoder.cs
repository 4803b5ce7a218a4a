namespace Cloning
{
	using System.Collections;
	
	internal sealed partial class ListCoder : BitGrids.CoderBase
	{
		static ListCoder()
		{
			Seed = 1668112752;
		}
		
		/// <summary>
		/// items starts with capacity 10 and is wrapped for synchronized access.
		/// </summary>
		private readonly ArrayList items = ArrayList.Synchronized(new ArrayList(10));
		private int count;
		
		internal ListCoder(ISequenceWriter param0, int param1) : base(param0, param1)
		{
			dao();
		}
	}
}
