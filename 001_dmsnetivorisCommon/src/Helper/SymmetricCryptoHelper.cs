/*
 * Wraps SymmetricCryptoProvider for three kinds of stored text, each built from its own fixed pair
 * of construction strings. Only the API-connection pair adds a random 16-character salt per
 * encryption, stored in front of the cipher text and separated by an underscore. The other two
 * pairs build the provider from constants alone. Text produced by one Encrypt method must be read
 * back with its matching Decrypt method.
 */
using System;
using System.Text;

using System.Security.Cryptography;

namespace dms.net.ivoris.Common.Helper
{
    public class SymmetricCryptoHelper
    {
        private const string _dmsNetKey = "<dmsnet-api-configuration-key>";
        private const string _ivorisUserName = "dms.net.ivoris";
        private const string _ivorisUserPassword = "<ivoris-settings-key>";
        private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        public static string EncryptDmsNetApiConfiguration(string plainText)
        {

            string salt = GenerateRandomString(16); ;
            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider(_dmsNetKey, salt);
            return salt+"_"+crypto.DoTheCrypt(plainText);
        }

        /// <summary>
        /// The salt is everything before the first underscore; salts use only letters and digits,
        /// so they never contain one. Example: a 16-character salt gives cipher text starting at
        /// index 17. Input with no underscore makes the salt the whole string, and Substring then
        /// throws.
        /// </summary>
        public static string DecryptDmsNetApiConfiguration(string cryptText)
        {
            string salt = cryptText.Split(new char[] {'_'})[0] ;
            string cryptoText=cryptText.Substring(salt.Length+1);
            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider(_dmsNetKey, salt);
            return crypto.DoTheDecrypt(cryptoText);
        }

        public static string EncryptIvorisSettings(string plainText)
        {

            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider(_ivorisUserName, _ivorisUserPassword);
            return crypto.DoTheCrypt(plainText);
        }

        public static string DecryptIvorisSettings(string cryptText)
        {

            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider(_ivorisUserName, _ivorisUserPassword);
            return crypto.DoTheDecrypt(cryptText);
        }

        public static string EncryptAutoProfilerCfg(string plainText)
        {
            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider("cyravik.AutoProfiler.Logic", "<autoprofiler-key>");
            return crypto.DoTheCrypt(plainText);
        }
        public static string DecryptAutoProfilerCfg(string cryptText)
        {
            SymmetricCryptoProvider crypto = new SymmetricCryptoProvider("cyravik.AutoProfiler.Logic", "<autoprofiler-key>");
            return crypto.DoTheDecrypt(cryptText);
        }

        /// <summary>
        /// Fills the buffer from a cryptographic RNG and maps each byte to Characters[byte % 62]; a
        /// byte of 200 gives 200 − 186 = 14, the letter 'o'.
        /// </summary>
        private static string GenerateRandomString(int length)
        {
            byte[] data = new byte[length];

            using (var crypto = new RNGCryptoServiceProvider())
            {
                crypto.GetBytes(data);
            }

            char[] result = new char[length];
            for (int i = 0; i < length; i++)
            {
                result[i] = Characters[data[i] % Characters.Length];
            }

            return new string(result);
        }
    }
}
