/*
 * Loads and saves the main settings object as encrypted XML in one file, and watches that file for
 * changes. ReadSettings reads the text, decrypts it with SymmetricCryptoHelper and deserializes a
 * CKSettings, retrying on failure; SaveSettings does the reverse. The constructor sets up a
 * FileSystemWatcher that turns writes to the file into ConfigurationChanged events, including
 * writes made by SaveSettings itself. Default import mappings come from an XML resource embedded
 * in this assembly; ValidateDefaultMappings merges them with stored activation flags.
 */
using System;

using System.Collections.Generic;
using System.Text;
using System.IO;

using dms.net.ivoris.Common.Settings;

using System.Xml.Serialization;

namespace dms.net.ivoris.Common.Helper
{
   public class SettingsFileNotFoundException : Exception { }
    
   public class SettingsHelper
    {
       public const string IVORIS_USERNAME="dms.net.ivoris";
       public const string IVORIS_USERPASSWORD="<ivoris-user-password>";
       FileSystemWatcher _settingsFsw;
       /// <summary>
       /// Static, so it is shared by every instance: constructing another helper changes the file
       /// that all existing instances read and write.
       /// </summary>
       private static string _settingsFile;

       /// <summary>
       /// The watcher covers only the file's own name in its directory; FileName and LastWrite
       /// catch both rewrites and a file newly created under that name. Its events arrive on
       /// thread-pool threads, so ConfigurationChanged handlers run off the caller's thread, and
       /// one save may raise the event more than once.
       /// </summary>
       public SettingsHelper(string settingsFile)
       {
           _settingsFile = settingsFile;
           string path = new FileInfo(_settingsFile).Directory.FullName;

           _settingsFsw = new System.IO.FileSystemWatcher(path, Path.GetFileName(_settingsFile));
           _settingsFsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite;
           _settingsFsw.Changed += new FileSystemEventHandler(fsw_Changed);
           _settingsFsw.Created += new FileSystemEventHandler(fsw_Changed);
           _settingsFsw.EnableRaisingEvents = true;
       }

        private void fsw_Changed(object sender, FileSystemEventArgs e)
        {
            this.OnConfigurationChanged(new EventArgs());
        }

        public event EventHandler ConfigurationChanged;

        protected virtual void OnConfigurationChanged(EventArgs e)
        {
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, e);
            }
        }

        /// <summary>
        /// Makes up to three attempts. Any exception while reading, decrypting or deserializing
        /// uses up one attempt and waits 500 ms, so a file that stays unreadable takes about 1.5 s
        /// before giving up. A missing file, a file that never parsed and a file that deserializes
        /// to null all end in SettingsFileNotFoundException.
        /// </summary>
        public CKSettings ReadSettings()
        {
            CKSettings settings = null;
            bool read = false;
            int tries = 3;

            if (File.Exists(_settingsFile))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CKSettings));
                while (!read && tries > 0)
                {
                    try
                    {
                        // Encoding.Default, with byte-order-mark detection, has to match the
                        // encoding SaveSettings writes with.
                        using (TextReader tr = new StreamReader(_settingsFile, System.Text.Encoding.Default, true))
                        {
                            string encryptedText = tr.ReadToEnd();
                            tr.Close();
                            string plainText=SymmetricCryptoHelper.DecryptIvorisSettings(encryptedText);
                            using (StringReader reader = new StringReader(plainText))
                            {

                                settings = xmlSerializer.Deserialize(reader) as CKSettings;
                                reader.Close();
                            }
                            read = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        tries--;
                        System.Threading.Thread.Sleep(500);
                    }
                }
            }
            else
            {
                throw new SettingsFileNotFoundException();
            }
            if (settings == null)
            {
                throw new SettingsFileNotFoundException();
            }


            return settings;
        }

        public void SaveSettings(CKSettings settings)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(CKSettings));
            StringBuilder sbSettings = new StringBuilder();

            // Opening the writer truncates the file at once, and the encrypted text is written in
            // one Write call afterwards, so if serialization or encryption throws, the file is
            // left empty.
            using (TextWriter sw = new StreamWriter(_settingsFile, false, System.Text.Encoding.Default))
            {
                using (StringWriter writer = new StringWriter(sbSettings))
                {
                    xmlSerializer.Serialize(writer, settings);
                    writer.Close();
                    sw.Write(SymmetricCryptoHelper.EncryptIvorisSettings(sbSettings.ToString()));
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Starts from fresh resource defaults keyed by TemplateId and copies only Activated from
        /// matching input entries; every other field comes from the resource. Example: defaults 1,
        /// 2, 3 and input {2 inactive, 9 inactive} give 1 and 3 as the resource sets them, 2
        /// inactive, and 9 dropped.
        /// </summary>
        public List<CKImportMapping> ValidateDefaultMappings(List<CKImportMapping> mappingsToValidate)
        {
            //Über ID
            Dictionary<int, CKImportMapping> mappings = new Dictionary<int, CKImportMapping>();  
            foreach(CKImportMapping template in GetDefaultMappings())
            {
                mappings[template.TemplateId] = template;

            }
            foreach (CKImportMapping template in mappingsToValidate)
            {
                if (mappings.ContainsKey(template.TemplateId)) mappings[template.TemplateId].Activated = template.Activated;

            }
            return new List<CKImportMapping>(mappings.Values);
        }

        /// <summary>
        /// Parses the embedded resource on every call, so each caller gets its own list and
        /// objects, and changes to them do not reach later calls.
        /// </summary>
        public static List<CKImportMapping> GetDefaultMappings()
        {
            string path = "dms.net.ivoris.Common.Settings.CKImportDefaultMappings.xml";
            string xmlString = clsHelper.ReadTextFromResources(path);
            XmlSerializer serializer = new XmlSerializer(typeof(List<CKImportMapping>));
            using (StringReader reader = new StringReader(xmlString))
            {
                return serializer.Deserialize(reader) as List<CKImportMapping>;
            }
        }

    }
}
