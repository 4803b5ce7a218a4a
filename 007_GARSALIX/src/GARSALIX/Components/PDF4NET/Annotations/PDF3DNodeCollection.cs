using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Implements a collection of <see cref="PDF3DNode" /> class.
    /// </summary>
    public class PDF3DNodeCollection : 
        Collection<PDF3DNode>
    {
        private PDFDictionary _parentDictionary;

        internal PDF3DNodeCollection(PDFDictionary parentDictionary)
        {
            _parentDictionary = parentDictionary;

            // A missing /NA is left absent here and is only created by the first insert.
            PDFArray nodeArray = parentDictionary.GetArray("/NA", (PDFArray)null);

            if (nodeArray != null)
            {
                for (int i = 0; i < nodeArray.Length; i++)
                {
                    PDFCosObject nodeObject = (object)nodeArray.GetItem(i) as PDFCosObject;
                    if (nodeObject == null)
                    {
                        PDFDictionary nodeDictionary = (object)nodeArray.GetItem(i) as PDFDictionary;
                        if (nodeDictionary != null)
                        {
                            nodeObject = new PDFCosObject(nodeDictionary);
                            // The wrapped dictionary is written back so that IndexOf and Remove,
                            // which match by identity, can find it later.
                            nodeArray[i] = nodeObject;
                        }
                    }

                    if (nodeObject != null)
                    {
                        PDF3DNode d3Node = new PDF3DNode(nodeObject);
                        // base.InsertItem avoids the override, which would insert the object into
                        // /NA again.
                        base.InsertItem(this.Count, d3Node);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts an element into the <see cref="PDF3DNodeCollection" /> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="newItem">The object to insert. The value can be <c>null</c>.</param>
        protected override void InsertItem(int index, PDF3DNode newItem)
        {
            PDFArray nodeArray = _parentDictionary.GetArray("/NA", (PDFArray)null);

            if (nodeArray == null)
            {
                nodeArray = new PDFArray();
                _parentDictionary.SetArray("/NA", nodeArray);
            }

            // Adding an entity that is already in /NA does nothing, so there are no duplicates.
            if (nodeArray.IndexOf(newItem.EntityObject) == -1)
            {
                base.InsertItem(index, newItem);
                nodeArray.Insert(index, newItem.EntityObject);
            }
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="newItem">The new value for the element at the specified index. The value can be null.</param>
        protected override void SetItem(int index, PDF3DNode newItem)
        {
            PDFArray nodeArray = _parentDictionary.GetArray("/NA", (PDFArray)null);

            if (nodeArray == null)
            {
                nodeArray = new PDFArray();
                _parentDictionary.SetArray("/NA", nodeArray);
            }

            base.SetItem(index, newItem);
            // Assumes the collection index matches the /NA position, which holds only when no
            // array entries were skipped on load.
            nodeArray[index] = newItem.EntityObject;
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            PDF3DNode removedItem = this[index];

            base.RemoveItem(index);

            PDFArray nodeArray = _parentDictionary.GetArray("/NA", (PDFArray)null);
            if (nodeArray != null)
            {
                nodeArray.Remove(removedItem.EntityObject);

                // An empty /NA array is dropped altogether rather than kept, unlike cross
                // sections.
                if (nodeArray.Length == 0)
                    _parentDictionary.RemoveItem("/NA");
            }
        }

        /// <summary>
        /// Removes all elements from the <see cref="PDF3DNodeCollection" />.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            // Clearing removes the whole /NA entry from the parent dictionary.
            _parentDictionary.RemoveItem("/NA");
        }
    }
}
