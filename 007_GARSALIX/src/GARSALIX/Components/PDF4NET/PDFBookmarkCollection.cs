using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Represents a collection of PDF bookmarks.
	/// </summary>
	public class PDFBookmarkCollection : PDFCollection<PDFBookmark, PDFBookmark>
	{
		internal PDFBookmarkCollection(PDFBookmark parent) : base(parent)
		{
		}


        private PDFDocument document;


		internal PDFDocument Document
		{
            get
            {
                return this.document;
            }
            set
            {
                this.document = value;
            }
		}


		/// <summary>
		/// Inserts a new PDFBookmark at the specified index.
		/// </summary>
		/// <param name="index">The index where newItem will be inserted.</param>
		/// <param name="newItem">A new bookmark to insert.</param>
		protected override void InsertItem(int index, PDFBookmark newItem)
		{
            if (newItem == null)
            {
                throw new ArgumentNullException("bookmark", "Bookmark cannot be null");
            }

			base.InsertItem(index, newItem);
			// The base insert has already run, so Count includes the new item and its neighbours
			// sit at index-1 and index+1.
			newItem.Parent = this.parent;
			PDFCosObject outlines;

			// Top-level bookmarks have no parent bookmark, so /Parent points at the catalog's
			// /Outlines object instead.
			if (this.parent == null)
			{
				outlines = this.document.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Outlines", null);

				if (outlines != null)
				{
					newItem.Dictionary["/Parent"] = outlines;
				}
			}
 
			// Sibling links are set after the insert so UpdateSiblingLinks can see the final Count
			// and neighbours.
			this.UpdateSiblingLinks(index, newItem);
			PDFDictionary parentCount = null;

			if (this.parent != null)
			{
					parentCount = this.parent.RawBookmark.Dictionary;
			}

			if (parentCount != null)
			{
				// A negative /Count marks a closed parent. The sign is kept and only the size
				// changes, so inserting a third child into a closed parent gives -3.
				int num = parentCount.GetInt("/Count", 0);
				if (num < 0)
				{
					num = -this.Count;
				}
				else
				{
					num = this.Count;
				}
				parentCount.SetInteger("/Count", num);
			}
			else
			{
				// For top-level items the outline root's count is reset to the number of direct
				// children.
				parentCount = newItem.Dictionary.GetDictionary("/Parent", null);
				if (parentCount != null)
				{
					int num = this.Count;
					parentCount.SetInteger("/Count", num);
				}
			}
		}

		/// <summary>
		/// Sets an element in the PDFCollection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to set the element.</param>
		/// <param name="newItem">A new bookmark to set.</param>
		protected override void SetItem(int index, PDFBookmark newItem)
		{
            if (newItem == null)
            {
                throw new ArgumentNullException("bookmark", "Bookmark cannot be null");
            }

			// The old bookmark loses its sibling links and parent before the new one takes its
			// slot, so it leaves the tree detached.
			PDFBookmark oldBookmark = this.Items[index];
			oldBookmark.RawBookmark.Dictionary.RemoveItem("/Prev");
			oldBookmark.RawBookmark.Dictionary.RemoveItem("/Next");

			oldBookmark.Parent = null;

			base.SetItem(index, newItem);
			newItem.Parent = this.parent;
			this.UpdateSiblingLinks(index, newItem);
		}

		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		protected override void RemoveItem(int index)
		{
			PDFBookmark bookmark = this.Items[index];
			base.RemoveItem(index);

			// The neighbours are read from the removed item's own /Prev and /Next, which are still
			// present here. They are cleared only further down.
			PDFDictionary prev = bookmark.RawBookmark.Dictionary.GetDictionary("/Prev", null);

			if (prev != null)
			{
				prev.RemoveItem("/Next");
			}

			PDFDictionary next = bookmark.RawBookmark.Dictionary.GetDictionary("/Next", null);

			if (next != null)
			{
				next.RemoveItem("/Prev");
			}

			// The links are bridged only when the item had neighbours on both sides. The values
			// come from the removed item's links, which have not been cleared yet.
			if (prev != null && next != null)
			{
				prev.SetItem("/Next", bookmark.RawBookmark.Dictionary.GetItem("/Next"));
				next.SetItem("/Prev", bookmark.RawBookmark.Dictionary.GetItem("/Prev"));
			}

			bookmark.RawBookmark.Dictionary.RemoveItem("/Prev");
			bookmark.RawBookmark.Dictionary.RemoveItem("/Next");
			PDFDictionary parent = null;

			if (this.parent != null)
			{
				parent = this.parent.RawBookmark.Dictionary;
			}
			else
			{
				parent = this.document.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
			}

			// Removing the first item moves /First to the new head, or drops it when the
			// collection is now empty.
			if (index == 0)
			{
				parent.RemoveItem("/First");

				if (this.Count > 0)
				{
					parent.SetItem("/First", this.Items[0].RawBookmark);
				}
			}

			// Count is already reduced, so index == Count means the last item was removed.
			if (index == this.Count)
			{
				parent.RemoveItem("/Last");

				if (this.Count > 0)
				{
					parent.SetItem("/Last", this.Items[this.Count - 1].RawBookmark);
				}
			}

			// The count's magnitude shrinks by one whatever its sign, so 4 becomes 3 and -4
			// becomes -3. A count of 0 becomes 1.
			int parentCount = parent.GetInt("/Count", 0);

			if (parentCount > 0)
			{
				parentCount--;
			}
			else
			{
				parentCount++;
			}

			parent.SetInteger("/Count", parentCount);
			bookmark.Parent = null;
		}

		/// <summary>
		/// Removes all elements from the PDFCollection.
		/// </summary>
		protected override void ClearItems()
		{
			PDFDictionary parent = null;

			if (this.parent != null)
			{
				parent = this.parent.RawBookmark.Dictionary;
			}
			else
			{
				parent = this.document.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
			}

			// The parent's links are cleared first. Then each child clears its own subtree
			// recursively before the base list is emptied.
			parent.RemoveItem("/First");
			parent.RemoveItem("/Last");
			parent.SetInteger("/Count", 0);

			foreach (PDFBookmark bookmark in this.Items)
			{
				bookmark.Bookmarks.Clear();
			}

			base.ClearItems();
		}

		/// <summary>
		/// Links the item at index to its neighbours and updates /First or /Last on the parent, or
		/// on /Outlines for top-level items. A lone item (Count 1) takes both the first and last
		/// branches.
		/// </summary>
		private void UpdateSiblingLinks(int index, PDFBookmark newItem)
		{
			if (index == 0)
			{
				newItem.RawBookmark.Dictionary.RemoveItem("/Prev");
				if (this.Count > 1)
				{
					newItem.RawBookmark.Dictionary.SetItem("/Next", this.Items[1].RawBookmark);
					this.Items[1].RawBookmark.Dictionary.SetItem("/Prev", newItem.RawBookmark);
					// The neighbour's Modified flag is set after it is relinked.
					this.Items[1].RawBookmark.Dictionary.Modified = true;
				}
				else
				{
					newItem.RawBookmark.Dictionary.RemoveItem("/Next");
				}
				PDFDictionary parent;
				if (this.parent != null)
				{
					parent = this.parent.RawBookmark.Dictionary;
				}
				else
				{
					parent = this.document.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
				}
				parent.SetItem("/First", newItem.RawBookmark);
			}
			if (index == this.Count - 1)
			{
				newItem.RawBookmark.Dictionary.RemoveItem("/Next");
				if (this.Count > 1)
				{
					newItem.RawBookmark.Dictionary.SetItem("/Prev", this.Items[index - 1].RawBookmark);
					this.Items[index - 1].RawBookmark.Dictionary.SetItem("/Next", newItem.RawBookmark);
					this.Items[index - 1].RawBookmark.Dictionary.Modified = true;
				}
				else
				{
					newItem.RawBookmark.Dictionary.RemoveItem("/Prev");
				}
				PDFDictionary parent2;
				if (this.parent != null)
				{
					parent2 = this.parent.RawBookmark.Dictionary;
				}
				else
				{
					parent2 = this.document.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
				}
				parent2.SetItem("/Last", newItem.RawBookmark);
			}
			// Only inner positions take this branch, so the first and last items are never linked
			// twice.
			if (index > 0 && index < this.Count - 1)
			{
				newItem.RawBookmark.Dictionary.SetItem("/Prev", this.Items[index - 1].RawBookmark);
				this.Items[index - 1].RawBookmark.Dictionary.SetItem("/Next", newItem.RawBookmark);
				this.Items[index - 1].RawBookmark.Dictionary.Modified = true;
				newItem.RawBookmark.Dictionary.SetItem("/Next", this.Items[index + 1].RawBookmark);
				this.Items[index + 1].RawBookmark.Dictionary.SetItem("/Prev", newItem.RawBookmark);
				this.Items[index + 1].RawBookmark.Dictionary.Modified = true;
			}
		}

		/// <summary>
		/// Gets the total item counts which includes the item count of the child bookmarks.
		/// </summary>
		internal int CountVisibleItems()
		{
			int totalCount = this.Count;
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Expanded)
				{
					totalCount += this[i].Bookmarks.CountVisibleItems();
				}
			}

			return totalCount;
		}

		/// <summary>
		/// Gets the number of expanded bookmarks in this collection and in the child bookmarks.
		/// </summary>
		internal int CountExpandedItems()
		{
			int num = 0;
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Expanded)
				{
					num++;
				}
				num += this[i].Bookmarks.CountExpandedItems();
			}

			return num;
		}

		/// <summary>
		/// Sets the parameters of the adding bookmark by previously set source bookmark.
		/// </summary>
		/// <param name="title">The title for the new PDFBookmark object.</param>
		/// <param name="bookmarkColor">The color for the new PDFBookmark object.</param>
		/// <param name="expanded">Specifies whether the new PDFBookmark object should expand.</param>
		/// <param name="displayStyle">The font style for the new PDFBookmark object.</param>
		/// <param name="destinationPage">A new destination page for the new PDFBookmark object.</param>
		/// <param name="topDestination">A new top destination page for the new PDFBookmark object.</param>
		/// <returns>A new PDFBookmark object.</returns>
		public PDFBookmark Add(string title, PDFRgbColor bookmarkColor, bool expanded, PDFBookmarkDisplayStyle displayStyle, PDFPage destinationPage, double topDestination)
		{
			PDFBookmark pdfBookmark = new PDFBookmark();
			pdfBookmark.Title = title;
			pdfBookmark.Color = bookmarkColor;
			pdfBookmark.Expanded = expanded;
			pdfBookmark.DisplayStyle = displayStyle;
			PDFGoToAction gotoAction = new PDFGoToAction();
			gotoAction.Destination = new PDFPageDestination();
			gotoAction.Destination.Page = destinationPage;
			gotoAction.Destination.Top = topDestination;
			pdfBookmark.Action = gotoAction;
			base.Add(pdfBookmark);
			return pdfBookmark;
		}
	}
}
