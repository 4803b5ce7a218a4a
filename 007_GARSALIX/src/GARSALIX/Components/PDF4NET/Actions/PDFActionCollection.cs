using System;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Actions
{
    /// <summary>
    /// Represents a collection of PDFActions
    /// </summary>
    public class PDFActionCollection : Collection<PDFAction>
    {
        /// <summary>
        /// The actions array.
        /// </summary>
        private PDFArray actions;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rawActions">PDFArray representing actions</param>
        internal PDFActionCollection(PDFArray rawActions)
        {
            this.actions = rawActions;
            // Read the actions in the array.
            for (int i = 0; i < rawActions.Length; i++)
            {
                // Entries may be direct dictionaries or indirect objects; entries of any other
                // kind are skipped.
                PDFDictionary rawAction = rawActions.GetItem(i) as PDFDictionary;
                if (rawAction == null)
                {
                    PDFCosObject objRef = rawActions.GetItem(i) as PDFCosObject;
                    if (objRef != null)
                        rawAction = objRef.Dictionary;
                }

                if (rawAction != null)
                {
                    PDFAction action = PDFAction.FromDictionary(rawAction);
                    // The base insert is called so the item is not inserted into the raw array a
                    // second time. If an entry was skipped, i runs past Count, and Collection<T>
                    // then throws.
                    base.InsertItem(i, action);
                }
            }
        }

        /// <summary>
        /// Inserts an element into the Collection&lt;T&gt; at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="newItem">The object to insert</param>
        protected override void InsertItem(int index, PDFAction newItem)
        {
            base.InsertItem(index, newItem);
            // The check stops a dictionary that is already in /Next from being added twice.
            if (actions.IndexOf(newItem.Dictionary) == -1)
                actions.Insert(index, newItem.Dictionary);
        }
        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="newItem">The new value for the element at the specified index.</param>
        protected override void SetItem(int index, PDFAction newItem)
        {
            // The managed list is replaced and the raw /Next array is updated to match.
            PDFAction oldItem = this[index];
            base.SetItem(index, newItem);
            int rawIndex = (oldItem != null) ? actions.IndexOf(oldItem.Dictionary) : -1;
            if (rawIndex != -1)
            {
                actions.Remove(oldItem.Dictionary);
                actions.Insert(rawIndex, newItem.Dictionary);
            }
        }
        /// <summary>
        /// Removes the element at the specified index of the Collection&lt;T&gt;.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            PDFAction removedItem = this[index];
            base.RemoveItem(index);
            // The item is removed from the raw array by its dictionary, not by its index.
            if (removedItem != null)
                actions.Remove(removedItem.Dictionary);
        }
        /// <summary>
        /// Removes all elements from the Collection&lt;T&gt;.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            actions.Clear();
        }
    }
}
