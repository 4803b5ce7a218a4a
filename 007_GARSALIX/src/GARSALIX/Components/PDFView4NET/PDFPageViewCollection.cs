/*
 * A collection that keeps each PDFPageView's Document in step with membership. Inserting or
 * replacing a view points it at the owning document. Replacing, removing or clearing sets the
 * views that leave to null.
 */
namespace GARSALIX.Components.PDFView4NET
{
	#region PDFPageViewCollection class definition for collection of pages
	/// <summary>
	/// Collection of PDFPageView objects
	/// </summary>
	public class PDFPageViewCollection : PDFCollection<PDFPageView, PDFDocument>
	{
		internal PDFPageViewCollection(PDFDocument parent): base(parent)
		{
		}

		protected override void InsertItem(int index, PDFPageView newItem)
		{
			base.InsertItem(index, newItem);
			if (newItem.Document != parent)
				newItem.Document = parent;
		}

		protected override void SetItem(int index, PDFPageView newItem)
		{
			PDFPageView oldItem = this.Items[index];
			base.SetItem(index, newItem);
			if (newItem.Document != parent)
				newItem.Document = parent;
			// The old view is detached only after the replacement is stored.
			oldItem.Document = null;
		}

		protected override void RemoveItem(int index) 
		{
			PDFPageView oldItem = this.Items[index];
			base.RemoveItem(index);
			oldItem.Document = null;
		}

		protected override void ClearItems() 
		{
			foreach (PDFPageView item in this.Items)
				item.Document = null;
			base.ClearItems();
		}
	}
	#endregion
}
