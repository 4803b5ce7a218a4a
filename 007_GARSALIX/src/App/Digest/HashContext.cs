/*
 * Keeps the running state of an MD5 digest: four state words, a two-word count, a 64-byte block
 * buffer and a shared padding block. Construction and Dispose both reset it through Initialize.
 */
using System;
using System.Security.Cryptography;
namespace App.Digest
{
	internal partial class HashContext : IDisposable
	{

		private static byte[] padding;

		private uint[] state;

		private uint[] count;

		private byte[] buffer;

		private byte[] digest;

		static HashContext()
		{
			// The padding block is 0x80 followed by 63 zero bytes, as MD5 padding requires.
			byte[] array = new byte[64];
			array[0] = 128;
			HashContext.padding = array;
		}

		internal HashContext()
		{
			this.state = new uint[4];
			this.count = new uint[2];
			this.buffer = new byte[64];
			this.Initialize();
		}

		/// <summary>
		/// Starts a new MD5 digest: the four initial state words, zero counts, an empty buffer.
		/// </summary>
		internal void Initialize()
		{
			Initialize(false);
		}

		internal void Initialize(bool disposing)
		{
			this.state[0] = 0x67452301;
			this.state[1] = 0xEFCDAB89;
			this.state[2] = 0x98BADCFE;
			this.state[3] = 0x10325476;
			this.count[0] = this.count[1] = 0;
			System.Array.Clear(this.buffer, 0, this.buffer.Length);
		}

		public void Dispose()
		{
			this.Initialize(true);
		}
	}
}
