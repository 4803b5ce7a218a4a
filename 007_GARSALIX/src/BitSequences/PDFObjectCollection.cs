/*
 * A collection of PDF objects that refuses null. Add and Insert both reach InsertItem, and the
 * indexer setter reaches SetItem, so a null item throws ArgumentNullException on every way in.
 */
using System;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDF4NET.Cos;

namespace BitSequences
{
    internal class PDFObjectCollection : System.Collections.ObjectModel.Collection<PDFObject>
    {
        public PDFObjectCollection()
        {
        }

        protected override void InsertItem(int index, PDFObject item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "item cannot be null.");
            }
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, PDFObject item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "item cannot be null.");
            }
            base.SetItem(index, item);
        }

        /// <summary>
        /// Removal and clearing add no rule of their own and just call the base.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
        }
    }
}
