namespace App.CharTables
{
	/// <summary>
	/// The block size of the AES cipher, in bytes.
	/// </summary>
	internal class BlockSizeProvider
	{
		internal int GetBlockSize()
		{
			return 16;
		}
	}
}
