/*
 * Loads a PDF through PdfCore's parser, turns its object graph into this writer's cos objects, and
 * then hands out copies of its pages. Load parses the stream and imports the catalog recursively
 * through ImportCosObject, ImportObject and ImportDictionary. These share one Hashtable of
 * converted objects, so an object reached twice, or through a cycle, becomes one cos object. Load
 * then records the highest source object number and the offset of the last cross-reference
 * section, and keeps a reader on the stream for later saves. GetDocumentPage clones pages through
 * clonedObjects, which stays shared until EndExtractingPages or Dispose replaces it.
 */
using System;
using System.Collections;
using System.IO;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;
using CosInternal;
using EngineObjects = GARSALIX.Components.PDFEngine.PDFObjects;

namespace Content
{
    /// <summary>
    /// Loading: PdfCore's parser reads the file (cross-reference tables and streams, object
    /// streams, decryption, repair, the page tree brought to one level with inherited entries);
    /// its objects are then taken over into cos objects that keep their source numbers.
    /// </summary>
    internal partial class PdfDocumentWriter
    {
        internal void Parse(Stream stream, byte[] password, string unicodePassword)
        {
            // The UTF-8 bytes of the text password are used only when no byte password is given,
            // so a byte password wins when both are passed.
            if (password == null && !string.IsNullOrEmpty(unicodePassword))
                password = System.Text.Encoding.UTF8.GetBytes(unicodePassword);
            Load(stream, password);
        }

        /// <summary>
        /// Reads the catalog of a PDF or FDF file.
        /// </summary>
        internal void PreLoadDocument(Stream stream)
        {
            Load(stream, loadOptions != null ? loadOptions.Password : null);
        }

        private void Load(Stream stream, byte[] password)
        {
            global::PdfCore.PdfDocument source = new global::PdfCore.PdfDocument();
            // Cancelling the request means the parser never prompts: a missing or wrong password
            // makes Parse return false, which is reported as an invalid password.
            source.PasswordRequired += (sender, e) => e.Cancel = true;
            if (!source.Parse(stream, password))
                throw new GARSALIX.Components.PDF4NET.PDFInvalidPasswordException("The password is not valid.");

            // Maps each parser object to its cos object for the whole load.
            Hashtable imported = new Hashtable();
            catalog = new InternalCosObject();
            ImportCosObject(source, source.Root, catalog, imported);
            // The cast leaves infoObject null when the import gives something other than a cos
            // object, such as a PDFNull or a direct dictionary.
            infoObject = source.PreviousUpdate != null ? ImportObject(source, source.PreviousUpdate, imported) as PDFCosObject : null;
            if (source.SecurityManager != null)
            {
                // The file's own encryption is not written again: a save is not encrypted
                // unless a new security manager is set.
                securityManager = new PDFSecurityManager();
                securityManager.IsImported = true;
            }

            // Only cos objects carry numbers; dictionaries and arrays imported inline are skipped.
            long lastObjectId = 0;
            foreach (object value in imported.Values)
            {
                PDFCosObject cosObject = value as PDFCosObject;
                if (cosObject == null)
                    continue;
                lastObjectId = Math.Max(lastObjectId, cosObject.SourceObjectID);
                // Marks every loaded object as unchanged.
                cosObject.Modified = false;
            }
            // For example, if the highest source number is 41, objectCount becomes 42, and an
            // incremental save numbers its new objects from there.
            objectCount = (int)lastObjectId + 1;
            // Saved so an incremental update can name it as /Prev; this seeks the stream before
            // the reader wraps it.
            xrefOffset = FindLastXrefOffset(stream);
            reader = new BinaryReader(stream);
            // Lets an incremental save copy the file by name when the reader can no longer be
            // read.
            sourceFileName = stream is FileStream ? ((FileStream)stream).Name : null;
            structureRepairRequired = source.IsRepaired;
            isNewDocument = false;
        }

