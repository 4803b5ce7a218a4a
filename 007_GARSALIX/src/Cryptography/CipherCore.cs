using System;
using System.IO;
using System.Security.Cryptography;

namespace Cryptography
{
	/// <summary>
	/// AES in CBC mode with PKCS#7 padding, as PDF encrypts strings and streams. Input is
	/// collected and processed by the final call. For encryption the first block given is the
	/// initialization vector: it is written out as it is, ahead of the encrypted data.
	/// </summary>
	internal class CipherCore
	{
		private bool encrypting;
		private byte[] key;
		private byte[] iv;
		private MemoryStream input = new MemoryStream();

		internal void Init(bool forEncryption, byte[] iv, byte[] key)
		{
			this.encrypting = forEncryption;
			this.iv = iv;
			this.key = key;
			input.SetLength(0);
		}

		/// <summary>
		/// Output of an update: none, all of it comes from the final call.
		/// </summary>
		internal int GetUpdateOutputSize(int length)
		{
			return 0;
		}

		internal int ProcessBytes(byte[] src, int offset, int length, byte[] dest, int destOffset)
		{
			input.Write(src, offset, length);
			return 0;
		}

		/// <summary>
		/// The most the final call can give, for length more bytes of input.
		/// </summary>
		internal int GetOutputSize(int length)
		{
			return (int)input.Length + length + 16;
		}

		internal int DoFinal(byte[] dest, int offset)
		{
			byte[] data = input.ToArray();
			input.SetLength(0);
			using (Aes aes = Aes.Create())
			{
				aes.Mode = CipherMode.CBC;
				aes.Padding = PaddingMode.PKCS7;
				aes.Key = key;
				aes.IV = iv;
				int start = encrypting ? Math.Min(iv.Length, data.Length) : 0;
				ICryptoTransform transform = encrypting ? aes.CreateEncryptor() : aes.CreateDecryptor();
				byte[] result = transform.TransformFinalBlock(data, start, data.Length - start);
				Array.Copy(data, 0, dest, offset, start);
				Array.Copy(result, 0, dest, offset + start, result.Length);
				return start + result.Length;
			}
		}
	}
}
