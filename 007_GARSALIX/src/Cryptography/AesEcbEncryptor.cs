using System.Security.Cryptography;

namespace Cryptography
{
	/// <summary>
	/// AES on single 16-byte blocks (ECB, no padding), as the AES-256 /Perms entry needs.
	/// </summary>
	internal class AesEcbEncryptor
	{
		private ICryptoTransform transform;

		internal void Init(bool forEncryption, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				aes.Key = key;
				transform = forEncryption ? aes.CreateEncryptor() : aes.CreateDecryptor();
			}
		}

		internal void ProcessBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
		{
			transform.TransformBlock(input, inputOffset, 16, output, outputOffset);
		}
	}
}
