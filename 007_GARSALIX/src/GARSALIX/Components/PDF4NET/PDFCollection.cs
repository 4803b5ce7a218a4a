using System;
using System.Collections.ObjectModel;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Provides a base class for collections.
    /// </summary>
    /// <typeparam name="T">Type of the collection items.</typeparam>
    /// <typeparam name="K">Type of a parent of the collection items.</typeparam>
    public class PDFCollection<T, K> : Collection<T>
    {
        /// <summary>
        /// Gets or sets a parent of the collection items.
        /// </summary>
        protected K parent;

        /// <summary>
        /// The parent is shared by all items; changing it does not update items already added.
        /// </summary>
        internal virtual K Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Initializes a new instance of the PDFCollection class.
        /// </summary>
        public PDFCollection(K parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Inserts an element into the System.Collections.ObjectModel.Collection at the specified index
        /// </summary>
        protected override void InsertItem(int index, T newItem)
        {
            base.InsertItem(index, newItem);
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        protected override void SetItem(int index, T newItem)
        {
            base.SetItem(index, newItem);
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the System.Collections.ObjectModel.Collection.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
        }
    }
}