        private PDFObject ImportObject(global::PdfCore.PdfDocument source, EngineObjects.PdfObject item, Hashtable imported)
        {
            EngineObjects.PdfIndirectReference reference = item as EngineObjects.PdfIndirectReference;
            if (reference != null)
            {
                item = source.ReadObject(reference, false);
                // An unresolved reference becomes PDFNull.
                if (item == null)
                    return new PDFNull();
                // An indirect dictionary becomes a cos object of its own.
                if (item is EngineObjects.PdfDictionary && imported[item] == null)
                {
                    PDFCosObject cosObject = new PDFCosObject();
                    cosObject.SourceObjectID = reference.GetObjectNumber();
                    cosObject.ObjectID = cosObject.SourceObjectID;
                    // Registered before its entries are imported, so a reference that leads back
                    // to it returns this same object.
                    imported[item] = cosObject;
                    cosObject.Dictionary = ImportDictionary(source, (EngineObjects.PdfDictionary)item, imported);
                    return cosObject;
                }
            }
            // Only cos objects are stored, so each occurrence of an array or a direct dictionary
            // is converted again, giving separate copies.
            if (imported[item] != null)
                return (PDFObject)imported[item];

            EngineObjects.PdfStreamObject streamObject = item as EngineObjects.PdfStreamObject;
            if (streamObject != null)
            {
                PDFCosObject cosObject = new PDFCosObject();
                ImportCosObject(source, streamObject, cosObject, imported);
                return cosObject;
            }
            EngineObjects.PdfDictionary dictionary = item as EngineObjects.PdfDictionary;
            if (dictionary != null)
                return ImportDictionary(source, dictionary, imported);
            EngineObjects.PdfArray array = item as EngineObjects.PdfArray;
            if (array != null)
            {
                PDFArray result = new PDFArray();
                for (int i = 0; i < array.Length; i++)
                    result.Add(ImportObject(source, array[i], imported));
                return result;
            }
            EngineObjects.PdfName name = item as EngineObjects.PdfName;
            if (name != null)
                return new PDFName(name.Value);
            EngineObjects.PdfNumber number = item as EngineObjects.PdfNumber;
            if (number != null)
                return new PDFNumber(number.Value);
            EngineObjects.PdfBoolean boolean = item as EngineObjects.PdfBoolean;
            if (boolean != null)
                return new PDFBoolean(boolean.Value);
            EngineObjects.PdfString text = item as EngineObjects.PdfString;
            if (text != null)
            {
                // A string that reads back to the same bytes, or a UTF-16 text string, stays text;
                // others stay bytes.
                byte[] bytes = text.GetRawBytes();
                if (bytes == null)
                    return new PDFString(text.Value);
                string value = global::StreamFilters.DateFormatter.DecodeText(bytes);
                byte[] encoded = global::StreamFilters.DateFormatter.EncodeText(value);
                // For example, bytes starting FE FF are kept as text even if they do not re-encode
                // identically; other bytes that do not survive DecodeText and then EncodeText stay
                // raw, so they are written back unchanged.
                bool unicode = bytes.Length >= 2 && bytes[0] == 0xFE && bytes[1] == 0xFF;
                return unicode || PDFCosObject.EqualBytes(bytes, encoded) ? new PDFString(value) : new PDFString(bytes);
            }
            // Any other kind of object is imported as PDFNull.
            return new PDFNull();
        }

        private void ImportCosObject(global::PdfCore.PdfDocument source, EngineObjects.PdfStreamObject streamObject, PDFCosObject cosObject, Hashtable imported)
        {
            // Registered first, so a cycle through the stream's dictionary ends at this object.
            imported[streamObject] = cosObject;
            cosObject.SourceObjectID = streamObject.GetObjectId();
            cosObject.ObjectID = streamObject.GetObjectId();
            cosObject.SequenceNumber = streamObject.GetGeneration();
            cosObject.Dictionary = ImportDictionary(source, streamObject.GetDictionary(), imported);
            cosObject.Stream = streamObject.GetRawStream();
            // The parser keeps no data for a stream of /Length 0: it stays a stream, empty.
            if (cosObject.Stream == null && cosObject.Dictionary["/Length"] != null)
                cosObject.Stream = new byte[0];
        }

        private PDFDictionary ImportDictionary(global::PdfCore.PdfDocument source, EngineObjects.PdfDictionary dictionary, Hashtable imported)
        {
            PDFDictionary result = new PDFDictionary();
            if (dictionary == null)
                return result;
            foreach (string key in dictionary.GetKeys())
                result.SetItem("/" + global::StreamFilters.StreamDecoder.EncodeName(key.Substring(1)), ImportObject(source, dictionary[key], imported));
            return result;
        }

