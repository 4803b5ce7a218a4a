/*
 * Reads the older, unencrypted XML settings format into clsSettings. It returns a copy made by
 * CloneAndReplaceSettings, which takes the current resource defaults and keeps only the stored
 * activation flags.
 */
using System;

using System.IO;
using System.Xml.Serialization;
namespace dms.net.ivoris.Common.OldSettings
{
    public class OldCKSettingsHelper
    {
        public static clsSettings ReadSettings(string settingsFile)
        {
            clsSettings settings = null;
            if (File.Exists(settingsFile))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(clsSettings));

                // FileShare.ReadWrite lets the read succeed while another process holds the file
                // open for writing.
                using (FileStream settingsFileStream = new FileStream(settingsFile,
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    clsSettings tempSettings = xmlSerializer.Deserialize(settingsFileStream) as clsSettings;
                    settings = tempSettings.CloneAndReplaceSettings();
                }
            }
            else
            {
                throw new ApplicationException("CK Dispatcher: Einstellungen nicht gefunden! Bitte konfigurieren Sie die CK-Schnittstelle vor dem ersten Starten!");
            }

            return settings;
        }
    }
}
