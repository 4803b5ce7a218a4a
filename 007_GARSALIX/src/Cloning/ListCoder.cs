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
			ReadComponentMapping();
		}

		/// <summary>
		/// Reads the component mapping box: one four-byte entry per channel up to the box's end,
		/// the component index, the mapping type (0 direct, 1 through the palette) and the
		/// palette column, which the items keep in channel order.
		/// </summary>
		private void ReadComponentMapping()
		{
			count = (Start - Limit) / 4;
			for (int i = 0; i < count; i++)
			{
				int component = Stream.WriteInt16() & 0xFFFF;
				int type = Stream.WriteByte();
				int column = Stream.WriteByte();
				items.Add(new int[] { component, type, column });
			}
		}
	}
}
