using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;
using PdfWriting;

namespace Content
{
    /// <summary>
    /// Writing: a whole document at once (Save), or piece by piece (BeginSave, WriteObject,
    /// WritePartialObject, EndSave). The cos objects write themselves (SaveObject, SaveXref);
    /// this part writes the header, numbers the objects and ends the file with the
    /// cross-reference table and the trailer.
    /// </summary>
    internal partial class PdfDocumentWriter
    {
        private PDFCosObject encryptObject;
        private bool removeUnusedResources;

        internal PDFCosObject DocumentCatalog
        {
            get { return catalog; }
        }

        internal PDFCosObject DocumentInformation
        {
            get { return infoObject; }
            set { infoObject = value; }
        }

        internal PDFDocumentSaveOptions SaveOptions
        {
            get { return saveOptions; }
            set { saveOptions = value; }
        }

        internal PDFDocumentLoadOptions LoadOptions
        {
            get { return loadOptions; }
            set { loadOptions = value; }
        }

        internal PDFSecurityManager SecurityManager
        {
            get { return securityManager; }
        }

        internal bool IsRepaired
        {
            get { return structureRepairRequired; }
        }

        internal bool RemoveUnusedResources
        {
            get { return removeUnusedResources; }
            set { removeUnusedResources = value; }
        }

