using System;
using System.Security.Cryptography;

namespace GARSALIX.Components.PDF4NET.Security
{
	/// <summary>
	/// AES on single 16-byte blocks (ECB, no padding), as the /Perms entry uses it.
	/// </summary>
	internal class AesCipher
	{
		private ICryptoTransform transform;

		internal void Init(bool encrypt, byte[] key)
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.ECB;
			aes.Padding = PaddingMode.None;
			aes.Key = key;
			this.transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
		}

		internal void Process(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			byte[] block = this.transform.TransformFinalBlock(input, inputOffset, 16);
			Buffer.BlockCopy(block, 0, output, outputOffset, 16);
		}
	}
}
