/*
 * Top-level settings object that SettingsHelper writes as XmlSerializer output, encrypted with
 * SymmetricCryptoHelper. The field initializers give the values an instance keeps until they are
 * set or read from a file containing the element. Per-system data, including import mappings, is
 * kept in the SystemSettings list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using dms.net.ivoris.Common.Helper;

namespace dms.net.ivoris.Common.Settings
{
    public class CKSettings
    {
        private string _serverUrl = "https://localhost/server/services";
        public string ServerUrl
        {
            get { return _serverUrl; }
            set { _serverUrl = value; }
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

        private string _ckDbInstitutionPassword = "<institution-password>";

        public string CKDbInstitutionPassword
        {
            get { return _ckDbInstitutionPassword; }
            set { _ckDbInstitutionPassword = value; }
        }



        private bool __ckDeactivatePostbuch = false;
        public bool CKDeactivatePostbuch
        {
            get { return __ckDeactivatePostbuch; }
            set { __ckDeactivatePostbuch = value; }
        }

        private bool _globalBarcodeImport = false;
        public bool GlobalBarcodeImport {
            get { return _globalBarcodeImport;}
            set { _globalBarcodeImport=value;}
        }

        /// <summary>
        /// Starts null rather than empty, so readers must handle null whenever no systems were set
        /// or stored.
        /// </summary>
        private List<CKSystemSettings> _systemSettings = null;
        public List<CKSystemSettings> SystemSettings
        {
            get { return _systemSettings; }
            set { _systemSettings = value; }
        }
    }
}
