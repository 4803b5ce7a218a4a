/*
 * Allocates the input, output and initialization-vector arrays, each sized by a block size that a
 * BlockSizeProvider reports once at construction.
 */
using App.Buffering;
namespace App.CharTables
{
	internal class CipherBuffers
	{

		private byte[] inputBlock;

		private byte[] outputBlock;

		private byte[] initVector;

		private int blockSize;

		private BlockSizeProvider sizeProvider;

		private bool initialized;

		public CipherBuffers()
		{
			this.sizeProvider = new BlockSizeProvider();
			// All three arrays below share this length.
			this.blockSize = this.sizeProvider.GetBlockSize();
			this.inputBlock = new byte[this.blockSize];
			this.outputBlock = new byte[this.blockSize];
			this.initVector = new byte[this.blockSize];
		}
	}
}
