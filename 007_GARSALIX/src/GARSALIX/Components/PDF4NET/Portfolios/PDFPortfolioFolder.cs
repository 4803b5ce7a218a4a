using System;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

using Annotations;

namespace GARSALIX.Components.PDF4NET.Portfolios
{
	/// <summary>
	/// Represent folder in the collection.
	/// </summary>
	public class PDFPortfolioFolder
	{
        private PDFCosObject folderObject;

        private PDFPortfolioFolder parent;
        private PDFPortfolioFolderCollection folders;

        private PDFPortfolioAttributes portfolioAttributes;

        private PDFImage image;

        /// <summary>
        /// Initializes a new instance of the PDFPortfolioFolder class.
        /// </summary>
        public PDFPortfolioFolder() : this(new PDFCosObject())
		{
			// create empty folder
			this.folderObject.Dictionary.SetName("/Type", "/Folder");

			// initialize properties
			this.CreationDate = DateTime.Now;
			// The two DateTime.Now calls are separate, so the creation and modification times can
			// differ slightly.
			this.ModifyDate = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the PDFPortfolioFolder class.
        /// </summary>
        /// <param name="name">Name to be assigned to this folder.</param>
        public PDFPortfolioFolder(string name) : this()
        {
            // Goes through the Name setter, so a null or empty name throws.
            Name = name;
        }

        /// <summary>
        /// Initializes a new instance of the PDFPortfolioFolder class.
        /// </summary>
        /// <param name="folderObject">Portfolio folder.</param>
        internal PDFPortfolioFolder(PDFCosObject folderObject)
		{
			this.folderObject = folderObject;
			// The child collection is given this folder as its owner.
			this.folders = new PDFPortfolioFolderCollection(this);
		}

		/// <summary>
		/// Gets or sets the unparsed COS object.
		/// </summary>
		internal PDFCosObject FolderObject
		{
            get { return folderObject; }
            set { folderObject = value; }
        }

		/// <summary>
		/// Gets or sets the object (and generation) associated with this folder.
		/// </summary>
		internal int ID
		{
            // Returns -1 when /ID is missing, as on a new folder before AssignIds has run.
            get { return Dictionary.GetInt("/ID", -1); }
            set { Dictionary.SetInteger("/ID", value); }
        }

		/// <summary>
		/// Gets the dictionary to store PDF folder properties.
        /// Note that the returned Dictionary is not covering a copy, so it is possible to update 
        /// dictionary directly.
        /// </summary>
        public PDFDictionary Dictionary
		{
			// Returns the live dictionary, so writes to it change the folder directly.
			get { return FolderObject.Dictionary; }
		}

        /// <summary>
        /// Gets or sets the name of the folder.
        /// </summary>
        public string Name
		{
			get
			{
                return folderObject.Dictionary.GetText("/Name", "");
			}
			set
			{
				if ( value == null || value.Length == 0)
					throw new ArgumentNullException("Name", "Folder name cannot be null or empty");

				folderObject.Dictionary.SetText("/Name", value);
			}
		}

		/// <summary>
		/// Gets or sets a description for the folder.
		/// </summary>
		public string Description
		{
			get
			{
				return folderObject.Dictionary.GetText("/Desc", "");
			}
			set
			{
				if ( value != null )
					folderObject.Dictionary.SetText("/Desc", value);
				else
					folderObject.Dictionary.RemoveItem("/Desc");
			}
		}

		/// <summary>
		/// Gets or sets the creation date of this folder.
		/// </summary>
		public DateTime CreationDate
		{
			get
			{
                // A missing date comes back as DateTime.MinValue.
                DateTime creationDate = DateTime.MinValue;
                string s = folderObject.Dictionary.GetText("/CreationDate", "");
                if (s != "")
                {
                    creationDate = global::StreamFilters.DateFormatter.ParseDate(s);
                }

                return creationDate;
			}
			set
			{
				folderObject.Dictionary.SetDate("/CreationDate", value);
			}
		}
        
		/// <summary>
		/// Gets or sets the modification date of this folder.
		/// </summary>
		public DateTime ModifyDate
		{
			get
			{
                DateTime modificationDate = DateTime.MinValue;
                string s = folderObject.Dictionary.GetText("/ModDate", "");
                if (s != "")
                {
                    modificationDate = global::StreamFilters.DateFormatter.ParseDate(s);
                }

                return modificationDate;
			}
			set
			{
				folderObject.Dictionary.SetDate("/ModDate", value);
			}
		}

		/// <summary>
		/// Gets or sets the parent folder.
		/// </summary>
		public PDFPortfolioFolder Parent
		{
            get { return parent; }
            internal set
            {
                if (value != parent)
                {
                    // Keeps the managed reference and the /Parent entry in step; setting null
                    // removes the entry.
                    parent = value;
                    if (parent != null)
                        folderObject.Dictionary.SetCosObject("/Parent", parent.FolderObject);
                    else
                        folderObject.Dictionary.RemoveItem("/Parent");
                }
            }
        }

        /// <summary>
        /// Gets the folder items.
        /// </summary>
        public PDFPortfolioFolderCollection Folders
        {
            get { return folders; }
        }

        /// <summary>
        /// Gets or sets portfolio attributes.
        /// </summary>
        public PDFPortfolioAttributes PortfolioAttributes
		{
            get { return portfolioAttributes; }
            set
            {
                // Assigning the instance that is already set changes nothing. A new instance has
                // its dictionary stored under /CI; null removes /CI.
                if (portfolioAttributes != value)
                {
                    portfolioAttributes = value;
                    if (portfolioAttributes != null)
                        Dictionary["/CI"] = portfolioAttributes.Dictionary;
                    else
                        Dictionary.RemoveItem("/CI");
                }
            }
        }

        /// <summary>
        /// Gets or sets the folder thumbnail.
        /// </summary>
        public PDFImage Image
		{
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    // Stores the image's object under /Thumb; null removes it.
                    if (image != null)
                        Dictionary["/Thumb"] = image.ImageObject;
                    else
                        Dictionary.RemoveItem("/Thumb");
                }
            }
        }

