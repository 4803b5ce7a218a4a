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
			byte[] array = new byte[64];
			// Only the first byte is 0x80 and the other 63 stay zero; this is a 64-byte padding
			// block.
			array[0] = 128;
			HashContext.padding = array;
		}

		internal HashContext()
		{
			// Four 32-bit state words, two count words and a 64-byte buffer.
			this.state = new uint[4];
			this.count = new uint[2];
			this.buffer = new byte[64];
			this.Initialize();
		}

		public void Dispose()
		{
			// Dispose re-runs Initialize with true rather than freeing memory.
			this.Initialize(true);
		}
	}
}
