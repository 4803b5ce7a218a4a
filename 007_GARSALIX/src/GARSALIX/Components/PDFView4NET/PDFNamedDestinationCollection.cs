using System;
using System.ComponentModel;
using System.Threading;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// PDFNamedDestinationCollection - Represents a PDF named destinations collection
	/// </summary>
	public class PDFNamedDestinationCollection : PDFCollection<PDFNamedDestination, PDFDocument>
	{
		#region Private Members
		private EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> onCollectionChanged;
		#endregion

		#region Constructor

		/// <summary>
		/// PDFNamedDestinationCollection constructor
		/// </summary>
		/// <param name="parent">owner document</param>
		internal PDFNamedDestinationCollection(PDFDocument parent): base(parent)
		{
		}

		#endregion

		#region Public Events
		
		/// <summary>
		/// CollectionChanged - fires whenever the collection is changed
		/// </summary>
		public event EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> CollectionChanged
		{
			add
			{
				EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> handler = this.onCollectionChanged;
				EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> comparand;
				do
				{
					comparand = handler;
					EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> value2 = (EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>>)Delegate.Combine(comparand, value);
					handler = Interlocked.CompareExchange<EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>>>(ref this.onCollectionChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
			remove
			{
				EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> handler = this.onCollectionChanged;
				EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> comparand;
				do
				{
					comparand = handler;
					EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>> value2 = (EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>>)Delegate.Remove(comparand, value);
					handler = Interlocked.CompareExchange<EventHandler<PDFCollectionChangedEventArgs<PDFNamedDestination>>>(ref this.onCollectionChanged, value2, comparand);
				}
				while ((object)handler != (object)comparand);
			}
		}
		#endregion

		#region Internal Properties

		/// <summary>
		/// Gets the PDFNamedDestination for a specific named destination name
		/// </summary>
		/// <param name="name">name of the named destination</param>
		/// <returns>the named destination</returns>
		internal PDFNamedDestination this[string name]
		{
			get
			{
				// Linear search returning the first destination whose Name equals the key
				// (case-sensitive); null when none matches.
				PDFNamedDestination result = null;
				for (int i = 0; i < this.Count; i++)
				{
					PDFNamedDestination dest = this[i];
					if (dest.Name == name)
					{
						result = dest;
						break;
					}
				}
				return result;
			}
		}

		#endregion

		#region Protected Collection Members
		
		/// <summary>
		/// InsertItem - called when a new named destination is inserted into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted named destination</param>
		protected override void InsertItem(int index, PDFNamedDestination newItem)
		{
			// Subscribed before insertion so later property changes are relayed as ItemUpdate.
			newItem.PropertyChanged += new PropertyChangedEventHandler(this.OnNamedDestinationPropertyChanged);
			// Count is read before the base insert: index equal to Count means append. With 3
			// items, index 3 gives Add and index 1 gives Insert.
			ChangeType ct = (index == this.Count)?ChangeType.Add:ChangeType.Insert;
			base.InsertItem(index, newItem);
			// Raised after the base insert, so handlers already find the new item in the
			// collection.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFNamedDestination>(ct, null, newItem));					
		}
		
		/// <summary>
		/// SetItem - called when an named destination is set into the collection
		/// </summary>
		/// <param name="index">the insert position</param>
		/// <param name="newItem">the inserted named destination</param>
		protected override void SetItem(int index, PDFNamedDestination newItem)
		{
			PDFNamedDestination oldItem = this.Items[index];
			oldItem.PropertyChanged -= new PropertyChangedEventHandler(this.OnNamedDestinationPropertyChanged);
			newItem.PropertyChanged += new PropertyChangedEventHandler(this.OnNamedDestinationPropertyChanged);
			base.SetItem(index, newItem);
			// Replace carries both the old and the new destination.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFNamedDestination>(ChangeType.Replace, oldItem, newItem));			
		}
		
		/// <summary>
		/// RemoveItem - called when an named destination is removed from the collection
		/// </summary>
		/// <param name="index">the remove position</param>
		protected override void RemoveItem(int index)
		{
			PDFNamedDestination action = this.Items[index];
			// Unsubscribed before removal, so a removed destination no longer raises ItemUpdate
			// through this collection.
			action.PropertyChanged -= new PropertyChangedEventHandler(this.OnNamedDestinationPropertyChanged);
			base.RemoveItem(index);
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFNamedDestination>(ChangeType.Remove, action, null));
		}
		
		/// <summary>
		/// ClearItems - called when all named destinations are removed from the collection
		/// </summary>
		protected override void ClearItems()
		{
			foreach (PDFNamedDestination action in this.Items)
				action.PropertyChanged -= new PropertyChangedEventHandler(this.OnNamedDestinationPropertyChanged);
			base.ClearItems();
			// Clear carries no items; listeners drop everything they hold.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFNamedDestination>(ChangeType.Clear, null, null));
		}
		
		#endregion		

		#region Private Methods	
		/// <summary>
		/// OnNamedDestinationPropertyChanged - called whenever a named destination property is changed
		/// </summary>
		/// <param name="sender">the named destination</param>
		/// <param name="e">the event arguments</param>
		private void OnNamedDestinationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// ItemUpdate passes the changed destination as OldItem with NewItem null; the property
			// name is not forwarded.
			if (this.onCollectionChanged != null) this.onCollectionChanged(this, new PDFCollectionChangedEventArgs<PDFNamedDestination>(ChangeType.ItemUpdate, (PDFNamedDestination)sender, null));
		}
		#endregion
	}
}
