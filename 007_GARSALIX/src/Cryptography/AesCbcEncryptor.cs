using System;

namespace Cryptography
{
	/// <summary>
	/// AES in CBC mode one 16-byte block at a time, without padding: each call chains on the
	/// block before it, starting from the initialization vector.
	/// </summary>
	internal class AesCbcEncryptor
	{
		private AesEcbEncryptor cipher = new AesEcbEncryptor();
		private bool encrypting;
		private byte[] chain = new byte[16];

		internal void Init(bool forEncryption, byte[] iv, byte[] key)
		{
			encrypting = forEncryption;
			Array.Copy(iv, chain, 16);
			cipher.Init(forEncryption, key);
		}

		internal void ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			byte[] block = new byte[16];
			if (encrypting)
			{
				for (int i = 0; i < 16; i++)
					block[i] = (byte)(input[inputOffset + i] ^ chain[i]);
				cipher.ProcessBlock(block, 0, output, outputOffset);
				Array.Copy(output, outputOffset, chain, 0, 16);
			}
			else
			{
				byte[] previous = new byte[16];
				Array.Copy(input, inputOffset, previous, 0, 16);
				cipher.ProcessBlock(input, inputOffset, block, 0);
				for (int i = 0; i < 16; i++)
					output[outputOffset + i] = (byte)(block[i] ^ chain[i]);
				chain = previous;
			}
		}
	}
}