        /// <summary>
        /// The number after the last "startxref": an incremental update names it as /Prev.
        /// </summary>
        private static long FindLastXrefOffset(Stream stream)
        {
            // Only the last 2048 bytes are searched, or the whole file if it is shorter: for a
            // 500-byte file the seek lands at offset 0.
            int length = (int)Math.Min(stream.Length, 2048);
            byte[] tail = new byte[length];
            stream.Seek(-length, SeekOrigin.End);
            int read = 0;
            // Read may return fewer bytes than asked, so reading continues until the tail is full
            // or the stream ends.
            while (read < length)
            {
                int count = stream.Read(tail, read, length - read);
                if (count <= 0)
                    break;
                read += count;
            }
            string text = System.Text.Encoding.ASCII.GetString(tail, 0, read);
            // The last occurrence belongs to the newest update.
            int position = text.LastIndexOf("startxref", StringComparison.Ordinal);
            if (position < 0)
                return 0;
            // Adding 9 skips the keyword; the first token after the whitespace is the offset, and
            // a missing or unparsable token gives 0.
            string[] parts = text.Substring(position + 9).Split(new char[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            long offset;
            return parts.Length > 0 && long.TryParse(parts[0], out offset) ? offset : 0;
        }

        /// <summary>
        /// A copy of a page of the loaded file, without its parent. The pages copied until
        /// EndExtractingPages share the copies of the objects they share in the file.
        /// </summary>
        internal PDFCosObject GetDocumentPage(int pageNumber)
        {
            PDFCosObject page = GetSourcePage(pageNumber);
            // Leaving out /Parent keeps the copy from taking the source page tree with it.
            PDFCosObject copy = page.CloneExcludingKeys(clonedObjects, new string[] { "/Parent" });
            copy.SourceObjectID = page.SourceObjectID;
            if (removeUnusedResources)
                RemoveUnusedPageResources(copy);
            return copy;
        }

        /// <summary>
        /// An object that holds only the named entries of a page; the parser has already
        /// brought the inherited ones down to the page.
        /// </summary>
        internal PDFCosObject GetDocumentPageInformation(int pageNumber, string[] keys)
        {
            PDFCosObject page = GetSourcePage(pageNumber);
            PDFCosObject information = new PDFCosObject();
            foreach (string key in keys)
            {
                // The values are the page's own objects, not copies.
                PDFObject value = page.Dictionary[key];
                if (value != null)
                    information.Dictionary.SetItem(key, value);
            }
            information.SourceObjectID = page.SourceObjectID;
            return information;
        }

        internal void EndExtractingPages()
        {
            clonedObjects = new Cloning.ObjectDictionary();
        }

        private PDFCosObject GetSourcePage(int pageNumber)
        {
            // pageNumber is a zero-based index into the root's /Kids, since the parser has
            // flattened the tree to one level; an entry that is not a cos object gives null.
            PDFArray kids = catalog.Dictionary.GetDictionary("/Pages", null).GetArray("/Kids", null);
            return kids[pageNumber] as PDFCosObject;
        }

        /// <summary>
        /// Drops the fonts, XObjects, patterns and shadings whose names the page's content
        /// streams do not use.
        /// </summary>
        private static void RemoveUnusedPageResources(PDFCosObject page)
        {
            PDFDictionary resources = page.Dictionary.GetDictionary("/Resources", null);
            if (resources == null)
                return;
            // The page gets resources of its own: the other copied pages may share them.
            resources = resources.GetSelf() as PDFDictionary;
            page.Dictionary.SetDictionary("/Resources", resources);
            System.Text.StringBuilder content = new System.Text.StringBuilder();
            PDFArray contents = page.Dictionary.GetArray("/Contents", null);
            PDFCosObject single = page.Dictionary.GetCosObject("/Contents", null);
            // When /Contents is a single stream rather than an array, the loop runs once with that
            // stream, which may be null.
            for (int i = 0; i < (contents != null ? contents.Length : 1); i++)
            {
                PDFCosObject part = contents != null ? contents[i] as PDFCosObject : single;
                byte[] data = part != null ? part.DecodedStream : null;
                if (data != null)
                    content.Append(System.Text.Encoding.ASCII.GetString(data)).Append(' ');
            }
            string text = content.ToString();
            foreach (string type in new string[] { "/Font", "/XObject", "/Pattern", "/Shading" })
            {
                PDFDictionary names = resources.GetDictionary(type, null);
                if (names == null)
                    continue;
                foreach (string key in names.Keys)
                    if (!UsesName(text, key))
                        names.RemoveItem(key);
            }
        }

        /// <summary>
        /// A name counts as used only when the next character is a delimiter, whitespace or the end
        /// of the content: "/F1" in "/F10 12 Tf" is followed by '0' and does not count, while "/F1
        /// 12 Tf" does.
        /// </summary>
        private static bool UsesName(string content, string name)
        {
            // After a match that does not count, the search resumes one character later.
            for (int position = content.IndexOf(name, StringComparison.Ordinal); position >= 0; position = content.IndexOf(name, position + 1, StringComparison.Ordinal))
            {
                int end = position + name.Length;
                if (end == content.Length || "/[]<>(){}% \r\n\t\f".IndexOf(content[end]) >= 0)
                    return true;
            }
            return false;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            // The source stream belongs to the PDFFile that opened it.
            reader = null;
            // The indirect object cache and the shared page copies are dropped together with the
            // reader.
            indirectObjects.Clear();
            clonedObjects = new Cloning.ObjectDictionary();
        }
    }
}
