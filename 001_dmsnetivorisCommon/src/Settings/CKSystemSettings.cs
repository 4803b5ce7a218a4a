/*
 * Settings for one system pairing: a numeric ID on each side, a name, a transfer path, a
 * global-import flag and two mapping lists. Setters store the value and then raise
 * PropertyChanged, and ToString gives a display label. Instances are held in
 * CKSettings.SystemSettings and saved with it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using dms.net.ivoris.Common.Helper;

namespace dms.net.ivoris.Common.Settings
{
    public class CKSystemSettings : INotifyPropertyChanged
    {
        private int _dmsnetSystemId;
        private int _ivorisSystemId;
        private string _systemName;
        private string _transferPath;
        private bool _globalImport;

        /// <summary>
        /// Both lists start empty, not null, so items can be added without a null check unless a
        /// setter later stores null.
        /// </summary>
        private List<CKImportMapping> _defaultMappings = new List<CKImportMapping>();
        private List<CKImportMapping> _customMappings = new List<CKImportMapping>();

        public event PropertyChangedEventHandler PropertyChanged;

        public int DmsnetSystemId
        {
            get
            {
                return _dmsnetSystemId;
            }
            set
            {
                _dmsnetSystemId = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DmsnetSystemId"));
            }
        }

        public int IvorisSystemId
        {
            get
            {
                return _ivorisSystemId;
            }
            set
            {
                _ivorisSystemId = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("IvorisSystemId"));
            }
        }


        public string SystemName
        {
            get
            {
                return _systemName;
            }
            set
            {
                _systemName = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SystemName"));
            }
        }

        public string TransferPath {
            get { return _transferPath;} 
            set {_transferPath=value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TransferPath"));
            }
        }

        public bool GlobalImport
        {
            get { return _globalImport; }
            set
            {
                _globalImport = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("GlobalImport"));
            }
        }

        /// <summary>
        /// Replacing this list raises no PropertyChanged, unlike CustomMappings. Neither property
        /// reports items added to or removed from its current list, since List&lt;T&gt; has no
        /// change events.
        /// </summary>
        public List<CKImportMapping> DefaultMappings {
            get { return _defaultMappings;}
            set {_defaultMappings=value;}
        }

        public List<CKImportMapping>  CustomMappings{
            get { return _customMappings; }
            set { _customMappings = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("CustomMappings"));
            }
        }

        /// <summary>
        /// Falls back to a fixed label when SystemName is null or empty, for example on a newly
        /// added system.
        /// </summary>
        public override string ToString()
        {
            if(!string.IsNullOrEmpty(SystemName))return SystemName;else return "CK System Settings";
        }
    }
}
