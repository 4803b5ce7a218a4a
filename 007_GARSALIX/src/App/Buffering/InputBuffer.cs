/*
 * Sets up a byte buffer whose length comes from a new CipherBuffers instance.
 */
using App.Util;
namespace App.Buffering
{
	internal class InputBuffer
	{

		private byte[] buffer;

		private int count;

		private bool finished;

		private IdleHelper idleHelper;

		private App.CharTables.CipherBuffers cipher;

		public InputBuffer()
		{
			this.cipher = new App.CharTables.CipherBuffers();
			this.idleHelper = new IdleHelper();
			// The length follows the cipher's block size, read once at construction.
			this.buffer = new byte[this.cipher.GetBlockSize()];
			this.count = 0;
		}
	}
}
