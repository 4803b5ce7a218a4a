using System;
using System.Text;

using System.Security.Cryptography;

namespace dms.net.ivoris.Common.Helper
{
    /// <summary>
    /// AES encryption with key and IV derived from a key string and a salt string (PBKDF2,
    /// Rfc2898DeriveBytes). Texts are UTF-8, the encrypted text is Base64.
    /// </summary>
    public class SymmetricCryptoProvider
    {
        private byte[] _key;
        private byte[] _iv;

        public SymmetricCryptoProvider(string key, string salt)
        {
            using (Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(key, Encoding.UTF8.GetBytes(salt), 1000))
            {
                _key = deriveBytes.GetBytes(32);
                _iv = deriveBytes.GetBytes(16);
            }
        }

        public string DoTheCrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(_key, _iv))
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
            }
        }

        /// <summary>
        /// Throws FormatException for text that is not Base64. Text encrypted with another key or
        /// salt mostly gives a CryptographicException (bad padding).
        /// </summary>
        public string DoTheDecrypt(string cryptText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(_key, _iv))
            {
                byte[] cryptBytes = Convert.FromBase64String(cryptText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cryptBytes, 0, cryptBytes.Length));
            }
        }
    }
}
