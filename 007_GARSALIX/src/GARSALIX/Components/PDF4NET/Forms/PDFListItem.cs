namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// PDFListItem represents an item in a list/combo box.
	/// </summary>
	public class PDFListItem
	{
		private string name;
		private string value;

		/// <summary>
		/// Constructs a new PDFListItem with the specified name and value
		/// </summary>
		/// <param name="name">The item's name</param>
		/// <param name="value">The item's value</param>
		public PDFListItem(string name, string value)
		{
			// The value is mandatory while a missing name becomes an empty string, so Name is
			// never null.
			if (value == null)
				throw new System.ArgumentNullException("Item value can not be null.");
			this.name = name == null ? "" : name;
			this.value = value;
		}

		/// <summary>
		/// Creates a new item with the specified name and value
		/// </summary>
		/// <param name="name">The item's name</param>
		/// <param name="value">The item's value</param>
		public static PDFListItem Create(string name, string value)
		{
			return new PDFListItem(name, value);
		}

		/// <summary>
		/// Gets or sets the item's name
		/// </summary>
		public string Name
		{
			get { return name; }
			// Null names are stored as empty strings, matching the constructor.
			set { name = value == null ? "" : value; }
		}

		/// <summary>
		/// Gets or sets the item's value
		/// </summary>
		public string Value
		{
			get { return value; }
			set
			{
				// Value keeps the same non-null rule as the constructor.
				if (value == null)
					throw new System.ArgumentNullException("Value", "Item value can not be null.");
				this.value = value;
			}
		}
	}
}
