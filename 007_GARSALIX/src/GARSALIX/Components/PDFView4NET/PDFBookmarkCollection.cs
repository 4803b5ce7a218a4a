using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFBookmarkCollection.
	/// </summary>
	public class PDFBookmarkCollection : PDFCollection<PDFBookmark, PDFBookmark>
	{
		#region Fields, Constructors, Events

		/// <summary>
		/// Occurs when a collection changed event is raised
		/// </summary>
		internal event EventHandler<PDFCollectionChangedEventArgs<PDFBookmark>> CollectionChanged;

		internal PDFBookmarkCollection(PDFBookmark parent)
			: base(parent)
		{

		}

		#endregion

		#region Overrides

		/// <summary>
		/// Inserts an element into the collection at the specified index
		/// </summary>
		/// <param name="index">The zero-based index at which a new element should be inserted</param>
		/// <param name="newItem">The new bookmark element to be inserted in the collection</param>
		protected override void InsertItem(int index, PDFBookmark newItem)
		{
			// The base insert comes first so that Count and the neighbours by index already
			// include the new item when the links are updated.
			if (newItem == null)
				throw new ArgumentNullException("bookmark", "Bookmark cannot be null");

			base.InsertItem(index, newItem);

			newItem.Parent = parent;
			updateChildNext(index, newItem);

			if (CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFBookmark>(ChangeType.Insert, null, newItem));
		}

		/// <summary>
		/// Replaces the element at the specified index
		/// </summary>
		/// <param name="index">The zero-based index of the element to replace</param>
		/// <param name="newItem">The new value for the element at the specified index</param>
		protected override void SetItem(int index, PDFBookmark newItem)
		{
			if (newItem == null)
				throw new ArgumentNullException("bookmark", "Bookmark cannot be null");

			// Unlinks the replaced item from its siblings and its parent before the new item takes
			// its slot.
			PDFBookmark oldItem = base[index];
			oldItem.GetRawObject().GetDictionary().Remove("/Prev");
			oldItem.GetRawObject().GetDictionary().Remove("/Next");
			oldItem.Parent = null;

			base.SetItem(index, newItem);

			newItem.Parent = parent;
			updateChildNext(index, newItem);

			if (CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFBookmark>(ChangeType.Replace, oldItem, newItem));
		}

		/// <summary>
		/// Removes the element at the specified index
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove</param>
		protected override void RemoveItem(int index)
		{
			// Patches the /Prev and /Next chain around the removed item and the parent's /First
			// and /Last, then clears the item's own links and parent.
			PDFBookmark oldItem = this.Items[index];

			base.RemoveItem(index);

			if (CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFBookmark>(ChangeType.Remove, oldItem, null));

			PdfDictionary prevDict = oldItem.GetRawObject().GetDictionary().GetSubDictionary("/Prev", null);
			if (prevDict != null)
				prevDict.Remove("/Next");

			PdfDictionary nextDict = oldItem.GetRawObject().GetDictionary().GetSubDictionary("/Next", null);
			if (nextDict != null)
				nextDict.Remove("/Prev");

			// Neighbours are relinked to each other only when both exist; removing an end item
			// leaves the remaining neighbour open at that side.
			if (prevDict != null && nextDict != null)
			{
				prevDict["/Next"] = oldItem.GetRawObject().GetDictionary()["/Next"];
				nextDict["/Prev"] = oldItem.GetRawObject().GetDictionary()["/Prev"];
			}

			oldItem.GetRawObject().GetDictionary().Remove("/Prev");
			oldItem.GetRawObject().GetDictionary().Remove("/Next");

			if (index == 0 && parent != null)
			{
				parent.GetRawObject().GetDictionary().Remove("/First");
				if (Count > 0)
					parent.GetRawObject().GetDictionary()["/First"] = this[0].GetRawObject();
			}

			// Count has already dropped, so index == Count means the removed item was the last
			// one.
			if (index == Count && parent != null)
			{
				parent.GetRawObject().GetDictionary().Remove("/Last");
				if (Count > 0)
					parent.GetRawObject().GetDictionary()["/Last"] = this[Count - 1].GetRawObject();
			}

			oldItem.Parent = null;
		}

		/// <summary>
		/// Removes all elements from the collection
		/// </summary>
		protected override void ClearItems()
		{
			// Recursively clears the children and resets each parent field directly, with no
			// per-item removal events; one Clear notification follows.
			foreach (PDFBookmark bookmark in this.Items)
			{
				bookmark.Bookmarks.Clear();
				bookmark.SetParentBookmark(null);
			}
			base.ClearItems();

			if (parent != null)
			{
				parent.GetRawObject().GetDictionary().Remove("/First");
				parent.GetRawObject().GetDictionary().Remove("/Last");
			}

			if (CollectionChanged != null)
				CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFBookmark>(ChangeType.Clear, null, null));
		}

		/// <summary>
		/// Maintains the hierarchy of bookmarks
		/// </summary>
		/// <param name="index">The zero-based index for the new bookmark</param>
		/// <param name="newItem">The new bookmark to be inserted in the collection</param>
		private void updateChildNext(int index, PDFBookmark newItem)
		{
			// Index 0 and the last index both apply when the collection holds a single item, which
			// leaves it with no /Prev or /Next and makes it both /First and /Last.
			if (index == 0)
			{
				newItem.GetRawObject().GetDictionary().Remove("/Prev");
				if (Count > 1)
				{
					newItem.GetRawObject().GetDictionary()["/Next"] = this[1].GetRawObject();
					this[1].GetRawObject().GetDictionary()["/Prev"] = newItem.GetRawObject();
				}
				else
					newItem.GetRawObject().GetDictionary().Remove("/Next");

				if (parent != null)
					parent.GetRawObject().GetDictionary()["/First"] = newItem.GetRawObject();
			}
			if (index == Count - 1)
			{
				newItem.GetRawObject().GetDictionary().Remove("/Next");
				if (Count > 1)
				{
					newItem.GetRawObject().GetDictionary()["/Prev"] = this[index - 1].GetRawObject();
					this[index - 1].GetRawObject().GetDictionary()["/Next"] = newItem.GetRawObject();
				}
				else
					newItem.GetRawObject().GetDictionary().Remove("/Prev");

				if (parent != null)
					parent.GetRawObject().GetDictionary()["/Last"] = newItem.GetRawObject();
			}
			if (index > 0 && index < Count - 1)
			{
				newItem.GetRawObject().GetDictionary()["/Prev"] = this[index - 1].GetRawObject();
				this[index - 1].GetRawObject().GetDictionary()["/Next"] = newItem.GetRawObject();

				newItem.GetRawObject().GetDictionary()["/Next"] = this[index + 1].GetRawObject();
				this[index + 1].GetRawObject().GetDictionary()["/Prev"] = newItem.GetRawObject();
			}
		}
		#endregion
	}
}
