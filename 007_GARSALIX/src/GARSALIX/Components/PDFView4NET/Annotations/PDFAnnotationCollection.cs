using System;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a collection of annotations.
    /// </summary>
    public class PDFAnnotationCollection : PDFCollection<PDFAnnotation, PDFPage>
    {
        /// <summary>
        /// Occurs when the collection is changed.
        /// </summary>
        public event EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>> CollectionChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAnnotationCollection" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal PDFAnnotationCollection(PDFPage parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Finds the specified annotation.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public PDFAnnotation FindByID(string id)
        {
            PDFAnnotation ann = null;
            // Linear scan; returns the first annotation with a matching ID, or null when none
            // matches, including on an empty collection.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].ID == id)
                {
                    ann = this[i];
                    break;
                }
            }

            return ann;
        }

        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="newItem">The object to insert.</param>
        protected override void InsertItem(int index, PDFAnnotation newItem)
        {
            // Subscribed before insertion so property changes raised while the page is set and the
            // rectangle applied are forwarded as ItemUpdate.
            newItem.PropertyChanged += this.OnItemChanged;
            // Must be computed before base.InsertItem changes Count; inserting at the end counts
            // as Add.
            ChangeType change_type = index == Count ? ChangeType.Add : ChangeType.Insert;
            base.InsertItem(index, newItem);
            newItem.SetPage(parent);
            newItem.ApplyDisplayRectangle();
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFAnnotation>(change_type, null, newItem));

            newItem.Page = parent;
            // Reading DisplayRectangle forces the rectangle to be recalculated now that Page is
            // set; the value itself is unused.
            var rec = newItem.DisplayRectangle; // this call just force recalculation of annotation rectangle
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="newItem">new value of the element at the specified index.</param>
        protected override void SetItem(int index, PDFAnnotation newItem)
        {
            PDFAnnotation old_item = this.Items[index];
            // The replaced item is unsubscribed so later changes to it no longer raise ItemUpdate
            // on this collection.
            old_item.PropertyChanged -= this.OnItemChanged;
            newItem.PropertyChanged += this.OnItemChanged;
            base.SetItem(index, newItem);
            newItem.Page = parent;
            newItem.ApplyDisplayRectangle();
            // The old item is detached only after the new one is in place and positioned.
            old_item.Page = null;
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFAnnotation>(ChangeType.Replace, old_item, newItem));
        }

        /// <summary>
        /// Removes item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            PDFAnnotation item = this.Items[index];
            item.PropertyChanged -= this.OnItemChanged;
            base.RemoveItem(index);

            // A popup whose Parent is the removed annotation is removed with it; only the first
            // such popup is removed. base.RemoveItem is used so this override does not run again
            // for it: the page views drop its renderer with the parent's Remove event. It is
            // unsubscribed here, so its later changes no longer raise ItemUpdate.
            for (int i = 0; i < this.Count; i++)
            {
                PDFPopupAnnotation an = this[i] as PDFPopupAnnotation;
                if (an != null && an.Parent == item)
                {
                    an.PropertyChanged -= this.OnItemChanged;
                    an.Page = null;
                    base.RemoveItem(i);
                    break;
                }
            }

            item.Page = null;
            // The page is set back for the duration of the Remove event so handlers can still
            // reach it, then cleared.
            item.SetPage(parent);
            if (this.CollectionChanged != null)
            {
                // The event carries the removed item's former index.
                PDFCollectionChangedEventArgs<PDFAnnotation> ea = new PDFCollectionChangedEventArgs<PDFAnnotation>(ChangeType.Remove, item, null, index);
                this.CollectionChanged(this, ea);
            }

            item.SetPage(null);
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Taken before clearing, so no Clear event is raised for an already empty collection.
            bool fire_event = this.Count > 0;
            foreach (PDFAnnotation item in this.Items)
            {
                item.PropertyChanged -= this.OnItemChanged;
                item.Page = null;
            }

            base.ClearItems();
            if (this.CollectionChanged != null)
            {
                if (fire_event)
                {
                    // A Clear event reports the parent page's index in the document rather than an
                    // item index.
                    int parent_page_index = this.Parent.Document.Pages.IndexOf(this.Parent);
                    PDFCollectionChangedEventArgs<PDFAnnotation> ea = new PDFCollectionChangedEventArgs<PDFAnnotation>(ChangeType.Clear, null, null, parent_page_index);
                    this.CollectionChanged(this, ea);
                }
            }
        }

        /// <summary>
        /// Occurs when annotation property value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The ea.</param>
        private void OnItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFAnnotation>(ChangeType.ItemUpdate, (PDFAnnotation)sender, null, e.PropertyName));
            }
        }

        /// <summary>
        /// Moves the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="step">The step.</param>
        /// <returns></returns>
        public override bool MoveItem(PDFAnnotation item, int step)
        {
            int current_index = this.IndexOf(item);
            // Rejected when the item is absent, the step is zero, or the target index would fall
            // outside 0..Count-1; for example, with 3 items, index 1 and step 2 gives 3 and is
            // refused.
            if (current_index == -1 || step == 0 || (current_index + step < 0 && step < 0) || (current_index + step >= this.Count && step > 0))
                return false;

            // The flag is set around the base remove and insert so the move is not handled as a
            // real removal and addition.
            isItemMoving = true;
            base.RemoveItem(current_index);
            base.InsertItem(current_index + step, item);

            // The page's /Annots array is reordered the same way so the stored order matches the
            // collection; this assumes both have the same order and length.
            PdfArray ary = this.parent.GetPageDictionary()["/Annots"] as PdfArray;
            PdfObject obj = ary[current_index];
            ary.RemoveAt(current_index);
            ary.InsertAt(current_index + step, obj);

            isItemMoving = false;
            if (CollectionChanged != null)
            {
                // A Move event reports the new index.
                this.CollectionChanged(this, new PDFCollectionChangedEventArgs<PDFAnnotation>(ChangeType.Move, item, null, current_index + step));
            }
            return true;
        }
    }
}
