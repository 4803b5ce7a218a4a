/*
 * Initializes the ByteBuffer cipher state from a key and IV. When encrypting, the constructor also
 * passes the whole IV through ProcessBytes before any caller data.
 */
namespace App.Utilities
{
    using Bits;

    internal partial class CipherTransform
    {
        private ByteBuffer cipher = new ByteBuffer();
        private byte[] block = new byte[0x10];

        public CipherTransform(bool forEncryption, byte[] key, byte[] iv)
        {
            this.cipher.Initialize(forEncryption, iv, key);
            if (forEncryption)
            {
                this.ProcessBytes(iv, 0, iv.Length);
            }
        }
    }
}
