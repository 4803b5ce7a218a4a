/*
 * Mirrors a document's embedded-file attachments as a list that stays in step with a flat array of
 * name/object pairs. The constructor reads the catalog's /Names /EmbeddedFiles name tree. It
 * flattens the tree's /Names entries and /Kids subtrees into that array and wraps each object slot
 * as an attachment. The insert, set, remove and clear overrides then edit the list and the pair
 * array together, so item n always sits at array slots 2n and 2n+1, and they also add or drop the
 * attachment object in a separate /AF array. GetSortedAttachmentArray returns a copy of the pairs
 * ordered by key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    public class PDFDocumentAttachmentCollection : PDFCollection<PDFDocumentAttachment, PDFDocument>
    {
        /// <summary>
        /// Array read from the /AF entry of the embedded-files dictionary, or a new empty array;
        /// the overrides add an object to it only when it is not already present.
        /// </summary>
        private PDFArray _associatedFilesArray;
        /// <summary>
        /// Flat pairs of key string and attachment object: item n of the collection has its key at
        /// slot 2n and its object at slot 2n+1.
        /// </summary>
        private PDFArray _embeddedFilesArray;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFDocumentAttachmentCollection"/> class.
        /// </summary>
        /// <param name="parent">The parent <see cref="PDFDocument"/>.</param>
        internal PDFDocumentAttachmentCollection(PDFDocument parent)
            : base(parent)
        {
            PDFCosObject catalog = parent.File.Parser.DocumentCatalog;
            PDFDictionary namesDictionary = catalog.Dictionary.GetDictionary("/Names", null);
            if (namesDictionary != null)
            {
                PDFDictionary fileEmbeddingsDictionary = namesDictionary.GetDictionary("/EmbeddedFiles", null);
                {
                    if (fileEmbeddingsDictionary != null)
                    {
                        // The flattened copy holds every leaf pair of the tree, and the dictionary
                        // itself is left unchanged.
                        _embeddedFilesArray = flatten(fileEmbeddingsDictionary);
                        _associatedFilesArray = fileEmbeddingsDictionary["/AF"] as PDFArray;
                    }
                }
            }
            // Empty arrays are used when the catalog has no /Names, no /EmbeddedFiles or no /AF,
            // so the overrides can index and edit _embeddedFilesArray directly.
            if (_embeddedFilesArray == null)
                _embeddedFilesArray = new PDFArray();
            if (_associatedFilesArray == null)
                _associatedFilesArray = new PDFArray();
            // This calls base.InsertItem rather than the override, so loading fills the list
            // without adding the pairs to the array a second time or generating new keys. For
            // pairs (key0, obj0, key1, obj1), i = 0 and i = 2 give items 0 and 1.
            for (int i = 0; i < _embeddedFilesArray.Length; i += 2)
            {
                PDFCosObject attachmentObject = _embeddedFilesArray.GetCosObject(i + 1);
                PDFDocumentAttachment attachment = new PDFDocumentAttachment(attachmentObject);
                base.InsertItem(i / 2, attachment);
            }
        }

        #endregion
        #region Internal properties

        internal PDFArray AssociatedFilesArray
        {
            get { return _associatedFilesArray; }
        }

        internal PDFArray DocumentAttachmentArray
        {
            get { return _embeddedFilesArray; }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Entry point for the name-tree walk. It returns a new array of the leaf pairs, in /Names
        /// order within a node and with a parent's pairs before its kids' pairs.
        /// </summary>
        private PDFArray flatten(PDFDictionary embeddedFilesDictionary)
        {
            PDFArray flattenedProperties = new PDFArray();
            flatten(flattenedProperties, embeddedFilesDictionary);
            return flattenedProperties;
        }

        private void flatten(PDFArray embeddedFilesArray, PDFDictionary embeddedFilesDictionary)
        {
            flatten(embeddedFilesArray, embeddedFilesDictionary, new List<PDFDictionary>());
        }

        /// <summary>
        /// visited holds the nodes already walked, compared by reference, so a /Kids chain that
        /// leads back to an earlier node ends instead of recursing forever.
        /// </summary>
        private void flatten(PDFArray embeddedFilesArray, PDFDictionary embeddedFilesDictionary, List<PDFDictionary> visited)
        {
            if (visited.Exists(d => object.ReferenceEquals(d, embeddedFilesDictionary)))
                return;
            visited.Add(embeddedFilesDictionary);
            PDFArray namesArray = embeddedFilesDictionary.GetArray("/Names", null);
            if (namesArray != null)
            {
                for (int i = 0; i < namesArray.Length; i += 2)
                {
                    string name = namesArray.GetString(i);
                    PDFCosObject file = namesArray.GetCosObject(i + 1);
                    PDFDictionary fileDictionary = null;
                    // A value that is a direct dictionary is wrapped in a new PDFCosObject, so
                    // every object slot has the same type. A pair whose value is neither is
                    // dropped together with its key, which keeps the array even-length.
                    if (file == null)
                    {
                        fileDictionary = namesArray.GetDictionary(i + 1);
                        if (fileDictionary != null)
                        {
                            file = new PDFCosObject(fileDictionary);
                        }

                    }
                    if (file != null)
                    {
                        embeddedFilesArray.Add(new PDFString(name));
                        embeddedFilesArray.Add(file);
                    }
                }
            }
            // Children are flattened depth first, in /Kids order, after this node's own pairs;
            // entries that are not dictionaries are skipped.
            PDFArray kidsArray = embeddedFilesDictionary.GetArray("/Kids", null);
            if (kidsArray != null)
            {
                for (int i = 0; i < kidsArray.Length; i++)
                {
                    PDFDictionary kid = kidsArray.GetDictionary(i);
                    if (kid != null)
                        flatten(embeddedFilesArray, kid, visited);
                }
            }
        }
        #endregion
        #region Overrides

        protected override void InsertItem(int index, PDFDocumentAttachment newItem)
        {
            // An attachment already in the list is ignored, so the array never gains a second pair
            // for the same item.
            if (IndexOf(newItem) == -1)
            {
                base.InsertItem(index, newItem);
                // This runs after base.InsertItem, so Count already includes the new item: with 3
                // items before and Ticks 637000, the key is "6370004".
                _embeddedFilesArray.Insert(index * 2, new PDFString(DateTime.Now.Ticks.ToString() + Count.ToString()));
                _embeddedFilesArray.Insert(index * 2 + 1, newItem.AttachmentObject);
                if (_associatedFilesArray != null && _associatedFilesArray.IndexOf(newItem.AttachmentObject) == -1)
                    _associatedFilesArray.Add(newItem.AttachmentObject);
            }
        }

        protected override void SetItem(int index, PDFDocumentAttachment newItem)
        {
            // The old item is captured before base.SetItem replaces it, so its object can be taken
            // out of /AF. The key at slot 2n is kept and only the object slot changes.
            PDFDocumentAttachment oldItem = Items[index];
            base.SetItem(index, newItem);
            _embeddedFilesArray[index * 2 + 1] = newItem.AttachmentObject;
            if (_associatedFilesArray != null && _associatedFilesArray.IndexOf(oldItem.AttachmentObject) != -1)
                _associatedFilesArray.Remove(oldItem.AttachmentObject);
            if (_associatedFilesArray != null && _associatedFilesArray.IndexOf(newItem.AttachmentObject) == -1)
                _associatedFilesArray.Add(newItem.AttachmentObject);
        }

        protected override void RemoveItem(int index)
        {
            PDFDocumentAttachment removedItem = Items[index];
            base.RemoveItem(index);
            // The object slot at 2n+1 is removed before the key at 2n. Removing 2n first would
            // shift the object down to 2n, and the second call would then delete the next item's
            // key.
            _embeddedFilesArray.RemoveAt(index * 2 + 1);
            _embeddedFilesArray.RemoveAt(index * 2);
            if (_associatedFilesArray != null && _associatedFilesArray.IndexOf(removedItem.AttachmentObject) != -1)
                _associatedFilesArray.Remove(removedItem.AttachmentObject);
        }

        protected override void ClearItems()
        {
            // The arrays are cleared in place, so anything holding the same instances through
            // DocumentAttachmentArray or AssociatedFilesArray sees them empty too.
            _embeddedFilesArray.Clear();
            if (_associatedFilesArray != null)
                _associatedFilesArray.Clear();
            base.ClearItems();
        }

        /// <summary>
        /// Ensures attachments are inserted within the internal array in the correct order.
        /// </summary>
        internal PDFArray GetSortedAttachmentArray()
        {
            // Insertion sort into a new array; the stored array keeps collection order. Keys
            // compare in ordinal order and only a strictly smaller key stops the scan, so equal
            // keys keep their original order. For keys "b", "a", "b2": "b" goes in first, "a" is
            // placed at j = 0 before it, and "b2" passes both, giving "a", "b", "b2".
            PDFArray attachments = new PDFArray();
            for (int i = 0; i < _embeddedFilesArray.Length; i += 2)
            {
                int j = 0;
                string key = _embeddedFilesArray[i].ToString();
                for (int k = 0; k < attachments.Length; k += 2)
                {
                    string key2 = attachments[k].ToString();
                    if (string.CompareOrdinal(key, key2) < 0)
                    {
                        break;
                    }
                    j++;
                }
                attachments.Insert(2 * j, _embeddedFilesArray[i]);
                attachments.Insert(2 * j + 1, _embeddedFilesArray[i + 1]);
            }
            return attachments;
        }
        #endregion
    }
}
