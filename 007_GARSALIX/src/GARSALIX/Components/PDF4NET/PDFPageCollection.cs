/*
 * Keeps a list of PDFPage objects in step with the document's page tree node, which is the
 * catalog's /Pages object with its /Kids array and /Count. The constructor wraps each existing kid
 * as a PDFImportedPage. The Insert, Remove, Set and Clear overrides copy each list change into
 * /Kids, reset /Count to the array length, and set or clear /Parent and Document. Inserting a page
 * also merges its form fields into the document's form.
 */
namespace GARSALIX.Components.PDF4NET
{
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Forms;
    using GARSALIX.Components.PDF4NET.PDFFile;
    using System;
    using System.Collections.Generic;
    using System.Security.Permissions;

    public class PDFPageCollection : PDFCollection<PDFPage, PDFDocument>
    {
        /// <summary>
        /// The /Pages node. Its /Kids array holds the raw page objects at the same indexes as the
        /// list.
        /// </summary>
        private PDFCosObject pagesObject;

        internal PDFPageCollection(PDFDocument document, bool createPageCanvas) : base(document)
        {
            this.pagesObject = document.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Pages", null);
            if (this.pagesObject == null)
            {
                throw new ArgumentException("Invalid PDF file. The file has no pages.");
            }
            PDFArray array = this.pagesObject.Dictionary.GetArray("/Kids", null);
            // A missing /Kids gets an empty array and /Count 0, so the overrides below can read
            // /Kids without a null check.
            if (array == null)
            {
                array = new PDFArray();
                this.pagesObject.Dictionary.SetArray("/Kids", array);
                this.pagesObject.Dictionary.SetInteger("/Count", 0);
            }
            for (int i = 0; i < array.Length; i++)
            {
                PDFImportedPage item = new PDFImportedPage(array.GetItem(i) as PDFCosObject, createPageCanvas);
                item.Document = document;
                // This calls base.InsertItem directly, skipping this class's override, so loading
                // does not insert the kid into /Kids a second time.
                base.InsertItem(i, item);
                if (item.Dictionary["/SeparationInfo"] != null)
                {
                    PDFDictionary separationInfoDictionary = item.Dictionary.GetDictionary("/SeparationInfo", null);
                    // The whole /Kids array is passed so that PDFSeparationInfo can turn its page
                    // references into list indexes.
                    PDFSeparationInfo info = new PDFSeparationInfo(array, separationInfoDictionary);
                    item.SeparationInfo = info;
                }
                // With no canvas, the page dictionary is marked unmodified throughout, so loading
                // it does not count as a change.
                if (!createPageCanvas)
                {
                    item.Dictionary.SetModifiedRecursive(false);
                }
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            PDFArray array = this.pagesObject.Dictionary.GetArray("/Kids", null);
            array.Clear();
            this.pagesObject.Dictionary.SetInteger("/Count", 0);
        }

        protected override void InsertItem(int index, PDFPage newItem)
        {
            base.InsertItem(index, newItem);
            PDFArray array = this.pagesObject.Dictionary.GetArray("/Kids", null);
            // If the raw page is already in /Kids, the item still joins the list, but /Kids,
            // /Count, /Parent, Document and the fields are left alone.
            if (array.IndexOf(newItem.RawPage) == -1)
            {
                array.Insert(index, newItem.RawPage);
                newItem.GraphicsContainerObject.Dictionary.SetCosObject("/Parent", this.pagesObject);
                this.pagesObject.Dictionary.SetInteger("/Count", array.Length);
                newItem.Document = base.parent;
                // The lookup comes before AddFieldToForm, so field holds whatever the form had
                // under that name before this page's field was added. If one existed, it replaces
                // the page's own field at i, and the page then shares the form's field.
                for (int i = 0; i < newItem.Fields.Count; i++)
                {
                    PDFField field = base.parent.Form.Fields[newItem.Fields[i].Name];
                    base.parent.Form.Fields.AddFieldToForm(newItem.Fields[i]);
                    if (field != null)
                    {
                        newItem.Fields.RemoveFieldIfPresent(newItem.Fields[i]);
                        newItem.Fields.InsertFieldIfAbsent(i, field);
                    }
                    // This reads Fields[i] after any replacement, so it tests the field the page
                    // actually keeps.
                    if (newItem.Fields[i].IsCalculated)
                    {
                        base.parent.Form.CalculatedFields.Add(newItem.Fields[i]);
                    }
                }
            }
        }

        protected override void RemoveItem(int index)
        {
            // The page is cleaned up first, because after base.RemoveItem it can no longer be
            // reached by index.
            base[index].Fields.Clear();
            base[index].Document = null;
            base.RemoveItem(index);
            PDFArray array = this.pagesObject.Dictionary.GetArray("/Kids", null);
            // This relies on the /Kids entry at the same index being the removed page. Its /Parent
            // is dropped before the entry is removed.
            PDFCosObject obj2 = array.GetItem(index) as PDFCosObject;
            obj2.Dictionary.RemoveItem("/Parent");
            array.RemoveAt(index);
            this.pagesObject.Dictionary.SetInteger("/Count", array.Length);
        }

        protected override void SetItem(int index, PDFPage newItem)
        {
            // Unlike InsertItem, this path checks /Kids for no duplicate and merges no form
            // fields.
            base.SetItem(index, newItem);
            PDFArray array = this.pagesObject.Dictionary.GetArray("/Kids", null);
            array[index] = newItem.RawPage;
            newItem.GraphicsContainerObject.Dictionary.SetCosObject("/Parent", this.pagesObject);
            this.pagesObject.Dictionary.SetInteger("/Count", array.Length);
            newItem.Document = base.parent;
        }
    }
}
