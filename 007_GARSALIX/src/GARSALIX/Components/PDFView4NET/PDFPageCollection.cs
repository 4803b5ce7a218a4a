using System;
using System.ComponentModel;
using System.Threading;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFPageCollection - Represents a PDF page collection.
	/// </summary>
	public class PDFPageCollection : PDFCollection<PDFPage, PDFDocument>
	{
		#region Private Members
		private bool ignoreObjects;
		private EventHandler<PDFCollectionChangedEventArgs<PDFPage>> onCollectionChanged;
		#endregion

		#region Constructor

		/// <summary>
		/// PDFPageCollection constructor
		/// </summary>
		/// <param name="parent">owner document</param>
		internal PDFPageCollection(PDFDocument parent): base(parent)
		{
			this.ignoreObjects = false;
		}

		#endregion
		#region Internal Methods
		/// <summary>
		/// When true, InsertItem only adds to the list: no page tree edits, no Document assignment
		/// and no event. Other operations ignore this flag.
		/// </summary>
		internal void SetSuppressEvents(bool ignore)
		{
			this.ignoreObjects = ignore;
		}
		#endregion

		#region Public Events
		
		/// <summary>
		/// CollectionChanged - fires whenever the collection is changed
		/// </summary>
		public event EventHandler<PDFCollectionChangedEventArgs<PDFPage>> CollectionChanged
		{
			add
			{
				EventHandler<PDFCollectionChangedEventArgs<PDFPage>> handler = this.onCollectionChanged;
				EventHandler<PDFCollectionChangedEventArgs<PDFPage>> comparand;
				do
				{
					comparand = handler;
					EventHandler<PDFCollectionChangedEventArgs<PDFPage>> value2 = (EventHandler<PDFCollectionChangedEventArgs<PDFPage>>)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<EventHandler<PDFCollectionChangedEventArgs<PDFPage>>>(ref this.onCollectionChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
			remove
			{
				EventHandler<PDFCollectionChangedEventArgs<PDFPage>> handler = this.onCollectionChanged;
				EventHandler<PDFCollectionChangedEventArgs<PDFPage>> comparand;
				do
				{
					comparand = handler;
					EventHandler<PDFCollectionChangedEventArgs<PDFPage>> value2 = (EventHandler<PDFCollectionChangedEventArgs<PDFPage>>)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<EventHandler<PDFCollectionChangedEventArgs<PDFPage>>>(ref this.onCollectionChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
		}
		#endregion
		#region Internal Methods

		/// <summary>
		/// Finds the page that belongs to a page object
		/// </summary>
		/// <param name="pageObject">the pageObject to search</param>
		/// <returns>the found page</returns>
		internal PDFPage FindPage(PdfStreamObject pageObject)
		{
			PDFPage result = null;
			for (int i = 0; i < this.Count; i++)
				if (this[i].GetPageDictionary() == pageObject.GetDictionary())
				{
					result = this[i];
					break;
				}
			return result;
		}
		#endregion

		#region Protected Collection Members
		
		/// <summary>
		/// InsertItem - called when a new page is inserted into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted page</param>
		protected override void InsertItem(int index, PDFPage newItem)
		{
			newItem.PropertyChanged += new PropertyChangedEventHandler(this.OnPagePropertyChanged);
			// Read before the insert: with 4 pages, index 4 is Add, index 0 to 3 is Insert.
			ChangeType ct = (index == this.Count)?ChangeType.Add:ChangeType.Insert;
			if (this.ignoreObjects == false)
			{
				newItem.Document?.GetEngineDocument().RefreshPage(newItem.Document.Pages.IndexOf(newItem));
				
				// The engine page list, the catalog Pages list and the root /Kids array all
				// receive the page at the same index to stay aligned.
				this.parent.GetEngineDocument().InsertPage(index, newItem.GetPageObject());
				this.parent.GetCatalog().Pages.Insert(index, newItem.GetPageObject());

                PdfStreamObject parentObject = this.parent.GetCatalog().Root.GetDictionary()["/Pages"] as PdfStreamObject;
                PdfDictionary parentDict = parentObject.GetDictionary();

                // Taken after the catalog insert, so it already counts the new page: 3 pages
                // before gives /Count 4.
                parentDict.SetInt("/Count", this.parent.GetCatalog().Pages.Count);

                PdfArray kids = parentDict["/Kids"] as PdfArray;

                kids.InsertAt(index, newItem.GetPageObject());

                // The new page's /Parent points at the root pages node it now sits under.
                newItem.GetPageObject().GetDictionary().SetStreamObject("/Parent", parentObject);
			}
			base.InsertItem(index, newItem);
			if (this.ignoreObjects == false)
			{
				// Document is set only after the page is in the list, and only when not
				// suppressed.
				newItem.Document = this.parent;
				if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFPage>(ct, null, newItem, index));
			}
		}
		
		/// <summary>
		/// SetItem - called when an page is set into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted page</param>
		protected override void SetItem(int index, PDFPage newItem)
		{ 
			base.SetItem(index, newItem);
		}
		
		/// <summary>
		/// RemoveItem - called when an page is removed from the collection
		/// </summary>
		/// <param name="index">the remove position</param>
		protected override void RemoveItem(int index)
		{
			// A document always keeps at least one page; removing the only one throws before
			// anything is changed.
			if (this.Count == 1)
				throw new InvalidOperationException("The last page from the document cannot be removed.");
			PDFPage page = this[index];
			int i;
			// Fields are removed from the end so the remaining indexes don't shift during the
			// loop.
			for (i = page.Fields.Count - 1; i >= 0; i--)
				page.Fields.RemoveAt(i);
			page.PropertyChanged -= new PropertyChangedEventHandler(this.OnPagePropertyChanged);
			page.Annotations.Clear();

            this.parent.GetEngineDocument().RemovePage(index);

            parent.GetCatalog().Pages.Remove(page.GetPageObject());
            PdfDictionary parentDict = parent.GetCatalog().Root.GetDictionary().GetSubDictionary("/Pages", null);
            // Set after the catalog removal, so /Count already excludes the removed page.
            parentDict.SetInt("/Count", parent.GetCatalog().Pages.Count);
            PdfArray kids = parentDict["/Kids"] as PdfArray;
            kids.Remove(page.GetPageObject());
			
			page.GetPageDictionary().Clear();
			
            base.RemoveItem(index);
			// Raised while page.Document is still set, so handlers can still reach the owning
			// document; it is cleared afterwards.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFPage>(ChangeType.Remove, page, null, index));
			page.Document = null;
		}
		
		/// <summary>
		/// ClearItems - called when all pages are removed from the collection
		/// </summary>
		protected override void ClearItems()
		{
			// Unlike RemoveItem, clearing neither edits the page tree nor raises
			// CollectionChanged.
			foreach (PDFPage page in this.Items)
			{
				page.PropertyChanged -= new PropertyChangedEventHandler(this.OnPagePropertyChanged);
				page.Annotations.Clear();
			}
			base.ClearItems();
		}
		
		/// <summary>
		/// MoveItem - move an item by a specific step
		/// </summary>
		/// <param name="item">item to move</param>
		/// <param name="step">step direction</param>
		/// <returns>true if the item was moved</returns>
		public override bool MoveItem(PDFPage item, int step)
		{
			int oldIndex = this.IndexOf(item);
			// Returns false for an unknown page, a zero step, or a target outside 0..Count-1. With
			// 5 pages, index 3 and step 2 give 5, rejected; step 1 moves it to 4.
			if (
					oldIndex == -1
					|| step == 0
					|| (oldIndex + step < 0 && step < 0)
					|| (oldIndex + step >= this.Count && step > 0)
				)
				return false;
			
			// Page references are switched before the lists are reordered, while oldIndex still
			// points at the moved page.
			this.parent.GetEngineDocument().MovePage(oldIndex, step);
			
			this.parent.GetCatalog().Pages.Remove(item.GetPageObject());
			this.parent.GetCatalog().Pages.Insert(oldIndex + step, item.GetPageObject());
			PdfDictionary parentDict = parent.GetCatalog().Root.GetDictionary().GetSubDictionary("/Pages", null);
			PdfArray kids = parentDict["/Kids"] as PdfArray;
            kids.Remove(item.GetPageObject());
            kids.InsertAt(oldIndex + step, item.GetPageObject());

            // Base methods bypass the overrides, so the move causes no page tree edits, no
            // last-page check and no Add or Remove events.
            base.RemoveItem(oldIndex);
            base.InsertItem(oldIndex + step, item);
			
			// Move carries the old index; the new one is oldIndex + step.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFPage>(ChangeType.Move, item, null, oldIndex));
			return true;
		}
		#endregion
		
		#region Private Methods	
		/// <summary>
		/// OnPagePropertyChanged - called whenever a page property is changed
		/// </summary>
		/// <param name="sender">the page</param>
		/// <param name="e">the event arguments</param>
		private void OnPagePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.onCollectionChanged != null)
			{
				PDFPage page = (PDFPage)sender;
				// The index comes from the page's own document, so page.Document must be set when
				// a property changes.
				int index = page.Document.Pages.IndexOf(page);
				this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFPage>(ChangeType.ItemUpdate, page, null, e.PropertyName, index));
			}
		}
		#endregion
	}
}
