/*
 * Mirrors the /PageLabels number tree of a document catalog as a list of numbering ranges, each
 * tagged with its start page index. When the tree is split into /Kids, construction flattens it
 * into a single /Nums array on the catalog, and each number–dictionary pair becomes one range.
 * After that, the overridden insert, set, remove and clear operations keep the list and the array
 * in step. List item k always sits at array slots 2k and 2k+1. GetNumsArray creates /PageLabels
 * and /Nums on demand when a write needs them.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a collection of <see cref="T:GARSALIX.Components.PDF4NET.PDFPageNumberingRange"/> objects.
    /// </summary>
    public class PDFPageNumberingRangeCollection : PDFCollection<PDFPageNumberingRange, PDFDocument>
    {
        /// <summary>
        /// The catalog whose /PageLabels entry this collection reads and rewrites. The base
        /// collection's parent is passed as null.
        /// </summary>
        PDFCosObject documentCatalog;

        internal PDFPageNumberingRangeCollection(PDFCosObject documentCatalog)
            : base(null)
        {
            this.documentCatalog = documentCatalog;
            PDFDictionary pageLabelsDictionary = documentCatalog.Dictionary.GetDictionary("/PageLabels", null);

            if (pageLabelsDictionary != null)
            {
                PDFArray nums = pageLabelsDictionary.GetArray("/Nums", null);

                // With no /Nums at the root, the /Nums entries of the leaves are concatenated in
                // /Kids order into one new array.
                if (nums == null)
                {
                    nums = new PDFArray();
                    PDFArray kids = pageLabelsDictionary.GetArray("/Kids", null);

                    if (kids != null)
                    {
                        for (int i = 0; i < kids.Length; i++)
                        {
                            PDFDictionary kid = kids.GetDictionary(i);

                            if (kid != null)
                            {
                                PDFArray kidNums = kid.GetArray("/Nums", null);

                                if (kidNums != null)
                                {
                                    for (int j = 0; j < kidNums.Length; j++)
                                        nums.Add(kidNums[j]);
                                }
                                else
                                {
                                    // A kid without /Nums is an intermediate node, so its
                                    // descendants are walked recursively.
                                    AppendNestedNums(kid, nums);
                                }
                            }
                        }

                        // The tree is replaced by the flat array, so construction itself modifies
                        // the catalog whenever /Kids was present.
                        pageLabelsDictionary["/Nums"] = nums;
                        pageLabelsDictionary.RemoveItem("/Kids");
                    }
                }

                if (nums != null)
                {
                    // i advances inside the loop body: one step past each entry, and a second step
                    // only when a number is followed by a dictionary. For [0 D1 5 D2] this yields
                    // ranges starting at pages 0 and 5. An unpaired number or a non-number entry
                    // is skipped one slot at a time.
                    for (int i = 0; i < nums.Length; )
                    {
                        PDFNumber number = nums[i++] as PDFNumber;
                        if (number != null)
                        {
                            PDFDictionary numberingRange = nums.GetDictionary(i);

                            if (numberingRange != null)
                            {
                                ++i;
                                PDFPageNumberingRange pageNumber = new PDFPageNumberingRange(numberingRange);
                                pageNumber.StartPageIndex = (int)number.Value;
                                // base.InsertItem is called directly because the override would
                                // insert the same pair into /Nums a second time.
                                base.InsertItem(this.Count, pageNumber);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends, in /Kids order, the /Nums entries of every leaf below an intermediate node.
        /// </summary>
        static void AppendNestedNums(PDFDictionary node, PDFArray nums)
        {
            // A node without /Kids contributes nothing.
            PDFArray kids = node.GetArray("/Kids", null);
            if (kids == null)
                return;

            for (int i = 0; i < kids.Length; i++)
            {
                PDFDictionary kid = kids.GetDictionary(i);
                if (kid == null)
                    continue;

                PDFArray kidNums = kid.GetArray("/Nums", null);
                if (kidNums != null)
                {
                    for (int j = 0; j < kidNums.Length; j++)
                        nums.Add(kidNums[j]);
                }
                else
                {
                    AppendNestedNums(kid, nums);
                }
            }
        }

        /// <summary>
        /// With createArray false, returns null and changes nothing when /PageLabels or /Nums is
        /// missing. With true, it adds a new /PageLabels object and an empty /Nums as needed, so
        /// callers always get an array.
        /// </summary>
        PDFArray GetNumsArray(bool createArray)
        {
            PDFArray nums = null;
            PDFDictionary pageLabelsDictionary = documentCatalog.Dictionary.GetDictionary("/PageLabels", null);

            if (pageLabelsDictionary == null && createArray)
            {
                PDFCosObject obj = new PDFCosObject();
                documentCatalog.Dictionary.SetCosObject("/PageLabels", obj);
                pageLabelsDictionary = obj.Dictionary;
            }

            if (pageLabelsDictionary != null)
            {
                nums = pageLabelsDictionary.GetArray("/Nums", null);

                if (nums == null && createArray)
                {
                    nums = new PDFArray();
                    pageLabelsDictionary.SetArray("/Nums", nums);
                }
            }

            return nums;
        }

        /// <summary>
        /// Inserts a numbering range at a specific location.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="newItem">The numbering range.</param>
        protected override void InsertItem(int index, PDFPageNumberingRange newItem)
        {
            if (newItem == null)
                throw new ArgumentNullException("NumberingRange", "Numbering range cannot be null");

            base.InsertItem(index, newItem);

            PDFArray nums = GetNumsArray(true);
            // List index k maps to array slots 2k and 2k+1. Inserting at index 1 into [0 D1 5 D2]
            // puts the new number at slot 2 and its dictionary at slot 3, shifting the old pair to
            // slots 4 and 5. This relies on the array holding exactly one pair per list item.
            nums.Insert(2 * index, new PDFNumber(newItem.StartPageIndex));
            nums.Insert(2 * index + 1, newItem.NumberingRangeDictionary);
        }

        /// <summary>
        /// Replaces a numbering range.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="newItem">The numbering range.</param>
        protected override void SetItem(int index, PDFPageNumberingRange newItem)
        {
            if (newItem == null)
                throw new ArgumentNullException("NumberingRange", "Numbering range cannot be null");

            base.SetItem(index, newItem);

            PDFArray nums = GetNumsArray(true);
            // Both slots of the pair are overwritten in place, so the array length does not
            // change.
            nums[2 * index] = new PDFNumber(newItem.StartPageIndex);
            nums[2 * index + 1] = newItem.NumberingRangeDictionary;
        }

        /// <summary>
        /// Removes a numbering range.
        /// </summary>
        /// <param name="index">The index.</param>
        protected override void RemoveItem(int index)
        {
            // Both removals use 2*index because the first one shifts the dictionary down into that
            // slot. If /PageLabels or /Nums is missing, only the list changes.
            base.RemoveItem(index);

            PDFArray nums = GetNumsArray(false);
            if (nums != null)
            {
                nums.RemoveAt(2 * index);
                nums.RemoveAt(2 * index);
            }
        }

        /// <summary>
        /// Removes all numbering ranges from the document.
        /// </summary>
        protected override void ClearItems()
        {
            // /Nums and /Kids are both removed so no stale tree is left behind, while /PageLabels
            // itself stays in the catalog.
            base.ClearItems();
            PDFDictionary pageLabelsDictionary = documentCatalog.Dictionary.GetDictionary("/PageLabels", null);

            if (pageLabelsDictionary != null)
            {
                pageLabelsDictionary.RemoveItem("/Nums");
                pageLabelsDictionary.RemoveItem("/Kids");
            }
        }
    }
}
