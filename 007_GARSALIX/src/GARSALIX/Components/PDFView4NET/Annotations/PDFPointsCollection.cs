using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// PDF Points Collection.
    /// </summary>
    public class PDFPointsCollection : PDFCollection<double[], PDFAnnotation>
    {
        #region Constructors

        internal PDFPointsCollection(PDFAnnotation annotation)
            : base(annotation)
        {
        }
        #endregion

		#region Events

		/// <summary>
		/// Occurs when the PDFPointsCollection has been changed.
		/// </summary>
		public event EventHandler<PDFCollectionChangedEventArgs<double[]>> CollectionChanged;

		#endregion

		#region Methods

		/// <summary>
		/// Insert an item to collection.
		/// </summary>
		/// <param name="index">The index to insert.</param>
		/// <param name="newItem">The item to insert.</param>
		protected override void InsertItem(int index, double[] newItem)
		{
			//insert operation
			ChangeType operation = (index == this.Count) ? ChangeType.Add : ChangeType.Insert;

			// The change kind is decided before the base insert, because afterwards Count has
			// grown and an append would be reported as an insert.
			base.InsertItem(index, newItem);

			//fire custom event
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<double[]>(operation, null, newItem));

		}

		/// <summary>
		/// Set an item to collection.
		/// </summary>
		/// <param name="index">The index of item.</param>
		/// <param name="newItem">The item to set.</param>
		protected override void SetItem(int index, double[] newItem)
		{
			// The old value is read before the base call replaces it, so listeners get both the
			// previous and the new array.
			double[] oldItem = this.Items[index];

			base.SetItem(index, newItem);

			//fire custom event
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<double[]>(ChangeType.Replace, oldItem, newItem));

		}
		/// <summary>
		/// Remove an item from the collection.
		/// </summary>
		/// <param name="index">The index of item to remove.</param>
		protected override void RemoveItem(int index)
		{
			// The removed array is captured first, since after the base call that index holds the
			// next item or is out of range.
			double[] oldItem = this.Items[index];

			base.RemoveItem(index);

			//fire custom event
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<double[]>(ChangeType.Remove, oldItem, null));
		}

		/// <summary>
		/// Removes all items from a collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Listeners get neither old nor new items on clear, so they must rebuild from the now
			// empty collection.
			base.ClearItems();

			//fire custom event
			if (this.CollectionChanged != null)
				this.CollectionChanged(this, new PDFCollectionChangedEventArgs<double[]>(ChangeType.Clear, null, null));
		}

		#endregion
    }
}
