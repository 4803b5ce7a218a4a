namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFPageThumbnailViewCollection - Represents a PDF page thumbnail view collection
	/// </summary>
	public class PDFPageThumbnailViewCollection : PDFCollection<PDFPageThumbnailView, PDFDocument>
	{
		#region Constructor
		/// <summary>
		/// PDFPageThumbnailViewCollection constructor
		/// </summary>
		/// <param name="parent">owner document</param>
		internal PDFPageThumbnailViewCollection(PDFDocument parent): base(parent)
		{
		}
		#endregion

		#region Protected Collection Members
		
		/// <summary>
		/// InsertItem - called when a new page thumbnail view is inserted into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted page thumbnail view</param>
		protected override void InsertItem(int index, PDFPageThumbnailView newItem)
		{
			// Document is set after the view is in the list and only when it differs, so a view
			// already on this document is left alone.
			base.InsertItem(index, newItem);	
			if (newItem.Document != this.parent)
				newItem.Document = this.parent;
		}
		
		/// <summary>
		/// SetItem - called when an page thumbnail view is set into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted page thumbnail view</param>
		protected override void SetItem(int index, PDFPageThumbnailView newItem)
		{
			PDFPageThumbnailView oldItem = this.Items[index];
			base.SetItem(index, newItem);
			if (newItem.Document != this.parent)
				newItem.Document = this.parent;
			// The replaced view is detached only after the new one is attached.
			oldItem.Document = null;
		}
		
		/// <summary>
		/// RemoveItem - called when an page thumbnail view is removed from the collection
		/// </summary>
		/// <param name="index">the remove position</param>
		protected override void RemoveItem(int index)
		{
			PDFPageThumbnailView item = this.Items[index];
			base.RemoveItem(index);
			// The view is detached after it has left the list.
			item.Document = null;
		}
		
		/// <summary>
		/// ClearItems - called when all page thumbnail views are removed from the collection
		/// </summary>
		protected override void ClearItems()
		{
			// Each view is detached while Items still holds it, before the list is emptied.
			foreach (PDFPageThumbnailView item in this.Items)
				item.Document = null;
			base.ClearItems();
		}
		#endregion
	}
}
