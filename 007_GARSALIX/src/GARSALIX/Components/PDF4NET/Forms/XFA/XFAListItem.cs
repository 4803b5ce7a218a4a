using System;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>The XFA list item.</summary>
	public class XFAListItem
	{
		private string itemName;
		private string itemValue;

		/// <summary>
		/// A null name is stored as an empty string. A null value is rejected, so Value is never
		/// null.
		/// </summary>
		public XFAListItem(string itemName, string itemValue)
		{
			if (itemValue == null)
				throw new ArgumentNullException("itemValue", "Item value can not be null.");
			this.itemName = itemName == null ? "" : itemName;
			this.itemValue = itemValue;
		}

		/// <summary>Gets or sets the name of the item.</summary>
		public string Name
		{
			get
			{
				return itemName;
			}

			set
			{
				itemName = value == null ? "" : value;
			}
		}

		/// <summary>Gets or sets the value of the item.</summary>
		public string Value
		{
			get
			{
				return itemValue;
			}

			set
			{
				// This setter throws PDFException, while the constructor throws
				// ArgumentNullException for the same input.
				if (value == null)
					throw new PDFException("Item value can not be null.");
				itemValue = value;
			}
		}
		
	}
}
