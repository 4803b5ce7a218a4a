using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Implements a collection of <see cref="PDF3DCrossSection" /> class.
    /// </summary>
    public class PDF3DCrossSectionCollection :
       Collection<PDF3DCrossSection>
    {
        private PDFDictionary _parentDictionary;

        /// <summary>
        /// Wraps the /SA array of the parent dictionary and creates an empty one when it is
        /// missing, so the collection and the array always start in step.
        /// </summary>
        internal PDF3DCrossSectionCollection(PDFDictionary parentDictionary)
        {
            _parentDictionary = parentDictionary;

            PDFArray sectionArray = parentDictionary.GetArray("/SA", (PDFArray)null);
            if (sectionArray == null)
            {
                sectionArray = new PDFArray();
                parentDictionary["/SA"] = sectionArray;
            }

            for (int i = 0; i < sectionArray.Length; i++)
            {
                // Items that are neither wrapped objects nor dictionaries are skipped, so Count
                // can be lower than the array length.
                PDFCosObject sectionObject = (object)sectionArray.GetItem(i) as PDFCosObject;
                if (sectionObject == null)
                {
                    PDFDictionary sectionDictionary = (object)sectionArray.GetItem(i) as PDFDictionary;
                    if (sectionDictionary != null)
                    {
                        // A direct dictionary is wrapped and written back into the array so that
                        // later identity lookups by EntityObject find it.
                        sectionObject = new PDFCosObject(sectionDictionary);
                        sectionArray[i] = sectionObject;
                    }
                }

                if (sectionObject != null)
                {
                    PDF3DCrossSection d3CrossSection = new PDF3DCrossSection(sectionObject);
                    // base.InsertItem bypasses the override below, which would otherwise insert
                    // the object into /SA a second time.
                    base.InsertItem(this.Count, d3CrossSection);
                }
            }
        }

        /// <summary>
        /// Inserts an element into the <see cref="PDF3DCrossSectionCollection" /> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="newItem">The object to insert. The value can be <c>null</c>.</param>
        protected override void InsertItem(int index, PDF3DCrossSection newItem)
        {
            PDFArray sectionArray = _parentDictionary.GetArray("/SA", (PDFArray)null);
            if (sectionArray == null)
            {
                sectionArray = new PDFArray();
                _parentDictionary.SetArray("/SA", sectionArray);
            }

            // An entity already in /SA is ignored without error, so the same cross section cannot
            // be added twice.
            if( sectionArray.IndexOf(newItem.EntityObject) == -1)
            {
                base.InsertItem(index, newItem);

                sectionArray.Insert(index, newItem.EntityObject);
            }
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="newItem">The new value for the element at the specified index. The value can be null.</param>
        protected override void SetItem(int index, PDF3DCrossSection newItem)
        {
            PDFArray sectionArray = _parentDictionary.GetArray("/SA", (PDFArray)null);
            if (sectionArray == null)
            {
                sectionArray = new PDFArray();
                _parentDictionary.SetArray("/SA", sectionArray);
            }

            base.SetItem(index, newItem);

            // Replaces the array slot at the same index; this relies on the collection and /SA
            // keeping matching positions.
            sectionArray[index] = newItem.EntityObject;
        }

        /// <summary>
        /// Removes the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            PDF3DCrossSection removedItem = this[index];

            base.RemoveItem(index);

            PDFArray sectionArray = _parentDictionary.GetArray("/SA", (PDFArray)null);
            if (sectionArray != null)
            {
                // Removes by identity rather than by index, because skipped entries can make the
                // array positions differ from the collection positions.
                sectionArray.Remove(removedItem.EntityObject);
            }
        }

        /// <summary>
        /// Removes all elements from the <see cref="PDF3DCrossSectionCollection" />.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();

            PDFArray sectionArray = _parentDictionary.GetArray("/SA", (PDFArray)null);
            // Unlike the node collection, an empty /SA array is kept in the parent dictionary.
            if (sectionArray != null)
                sectionArray.Clear();
        }
    }
}
