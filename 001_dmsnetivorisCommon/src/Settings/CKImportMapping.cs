/*
 * Data record for one import mapping: a TemplateId key, document and folder type values, three
 * folder levels, a description and an Activated flag. The default-mapping merges in SettingsHelper
 * and clsSettings match entries by TemplateId and copy only Activated from stored data. Every
 * setter stores its value and then raises PropertyChanged with its own property name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace dms.net.ivoris.Common.Settings
{
	[Serializable]
	public class CKImportMapping: INotifyPropertyChanged
	{
		private int _templateId;
		private string _docType;
		private string _folderLevel1;
		private string _folderLevel2;
		private string _folderLevel3;
		private string _folderType;
		private string _documentType;
		private string _description;
        /// <summary>
        /// New mappings start active, and so do mappings whose XML lacks this element.
        /// </summary>
        private bool _activated = true;


        /// <summary>
        /// Raised on every set, even when the value is unchanged; XmlSerializer does not write the
        /// event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// TemplateId is the key used by ValidateDefaultMappings and CloneAndReplaceSettings, so
        /// entries sharing an ID are treated there as the same mapping.
        /// </summary>
        public int TemplateId
		{
			get
			{
				return _templateId;
			}
			set
			{
				_templateId = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("TemplateId"));
            }
		}

		public string DocType
		{
			get
			{
				return _docType;
			}
			set
			{
				_docType = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DocType"));
            }
		}

		public string FolderLevel1
		{
			get
			{
				return _folderLevel1;
			}
			set
			{
				_folderLevel1 = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FolderLevel1"));
            }
		}

		public string FolderLevel2
		{
			get
			{
				return _folderLevel2;
			}
			set
			{
				_folderLevel2 = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FolderLevel2"));
            }
		}

		public string FolderLevel3
		{
			get
			{
				return _folderLevel3;
			}
			set
			{
				_folderLevel3 = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FolderLevel3"));
            }
		}

		public string FolderType
		{
			get
			{
				return _folderType;
			}
			set
			{
				_folderType = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("FolderType"));
            }
		}

		public string DocumentType
		{
			get
			{
				return _documentType;
			}
			set
			{
				_documentType = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("DocumentType"));
            }
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }
		}

        public bool Activated
        {
            get
            {
                return _activated;
            }
            set
            {
                _activated = value;
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Activated"));
            }
        }
	}
}
