namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Collection of bookmark views attached to a document.
	/// </summary>
	public class PDFBookmarksViewCollection : PDFCollection<PDFBookmarksView, PDFDocument>
	{
		internal PDFBookmarksViewCollection(PDFDocument parent)
			: base(parent)
		{

		}

		/// <summary>
		/// Inserts a bookmark view into the collection at the specified index
		/// </summary>
		/// <param name="index">The zero-based index at which the view should be inserted</param>
		/// <param name="newItem">The bookmark view to be inserted</param>
		protected override void InsertItem(int index, PDFBookmarksView newItem)
		{
			base.InsertItem(index, newItem);
			if (newItem.Document != parent)
				newItem.Document = parent;
		}

		/// <summary>
		/// Replaces the bookmark view at the specified index
		/// </summary>
		/// <param name="index">The zero-based index of the view to replace</param>
		/// <param name="newItem">The new bookmark view</param>
		protected override void SetItem(int index, PDFBookmarksView newItem)
		{
			base.SetItem(index, newItem);
			if (newItem.Document != parent)
				newItem.Document = parent;
		}

		/// <summary>
		/// Removes the bookmark view at the specified index
		/// </summary>
		/// <param name="index">The zero-based index of the view to remove</param>
		protected override void RemoveItem(int index)
		{
			PDFBookmarksView oldItem = this.Items[index];
			base.RemoveItem(index);
			oldItem.Document = null;
		}

		/// <summary>
		/// Removes all bookmark views from the collection
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();
		}
	}
}
