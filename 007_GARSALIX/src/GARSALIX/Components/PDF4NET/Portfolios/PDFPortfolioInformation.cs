namespace GARSALIX.Components.PDF4NET.Portfolios
{
	/// <summary>
	/// Represents the container of a portfolio.
	/// </summary>
	public class PDFPortfolioInformation
	{
		private Cos.PDFDictionary portfolioDictionary;
		private PDFDocumentAttachment startupDocument;
		private PDFPortfolioSortInformation sortInformation;
		private PDFPortfolioSchema schema;
		private PDFPortfolioFolder folder;

		///<summary>
		/// Initializes a new instance of the <see cref="PDFPortfolioInformation"/> class.
		/// </summary>
		public PDFPortfolioInformation()
		{
			portfolioDictionary = new Cos.PDFDictionary();
			portfolioDictionary["/Type"] = new Cos.PDFName("/Collection");
		}

		/// <summary>
		/// Wraps an existing "/Collection" dictionary; sort, schema and folder wrappers are made
		/// only for the entries that exist.
		/// </summary>
		internal PDFPortfolioInformation(Cos.PDFDictionary portfolioDictionary)
		{
			this.portfolioDictionary = portfolioDictionary;

			Cos.PDFDictionary sortDictionary = portfolioDictionary.GetDictionary("/Sort", null);
			if (sortDictionary != null)
				sortInformation = new PDFPortfolioSortInformation(sortDictionary);

			Cos.PDFDictionary schemaDictionary = portfolioDictionary.GetDictionary("/Schema", null);
			if (schemaDictionary != null)
				schema = new PDFPortfolioSchema(schemaDictionary);

			// "/Folders" may be an indirect object or an inline dictionary; an inline one is
			// wrapped in a new PDFCosObject so that both forms can be handled the same way.
			Cos.PDFCosObject folderObject = portfolioDictionary.GetCosObject("/Folders", null);
			if (folderObject == null)
			{
				Cos.PDFDictionary folderDictionary = portfolioDictionary.GetDictionary("/Folders", null);
				if (folderDictionary != null)
					folderObject = new Cos.PDFCosObject(folderDictionary);
			}

			if (folderObject != null)
				folder = new PDFPortfolioFolder(folderObject);
		}

		#region Public Properties

		/// <summary>
		/// Gets the Cos dictionary associated with this instance.
		/// </summary>
		public Cos.PDFDictionary Dictionary
		{
			get { return portfolioDictionary; }
		}

		/// <summary>
		/// Gets or sets the initial view mode of the portfolio.
		/// </summary>
		public PDFPortfolioViewMode ViewMode
		{
			get
			{
				// A missing or unknown "/View" value gives Details, the same as "/D".
				PDFPortfolioViewMode result = PDFPortfolioViewMode.Details;
				string value = portfolioDictionary.GetText("/View", "/D");
				switch (value)
				{
					case "/D":
						result = PDFPortfolioViewMode.Details;
						break;

					case "/T":
						result = PDFPortfolioViewMode.Tile;
						break;

					case "/H":
						result = PDFPortfolioViewMode.Hidden;
						break;
				}

				return result;
			}
			set
			{
				// Writes the first letter of the enum member name as the PDF name, so Details
				// becomes "/D", Tile "/T" and Hidden "/H"; renaming a member changes what is
				// written.
				string name = "/" + value.ToString().Substring(0, 1);
				portfolioDictionary["/View"] = new Cos.PDFName(name);
			}
		}

		/// <summary>
		/// Gets or sets the document attachment that gets shown first.
		/// </summary>
		public PDFDocumentAttachment StartupDocument
		{
			get { return startupDocument; }
			// Only stored here; nothing in this class writes it to the dictionary.
			set { startupDocument = value; }
		}

		/// <summary>
		/// Gets or sets the sort information associated with this portfolio.
		/// </summary>
		public PDFPortfolioSortInformation SortInformation
		{
			get { return sortInformation; }
			set
			{
				// Setting the same instance again does nothing; null removes the "/Sort" entry.
				if (sortInformation != value)
				{
					sortInformation = value;
					if (sortInformation != null)
						portfolioDictionary["/Sort"] = sortInformation.Dictionary;
					else
						portfolioDictionary.RemoveItem("/Sort");
				}
			}
		}

		/// <summary>
		/// Gets or sets the portfolio schema.
		/// </summary>
		public PDFPortfolioSchema Schema
		{
			get { return schema; }
			set
			{
				if (schema != value)
				{
					schema = value;
					if (schema != null)
						portfolioDictionary["/Schema"] = schema.Dictionary;
					else
						portfolioDictionary.RemoveItem("/Schema");
				}
			}
		}

		/// <summary>
		/// Gets or sets the portfolio folder.
		/// </summary>
		public PDFPortfolioFolder Folder
		{
			get { return folder; }
			set
			{
				// The dictionary is given FolderObject, the object itself, not just its
				// dictionary.
				if (folder != value)
				{
					folder = value;
					if (folder != null)
						portfolioDictionary["/Folders"] = folder.FolderObject;
					else
						portfolioDictionary.RemoveItem("/Folders");
				}
			}
		}

		#endregion
	}
}
