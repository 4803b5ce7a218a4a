using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Forms
{
    /// <summary>
    /// Defines strongly typed collections of PDFListItem.
    /// </summary>
	public class PDFListItemCollection : PDFCollection<PDFListItem, PDFListField>
	{
		internal PDFListItemCollection(PDFListField parent)
			: base(parent)
		{
			return;
		}

		bool readOnly;
        /// <summary>
        /// While set, collection changes do not write to /Opt; used when filling the list from /Opt
        /// itself, so entries are not duplicated.
        /// </summary>
        internal void SetSuppressSync(bool value)
        {
            this.readOnly = value;
        }

		protected override void InsertItem(int index, PDFListItem newItem)
		{
			if (!readOnly)
            {
                // Each /Opt entry is a two-string array: export value first, then display name.
                // Its index matches the item index.
                PdfArray arr = this.parent.GetPdfObject().GetDictionary().GetArray("/Opt", null);
                PdfArray fieldValue = new PdfArray();
                fieldValue.Add(new PdfString(newItem.Value));
                fieldValue.Add(new PdfString(newItem.Name));
                arr.InsertAt(index, fieldValue);
            }

			base.InsertItem(index, newItem);
			// The selection stays on its item when one is inserted at or before it.
			if (index <= this.parent.SelectedIndex)
				this.parent.SelectedIndex = this.parent.SelectedIndex + 1;
		}

		protected override void SetItem(int index, PDFListItem newItem)
		{
			PDFListItem item = this.Items[index];
			if (!readOnly)
            {
                PdfArray arr = this.parent.GetPdfObject().GetDictionary().GetArray("/Opt", null);
                PdfArray fieldValue = new PdfArray();
                fieldValue.Add(new PdfString(newItem.Value));
                fieldValue.Add(new PdfString(newItem.Name));
                arr[index] = fieldValue;
            }

			base.SetItem(index, newItem);
		}

		protected override void RemoveItem(int index)
		{
			PDFListItem item = this.Items[index];
			int selectedIndex = this.parent.SelectedIndex;
			if (!readOnly)
            {
                PdfArray arr = this.parent.GetPdfObject().GetDictionary().GetArray("/Opt", null);
                arr.RemoveAt(index);
            }

			base.RemoveItem(index);
			// The selection follows its item: it is cleared when the selected item goes and moves
			// up one place when an item before it goes.
			if (index == selectedIndex)
				this.parent.SelectedIndex = -1;
			else if (index < selectedIndex)
				this.parent.SelectedIndex = selectedIndex - 1;
		}

        /// <summary>
        /// Clearing removes the matching /Opt entries, like single-item removal.
        /// </summary>
        protected override void ClearItems()
        {
            if (!readOnly)
            {
                PdfArray arr = this.parent.GetPdfObject().GetDictionary().GetArray("/Opt", null);
                for (int i = this.Count - 1; i >= 0; i--)
                {
                    arr.RemoveAt(i);
                }
            }

            base.ClearItems();
            // With no items left nothing stays selected; a typed value of an editable field stays.
            if (this.parent.SelectedIndex != -1)
                this.parent.SelectedIndex = -1;
        }
    }
}
