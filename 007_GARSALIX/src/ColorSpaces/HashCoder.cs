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
		/// Field initialisers such as entries run before the base constructor; the box is read after it.
		/// </summary>
		internal HashCoder(Cloning.ISequenceWriter param0, int param1) : base(param0, param1)
		{
			ReadChannelDefinitions();
		}

		/// <summary>
		/// Reads the channel definition box: a count, then for each channel its index, type and
		/// association, which the entries keep by channel index.
		/// </summary>
		private void ReadChannelDefinitions()
		{
			count = Stream.WriteInt16() & 0xFFFF;
			for (int i = 0; i < count; i++)
			{
				int channel = Stream.WriteInt16() & 0xFFFF;
				int type = Stream.WriteInt16() & 0xFFFF;
				int association = Stream.WriteInt16() & 0xFFFF;
				entries[channel] = new int[] { type, association };
			}
		}
	}
}
