/*
 * Given a non-null byte array, builds a BlockState from TableOptions.crd and passes the bytes into
 * it; null leaves state null.
 */
namespace Cloning
{
	using Buffers;
	
	internal class StreamWrapper
	{
		private Images.BlockState state;
		
		internal StreamWrapper(byte[] param0)
		{
			if (param0 != null)
			{
				this.state = App.CharTables.io.crh(TableOptions.crd, (Images.BlockState) null);
				App.CharTables.io.crh(this.state, param0);
			}
		}
	}
}
