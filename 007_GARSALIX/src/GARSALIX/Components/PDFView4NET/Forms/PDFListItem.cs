using System;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Represents items of the list in PDFListField.
    /// </summary>
	public class PDFListItem
    {
        private string itemName;
        private string itemValue;

        /// <summary>
        /// Initialize PDFListItem with specified name and value
        /// </summary>
		public PDFListItem(string name, string value)
        {
            // The value is required but the name is not; a null name becomes "", which is also
            // what ToString returns.
            if (value == null)
                throw new ArgumentNullException("Item value can not be null.");

            this.itemName = name == null ? "" : name;
            this.itemValue = value;
        }

        /// <summary>
        /// Creates a new PDFListItem
        /// </summary>
        /// <param name="name">Name of the list item.</param>
        /// <param name="value">Value of the list item.</param>
        /// <returns>New instance of PDFListItem class.</returns>
		public static PDFListItem Create(string name, string value)
        {
            return new PDFListItem(name, value);
        }

        /// <summary>
        /// Gets or sets the text value associated with the PDFListItem.
        /// </summary>
        public string Name
        {
            get
            {
                return this.itemName;
            }
            set
            {
                this.itemName = value == null ? "" : value;
            }
        }

        /// <summary>
        /// Gets or sets the export value associated with the PDFListItem.
        /// </summary>
        public string Value
        {
            get
            {
                return this.itemValue;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Value", "Item value can not be null.");

                this.itemValue = value;
            }
        }

        /// <summary>
        /// Returns a string that represents the current PDFListItem.
        /// </summary>
        /// <returns>A string that represents the current PDFListItem.</returns>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
