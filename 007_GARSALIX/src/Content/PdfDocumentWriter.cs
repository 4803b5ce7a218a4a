/*
 * Holds the state used to build and write a PDF document: the catalog and info objects, the
 * indirect-object table, offsets, load and save options, encryption references and a table of
 * cloned objects. The constructor starts a blank document whose catalog points at an empty page
 * tree. Dispose passes true to Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.IO;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;
using App.Digest;
using Cloning;
using CosInternal;

namespace Content
{
    /// <summary>
    /// represents opened PDF content.
    /// </summary>
    internal partial class PdfDocumentWriter : IDisposable
    {
        private long headerOffset;
        private byte[] headerBytes;

        private PDFCosObject rootObject;
        private PDFCosObject infoObject;

        private bool smartUpdate;
        private bool repairStructure;
        private bool forceRepair;
        private bool readOnly;
        private string destinationFileName;

        private System.IO.BinaryReader reader;
        private Dictionary<int, PDFObject> indirectObjects;

        private bool structureRepairRequired;
        private bool updateEnabled;
        private PDFDocumentLoadOptions loadOptions;
        private PDFDocumentSaveOptions saveOptions;

        private IndirectReference rootReference;
        private InternalCosObject catalog;
        private bool requiresRepair;
        private byte[] fileIdentifier;

        private string sourceFileName;

        private IndirectReference infoReference;
        private IndirectReference encryptReference;

        private PDFSecurityManager securityManager;
        private long xrefOffset;
        private long updateMarker;
        private int objectCount;
        private bool isNewDocument = true;

        private ObjectDictionary clonedObjects = new ObjectDictionary();

        internal PdfDocumentWriter()
        {
            // The page tree is built first so the catalog's /Pages entry can hold it. /Count 0
            // with an empty /Kids array is a valid tree with no pages. Update starts enabled, both
            // repair flags start false and the destination name starts empty.
            PDFCosObject pages = new PDFCosObject();
            pages.Dictionary.SetName("/Type", "/Pages");
            pages.Dictionary.SetInteger("/Count", 0);
            pages.Dictionary.SetArray("/Kids", new PDFArray());

            catalog = new InternalCosObject();
            catalog.Dictionary.SetName("/Type", "/Catalog");
            catalog.Dictionary.SetName("/Version", "/1.4");
            catalog.Dictionary.SetCosObject("/Pages", pages);

            destinationFileName = "";
            updateMarker = 0;
            updateEnabled = true;
            indirectObjects = new Dictionary<int, PDFObject>();
            repairStructure = false;
            structureRepairRequired = false;
        }
        /// <summary>
        /// Standard disposing path: forwards to Dispose(bool) with true.
        /// </summary>
        public void Dispose() { Dispose(true); }
    }
}