        /// <summary>
        /// Gets the highest id in this folder or the underlying folders tree.
        /// </summary>
        internal int GetMaxId()
        {
            // Starts at -1, so a tree with no IDs at all gives -1.
            int maxId = -1;

            if (maxId < ID)
                maxId = ID;

			for (int i = 0; i < folders.Count; i++)
			{
				int fileId = folders[i].GetMaxId();
                if (maxId < fileId)
                    maxId = fileId;
			}

            return maxId;
        }

		/// <summary>
		/// Sets the id for this folder and the underlying folders tree.
		/// </summary>
		/// <param name="id">Initial ID number to set.</param>
		internal void AssignIds(ref int id)
		{
            // Numbers the folders depth-first, parent before children. Starting at 5 with two
            // children gives the parent 5 and the children 6 and 7, and leaves id at 8.
            ID = id;
            id++;

			for (int i = 0; i < folders.Count; i++)
                this.folders[i].AssignIds(ref id);
        }

		/// <summary>
		/// Gets the folder with the specified ID in this folder, or the underlying folders tree.
		/// </summary>
		/// <param name="id">Folder ID.</param>
		/// <returns>Folder with the specified ID. If not found returns null.</returns>
		internal PDFPortfolioFolder FindById(int id)
		{
			PDFPortfolioFolder retFolder = null;
			if ( this.ID == id )
				retFolder = this;
			else
			{
				// Depth-first search that stops at the first match, so with duplicate IDs the
				// earliest folder found wins.
				for (int i = 0; i < folders.Count; i++)
				{
					retFolder = folders[i].FindById(id);
					if ( retFolder != null )
						break;
				}
			}

			return retFolder;
		}
    }
}
