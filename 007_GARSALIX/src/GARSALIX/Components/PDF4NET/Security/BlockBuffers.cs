using System;

namespace GARSALIX.Components.PDF4NET.Security
{
	/// <summary>
	/// AES in CBC mode without padding, one 16-byte block a call; the chaining carries over from
	/// one call to the next.
	/// </summary>
	internal class BlockBuffers
	{
		private AesCipher cipher = new AesCipher();
		private bool encrypt;
		private byte[] chain;

		internal void Init(bool encrypt, byte[] iv, byte[] key)
		{
			this.encrypt = encrypt;
			this.chain = (byte[])iv.Clone();
			this.cipher.Init(encrypt, key);
		}

		internal void Process(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			byte[] block = new byte[16];
			if (this.encrypt)
			{
				for (int i = 0; i < 16; i++)
					block[i] = (byte)(input[inputOffset + i] ^ this.chain[i]);
				this.cipher.Process(block, 0, this.chain, 0);
				Buffer.BlockCopy(this.chain, 0, output, outputOffset, 16);
			}
			else
			{
				Buffer.BlockCopy(input, inputOffset, block, 0, 16);
				this.cipher.Process(block, 0, output, outputOffset);
				for (int i = 0; i < 16; i++)
					output[outputOffset + i] ^= this.chain[i];
				this.chain = block;
			}
		}
	}
}
