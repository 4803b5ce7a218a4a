using System;
using System.Linq;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Represents a collection of <see cref="PDFAnnotationsView"/> object.
	/// </summary>
	public class PDFAnnotationsViewCollection : PDFCollection<PDFAnnotationsView, PDFDocument>
	{
		/// <summary>
		/// Initializes an instance of <see cref="PDFAnnotationsViewCollection"/> class with specified parent type.
		/// </summary>
		/// <param name="parent">The document that owns the collection.</param>
		internal PDFAnnotationsViewCollection(PDFDocument parent)
			: base(parent)
		{
		}

		/// <summary>
		/// Inserts a new item into the collection at the specified index.
		/// </summary>
		/// <param name="index">Index at which the item is inserted.</param>
		/// <param name="newItem">The item to insert.</param>
		protected override void InsertItem(int index, PDFAnnotationsView newItem)
		{
			// The item is stored before its Document is set, so a Document setter that adds the
			// view back into this collection finds it already present.
			base.InsertItem(index, newItem);
			if(newItem.Document != parent)
				newItem.Document = parent;
		}

		/// <summary>
		/// Replaces the <i>element</i> at the specified position in this list with <i>element</i>.
		/// </summary>
		/// <param name="index">Index of the item to replace.</param>
		/// <param name="newItem">The new item.</param>
		protected override void SetItem(int index, PDFAnnotationsView newItem)
		{
			// The old item is read before the base call replaces it, because afterwards it can no
			// longer be reached by index.
			PDFAnnotationsView oldItem = this.Items[index];
			base.SetItem(index, newItem);
			if (newItem.Document != parent)
				newItem.Document = parent;
			// Cleared after the new item is attached, so the replaced view stops referring to this
			// document.
			oldItem.Document = null;
		}

		/// <summary>
		/// Removes the item at the specified index from the collection.
		/// </summary>
		/// <param name="index">Index of the item to remove.</param>
		protected override void RemoveItem(int index)
		{
			// Taken before removal so that its Document link can still be cleared after the slot
			// is gone.
			PDFAnnotationsView deletedItem = this.Items[index];
			base.RemoveItem(index);
			deletedItem.Document = null;
		}

		/// <summary>
		/// Removes all the items from the collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Links are cleared while the items are still enumerable, because base.ClearItems
			// empties the list.
			foreach (PDFAnnotationsView item in this.Items)
				item.Document = null;
			base.ClearItems();
		}
	}
}
