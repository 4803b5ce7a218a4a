/*
 * Keeps a list of PDF3DView wrappers in step with the raw PDF array of 3-D views it was built
 * from. The constructor wraps each array entry once, and each later insert, replace, remove or
 * clear is applied to both the list and that array, so both hold the same entry objects.
 */
using System;
using System.Collections.ObjectModel;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides a collection wrapper of the underlying PDF 3-D views.
    /// </summary>
    public class PDF3DViewCollection : Collection<PDF3DView>
    {
        private PDFArray views;

        internal PDF3DViewCollection(PDFArray raw3DViews)
            : base()
        {
            views = raw3DViews;
            for (int i = 0; i < raw3DViews.Length; i++)
            {
                PDFCosObject viewObject = raw3DViews.GetItem(i) as PDFCosObject;
                if (viewObject == null)
                {
                    PDFDictionary view = raw3DViews.GetItem(i) as PDFDictionary;
                    if (view != null)
                    {
                        viewObject = new PDFCosObject(view);
                        // Inline view dictionaries are wrapped and written back into the array, so
                        // later IndexOf and Remove calls on the array find the very object the
                        // view holds.
                        raw3DViews[i] = viewObject;
                    }
                }

                if (viewObject != null)
                {
                    PDF3DView newView = new PDF3DView(viewObject);
                    // Calls the base insert, because the override would find this entity already
                    // in the array and skip it.
                    base.InsertItem(this.Count, newView);
                }
            }
        }

        protected override void InsertItem(int index, PDF3DView newItem)
        {
            // An entity already in the array is ignored, so the same view cannot be added twice.
            if (views.IndexOf(newItem.EntityObject) == -1)
            {
                base.InsertItem(index, newItem);
                views.Insert(index, newItem.EntityObject);
            }
        }

        protected override void SetItem(int index, PDF3DView newItem)
        {
            base.SetItem(index, newItem);
            views[index] = newItem.EntityObject;
        }

        protected override void RemoveItem(int index)
        {
            PDF3DView removed = this[index];
            base.RemoveItem(index);
            views.Remove(removed.EntityObject);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            views.Clear();
        }
    }
}
