using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides a collection wrapper of the annotation objects.
    /// </summary>
    public class PDFAnnotationCollection : PDFCollection<PDFAnnotation, PDFPage>
    {
        internal PDFAnnotationCollection(PDFPage parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Inserts an element into the System.Collections.ObjectModel.Collection at the specified index
        /// </summary>
        protected override void InsertItem(int index, PDFAnnotation newItem)
        {
            // An annotation already in this collection is ignored, so adding it again does
            // nothing.
            if (this.IndexOf(newItem) == -1)
            {
                // /Annots is created on first insert.
                PDFArray rawAnnotations = parent.Dictionary.GetArray("/Annots", null);
                if (rawAnnotations == null)
                {
                    rawAnnotations = new PDFArray();
                    parent.Dictionary.SetArray("/Annots", rawAnnotations);
                }
                base.InsertItem(index, newItem);
                newItem.Page = this.parent;
                // If the raw array already holds the annotation, it is not added again and its /P
                // is left unchanged.
                if (rawAnnotations.IndexOf(newItem.AnnotationObject) == -1)
                {
                    rawAnnotations.Insert(index, newItem.AnnotationObject);
                    newItem.AnnotationObject.Dictionary["/P"] = parent.RawPage;
                }
            }
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        protected override void SetItem(int index, PDFAnnotation newItem)
        {
            PDFAnnotation oldAnnotation = this.Items[index];
            // The replaced annotation is detached before the new one is attached.
            oldAnnotation.Page = null;
            base.SetItem(index, newItem);
            newItem.Page = parent;
            PDFArray rawAnnotations = parent.Dictionary.GetArray("/Annots", null);
            if (rawAnnotations == null)
            {
                rawAnnotations = new PDFArray();
                parent.Dictionary.SetArray("/Annots", rawAnnotations);
            }
            // Replaces by index, which assumes the list and the raw array share the same order.
            rawAnnotations[index] = newItem.AnnotationObject;
            newItem.AnnotationObject.Dictionary["/P"] = parent.RawPage;
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            PDFAnnotation removed = this.Items[index];
            removed.Page = null;
            base.RemoveItem(index);
            PDFArray rawAnnotations = parent.Dictionary.GetArray("/Annots", null);
            // Also assumes /Annots exists and is aligned with this list.
            rawAnnotations.RemoveAt(index);
        }

        /// <summary>
        /// Removes all elements from the System.Collections.ObjectModel.Collection.
        /// </summary>
        protected override void ClearItems()
        {
            // Each annotation loses its page link before /Annots is removed; the items are needed
            // for that, so the list is cleared last.
            for (int i = Count - 1; i >= 0; --i)
                base[i].RawAnnotation.RemoveItem("/P");
            parent.Dictionary.RemoveItem("/Annots");
            base.ClearItems();
        }

        /// <summary>
        /// Moves an item in the collection and returns corresponding annotations collection in inderect way.
        /// </summary>
        /// <param name="step">Number of steps at which object will be moved.
        /// Negative value for step will move object up, and positive will move object down.</param>
        public bool MoveItem(PDFAnnotation item, int step)
        {
            // Negative steps move toward the start; a move past either end returns false and
            // changes nothing.
            int index = this.IndexOf(item);
            if ((index == -1) || (step == 0) || 
                ((index + step < 0) && (step < 0)) || 
                ((index + step >= this.Count) && (step > 0)))
                return false;
            // The base calls skip the duplicate checks and /P updates of InsertItem and
            // RemoveItem, so the annotation keeps its page.
            base.RemoveItem(index);
            base.InsertItem(index + step, item);
            PDFArray rawAnnotations = this.Parent.Dictionary["/Annots"] as PDFArray;
            // The same move is made on the raw array by index, keeping it in step with the list.
            PDFObject rawAnnot = rawAnnotations[index];
            rawAnnotations.RemoveAt(index);
            rawAnnotations.Insert(index + step, rawAnnot);
            return true;
        }
    }
}
