namespace ColorSpaces
{
	using System.Collections;
	
	internal sealed partial class HashCoder : BitGrids.CoderBase
	{
		static HashCoder()
		{
			Seed = 1667523942;
		}
		
		private readonly Hashtable entries = Hashtable.Synchronized(new Hashtable());
		private int count;
		
		/// <summary>
		/// Field initialisers such as entries run before the base constructor; zuz runs after it.
		/// </summary>
		internal HashCoder(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			zuz();
		}
	}
}
