/*
 * Stores the API connection list as an encrypted JSON file named DmsnetApiConnections.cfg in a
 * given transfer folder. Reading runs file text, then SymmetricCryptoHelper decryption, then
 * Newtonsoft deserialization. Writing runs the same chain in reverse.
 */
using System.IO;

using dms.net.ivoris.Common.Settings;
using Newtonsoft.Json;

namespace dms.net.ivoris.Common.Helper
{
    public class DmsNetApiConnectionsHelper
    {
        private string _transferBaseFolder=null;
        private string _apiConfigurationFile=null;

        public DmsNetApiConnectionsHelper(string transferBaseFolder)
        {
            _transferBaseFolder = transferBaseFolder;
            _apiConfigurationFile = Path.Combine(_transferBaseFolder, "DmsnetApiConnections.cfg");
        }

        /// <summary>
        /// Returns null when the file does not exist; a file that exists but fails decryption or
        /// JSON parsing throws instead.
        /// </summary>
        public DmsNetApiConnections ReadConfiguration()
        {
            DmsNetApiConnections connection = null;
            if (File.Exists(_apiConfigurationFile))
            {
                string connectionText = File.ReadAllText(_apiConfigurationFile);
                string decryptedText = SymmetricCryptoHelper.DecryptDmsNetApiConfiguration(connectionText);
                connection = JsonConvert.DeserializeObject<DmsNetApiConnections>(decryptedText);
            }

            return connection;
        }

        /// <summary>
        /// Each write overwrites the whole file with a fresh random salt prefix, so saving the same
        /// object twice gives different file text; compare configurations with Equals on the read
        /// objects.
        /// </summary>
        public void WriteConfiguration(DmsNetApiConnections apiConfiguration)
        {
            string plainText=JsonConvert.SerializeObject(apiConfiguration);
            string encryptedText=SymmetricCryptoHelper.EncryptDmsNetApiConfiguration(plainText);
            using (StreamWriter sw = new StreamWriter(_apiConfigurationFile, false))
            {
                sw.Write(encryptedText);
            }
        }


    }
}
