/*
 * Carries the switches and the password used when a PDF document is loaded, each exposed through a
 * plain get/set property with no checks. One constructor flag sets the seven content-loading
 * switches together. Form fields, page canvas creation and damaged-file repair start enabled, and
 * cyclic bookmark checking starts disabled, whatever the flag.
 */
using System.Security;
using System.Security.Permissions;

namespace GARSALIX.Components.PDF4NET
{
	/// <exclude/>
	public class PDFDocumentLoadOptions
	{
		/// <summary>
		/// Null unless it is given to the byte[] constructor or set through Password.
		/// </summary>
		byte[] password;
		/// <summary>
		/// No constructor sets this, so it stays null until UnicodePassword is assigned.
		/// </summary>
		string unicodePassword;
		bool loadFormFields;
		bool checkCyclicBookmarks;
		bool createPageCanvas;
		bool loadPageContent;
		bool loadBookmarks;
		bool loadThreads;
		bool loadDest;
		bool loadJavaScript;
		bool loadAttachments;
		bool loadStructTree;
		bool repairDamagedFile;

		/// <exclude/>
		public PDFDocumentLoadOptions()
			: this(true)
		{

		}

		/// <exclude/>
		public PDFDocumentLoadOptions(bool load)
		{
			// Example: new PDFDocumentLoadOptions(false) turns off page content, bookmarks,
			// threads, destinations, JavaScript, attachments and the structure tree, yet form
			// fields still load.
			this.loadPageContent = load;
			this.loadBookmarks = load;
			this.loadThreads = load;
			this.loadDest = load;
			this.loadJavaScript = load;
			this.loadAttachments = load;
			this.loadStructTree = load;

			this.password = null;
			this.createPageCanvas = true;
			this.checkCyclicBookmarks = false;
			this.repairDamagedFile = true;
			this.loadFormFields = true;
		}

		/// <exclude/>
		public PDFDocumentLoadOptions(byte[] password)
			: this()
		{
			// This constructor chains through the parameterless one, so every load switch is on
			// before the password is stored.
			this.password = password;
		}

		/// <exclude/>
		public byte[] Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

		/// <exclude/>
		public string UnicodePassword
		{
			get
			{
				return this.unicodePassword;
			}
			set
			{
				this.unicodePassword = value;
			}
		}

        /// <exclude/>
        public bool LoadFormFields
        {
            // Starts true even when the constructor's load flag is false.
            get
            {
                return this.loadFormFields;
            }
            set
            {
                this.loadFormFields = value;
            }
        }

		/// <exclude/>
		public bool CheckCyclicBookmarks
		{
			// This is the only switch that starts false even when load is true.
			get
			{
				return this.checkCyclicBookmarks;
			}
			set
			{
				this.checkCyclicBookmarks = value;
			}
		}

		/// <exclude/>
		public bool CreatePageCanvas
		{
			get
			{
				return this.createPageCanvas;
			}
			set
			{
				this.createPageCanvas = value;
			}
		}

		/// <exclude/>
		public bool LoadPageContent
		{
			get
			{
				return this.loadPageContent;
			}
			set
			{
				this.loadPageContent = value;
			}
		}

		/// <exclude/>
		public bool LoadBookmarks
		{
			get
			{
				return this.loadBookmarks;
			}
			set
			{
				this.loadBookmarks = value;
			}
		}

		/// <exclude/>
		public bool LoadThreads
		{
			get
			{
				return this.loadThreads;
			}
			set
			{
				this.loadThreads = value;
			}
		}

		/// <exclude/>
		public bool LoadDestinations
		{
			get
			{
				return this.loadDest;
			}
			set
			{
				this.loadDest = value;
			}
		}

		/// <exclude/>
		public bool LoadJavaScript
		{
			get
			{
				return this.loadJavaScript;
			}
			set
			{
				this.loadJavaScript = value;
			}
		}

		/// <exclude/>
		public bool LoadDocumentAttachments
		{
			get
			{
				return this.loadAttachments;
			}
			set
			{
				this.loadAttachments = value;
			}
		}

		/// <exclude/>
		public bool LoadStructureTree
		{
			get
			{
				return this.loadStructTree;
			}
			set
			{
				this.loadStructTree = value;
			}
		}

		/// <exclude/>
		public bool TryRepairDamagedFiles
		{
			get
			{
				return this.repairDamagedFile;
			}
			set
			{
				this.repairDamagedFile = value;
			}
		}
	}
}
