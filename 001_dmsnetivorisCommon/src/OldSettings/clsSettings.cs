/*
 * Old settings format holding server and port, database instance and name, a transfer path and two
 * mapping lists; OldCKSettingsHelper reads it through XmlSerializer. Every construction loads the
 * default mappings from a resource embedded in this assembly. CloneAndReplaceSettings turns a
 * deserialized instance into a new one whose defaults come fresh from that resource, with only
 * Activated carried over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using dms.net.ivoris.Common.Settings;
namespace dms.net.ivoris.Common.OldSettings
{
    [Serializable]
    public class clsSettings
    {
        /// <summary>
        /// The initializer runs for every new instance, including each one that XmlSerializer or
        /// CloneAndReplaceSettings creates, so each of them parses the resource again. The property
        /// has no setter.
        /// </summary>
        private List<CKImportMapping> _defaultMappings = GetDefaultMappings();
        public List<CKImportMapping> DefaultMappings
        {
            get { return _defaultMappings; }
        }

        /// <summary>
        /// Reads the OldSettings copy of the resource, not the one that
        /// SettingsHelper.GetDefaultMappings uses.
        /// </summary>
        private static List<CKImportMapping> GetDefaultMappings()
        {
            string path = "dms.net.ivoris.Common.OldSettings.CKImportDefaultMappings.xml";
            string xmlString = Helper.clsHelper.ReadTextFromResources(path);
            XmlSerializer serializer = new XmlSerializer(typeof(List<CKImportMapping>));
            using (StringReader reader = new StringReader(xmlString))
            {
                return serializer.Deserialize(reader) as List<CKImportMapping>;
            }
        }






        private List<CKImportMapping> _customMappings = new List<CKImportMapping>();

        public List<CKImportMapping> CustomMappings
        {
            get { return _customMappings; }
            set { _customMappings = value; }
        }
        private string _dmsnetServer = "localhost";

        public string DmsNetServer
        {
            get { return _dmsnetServer; }
            set { _dmsnetServer = value; }
        }
        private int _dmsnetPort = 81;

        public int DmsNetPort
        {
            get { return _dmsnetPort; }
            set { _dmsnetPort = value; }
        }

        private string _ckDbInstance = ".\\CKTWHEALTH";

        public string CKDbInstance
        {
            get { return _ckDbInstance; }
            set { _ckDbInstance = value; }
        }

        private string _ckDbName = "DentalDB";

        public string CKDbName
        {
            get { return _ckDbName; }
            set { _ckDbName = value; }
        }

        private string _ckTransferPath = "C:\\Praxis-Upgrade\\Extras\\dmsnet\\Transfer\\Mandant0";

        public string CKTransferPath
        {
            get { return _ckTransferPath; }
            set { _ckTransferPath = value; }
        }

        /// <summary>
        /// Matches each of this instance's default mappings to the fresh defaults by TemplateId and
        /// copies only Activated. Stored IDs that are missing from the resource are dropped, and
        /// when two stored entries share an ID, the later one decides. Custom mappings are added as
        /// the same object references, so changes to them show in both instances.
        /// </summary>
        public clsSettings CloneAndReplaceSettings()
        {
            clsSettings settings = new clsSettings();
            if (this.DefaultMappings != null && this.DefaultMappings.Count > 0)
            {
                foreach(CKImportMapping template in this.DefaultMappings)
                {
                    CKImportMapping imp = settings.DefaultMappings.Find((m) => m.TemplateId == template.TemplateId);

                    if (imp != null) imp.Activated = template.Activated;
                }
            }
            if (this.CustomMappings != null && this.CustomMappings.Count > 0)
            {
                foreach (CKImportMapping template2 in this.CustomMappings)
                {
                    settings.CustomMappings.Add(template2);
                }
            }


            // Scalar values are copied as they are, replacing the new instance's field defaults
            // (server "localhost", port 81).
            settings.CKDbInstance = _ckDbInstance;
            settings.CKDbName = _ckDbName;
            settings.CKTransferPath = _ckTransferPath;
            settings.DmsNetPort = _dmsnetPort;
            settings.DmsNetServer = _dmsnetServer;


            return settings;
        }
    }
}
