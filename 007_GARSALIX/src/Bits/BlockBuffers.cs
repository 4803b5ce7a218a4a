namespace Bits
{
	/// <summary>
	/// Sizes the cipher's byte buffer: one AES block.
	/// </summary>
	internal class BlockBuffers
	{
		internal int aapa()
		{
			return new App.CharTables.BlockSizeProvider().GetBlockSize();
		}
	}
}