        /// <summary>
        /// Writes the whole document into the session's stream.
        /// </summary>
        internal void Save(PdfSaveSession saveSession, PDFSecurityManager sm, byte[] documentID)
        {
            Stream output = saveSession.DestinationStream;
            if (saveSession.IsIncrementalUpdate && !isNewDocument)
            {
                SaveIncrementalUpdate(saveSession, sm, documentID);
                return;
            }

            WriteHeader(output);
            PDFCosObject encrypt = PrepareEncryption(sm, documentID);

            // For fast web view the pages and their contents take the first numbers.
            long objectId = 1;
            if (saveOptions != null && saveOptions.FastWebView)
                objectId = catalog.AssignPageNumbers(saveSession, objectId);
            objectId = catalog.AssignObjectNumbers(saveSession, objectId);
            if (infoObject != null)
                objectId = infoObject.AssignObjectNumbers(saveSession, objectId);
            if (encrypt != null)
                objectId = encrypt.AssignObjectNumbers(saveSession, objectId);

            catalog.SaveObject(saveSession, sm, 0);
            if (infoObject != null)
                infoObject.SaveObject(saveSession, sm, 0);
            // The encryption dictionary itself is never encrypted.
            if (encrypt != null)
                encrypt.SaveObject(saveSession, null, 0);

            xrefOffset = output.Position;
            WriteText(output, string.Format(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", objectId));
            List<PDFCosObject> objects = new List<PDFCosObject>(saveSession.AssignedObjects.Keys);
            objects.Sort(delegate(PDFCosObject first, PDFCosObject second) { return first.ObjectID.CompareTo(second.ObjectID); });
            long expectedId = 1;
            foreach (PDFCosObject cosObject in objects)
            {
                // A number that was reserved but never used gets a free row.
                for (; expectedId < cosObject.ObjectID; expectedId++)
                    WriteText(output, "0000000000 65535 f \n");
                cosObject.SaveXref(saveSession);
                expectedId = cosObject.ObjectID + 1;
            }
            for (; expectedId < objectId; expectedId++)
                WriteText(output, "0000000000 65535 f \n");

            WriteTrailer(output, objectId, encrypt, documentID, null);
            objectCount = (int)objectId;
        }

        /// <summary>
        /// Appends the changed and new objects to the loaded file, then a cross-reference
        /// section of their rows and a trailer that points back at the file's last one.
        /// </summary>
        private void SaveIncrementalUpdate(PdfSaveSession saveSession, PDFSecurityManager sm, byte[] documentID)
        {
            Stream output = saveSession.DestinationStream;
            // A new target starts as a copy of the loaded file.
            if (output.Length == 0 && reader != null && reader.BaseStream.CanRead)
            {
                reader.BaseStream.Seek(0, SeekOrigin.Begin);
                reader.BaseStream.CopyTo(output);
            }
            else if (output.Length == 0 && !string.IsNullOrEmpty(sourceFileName))
            {
                using (FileStream source = new FileStream(sourceFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    source.CopyTo(output);
            }
            output.Seek(0, SeekOrigin.End);
            saveSession.Xref = new Dictionary<long, long>();
            long objectId = catalog.AssignObjectNumbers(saveSession, objectCount);
            if (infoObject != null)
                objectId = infoObject.AssignObjectNumbers(saveSession, objectId);
            catalog.SaveObject(saveSession, sm, 0);
            if (infoObject != null)
                infoObject.SaveObject(saveSession, sm, 0);
            catalog.SaveXref(saveSession);
            if (infoObject != null)
                infoObject.SaveXref(saveSession);

            long previousXref = xrefOffset;
            xrefOffset = output.Position;
            WriteText(output, "xref\n");
            List<long> ids = new List<long>(saveSession.Xref.Keys);
            ids.Sort();
            for (int i = 0; i < ids.Count; )
            {
                // One subsection for each run of consecutive numbers.
                int last = i;
                while (last + 1 < ids.Count && ids[last + 1] == ids[last] + 1)
                    last++;
                WriteText(output, string.Format(CultureInfo.InvariantCulture, "{0} {1}\n", ids[i], last - i + 1));
                for (; i <= last; i++)
                    WriteText(output, string.Format(CultureInfo.InvariantCulture, "{0:0000000000} 00000 n \n", saveSession.Xref[ids[i]]));
            }
            WriteTrailer(output, objectId, null, documentID, string.Format(CultureInfo.InvariantCulture, "/Prev {0}\n", previousXref));
            objectCount = (int)objectId;
        }

        /// <summary>
        /// Starts a piece by piece save: writes the header and gives the catalog and the page
        /// tree their numbers, so that the pages written first can refer to their parent.
        /// </summary>
        internal void BeginSave(PdfSaveSession saveSession, PDFSecurityManager sm, byte[] documentID)
        {
            saveSession.IsPartialFlush = true;
            saveSession.Xref = new Dictionary<long, long>();
            WriteHeader(saveSession.DestinationStream);
            encryptObject = PrepareEncryption(sm, documentID);
            PDFCosObject pageTree = catalog.Dictionary.GetCosObject("/Pages", null);
            catalog.ObjectID = 1;
            catalog.SaveSessionID = saveSession.SessionID;
            pageTree.ObjectID = 2;
            pageTree.SaveSessionID = saveSession.SessionID;
            objectCount = 3;
        }

        /// <summary>
        /// Writes an object (a page) with everything it refers to that is not written yet.
        /// </summary>
        internal void WriteObject(PdfSaveSession saveSession, PDFSecurityManager sm, PDFCosObject cosObject)
        {
            objectCount = (int)cosObject.AssignObjectNumber(saveSession, objectCount, true);
            cosObject.SaveObject(saveSession, sm, 0);
        }

        /// <summary>
        /// Writes the content streams of a page only; the page itself is written later.
        /// </summary>
        internal void WritePartialObject(PdfSaveSession saveSession, PDFSecurityManager sm, PDFCosObject cosObject)
        {
            PDFArray contents = cosObject.Dictionary.GetArray("/Contents", null);
            for (int i = 0; contents != null && i < contents.Length; i++)
            {
                PDFCosObject content = contents[i] as PDFCosObject;
                if (content != null)
                    WriteObject(saveSession, sm, content);
            }
        }

        /// <summary>
        /// Ends a piece by piece save: writes the font subsets kept back until now, the catalog
        /// and what it still reaches, the information and encryption dictionaries, then the
        /// cross-reference table and the trailer.
        /// </summary>
        internal void EndSave(PdfSaveSession saveSession, PDFSecurityManager sm, byte[] documentID)
        {
            Stream output = saveSession.DestinationStream;
            long objectId = objectCount;
            if (saveSession.PartialFontSubsets != null)
            {
                // The font objects already carry the numbers reserved by their references.
                foreach (PDFObject[] entry in saveSession.PartialFontSubsets.Values)
                {
                    PDFCosObject fontObject = entry[1] as PDFCosObject;
                    objectId = fontObject.AssignNumbersInDictionaryRecursive(fontObject.Dictionary, saveSession, objectId);
                    fontObject.SaveObject(saveSession, sm, 0);
                }
            }
            objectId = catalog.AssignObjectNumber(saveSession, objectId, true);
            if (infoObject != null)
                objectId = infoObject.AssignObjectNumbers(saveSession, objectId);
            if (encryptObject != null)
                objectId = encryptObject.AssignObjectNumbers(saveSession, objectId);

            catalog.SaveObject(saveSession, sm, 0);
            if (infoObject != null)
                infoObject.SaveObject(saveSession, sm, 0);
            if (encryptObject != null)
                encryptObject.SaveObject(saveSession, null, 0);

            xrefOffset = output.Position;
            WriteXrefTable(output, saveSession.Xref, objectId);
            WriteTrailer(output, objectId, encryptObject, documentID, null);

            saveSession.IsPartialFlush = false;
            encryptObject = null;
            objectCount = (int)objectId;
        }

        private void WriteHeader(Stream output)
        {
            string version = catalog.Dictionary.GetText("/Version", "/1.4").TrimStart('/');
            WriteText(output, "%PDF-" + version + "\n");
            // A comment of bytes above 127 tells readers that the file holds binary data.
            byte[] binaryMarker = new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' };
            output.Write(binaryMarker, 0, binaryMarker.Length);
        }

        /// <summary>
        /// Computes the keys of the security manager for this document and returns its
        /// encryption dictionary, or null when the document is not encrypted.
        /// </summary>
        private static PDFCosObject PrepareEncryption(PDFSecurityManager sm, byte[] documentID)
        {
            if (sm == null)
                return null;
            sm.DocumentID = documentID;
            sm.SetupEncryption(null);
            return sm.BuildEncryptDictionary();
        }

        /// <summary>
        /// Writes a table of the rows kept in offsets, one section of numbers from 0 to
        /// size - 1; numbers that were not written get free rows.
        /// </summary>
        private static void WriteXrefTable(Stream output, Dictionary<long, long> offsets, long size)
        {
            WriteText(output, string.Format(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", size));
            for (long id = 1; id < size; id++)
            {
                long offset;
                if (offsets.TryGetValue(id, out offset))
                    WriteText(output, string.Format(CultureInfo.InvariantCulture, "{0:0000000000} 00000 n \n", offset));
                else
                    WriteText(output, "0000000000 65535 f \n");
            }
        }

        private void WriteTrailer(Stream output, long size, PDFCosObject encrypt, byte[] documentID, string previous)
        {
            System.Text.StringBuilder trailer = new System.Text.StringBuilder();
            trailer.AppendFormat(CultureInfo.InvariantCulture, "trailer\n<<\n/Size {0}\n/Root {1} 0 R\n", size, catalog.ObjectID);
            if (infoObject != null)
                trailer.AppendFormat(CultureInfo.InvariantCulture, "/Info {0} 0 R\n", infoObject.ObjectID);
            if (encrypt != null)
                trailer.AppendFormat(CultureInfo.InvariantCulture, "/Encrypt {0} 0 R\n", encrypt.ObjectID);
            if (previous != null)
                trailer.Append(previous);
            if (documentID != null)
            {
                string id = global::StreamFilters.DateFormatter.ToHexString(documentID);
                trailer.Append("/ID [").Append(id).Append(id).Append("]\n");
            }
            trailer.AppendFormat(CultureInfo.InvariantCulture, ">>\nstartxref\n{0}\n%%EOF\n", xrefOffset);
            WriteText(output, trailer.ToString());
        }

        private static void WriteText(Stream output, string text)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
        }
    }
}
