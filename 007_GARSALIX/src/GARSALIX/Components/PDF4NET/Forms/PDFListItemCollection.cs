namespace GARSALIX.Components.PDF4NET.Forms
{
	using GARSALIX.Components.PDF4NET.Cos;

	/// <summary>
	/// A collection of <see cref="GARSALIX.Components.PDF4NET.Forms.PDFListItem"/> objects.
	/// </summary>
	public class PDFListItemCollection : PDFCollection<PDFListItem, PDFListField>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent">Parent containing this collection</param>
		internal PDFListItemCollection(PDFListField parent)
			: base(parent)
		{
		}

		/// <summary>
		/// While true, changes touch only this collection and leave /Opt alone, so items read from
		/// /Opt are not written back to it.
		/// </summary>
		private bool isLoading = false;

		internal bool IsLoading
		{
			get { return isLoading; }
			set { isLoading = value; }
		}

		/// <summary>
		/// Inserts an item into the list box.
		/// </summary>
		/// <param name="index">The zero-based position where to insert the item</param>
		/// <param name="newItem">The item to insert</param>
		protected override void InsertItem(int index, PDFListItem newItem)
		{
			// Each entry is stored in /Opt as a two-element array of value then name, at the same
			// index as in this collection.
			if (!isLoading)
			{
				PDFArray opt = parent.FieldObject.Dictionary.GetArray("/Opt", null);

				PDFArray item = new PDFArray();

				item.Add(new PDFString(newItem.Value));
				item.Add(new PDFString(newItem.Name));

				// This and the other /Opt edits below assume the field dictionary already has an
				// /Opt array.
				opt.Insert(index, item);
			}
			base.InsertItem(index, newItem);
			// The selection stays on its item when one is inserted at or before it.
			if (index <= parent.SelectedIndex)
				parent.SelectedIndex = parent.SelectedIndex + 1;
		}

		/// <summary>
		/// Overwrites the item at the specified index
		/// </summary>
		/// <param name="index">The zero-based position in this collection</param>
		/// <param name="newItem">The new item</param>
		protected override void SetItem(int index, PDFListItem newItem)
		{
			PDFListItem item = Items[index];

			if (!isLoading)
			{
				PDFArray opt = parent.FieldObject.Dictionary.GetArray("/Opt", null);

				PDFArray nI = new PDFArray();
				nI.Add(new PDFString(newItem.Value));
				nI.Add(new PDFString(newItem.Name));

				// The /Opt entry is replaced by index, so /Opt must stay in step with this
				// collection's order.
				opt[index] = nI;
			}
			base.SetItem(index, newItem);
		}

		/// <summary>
		/// Remove an item from the list box
		/// </summary>
		/// <param name="index">The zero-based position of the item to remove</param>
		protected override void RemoveItem(int index)
		{
			PDFListItem item = Items[index];
			int selectedIndex = parent.SelectedIndex;

			if (!isLoading)
			{
				PDFArray opt = parent.FieldObject.Dictionary.GetArray("/Opt", null);

				// Removing from /Opt first keeps both lists aligned by index.
				opt.RemoveAt(index);
			}
			base.RemoveItem(index);
			// The selection follows its item: it is cleared when the selected item goes and moves
			// up one place when an item before it goes.
			if (index == selectedIndex)
				parent.SelectedIndex = -1;
			else if (index < selectedIndex)
				parent.SelectedIndex = selectedIndex - 1;
		}

		/// <summary>
		/// Clears the list of all items
		/// </summary>
		protected override void ClearItems()
		{
			if (!isLoading)
			{
				PDFArray opt = parent.FieldObject.Dictionary.GetArray("/Opt", null);
				opt.Clear();
			}
			base.ClearItems();
			// With no items left nothing stays selected; a typed value of an editable field stays.
			if (parent.SelectedIndex != -1)
				parent.SelectedIndex = -1;
		}

	}
}
