/*
 * Loads a PDF or FDF file into a graph of in-memory objects and writes such a graph back out as a
 * single-revision file. Parse reads the header and locates the cross-reference data: classic
 * tables followed through /Prev, xref streams, or a full-file rebuild when those fail. It records
 * where each object lives in objectTable, sets up the standard security handler, then loads the
 * catalog and flattens the page tree into the pages list. Objects are fetched on demand through
 * ReadObject, which gets raw bytes via objectTable, caches dictionary objects and decrypts strings
 * and streams; the Resolve methods use it to replace references with loaded objects. Save numbers
 * every object reachable from the catalog under a random pass key, then writes the body, one xref
 * section and the trailer, in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Cryptography;
using StreamFilters;

namespace PdfCore
{
    /// <summary>
    /// Parse has to run before any member that reads objects or pages, because reader, objectTable
    /// entries and root are only filled there. Save, StripUnusedEntries and UpdateFieldParents all
    /// start from root as well.
    /// </summary>
    internal class PdfDocument : IDisposable
    {
        /// <summary>
        /// Set once per instance in the constructor and exposed through DocumentId; no code in this
        /// class writes it into saved output.
        /// </summary>
        private Guid documentId;
        /// <summary>
        /// Created by Parse over the wrapped input stream and kept afterwards. Later
        /// ReadObjectBytes, FindStartXref and RebuildXref calls all seek within its BaseStream, so
        /// that stream must stay open and seekable while objects are still being loaded.
        /// </summary>
        private BinaryReader reader;
        /// <summary>
        /// True only while StripUnusedEntries handles the catalog's /Names entry. During that time
        /// ReadObject, ResolveDictionary and ResolvePageDictionary leave /EF values unresolved,
        /// unless keepEmbeddedFiles is set.
        /// </summary>
        private bool resolvingNames = false;
        /// <summary>
        /// Copied from the includeEmbeddedFiles argument of StripUnusedEntries; when true, /EF
        /// values under /Names are resolved like any other entry.
        /// </summary>
        private bool keepEmbeddedFiles = false;
        /// <summary>
        /// Set only by RebuildXref after it found at least one trailer, and reported through
        /// IsRepaired.
        /// </summary>
        private bool rebuiltXref;
        /// <summary>
        /// Raw password bytes, taken from Parse or from a PasswordRequired handler.
        /// CreateSecurityHandler offers the same bytes as both the user password and the owner
        /// password.
        /// </summary>
        private byte[] password;
        /// <summary>
        /// On load, holds the raw bytes of the first /ID element of a trailer that has /Encrypt;
        /// these feed the security handler's key derivation. On save, holds the bytes written twice
        /// into the trailer's /ID array.
        /// </summary>
        private byte[] fileId;
        /// <summary>
        /// The first /Info reference seen among the trailers. Parse loads it into infoObject unless
        /// it names the same object number as the root.
        /// </summary>
        private PdfIndirectReference infoReference;
        private PdfStreamObject infoObject;
        /// <summary>
        /// The trailer's /Encrypt value, kept either as an indirect reference or as a direct
        /// dictionary. A non-null value is what makes Parse build a security handler.
        /// </summary>
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfObject encryptObject;
        /// <summary>
        /// Built by WriteBody from the handler passed to Save. WriteXref lists its entry first when
        /// it is present.
        /// </summary>
        private PdfStreamObject encryptDictionary;
        /// <summary>
        /// Null until Parse creates the handler after the xref data is read. Objects parsed before
        /// then reach StreamDecoder.Decrypt with a null handler; stream and string reads made later
        /// use this handler.
        /// </summary>
        private StandardSecurityHandler securityManager;
        /// <summary>
        /// While parsing, the offset of the cross-reference section being read, moved to each /Prev
        /// in turn. After WriteXref it holds where the written xref begins, and WriteTrailer emits
        /// that value after startxref.
        /// </summary>
        private long xrefOffset;
        private int xrefEntryCount;
        /// <summary>
        /// The first /Root reference met while processing trailers; later trailers never replace
        /// it.
        /// </summary>
        private PdfIndirectReference rootReference;
        private PdfStreamObject root;
        /// <summary>
        /// Keys are object numbers as invariant strings, each mapping to an object[4]. Slot [0] is
        /// a long: a positive file offset, 0, or the negated number of the object stream holding
        /// the object. Slot [1] is the generation, [2] the parsed object once cached, and [3] the
        /// index inside its object stream. Two extra keys share the table: objectStreams, a
        /// Hashtable of decoded ObjectStream instances, and fileOffsets, a sorted long[] of object,
        /// xref and trailer start offsets used to bound raw reads.
        /// </summary>
        private Hashtable objectTable = new Hashtable();
        /// <summary>
        /// Leaf page objects in document order. CollectPages fills the list during Parse, and Parse
        /// then makes these pages the only kids of the root page node.
        /// </summary>
        private List<PdfStreamObject> pages = new List<PdfStreamObject>();
        /// <summary>
        /// Object numbers of the page-tree nodes on the current LoadPageTree recursion path. A kid
        /// whose number is in this set is left as a reference, which stops cycles.
        /// </summary>
        private HashSet<int> pageTreeReferences = new HashSet<int>();
        /// <summary>
        /// Node objects on the current CollectPages path. They are compared by reference, so a node
        /// that refers back to an ancestor is not walked a second time.
        /// </summary>
        private List<PdfStreamObject> pageTreePath = new List<PdfStreamObject>();
        internal PdfDocument()
        {
            this.xrefEntryCount = 0;
            this.rebuiltXref = false;
            this.documentId = Guid.NewGuid();
        }
        internal Guid DocumentId { get { return this.documentId; } }
        internal bool IsRepaired { get { return this.rebuiltXref; } }
        public event EventHandler<PasswordRequestEventArgs> PasswordRequired;
        /// <summary>
        /// Reads and replaces the same object that Save writes as the document info dictionary.
        /// </summary>
        internal PdfStreamObject PreviousUpdate
        {
            get { return this.infoObject; }
            set { this.infoObject = value; }
        }
        public StandardSecurityHandler SecurityManager { get { return this.securityManager; } }
        internal PdfStreamObject Root { get { return this.root; } }
        internal List<PdfStreamObject> Pages { get { return this.pages; } }
        public int PageCount { get { return this.pages.Count; } }
        /// <summary>
        /// After this call objectTable, root and pages are null, so any later call that depends on
        /// Parse results throws.
        /// </summary>
        public void Dispose() { this.Dispose(true); }

        /// <summary>
        /// Each object[] entry has its slots emptied before the table is cleared, which drops the
        /// cached objects held in slot [2]. root.Clear() runs unconditionally, so this method
        /// requires root to be set, as it is after a successful Parse.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (DictionaryEntry entry in this.objectTable)
                {
                    if (entry.Value is object[])
                    {
                        object[] objArray = (object[])entry.Value;
                        for (int i = 0; i < objArray.Length; i++)
                        {
                            objArray[i] = null;
                        }
                    }
                }
                this.objectTable.Clear();
                this.objectTable = null;
                this.infoObject = null;
                this.root.Clear();
                this.root = null;
                this.pages.Clear();
                this.pages = null;
            }
        }

        /// <summary>
        /// Adds an overlay to every page. One Type1 Courier font object is created once and
        /// registered on each page under the resource name /HelveticaEval, and each page's content
        /// is bracketed by two new streams.
        /// </summary>
        public void AddEvaluationWatermark()
        {
            PdfStreamObject item = new PdfStreamObject();
            item.GetDictionary().SetName("/Type", "/Font");
            item.GetDictionary().SetName("/Subtype", "/Type1");
            item.GetDictionary().SetName("/BaseFont", "/Courier");
            item.GetDictionary().SetName("/Encoding", "/WinAnsiEncoding");
            for (int i = 0; i < this.pages.Count; i++)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary objectDictionary = this.pages[i].GetDictionary();
                // A single /Contents stream is wrapped in a new array, so that extra streams can
                // be added before and after it.
                PdfArray fd = objectDictionary["/Contents"] as PdfArray;
                if (fd == null)
                {
                    fd = new PdfArray();
                    PdfStreamObject item2 = objectDictionary["/Contents"] as PdfStreamObject;
                    if (item2 != null)
                    {
                        fd.Add(item2);
                    }
                    objectDictionary["/Contents"] = fd;
                }
                PdfStreamObject item3 = new PdfStreamObject();
                // Inserted first and appended last, q and Q pair up around the page's own streams.
                // Whatever graphics state the page content leaves behind is therefore restored
                // before the overlay draws: red fill (1 0 0 rg), the font at 12 points, and the
                // same text placed at (15, 10) and at (15, 700).
                item3.SetRawStream(System.Text.Encoding.ASCII.GetBytes(" q "));
                fd.InsertAt(0, item3);
                PdfStreamObject item4 = new PdfStreamObject();
                item4.SetRawStream(System.Text.Encoding.ASCII.GetBytes(" Q 1 0 0 rg BT 0 Tr /HelveticaEval 12 Tf 1 0 0 1 15 10 Tm (Created with PDFView4NET evaluation version) Tj 1 0 0 1 15 700 Tm (Created with PDFView4NET evaluation version) Tj ET "));
                fd.Add(item4);
                // Missing /Resources and /Font dictionaries are created on the page itself. An
                // existing one is edited in place, so a dictionary shared by several pages just
                // has the same entry set again.
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary2 = objectDictionary.GetSubDictionary("/Resources", null);
                if (dictionary2 == null)
                {
                    dictionary2 = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
                    objectDictionary["/Resources"] = dictionary2;
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary3 = dictionary2.GetSubDictionary("/Font", null);
                if (dictionary3 == null)
                {
                    dictionary3 = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
                    dictionary2["/Font"] = dictionary3;
                }
                dictionary3["/HelveticaEval"] = item;
            }
        }
        /// <summary>
        /// Writes the whole document graph to stream: the header, the body objects, one xref
        /// section covering every object, and the trailer. encryptionKey, when given, becomes the
        /// file identifier for both the trailer and the security handler, and the handler's keys
        /// are computed before anything is written.
        /// </summary>
        public void Save(Stream stream, StandardSecurityHandler securityManager, byte[] encryptionKey)
        {
            Random random = new Random();
            // rootId is a random pass key from 1 to 1000000, passed as writeKey to every writer
            // below. The object walks compare it with each object's stored key to tell which
            // objects were already handled in this pass.
            int rootId = 1 + random.Next(0xF4240);
            int infoObjId = 0;
            long keySize = 0L;
            // _lastObjectId is the first object number to hand out. Numbering therefore starts at
            // 1, and object 0 stays the free head of the xref table.
            long _lastObjectId = 1L;
            // fileId takes the caller's key as given, including null. WriteTrailer fills in a
            // random identifier when fileId is still null.
            this.fileId = encryptionKey;
            if (encryptionKey == null) encryptionKey = this.GenerateFileId();
            // With a handler, the keys are computed from the file identifier and infoObjId becomes
            // 1. WriteBody gives the encrypt dictionary object 1, and WriteTrailer writes its
            // infoObjId argument as the /Encrypt reference.
            if (securityManager != null)
            {
                securityManager.FileId = encryptionKey;
                securityManager.ComputeEncryptionKeys(null);
                infoObjId = 1;
            }
            // keySize ends as the object number the info object receives: 1 without encryption, or
            // 2 with it, since the encrypt dictionary is numbered first. It stays 0 when there is
            // no info object, and then no /Info entry is written.
            if (this.infoObject != null)
            {
                keySize++;
                if (infoObjId > 0)
                    keySize++;
            }
            // Field /Parent links to the AcroForm dictionary are removed for the write so they are
            // not emitted, and they are put back after the trailer.
            this.UpdateFieldParents(false);
            // The first header line is the version comment. The second starts with % and bytes all
            // at or above 0x80, which by PDF convention marks the file as binary. It then carries
            // the executing assembly's four version parts, each added to 0x80 and truncated to a
            // byte, and ends with a newline.
            byte[] b = System.Text.Encoding.UTF8.GetBytes("%PDF-1.5\n%");
            stream.Write(b, 0, b.Length);
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            b = new byte[0x11];
            b[0] = 0xD0;
            b[1] = 0xC4;
            b[2] = 0xC6;
            b[3] = 0xD6;
            b[4] = 0xC9;
            b[5] = 0xC5;
            b[6] = 0xD7;
            b[7] = 180;
            b[8] = 0xCE;
            b[9] = 0xC5;
            b[10] = 0xD4;
            b[11] = 160;
            b[12] = (byte)(0x80 + version.Major);
            b[13] = (byte)(0x80 + version.Minor);
            b[14] = (byte)(0x80 + version.Build);
            b[15] = (byte)(0x80 + version.Revision);
            b[16] = 10;
            stream.Write(b, 0, b.Length);
            // The order of these three calls matters. WriteBody assigns numbers, writes the
            // objects and returns the counter after numbering, which serves as both the xref
            // subsection size and /Size. WriteXref records its own start offset, and WriteTrailer
            // needs that offset.
            long pos = this.WriteBody(rootId, stream, securityManager, (int)_lastObjectId);
            this.WriteXref(rootId, stream, pos);
            this.WriteTrailer(stream, pos, infoObjId, (int)keySize);
            this.UpdateFieldParents(true);
        }
        /// <summary>
        /// Numbers and writes the body in three groups: the encrypt dictionary, the info object,
        /// and then every object reachable from the catalog. The encrypt dictionary is written with
        /// a null handler, so it is never encrypted itself. The counter num carries the next object
        /// number from one group to the next.
        /// </summary>
        public long WriteBody(int writeKey, Stream stream, StandardSecurityHandler handler, int firstObjectNumber)
        {
            long num = firstObjectNumber;
            if (handler != null)
            {
                this.encryptDictionary = handler.BuildEncryptDictionary();
                this.encryptDictionary.SetObjectOffset(num);
                this.encryptDictionary.Write(writeKey, null, stream, num);
                num += 1L;
            }
            if (this.infoObject != null)
            {
                num = this.infoObject.UpdateOffset(writeKey, num);
                this.infoObject.Write(writeKey, handler, stream, num);
            }
            // All numbers are assigned before WriteObjects runs, so references written inside any
            // object can already name their targets' numbers.
            num = this.AssignObjectNumbers(writeKey, this.root, num);
            this.WriteObjects(this.root, writeKey, handler, stream, num);
            return num;
        }

        /// <summary>
        /// Writes a single classic xref section starting at object 0, whose entry is the free-list
        /// head with generation 65535. Each object then appends its own entry through
        /// WriteIndirect.
        /// </summary>
        public void WriteXref(int writeKey, Stream stream, long objectCount)
        {
            string str = string.Format(CultureInfo.InvariantCulture, "xref\n0 {0}\n0000000000 65535 f \n", objectCount);
            // Recorded before the keyword is written, so this is the byte offset that WriteTrailer
            // puts after startxref. It comes from stream.Position, so the stream has to report its
            // position.
            this.xrefOffset = (int)stream.Position;
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);
            stream.Write(bytes, 0, bytes.Length);
            // The encrypt and info entries come first because WriteBody numbered them first. A
            // subsection lists entries in consecutive object-number order, so this sequence has to
            // follow the numbering.
            if (this.encryptDictionary != null)
            {
                this.encryptDictionary.WriteIndirect(writeKey, stream);
            }
            if (this.infoObject != null)
            {
                this.infoObject.WriteIndirect(writeKey, stream);
            }
            this.WriteXrefEntries(this.root, writeKey, stream);
        }
        /// <summary>
        /// keySize becomes /Size. A positive infoObjId is written as the /Encrypt object number,
        /// and a positive encObjId as the /Info object number, which is how Save passes them. The
        /// same file identifier fills both /ID elements.
        /// </summary>
        public void WriteTrailer(Stream stream, long keySize, int infoObjId, int encObjId)
        {
            string str = "";
            string str2 = "";
            if (infoObjId > 0) str = string.Format("/Encrypt {0} 0 R\n", (long)infoObjId);
            if (encObjId > 0) str2 = string.Format("/Info {0} 0 R\n", (long)encObjId);
            // A missing identifier is generated here and stored, so the trailer always carries an
            // /ID.
            if (this.fileId == null) this.fileId = this.GenerateFileId();
            string str3 = DateFormatter.ToHexString(this.fileId);
            // The value from root.GetObjectOffset() is written as the catalog's object number,
            // with generation 0. This format uses the invariant culture, so the numbers carry no
            // locale-specific formatting.
            string s = string.Format(CultureInfo.InvariantCulture, "trailer\n<<\n/Size {0}\n/Root {1} 0 R\n{4}{5}/ID [{3}{3}]\n>>\nstartxref\n{2}\n%%EOF", keySize, this.root.GetObjectOffset(), this.xrefOffset, str3, str, str2);
            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(s);
            stream.Write(buffer, 0, buffer.Length);
        }
        /// <summary>
        /// Iterative depth-first walk from the catalog. Each PdfStreamObject popped gets a number
        /// through UpdateOffset, which returns the next counter value, and then its dictionary is
        /// pushed. Dictionaries and arrays push child streams whose last key differs from writeKey,
        /// plus every nested dictionary and array. Using a stack instead of recursion means a deep
        /// object graph cannot exhaust the call stack. The method returns the counter after the
        /// last object.
        /// </summary>
        private long AssignObjectNumbers(int writeKey, PdfStreamObject dictRe, long objId)
        {
            Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> stack = new Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
            stack.Push(dictRe);
            while (stack.Count > 0)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject item = stack.Pop();
                if (item is PdfStreamObject)
                {
                    PdfStreamObject objs = item as PdfStreamObject;
                    objId = objs.UpdateOffset(writeKey, objId);
                    // Only the stream's dictionary is walked. Direct dictionaries and arrays carry
                    // no visit mark, so they are pushed every time they are reached.
                    stack.Push(objs.GetDictionary());
                }
                else
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary ds = item as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (ds != null)
                    {
                        string[] strArray = ds.GetKeys();
                        foreach (string str in strArray)
                        {
                            PdfStreamObject ret2 = ds[str] as PdfStreamObject;
                            // A stream that already carries this pass's key is not pushed again,
                            // so an object reached by several paths, or through a cycle, is not
                            // walked twice.
                            if ((ret2 != null) && (ret2.GetLastKey() != writeKey))
                            {
                                stack.Push(ret2);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = ds[str] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = ds[str] as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                    else
                    {
                        // Anything popped that is neither a stream nor a dictionary is an array,
                        // because only those three kinds are ever pushed.
                        PdfArray fd = item as PdfArray;
                        for (int i = 0; i < fd.Length; i++)
                        {
                            PdfStreamObject ret3 = fd.GetItem(i) as PdfStreamObject;
                            if ((ret3 != null) && (ret3.GetLastKey() != writeKey))
                            {
                                stack.Push(ret3);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = fd.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = fd.GetItem(i) as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                }
            }
            return objId;
        }
        /// <summary>
        /// Uses the same walk as AssignObjectNumbers, but writes each stream object, passing the
        /// handler along, and skips streams for which HasObjectNumber(writeKey) is already true.
        /// </summary>
        private void WriteObjects(PdfStreamObject start, int writeKey, StandardSecurityHandler handler, Stream stream, long objectCount)
        {
            Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> stack = new Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject item = stack.Pop();
                if (item is PdfStreamObject)
                {
                    PdfStreamObject objs = item as PdfStreamObject;
                    objs.Write(writeKey, handler, stream, objectCount);
                    stack.Push(objs.GetDictionary());
                }
                else
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dyn = item as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (dyn != null)
                    {
                        string[] strArray = dyn.GetKeys();
                        foreach (string str in strArray)
                        {
                            PdfStreamObject ret3 = dyn[str] as PdfStreamObject;
                            if ((ret3 != null) && (!ret3.HasObjectNumber(writeKey)))
                            {
                                stack.Push(ret3);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = dyn[str] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = dyn[str] as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                    else
                    {
                        PdfArray fd = item as PdfArray;
                        for (int i = 0; i < fd.Length; i++)
                        {
                            PdfStreamObject ret4 = fd.GetItem(i) as PdfStreamObject;
                            if ((ret4 != null) && (!ret4.HasObjectNumber(writeKey)))
                            {
                                stack.Push(ret4);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = fd.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = fd.GetItem(i) as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A third walk over the same graph, using the same stack order and key order as the other
        /// two. It emits each stream object's xref entry through WriteIndirect, and the
        /// HasGeneration(writeKey) check prevents repeats.
        /// </summary>
        private void WriteXrefEntries(PdfStreamObject start, int writeKey, Stream stream)
        {
            Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> stack = new Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject item = stack.Pop();
                if (item is PdfStreamObject)
                {
                    PdfStreamObject objs = item as PdfStreamObject;
                    objs.WriteIndirect(writeKey, stream);
                    stack.Push(objs.GetDictionary());
                }
                else
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dyn = item as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (dyn != null)
                    {
                        string[] strArray = dyn.GetKeys();
                        foreach (string str in strArray)
                        {
                            PdfStreamObject ret2 = dyn[str] as PdfStreamObject;
                            if ((ret2 != null) && (!ret2.HasGeneration(writeKey)))
                            {
                                stack.Push(ret2);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = dyn[str] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = dyn[str] as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                    else
                    {
                        PdfArray fd = item as PdfArray;
                        for (int i = 0; i < fd.Length; i++)
                        {
                            PdfStreamObject ret3 = fd.GetItem(i) as PdfStreamObject;
                            if ((ret3 != null) && (!ret3.HasGeneration(writeKey)))
                            {
                                stack.Push(ret3);
                            }
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = fd.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                stack.Push(dr);
                            }
                            PdfArray af = fd.GetItem(i) as PdfArray;
                            if (af != null)
                            {
                                stack.Push(af);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Resolves the catalog and, optionally, prunes it. With resolveAll, every entry is
        /// resolved in place. Otherwise a new catalog dictionary is built: /Names and /Outlines are
        /// kept only when requested, and /Threads and /StructTreeRoot are always left out. Indirect
        /// values are loaded with full resolution and kept when they load, direct dictionaries are
        /// resolved and kept, and other direct values are copied as they are.
        /// </summary>
        public void StripUnusedEntries(bool resolveAll, bool keepNames, bool keepOutlines, bool includeEmbeddedFiles)
        {
            this.keepEmbeddedFiles = includeEmbeddedFiles;
            if (resolveAll)
            {
                this.ResolveDictionary(this.root.GetDictionary());
            }
            else
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
                string[] keys = this.root.GetDictionary().GetKeys();
                foreach (string key in keys)
                {
                    if (key == "/Names")
                    {
                        if (!keepNames)
                        {
                            continue;
                        }
                        // Set only for the span of this one key, so the reading code leaves /EF
                        // embedded-file values unresolved unless includeEmbeddedFiles was passed.
                        this.resolvingNames = true;
                    }
                    if ((key == "/Outlines") && !keepOutlines)
                    {
                        continue;
                    }
                    // These two keys land in the empty branch and are therefore not copied into
                    // the new catalog.
                    if ((key == "/Threads") || (key == "/StructTreeRoot"))
                    {
                    }
                    else
                    {
                        PdfIndirectReference ret2 = this.root.GetDictionary()[key] as PdfIndirectReference;
                        if (ret2 != null)
                        {
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.LoadObject(ret2, true);
                            if (obj3 != null)
                            {
                                dictObj[key] = obj3;
                            }
                        }
                        else
                        {
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = this.root.GetDictionary()[key] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                            if (dr != null)
                            {
                                this.ResolveDictionary(dr);
                                dictObj[key] = dr;
                            }
                            else
                            {
                                PdfArray fd2 = this.root.GetDictionary()[key] as PdfArray;
                                if (fd2 != null)
                                {
                                    this.ResolveArray(fd2);
                                }
                                else
                                {
                                    dictObj[key] = this.root.GetDictionary()[key];
                                }
                            }
                        }
                        if (this.resolvingNames)
                        {
                            this.resolvingNames = false;
                        }
                    }
                }
                this.root.SetDictionary(dictObj);
            }
            // The /AcroForm entry and its /Fields are now loaded objects, so each field stream
            // gets its /Parent link set to the AcroForm dictionary.
            this.UpdateFieldParents(true);
            // An /OpenAction GoTo whose destination page is not among the root page node's /Kids
            // gets a PdfNull in the page slot. Parse flattened the page tree so that /Kids lists
            // every page, which is why a single IndexOf is enough.
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary di2 = this.root.GetDictionary().GetSubDictionary("/OpenAction", null);
            if (di2 != null)
            {
                string str2 = di2.GetObjectText("/S", "");
                if (str2 == "/GoTo")
                {
                    PdfArray fd3 = di2["/D"] as PdfArray;
                    if ((fd3 != null) && (fd3.Length > 0))
                    {
                        PdfStreamObject ret3 = fd3[0] as PdfStreamObject;
                        if (ret3 != null)
                        {
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionaryObject = this.root.GetDictionary().GetSubDictionary("/Pages", null);
                            PdfArray fd4 = dictionaryObject["/Kids"] as PdfArray;
                            if (fd4.IndexOf(ret3) == -1)
                            {
                                fd3[0] = new PdfNull();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each top-level field stream in /AcroForm /Fields, either sets /Parent to the
        /// AcroForm dictionary itself or removes /Parent. Removal drops any /Parent on a top-level
        /// field, not only one this method added. Non-stream entries are passed over, as are a
        /// missing /AcroForm or /Fields.
        /// </summary>
        private void UpdateFieldParents(bool attach)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary di = this.root.GetDictionary().GetSubDictionary("/AcroForm", null);
            if (di != null)
            {
                PdfArray fd = di["/Fields"] as PdfArray;
                if (fd != null)
                {
                    for (int i = 0; i < fd.Length; i++)
                    {
                        PdfStreamObject ret3 = fd[i] as PdfStreamObject;
                        if (ret3 != null)
                        {
                            if (attach)
                            {
                                ret3.GetDictionary().SetDictionaryValue("/Parent", di);
                            }
                            else
                            {
                                ret3.GetDictionary().Remove("/Parent");
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the header and the cross-reference data, sets up decryption, loads the catalog and
        /// builds the page list. It returns false only when a PasswordRequired handler cancels. A
        /// damaged file that cannot be rebuilt throws PdfParseException, and a wrong password with
        /// no handler subscribed lets the PdfException propagate.
        /// </summary>
        public bool Parse(Stream stream, byte[] password)
        {
            this.password = password;
            stream = new ThreadPositionStream(stream);
            this.reader = new BinaryReader(stream, System.Text.Encoding.ASCII);
            this.reader.BaseStream.Seek(0L, SeekOrigin.Begin);
            string str = this.ReadLine(this.reader);
            bool flag = false;
            // trimChars holds every code point from 0 through 32, so lines made only of control
            // characters or spaces count as empty.
            char[] trimChars = new char[33];
            for (int i = 0; i < trimChars.Length; i++)
            {
                trimChars[i] = (char)i;
            }
            // Leading empty lines are skipped. ReadLine returns null at end of stream, which also
            // ends this loop.
            while (str == "")
            {
                str = this.ReadLine(this.reader).Trim(trimChars);
            }
            // Comment lines are passed over until one contains %PDF- or %FDF-. A line that starts
            // with the UTF-8 byte-order mark, as read through windows-1252, followed by % also
            // counts as a comment. The scan stops at the first line that is none of these, leaving
            // flag false.
            while ((str != null)
            && (str.StartsWith("%") || (str.StartsWith("\u00EF\u00BB\u00BF%") || ((str.IndexOf("%PDF-") != -1) || (str.IndexOf("%FDF-") != -1)))))
            {
                int num = str.IndexOf("%PDF-");
                if ((num != -1) || (str.IndexOf("%FDF-") != -1))
                {
                    // flag marks an FDF file, whose catalog gets its /FDF entry resolved after the
                    // page tree is loaded.
                    flag = str.IndexOf("%FDF-") != -1;
                    break;
                }
                str = this.ReadLine(this.reader);
            }
            // Registered before any object is read, because ReadObjectStreamEntry expects this
            // cache to exist.
            this.objectTable["objectStreams"] = new Hashtable();
            // Classic or stream xref data is tried first. RebuildXref scans the whole file only
            // when that attempt fails.
            if (!this.ReadXrefTable() && !this.RebuildXref())
            {
                throw new PdfParseException("PDF stream is damaged and it could not be loaded.");
            }
            if (this.encryptObject != null)
            {
                // Retries until the handler accepts a password. Each PdfException raises
                // PasswordRequired, whose handler either cancels, which makes Parse return false,
                // or supplies the next password to try. With no subscriber, the exception
                // propagates.
                while (true)
                {
                    try
                    {
                        this.securityManager = this.CreateSecurityHandler(this.encryptObject, this.fileId);
                    }
                    catch (PdfException)
                    {
                        if (this.PasswordRequired != null)
                        {
                            PasswordRequestEventArgs e = new PasswordRequestEventArgs();
                            this.PasswordRequired(this, e);
                            if (e.Cancel)
                            {
                                return false;
                            }
                            this.password = e.Password;
                        }
                        else
                        {
                            throw;
                        }
                        continue;
                    }
                    break;
                }
            }
            if (this.rootReference != null)
            {
                // The catalog is read without resolving its references; its other entries are
                // loaded later, on demand.
                this.root = this.ReadObject(this.rootReference, false, this.objectTable) as PdfStreamObject;
            }
            // The page tree is loaded and flattened. Afterwards the root page node's /Kids holds
            // every page directly, /Count equals the page count, each page's /Parent is that node,
            // and /ID is removed from each page. Inherited attributes survive this because
            // CollectPages has already copied them onto the pages.
            PdfIndirectReference ret2 = this.root.GetDictionary()["/Pages"] as PdfIndirectReference;
            if (ret2 != null)
            {
                PdfStreamObject item = this.LoadPageTree(ret2, null);
                this.CollectPages(item);
                this.root.GetDictionary()["/Pages"] = item;
                item.GetDictionary().SetInt("/Count", this.pages.Count);
                item.GetDictionary().SetName("/Type", "/Pages");
                PdfArray fd = new PdfArray();
                for (int i = 0; i < this.pages.Count; i++)
                {
                    this.pages[i].GetDictionary().Remove("/ID");
                    fd.Add(this.pages[i]);
                    this.pages[i].GetDictionary()["/Parent"] = item;
                }
                item.GetDictionary()["/Kids"] = fd;
            }
            if (flag)
            {
                this.ResolveDictionary(this.root.GetDictionary(), "/FDF");
            }
            // The info object is read fully resolved. When its number equals the catalog's,
            // infoObject stays null.
            if ((this.infoReference != null) && (this.infoReference.GetObjectNumber() != this.rootReference.GetObjectNumber()))
            {
                this.infoObject = this.ReadObject(this.infoReference, true, this.objectTable) as PdfStreamObject;
            }
            return true;
        }
        /// <summary>
        /// Reads the object without resolution, then resolves the references inside it according to
        /// resolve. Dictionaries and streams go through ResolveReferences; a top-level array is
        /// handled item by item.
        /// </summary>
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfObject LoadObject(PdfIndirectReference reference, bool resolve)
        {
            // The reference is turned back into its text form because ReadObject works on token
            // bytes. The numbers are passed alongside for string decryption.
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(reference.ToString());
            return this.LoadObject(bytes, (long)reference.GetObjectNumber(), (long)reference.GetGenerationNumber(), resolve);
        }
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfObject LoadObject(byte[] data, long objectNumber, long generationNumber, bool resolve)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = this.ReadObject(data, objectNumber, generationNumber, false);
            if ((obj2 is GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary) || (obj2 is PdfStreamObject))
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj = obj2 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                if (dictObj == null) dictObj = (obj2 as PdfStreamObject).GetDictionary();
                this.ResolveReferences(dictObj, resolve);
            }
            // Array items that are references are replaced by ReadObject(ret3, resolve), and the
            // original reference is kept when that read yields null. Direct dictionaries in the
            // array go through ResolveReferences.
            if (obj2 is PdfArray)
            {
                PdfArray fd = obj2 as PdfArray;
                for (int i = 0; i < fd.Length; i++)
                {
                    PdfIndirectReference ret3 = fd.GetItem(i) as PdfIndirectReference;
                    if (ret3 != null)
                    {
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.ReadObject(ret3, resolve);
                        if (obj3 != null)
                        {
                            fd[i] = obj3;
                        }
                    }
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = fd.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (dr != null)
                    {
                        this.ResolveReferences(dr, resolve);
                    }
                }
            }
            return obj2;
        }
        /// <summary>
        /// Iterative walk over nested dictionaries and arrays. With resolve true, each reference is
        /// read once per call: the result goes into the local map, keyed by object number, and a
        /// loaded dictionary or stream has its dictionary pushed so its own references are handled
        /// too. Later references to the same number reuse the mapped object, which also ends
        /// cycles. For example, if 5 refers to 6 and 6 back to 5, the second reference to 5 gets
        /// the object already loaded. With resolve false, the map never gains entries, so no
        /// reference is replaced.
        /// </summary>
        private void ResolveReferences(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary start, bool resolve)
        {
            Dictionary<int, GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> dictionary = new Dictionary<int, GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
            Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> stack = new Stack<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
            stack.Push(start);
            while (stack.Count > 0)
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject item = stack.Pop();
                if (item is GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj = item as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    string[] strArray = dictObj.GetKeys();
                    foreach (string str in strArray)
                    {
                        PdfIndirectReference reFer = dictObj[str] as PdfIndirectReference;
                        if (reFer != null)
                        {
                            if (!resolve || dictionary.ContainsKey(reFer.GetObjectNumber()))
                            {
                                if (dictionary.ContainsKey(reFer.GetObjectNumber()))
                                {
                                    dictObj[str] = dictionary[reFer.GetObjectNumber()];
                                }
                            }
                            else
                            {
                                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.ReadObject(reFer, false);
                                if ((obj3 is GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary) || (obj3 is PdfStreamObject))
                                {
                                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary detachedFromParent = obj3 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                                    if (detachedFromParent == null) detachedFromParent = (obj3 as PdfStreamObject).GetDictionary();
                                    stack.Push(detachedFromParent);
                                }
                                if (obj3 != null)
                                {
                                    dictObj[str] = obj3;
                                }
                                dictionary[reFer.GetObjectNumber()] = obj3;
                            }
                        }
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = dictObj[str] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                        if (dr != null)
                        {
                            stack.Push(dr);
                        }
                        PdfArray af = dictObj[str] as PdfArray;
                        if (af != null)
                        {
                            stack.Push(af);
                        }
                    }
                    continue;
                }
                // Array handling mirrors the dictionary case, except that a number whose read
                // produced null is written as PdfNull, so array positions stay the same.
                PdfArray fd = item as PdfArray;
                for (int i = 0; i < fd.Length; i++)
                {
                    PdfIndirectReference ret3 = fd.GetItem(i) as PdfIndirectReference;
                    if (ret3 != null)
                    {
                        if (!resolve || dictionary.ContainsKey(ret3.GetObjectNumber()))
                        {
                            if (dictionary.ContainsKey(ret3.GetObjectNumber()))
                            {
                                if (dictionary[ret3.GetObjectNumber()] != null)
                                {
                                    fd[i] = dictionary[ret3.GetObjectNumber()];
                                }
                                else
                                {
                                    fd[i] = new PdfNull();
                                }
                            }
                        }
                        else
                        {
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.ReadObject(ret3, false);
                            if ((obj3 is GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary) || (obj3 is PdfStreamObject))
                            {
                                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary detachedFromParent = obj3 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                                if (detachedFromParent == null) detachedFromParent = (obj3 as PdfStreamObject).GetDictionary();
                                stack.Push(detachedFromParent);
                            }
                            if (obj3 != null)
                            {
                                fd[i] = obj3;
                            }
                            dictionary[ret3.GetObjectNumber()] = obj3;
                        }
                    }
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = fd.GetItem(i) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (dr != null)
                    {
                        stack.Push(dr);
                    }
                    PdfArray af = fd.GetItem(i) as PdfArray;
                    if (af != null)
                    {
                        stack.Push(af);
                    }
                }
            }
        }

        internal GARSALIX.Components.PDFEngine.PDFObjects.PdfObject ReadObject(PdfIndirectReference reference, bool resolve)
        {
            return this.ReadObject(reference, resolve, this.objectTable);
        }

        /// <summary>
        /// These overloads feed the core reader a reference's text and numbers. table selects which
        /// cache parsed dictionary objects are stored in and looked up from, while raw offsets
        /// always come from objectTable.
        /// </summary>
        internal GARSALIX.Components.PDFEngine.PDFObjects.PdfObject ReadObject(PdfIndirectReference reference, bool resolve, Hashtable table)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(reference.ToString());
            return this.ReadObject(bytes, (long)reference.GetObjectNumber(), (long)reference.GetGenerationNumber(), resolve, table);
        }
        internal GARSALIX.Components.PDFEngine.PDFObjects.PdfObject ReadObject(byte[] data, long objectNumber, long generationNumber, bool resolve)
        {
            return this.ReadObject(data, objectNumber, generationNumber, resolve, this.objectTable);
        }

        /// <summary>
        /// Parses one object from token bytes. objectNumber and generationNumber belong to the
        /// enclosing indirect object and matter only for decrypting strings. A reference is first
        /// served from the cache in table; otherwise its raw bytes are fetched through objectTable.
        /// An indirect object whose content is a dictionary comes back as a PdfStreamObject, with
        /// any stream data read and decrypted. Null is returned for content that cannot be parsed
        /// and for token kinds the switch does not handle.
        /// </summary>
        internal GARSALIX.Components.PDFEngine.PDFObjects.PdfObject ReadObject(byte[] data, long objectNumber, long generationNumber, bool resolve, Hashtable table)
        {
            int offset = -1;
            int generation = -1;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = null;
            byte[] buffer = data;
            int num3 = 0;
            while ((num3 < buffer.Length) && PdfTokenizer.IsWhitespace(buffer[num3])) num3++;
            // A leading % comment is cut off at the next line end. When no line end follows, the
            // buffer is left as it is.
            if ((num3 < buffer.Length) && (buffer[num3] == 0x25))
            {
                while ((num3 < buffer.Length) && ((buffer[num3] != 13) && (buffer[num3] != 10))) num3++;
                if (num3 < buffer.Length)
                {
                    byte[] buffer3 = new byte[buffer.Length - num3];
                    Array.Copy(buffer, num3, buffer3, 0, buffer3.Length);
                    buffer = buffer3;
                }
            }
            if (PdfTokenizer.IsIndirectReference(buffer))
            {
                // Only dictionary objects are ever cached, so a cache hit returns the same
                // instance each time. Numbers, arrays and other values are parsed anew on each
                // read.
                obj2 = this.GetCachedObject(buffer, table);
                if (obj2 != null)
                {
                    return obj2;
                }
                // The first out value, the referenced object number, lands in offset; it later
                // decides whether a bare dictionary gets wrapped and cached. The raw bytes are
                // fetched using data, the reference text as it was passed in.
                PdfTokenizer.ParseIndirectReference(data, out offset, out generation);
                buffer = this.ReadObjectBytes(data);
            }
            TokenKind ruleType = PdfTokenizer.GetTokenType(buffer);
            if (ruleType == TokenKind.Ev_Start_Of_Object)
            {
                byte[] buffer4 = PdfTokenizer.ParseObjectContent(buffer);
                if (buffer4 == null)
                {
                    return null;
                }
                ruleType = PdfTokenizer.GetTokenType(buffer4);
                if (ruleType == TokenKind.Ev_Double_Less_Than)
                {
                    int num7 = 0;
                    PdfStreamObject _streamObject = new PdfStreamObject();
                    // Caching before the dictionary is parsed means a reference back to this same
                    // object, met while parsing with resolve true, finds this instance instead of
                    // recursing without end.
                    this.CacheObject(buffer, _streamObject, table);
                    // The object and generation numbers come from the obj header at the front of
                    // buffer.
                    _streamObject.SetObjectId(PdfTokenizer.ParseInt(buffer, out num7));
                    _streamObject.SetGeneration(PdfTokenizer.ParseInt(buffer, num7, out num7));
                    _streamObject.SetDictionary(this.ReadObject(buffer4, _streamObject.GetObjectId(), _streamObject.GetGeneration(), resolve, table) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary);
                    // /Length may be direct or indirect, and an indirect one is always read
                    // through the document table. Stream bytes are extracted only for a positive
                    // length, so a zero or missing length leaves the object with just a
                    // dictionary.
                    if (_streamObject.GetDictionary()["/Length"] != null)
                    {
                        PdfNumber ret3 = _streamObject.GetDictionary()["/Length"] as PdfNumber;
                        if (ret3 == null)
                        {
                            PdfIndirectReference ret4 = _streamObject.GetDictionary()["/Length"] as PdfIndirectReference;
                            if (ret4 != null)
                            {
                                ret3 = this.ReadObject(ret4, true) as PdfNumber;
                            }
                        }
                        if ((ret3 != null) && (ret3.Value > 0.0))
                        {
                            _streamObject.SetRawStream(PdfTokenizer.ExtractStreamData(buffer, (int)ret3.Value));
                            // Metadata streams stay undecrypted when the handler's EncryptMetadata
                            // is false. Every other stream goes through Decrypt with this object's
                            // own number and generation.
                            StandardSecurityHandler _securityManager = this.securityManager;
                            if (_securityManager != null)
                            {
                                string str = _streamObject.GetDictionary().GetObjectText("/Type", "");
                                if ((str == "/Metadata") && !_securityManager.EncryptMetadata)
                                {
                                    _securityManager = null;
                                }
                            }
                            _streamObject.SetRawStream(StreamDecoder.Decrypt(_securityManager,
                            (int)_streamObject.GetObjectId(),
                            (int)_streamObject.GetGeneration(), _streamObject.GetRawStream()));
                        }
                    }
                    obj2 = _streamObject;
                    return obj2;
                }
                // Non-dictionary content of an indirect object, such as a number or an array, is
                // parsed with the same numbers and is not cached.
                obj2 = this.ReadObject(buffer4, objectNumber, generationNumber, resolve, table);
                return obj2;
            }
            switch (ruleType)
            {
                // Each element of the array is parsed recursively. A reference element is either
                // read, when resolve is true, or kept as a PdfIndirectReference. Elements that
                // parse to null are dropped, so the result can be shorter than the source array.
                case TokenKind.Ev_Literal_Open:
                {
                    ArrayList list = PdfTokenizer.ParseArrayTokens(buffer);
                    List<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject> lstObjects = new List<GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        byte[] buffer4 = (byte[])list[i];
                        if (PdfTokenizer.IsIndirectReference(buffer4))
                        {
                            int num10 = 0;
                            int gen = 0;
                            PdfTokenizer.ParseIndirectReference(buffer4, out num10, out gen);
                            if (resolve)
                            {
                                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.ReadObject(buffer4, num10, gen, resolve, table);
                                if (obj3 != null)
                                {
                                    lstObjects.Add(obj3);
                                }
                                continue;
                            }
                            lstObjects.Add(new PdfIndirectReference(num10, gen));
                            continue;
                        }
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj4 = this.ReadObject(buffer4, objectNumber, generationNumber, resolve, table);
                        if (obj4 != null)
                        {
                            lstObjects.Add(obj4);
                        }
                    }
                    obj2 = new PdfArray(lstObjects);
                    break;
                }
                case TokenKind.Ev_Boolean_Value:
                    {
                        bool boolean;
                        // Any text other than exactly true parses as false.
                        boolean = System.Text.Encoding.ASCII.GetString(buffer) == "true";
                        obj2 = new PdfBoolean(boolean);
                        break;
                    }
                // Handles a bare dictionary. offset is positive only when this call began from a
                // reference whose bytes start directly with the dictionary, as for an object taken
                // from an object stream, which has no obj header. That dictionary is wrapped in a
                // PdfStreamObject and cached under the reference's number before its entries are
                // parsed.
                case TokenKind.Ev_Double_Less_Than:
                    {
                        PdfStreamObject streamObject = null;
                        Hashtable entries = new Hashtable();
                        obj2 = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary(entries);
                        if (offset > 0)
                        {
                            streamObject = new PdfStreamObject(obj2 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary);
                            streamObject.SetObjectId(offset);
                            streamObject.SetGeneration(generation);
                            this.CacheObject(data, streamObject, table);
                        }
                        PdfDictionary parsed = PdfTokenizer.ParseKeyValuePairs(buffer, null);
                        bool resolveEntries = resolve;
                        foreach (DictionaryEntry entry in parsed.GetEntries())
                        {
                            string key = (string)entry.Key;
                            // /EF under /Names is read without resolution unless embedded files
                            // are kept. resolve is restored from resolveEntries for every other
                            // key, so the switch does not carry over to the following entries.
                            if ((key == "/EF") && this.resolvingNames && !this.keepEmbeddedFiles)
                            {
                                resolve = false;
                            }
                            else
                            {
                                resolve = resolveEntries;
                            }
                            byte[] valueBytes = (byte[])entry.Value;
                            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject value = null;
                            if (PdfTokenizer.IsIndirectReference(valueBytes))
                            {
                                int refNumber = 0;
                                int refGeneration = 0;
                                PdfTokenizer.ParseIndirectReference(valueBytes, out refNumber, out refGeneration);
                                if (resolve)
                                {
                                    value = this.ReadObject(valueBytes, refNumber, refGeneration, resolve, table);
                                }
                                else
                                {
                                    value = new PdfIndirectReference(refNumber, refGeneration);
                                }
                            }
                            else
                            {
                                value = this.ReadObject(valueBytes, objectNumber, generationNumber, resolve, table);
                            }
                            // Entries whose value fails to parse are left out, and each kept key
                            // goes through DecodeName before it is stored.
                            if (value != null)
                            {
                                key = StreamDecoder.DecodeName(key);
                                entries[key] = value;
                            }
                        }
                        if (streamObject != null)
                        {
                            obj2 = streamObject;
                        }
                        break;
                    }
                case TokenKind.Ev_Literal_Name:
                    {
                        string name;
                        name = System.Text.Encoding.ASCII.GetString(buffer);
                        obj2 = new PdfName(name);
                        break;
                    }
                case TokenKind.Ev_Null_Value:
                    {
                        obj2 = new PdfNull();
                        break;
                    }
                case TokenKind.Ev_Numerical_Value:
                    {
                        string str2 = System.Text.Encoding.ASCII.GetString(buffer);
                        double num14 = 0.0;
                        // Parsed with NumberStyles.Number in the invariant culture; text that does
                        // not parse yields 0.
                        double.TryParse(str2, NumberStyles.Number, CultureInfo.InvariantCulture, out num14);
                        obj2 = new PdfNumber(num14);
                        break;
                    }
                case TokenKind.Ev_Literal_String:
                    {
                        // DecryptString drops the token's first byte and decrypts under the
                        // enclosing object's numbers. Both the decoded text and the raw bytes are
                        // kept; ProcessTrailer reads the raw bytes of /ID.
                        byte[] str3 = this.DecryptString(buffer, "", (int)objectNumber, (int)generationNumber);
                        obj2 = new PdfString(DateFormatter.DecodeText(str3));
                        (obj2 as PdfString).SetRawBytes(str3);
                        break;
                    }
            }
            return obj2;
        }
        /// <summary>
        /// Resolves the single entry key. A reference is replaced by its fully resolved object,
        /// top-level references in an array are replaced in place, and a nested dictionary is
        /// resolved entirely. A reference that reads as null is left as it was, and a missing key
        /// does nothing.
        /// </summary>
        internal void ResolveDictionary(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary, string key)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = dictionary[key];
            if (obj2 != null)
            {
                PdfIndirectReference ret2 = obj2 as PdfIndirectReference;
                if (ret2 != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3 = this.ReadObject(ret2, true, this.objectTable);
                    if (obj3 == null)
                    {
                        return;
                    }
                    dictionary[key] = obj3;
                    return;
                }
                else
                {
                    PdfArray fd = obj2 as PdfArray;
                    if (fd != null)
                    {
                        for (int i = 0; i < fd.Length; i++)
                        {
                            ret2 = fd[i] as PdfIndirectReference;
                            if (ret2 != null)
                            {
                                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj4 = this.ReadObject(ret2, true, this.objectTable);
                                if (obj4 != null)
                                {
                                    fd[i] = obj4;
                                }
                            }
                        }
                    }
                    else
                    {
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = obj2 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                        if (dr != null)
                        {
                            this.ResolveDictionary(dr);
                        }
                    }
                }
                dictionary[key] = obj2;
            }
        }
        /// <summary>
        /// Resolves every entry in place, recursively. References go through LoadObject, which also
        /// resolves what the loaded object refers to, except for /EF under /Names when embedded
        /// files are not kept. Arrays go to ResolveArray and nested dictionaries recurse here.
        /// Replacing values does not change the key set, so iterating over GetKeys stays valid.
        /// </summary>
        private void ResolveDictionary(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary)
        {
            bool flag = true;
            string[] keys = dictionary.GetKeys();
            foreach (string str in keys)
            {
                if ((str == "/EF") && (this.resolvingNames && !this.keepEmbeddedFiles))
                {
                    flag = false;
                }
                else
                {
                    flag = true;
                }
                PdfIndirectReference refValue = dictionary[str] as PdfIndirectReference;
                if (refValue != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfObject val = this.LoadObject(refValue, flag);
                    if (val != null)
                    {
                        dictionary[str] = val;
                    }
                    continue;
                }
                PdfArray fd = dictionary[str] as PdfArray;
                if (fd != null)
                {
                    this.ResolveArray(fd);
                    continue;
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = dictionary[str] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                if (dr != null)
                {
                    this.ResolveDictionary(dr);
                }
            }
        }
        /// <summary>
        /// Walks from the end, so that RemoveAt, used when a reference reads as null, never shifts
        /// an item still to be visited. Example: in [ref 4, ref 9] with 9 missing, index 1 is
        /// removed first and ref 4 is still at index 0.
        /// </summary>
        private void ResolveArray(PdfArray array)
        {
            for (int i = array.Length - 1; i >= 0; i--)
            {
                PdfIndirectReference refValue = array[i] as PdfIndirectReference;
                if (refValue != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfObject val = this.ReadObject(refValue, true);
                    if (val != null)
                    {
                        array[i] = val;
                    }
                    else
                    {
                        array.RemoveAt(i);
                    }
                    continue;
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = array[i] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                if (dr != null)
                {
                    this.ResolveDictionary(dr);
                    continue;
                }
                PdfArray fd = array[i] as PdfArray;
                if (fd != null)
                {
                    this.ResolveArray(fd);
                }
            }
        }

        /// <summary>
        /// The resolution pass used by ExtractPage. Objects are read through table, so they are
        /// cached there and not in objectTable. isPage marks the page dictionary itself, where
        /// /Annots gets special handling; nested dictionaries are processed with isPage false.
        /// </summary>
        private void ResolvePageDictionary(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary, Hashtable table, bool isPage)
        {
            bool flag = true;
            string[] keys = dictionary.GetKeys();
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                if ((key == "/EF") && (this.resolvingNames && !this.keepEmbeddedFiles))
                    flag = false;
                else
                    flag = true;

                PdfIndirectReference ret3 = dictionary[key] as PdfIndirectReference;
                if (ret3 != null)
                {
                    // An indirect /Annots is read without resolution. When the read returns
                    // something, i is stepped back so the same key is visited again, and the
                    // loaded array then goes through the array branch with annotation handling.
                    if (isPage && (key == "/Annots"))
                        flag = false;
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = this.ReadObject(ret3, flag, table);
                    if (obj2 != null)
                        dictionary[key] = obj2;
                    if ((isPage && (key == "/Annots")) && (obj2 != null))
                        i--;
                }
                else
                {
                    PdfArray arrayObject2 = dictionary[key] as PdfArray;
                    if (arrayObject2 != null)
                    {
                        // pageChilds is true only for the page's own /Annots array.
                        bool pageChilds = false;
                        if (isPage && (key == "/Annots"))
                            pageChilds = true;
                        for (int j = 0; j < arrayObject2.Length; j++)
                        {
                            this.ResolvePageArray(arrayObject2, table, pageChilds);
                        }
                    }
                    else
                    {
                        GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj = dictionary[key] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                        if (dictObj != null)
                        {
                            this.ResolvePageDictionary(dictObj, table, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces references in the array with loaded objects, fully resolved unless
        /// isAnnotations is set. Annotations are read unresolved and then lose /P, /A, /D and
        /// /Parent, which cuts their links back to the source page, actions, destinations and field
        /// tree. Only their /AP appearance entry is then loaded fully.
        /// </summary>
        private void ResolvePageArray(PdfArray array, Hashtable table, bool isAnnotations)
        {
            for (int i = 0; i < array.Length; i++)
            {
                PdfIndirectReference ret3 = array[i] as PdfIndirectReference;
                if (ret3 != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = this.ReadObject(ret3, !isAnnotations, table);
                    if (obj2 != null)
                    {
                        array[i] = obj2;
                    }
                    if (isAnnotations)
                    {
                        PdfStreamObject item = obj2 as PdfStreamObject;
                        if (item != null)
                        {
                            item.GetDictionary().Remove("/P");
                            item.GetDictionary().Remove("/A");
                            item.GetDictionary().Remove("/D");
                            item.GetDictionary().Remove("/Parent");
                            PdfIndirectReference ret4 = item.GetDictionary()["/AP"] as PdfIndirectReference;
                            if (ret4 != null)
                            {
                                obj2 = this.ReadObject(ret4, true, table);
                                if (obj2 != null)
                                {
                                    item.GetDictionary()["/AP"] = obj2;
                                }
                            }
                        }
                    }
                    continue;
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj = array[i] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                if (dictObj != null)
                {
                    this.ResolvePageDictionary(dictObj, table, false);
                    continue;
                }
                PdfArray nested = array[i] as PdfArray;
                if (nested != null)
                {
                    this.ResolvePageArray(nested, table, false);
                }
            }
        }
        /// <summary>
        /// The first integer in data is taken as the object number. Returns slot [2] of that
        /// number's entry in table, or null when there is no entry or nothing is cached yet.
        /// </summary>
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfObject GetCachedObject(byte[] data, Hashtable table)
        {
            int key = PdfTokenizer.ParseInt(data);
            string str = key.ToString(CultureInfo.InvariantCulture);
            object[] objArray = (object[])table[str];
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = (objArray != null) ? (objArray[2] as GARSALIX.Components.PDFEngine.PDFObjects.PdfObject) : null;
            if (obj2 == null)
            {
                return null;
            }
            return obj2;
        }
        /// <summary>
        /// Stores value in slot [2] of the entry for the first integer in data. When the number is
        /// new to table, an empty four-slot entry is created first, and its other slots stay null.
        /// </summary>
        private void CacheObject(byte[] data, GARSALIX.Components.PDFEngine.PDFObjects.PdfObject value, Hashtable table)
        {
            int key = PdfTokenizer.ParseInt(data);
            string str = key.ToString(CultureInfo.InvariantCulture);
            object[] objArray = (object[])table[str];
            if (objArray == null)
            {
                objArray = new object[4];
                table[str] = objArray;
            }
            objArray[2] = value;
        }
        /// <summary>
        /// Returns the string bytes without the token's first byte. They are decrypted under
        /// objectNumber and generationNumber unless objectTable gives the object offset 0 or a
        /// negative offset, meaning it lives inside an object stream; those strings are returned as
        /// read, because the object stream was decrypted as a whole when it was loaded. Example:
        /// entry [-12, 0, null, 3] gives flag false. A null data returns text encoded instead.
        /// </summary>
        private byte[] DecryptString(byte[] data, string text, int objectNumber, int generationNumber)
        {
            if (data == null)
            {
                return DateFormatter.EncodeText(text);
            }
            bool flag = true;
            object[] objArray = (object[])this.objectTable[objectNumber.ToString(CultureInfo.InvariantCulture)];
            if ((objArray != null) && (objArray[0] != null))
            {
                long num = (long)objArray[0];
                flag = num > 0L;
            }
            byte[] buffer = new byte[data.Length - 1];
            Array.Copy(data, 1, buffer, 0, buffer.Length);
            if (flag)
            {
                buffer = StreamDecoder.Decrypt(this.securityManager, objectNumber, generationNumber, buffer);
            }
            return buffer;
        }
        /// <summary>
        /// Returns the bytes of the entry at position index inside object stream streamNumber. The
        /// first time, the stream is read as object streamNumber, generation 0, decoded with its
        /// /Filter, and its header offsets are parsed using /N and /First. The resulting
        /// ObjectStream is cached in the objectStreams table, so later entries of the same stream
        /// are not decoded again.
        /// </summary>
        public byte[] ReadObjectStreamEntry(long streamNumber, int index)
        {
            ObjectStream srs = null;
            Hashtable htObjectStreams = (Hashtable)this.objectTable["objectStreams"];
            if (htObjectStreams[streamNumber.ToString(CultureInfo.InvariantCulture)] == null)
            {
                string str = streamNumber + " 0 R";
                PdfStreamObject obj2 = this.ReadObject(System.Text.Encoding.ASCII.GetBytes(str), streamNumber, 0L, true, this.objectTable) as PdfStreamObject;
                byte[] bytes = this.ReadObjectBytes(System.Text.Encoding.ASCII.GetBytes(str));
                byte[] buffer2 = PdfTokenizer.ParseObjectContent(bytes);
                PdfTokenizer.ParseKeyValuePairs(buffer2, null);
                srs = new ObjectStream();
                obj2.GetDictionary().GetInt("/Length", 0);
                srs.SetStreamType(obj2.GetDictionary().GetObjectText("/Filter", ""));
                srs.SetObjectCount(obj2.GetDictionary().GetInt("/N", -1));
                srs.SetFirstOffset(obj2.GetDictionary().GetInt("/First", -1));
                srs.SetData(StreamDecoder.Decode(obj2.GetRawStream(), srs.GetStreamType()));
                srs.ParseOffsets();
                htObjectStreams[streamNumber.ToString(CultureInfo.InvariantCulture)] = srs;
            }
            srs = (ObjectStream)htObjectStreams[streamNumber.ToString(CultureInfo.InvariantCulture)];
            return srs.GetObjectData(index);
        }

        private byte[] ReadObjectBytes(byte[] buffer)
        {
            return this.ReadObjectBytes(buffer, true);
        }
        /// <summary>
        /// Maps a reference to raw object bytes using objectTable. No entry, or an offset of 0,
        /// yields null; a positive offset is read from the file, and a negative offset names an
        /// object stream. Example: entry [-12, 0, null, 3] returns the object at index 3 of object
        /// stream 12. Input that is not a reference is returned unchanged.
        /// </summary>
        private byte[] ReadObjectBytes(byte[] data, bool useCache)
        {
            if (PdfTokenizer.IsIndirectReference(data))
            {
                int key = PdfTokenizer.ParseInt(data);
                string str = key.ToString(CultureInfo.InvariantCulture);
                object[] objArray = (object[])this.objectTable[str];
                if (objArray == null)
                {
                    return null;
                }
                long num3 = (long)objArray[0];
                if (num3 == 0L)
                {
                    return null;
                }
                if (num3 > 0L)
                {
                    return this.ReadObjectBytes(num3, useCache);
                }
                int num4 = (int)objArray[3];
                return this.ReadObjectStreamEntry(-num3, num4);
            }
            return data;
        }
        /// <summary>
        /// Finds where an object ends in one of two ways. With useCache, the sorted fileOffsets
        /// supplies the next larger known start, and everything up to it is read. For offsets [9,
        /// 120, 120, 300] and offset 120, the duplicate 120 is skipped and 180 bytes are returned.
        /// When the offset is not listed, or is the last one, BinarySearch plus one gives an index
        /// outside 1 to Length - 1, and the byte scan below is used instead.
        /// </summary>
        private byte[] ReadObjectBytes(long offset, bool useCache)
        {
            if (useCache)
            {
                long[] numArray = (long[])this.objectTable["fileOffsets"];
                int index = Array.BinarySearch(numArray, offset);
                index++;
                if ((index > 0) && (index < numArray.Length))
                {
                    long num2;
                    for (num2 = numArray[index++]; (index < numArray.Length) && (num2 == offset); num2 = numArray[index++])
                    {
                    }
                    this.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
                    return this.reader.ReadBytes((int)(num2 - offset));
                }
            }
            this.reader.BaseStream.Seek(offset, SeekOrigin.Begin);
            // The scan reads byte by byte into ms while keeping the last seven bytes in a sliding
            // window. It stops once the window ends in endobj, in any letter case, with a
            // whitespace or delimiter byte just before it, so a longer word that ends in endobj
            // does not end the object. Reaching the end of the stream returns whatever was read.
            byte num4 = 0xFF;
            byte[] bytes = new byte[7];
            int num5 = 0;

            MemoryStream ms = new MemoryStream();
            string str;
            try
            {
                do
                    {
                        num4 = this.reader.ReadByte();
                        ms.WriteByte(num4);
                        if (num5 == bytes.Length)
                        {
                            num5--;
                            for (int i = 1; i < bytes.Length; i++)
                            {
                                bytes[i - 1] = bytes[i];
                            }
                        }
                        bytes[num5] = num4;
                        num5++;
                        str = System.Text.Encoding.ASCII.GetString(bytes).Trim();
                    }
                    while (!((str.ToLower().EndsWith("endobj")) && ((PdfTokenizer.IsWhitespace(bytes[0]) || PdfTokenizer.IsDelimiter(bytes[0])))));
            }catch(Exception)
            {
                return ms.ToArray();
            }
            return ms.ToArray();
        }
        /// <summary>
        /// Looks for startxref within the last 1024 bytes of the file, or from the start of a
        /// shorter file. Returns the first run of up to ten digits after it, or -1 when the keyword
        /// is absent or the digits run to the end of the block read.
        /// </summary>
        private long FindStartXref()
        {
            int count = 0x400;
            byte[] bytes = new byte[10];
            this.reader.BaseStream.Seek(Math.Max(this.reader.BaseStream.Length - count, 0L), SeekOrigin.Begin);
            byte[] buffer = this.reader.ReadBytes(count);
            int index = ByteSequenceSearch.IndexOf(System.Text.Encoding.ASCII.GetBytes("startxref"), buffer);
            if (index != -1)
            {
                for (int i = index + 9; i < count; i++)
                {
                    if ((buffer[i] >= 0x30) && (buffer[i] <= 0x39))
                    {
                        int length = 0;
                        bytes[length++] = buffer[i++];
                        while ((length < bytes.Length) && ((i < count) && ((buffer[i] >= 0x30) && (buffer[i] <= 0x39))))
                        {
                            bytes[length++] = buffer[i++];
                        }
                        if (i >= count)
                            return -1;
                        string s = System.Text.Encoding.ASCII.GetString(bytes, 0, length);
                        return long.Parse(s);
                    }
                }
            }
            return -1L;
        }
        /// <summary>
        /// Returns the next run of bytes above 0x20, skipping leading whitespace and consuming the
        /// whitespace that ends the token. A &lt; is never consumed: it ends a token in progress,
        /// and when it is the first byte met the result is null, as it also is at end of stream.
        /// Example: for trailer&lt;&lt; the token is trailer and the reader stays on the first
        /// &lt;.
        /// </summary>
        private string ReadToken(BinaryReader input)
        {
            byte[] buffer = new byte[0x800];
            int index = 0;
            while (true)
            {
                int num2 = input.PeekChar();
                if (num2 == -1)
                {
                    break;
                }
                if ((num2 <= 0x20) || (num2 == 60))
                {
                    if (num2 <= 0x20)
                    {
                        input.ReadByte();
                    }
                    if (index > 0)
                    {
                        break;
                    }
                    if (num2 != 60)
                    {
                        continue;
                    }
                    if (index != 0)
                    {
                        continue;
                    }
                    break;
                }
                num2 = input.ReadByte();
                buffer[index] = (byte)num2;
                index++;
            }
            if (index <= 0) return null;
            return System.Text.Encoding.ASCII.GetString(buffer, 0, index);
        }
        /// <summary>
        /// Returns one line without its terminator, accepting LF, CR or CR LF. A line longer than
        /// 1024 bytes is cut there, and the rest is read as the next line. Bytes are decoded as
        /// windows-1252. At end of stream the method returns null, even when part of an
        /// unterminated last line was already read.
        /// </summary>
        private string ReadLine(BinaryReader input)
        {
            byte[] buffer = new byte[0x400];
            int index = 0;

            try
            {
                buffer[index] = input.ReadByte();
                while (buffer[index] != 10 && buffer[index] != 13)
                {
                    index++;
                    if (index >= buffer.Length)
                    {
                        break;
                    }
                    buffer[index] = input.ReadByte();
                }
                if ((index < buffer.Length) && ((buffer[index] == 13) && (input.PeekChar() == 10)))
                {
                    input.ReadByte();
                }
                return System.Text.Encoding.GetEncoding("windows-1252").GetString(buffer, 0, index);
            }catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the chain of xref sections from startxref through each /Prev, newest first.
        /// visitedSections stops a chain that points back to an offset already read. Returns false,
        /// which sends Parse to RebuildXref, when startxref is missing, when any section throws, or
        /// when two distinct sorted offsets lie under 16 bytes apart, such as 100 and 110.
        /// </summary>
        private bool ReadXrefTable()
        {
            bool flag = false;
            this.xrefOffset = this.FindStartXref();
            if (this.xrefOffset == -1L)
                return flag;
            try
            {
                HashSet<long> visitedSections = new HashSet<long>();
                while (visitedSections.Add(this.xrefOffset) && ReadXrefSection()) { }
                flag = true;
                // fileOffsets now holds every section start and every in-use object offset.
                // Sorting is needed before the gap check and for the later binary searches.
                long[] numArray = (long[])this.objectTable["fileOffsets"];
                Array.Sort<long>(numArray);
                for (int i = 0; i < (numArray.Length - 1); i++)
                {
                    long num2 = numArray[i + 1] - numArray[i];
                    if ((num2 > 0L) && (num2 < 0x10))
                    {
                        flag = false;
                        break;
                    }
                }
            }
            catch
            {
                flag = false;
            }

            return flag;
        }
        /// <summary>
        /// Recovery path that reads the whole file into memory and checks the start of every line.
        /// A line starting with n g obj records the entry for n with that offset and generation,
        /// overwriting any earlier one, so the last occurrence in the file wins. A header that does
        /// not begin a line is not found. A trailer line followed by &lt;&lt; has its dictionary
        /// parsed.
        /// </summary>
        private bool RebuildXref()
        {
            this.reader.BaseStream.Seek(0L, SeekOrigin.Begin);
            byte[] buffer = this.reader.ReadBytes((int)this.reader.BaseStream.Length);
            List<long> list = new List<long>();
            List<object> list2 = new List<object>();
            bool flag = false;
            int offset = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            while (num2 < buffer.Length)
            {
                while ((num2 < buffer.Length) && ((buffer[num2] == 10) || (buffer[num2] == 13)))
                {
                    num2++;
                }
                if (num2 < buffer.Length)
                {
                    offset = num2;
                    TokenKind rule = PdfTokenizer.GetTokenType(buffer, num2, 0);
                    if (rule == TokenKind.Ev_Start_Of_Object)
                    {
                        num3 = PdfTokenizer.ParseInt(buffer, num2, out num2);
                        num4 = PdfTokenizer.ParseInt(buffer, num2, out num2);
                        object[] objArray = new object[4];
                        this.objectTable[num3.ToString(CultureInfo.InvariantCulture)] = objArray;
                        objArray[0] = (long)offset;
                        objArray[1] = num4;
                        objArray[2] = null;
                        objArray[3] = null;
                        list.Add((long)offset);
                    }
                    if (rule == TokenKind.Ev_Trailer)
                    {
                        PdfTokenizer.ParseToken(buffer, num2, out num2);
                        rule = PdfTokenizer.GetTokenType(buffer, num2, 0);
                        if (rule == TokenKind.Ev_Double_Less_Than)
                        {
                            // The trailer's own offset joins fileOffsets, so the raw read of the
                            // last object before it stops there.
                            byte[] item = PdfTokenizer.ParseDictionaryToken(buffer, num2, out num2);
                            list2.Add(item);
                            list.Add((long)offset);
                        }
                    }
                    while (((num2 < buffer.Length) && (buffer[num2] != 10)) && (buffer[num2] != 13))
                    {
                        num2++;
                    }
                }
            }
            long[] array = list.ToArray();
            Array.Sort<long>(array);
            this.objectTable["fileOffsets"] = array;
            // Trailers are processed in file order, but ProcessTrailer never replaces a /Root or
            // /Info already set. The method returns true only if a trailer keyword was found, so a
            // file whose trailer lives only in an xref stream cannot be rebuilt.
            if (list2.Count > 0)
            {
                num2 = 0;
                while (num2 < list2.Count)
                {
                    byte[] buffer3 = (byte[])list2[num2];
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = this.ReadObject(buffer3, 0L, 0L, false) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    this.ProcessTrailer(dr);
                    num2++;
                }
                this.rebuiltXref = true;
                return true;
            }
            return flag;
        }
        /// <summary>
        /// Reads one xref section at xrefOffset and returns true when its trailer has /Prev,
        /// meaning an older section follows. The section's own offset is added to fileOffsets
        /// first, so the raw read of the object just before it stops there. A section that does not
        /// start with xref but has an n g obj header is handed to ReadXrefStream; anything else
        /// throws.
        /// </summary>
        private bool ReadXrefSection()
        {
            bool flag = false;
            long[] numArray2;
            long[] numArray = (long[])this.objectTable["fileOffsets"];
            if (numArray != null)
            {
                numArray2 = new long[numArray.Length + 1];
                numArray2[0] = this.xrefOffset;
                Array.Copy(numArray, 0, numArray2, 1, numArray.Length);
                numArray = numArray2;
                numArray2 = null;
            }
            else
            {
                numArray2 = new long[] { this.xrefOffset };
                numArray = numArray2;
            }
            this.objectTable["fileOffsets"] = numArray;
            this.reader.BaseStream.Seek(this.xrefOffset, SeekOrigin.Begin);
            string line = this.ReadToken(this.reader).Trim();
            while (line == "")
                line = this.ReadToken(this.reader).Trim();
            if (!line.StartsWith("xref"))
            {
                string str2 = this.ReadToken(this.reader);
                string str3 = this.ReadToken(this.reader);
                string s = line + " " + str2 + " " + str3;
                if (new Regex(@"\d+\s+\d+\s+obj", RegexOptions.None).IsMatch(s))
                {
                    return this.ReadXrefStream();
                }
                else
                    throw new PdfParseException(@"Damaged pdf file. ""xref"" tag not found.");
            }
            int num2 = 0;
            int num3 = 0;
            // Each pair of tokens gives a subsection's first object number (num3) and entry count
            // (num2), until the trailer keyword appears. A non-numeric token throws
            // PdfParseException.
            while (true)
            {
                string line2 = this.ReadToken(this.reader);
                if (line2.StartsWith("trailer"))
                {
                    string str4 = "";
                    if (line.EndsWith("<<"))
                    {
                        str4 = "<<";
                    }
                    if (line.IndexOf(">>") != -1)
                    {
                        int startIndex = line.IndexOf("<<");
                        int num7 = line.IndexOf(">>");
                        str4 = line.Substring(startIndex, (num7 - startIndex) + 2);
                    }
                    // ReadTrailer continues from the reader's current position, right after the
                    // trailer token.
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary objDict = this.ReadTrailer(str4);
                    flag = this.ProcessTrailer(objDict);
                    break;
                }
                try
                {
                    num3 = int.Parse(line2);
                    line2 = this.ReadToken(this.reader);
                    num2 = int.Parse(line2);
                }
                catch (Exception exception)
                {
                    throw new PdfParseException("Invalid xref counter line. Error: " + exception.Message + "; Line value: " + line);
                }
                this.ReadXrefEntries(num3, num2);
                this.xrefEntryCount += num2;
            }
            return flag;
        }
        /// <summary>
        /// Reads count fixed 20-byte entries. An entry goes into objectTable only when its object
        /// has no entry yet; since sections arrive newest first, the newest entry for each object
        /// wins. Only in-use entries with a non-zero offset inside the file are stored, and free
        /// entries are skipped.
        /// </summary>
        private void ReadXrefEntries(int firstObject, int count)
        {
            while (this.reader.PeekChar() <= 0x20)
            {
                this.reader.ReadByte();
            }
            int num = 20;
            // The count is checked against the bytes left before anything is read, so a corrupt
            // count throws instead of running past the end. For example, 1000 entries need 20000
            // bytes.
            if ((count < 0) || (((long)count * num) > (this.reader.BaseStream.Length - this.reader.BaseStream.Position)))
            {
                throw new PdfParseException("Invalid xref entry count.");
            }
            byte[] buffer = this.reader.ReadBytes(count * num);
            int index = 0;
            int num3 = 0;
            int num4 = 0;
            List<long> list = new List<long>();
            for (int i = firstObject; i < (firstObject + count); i++)
            {
                string str = System.Text.Encoding.ASCII.GetString(buffer, index, num).Trim();
                // When the first entry of a subsection that does not start at 0 reads 0000000000
                // 65535 f, the whole subsection is shifted down by one. Example: a subsection
                // header of 1 4 with that first entry maps its entries to objects 0, 1, 2 and 3.
                if (((str == "0000000000 65535 f") && (i != 0)) && (i == firstObject))
                {
                    num4 = 1;
                }
                num3 = i - num4;
                int num5 = index;
                object[] objArray = (object[])this.objectTable[num3.ToString(CultureInfo.InvariantCulture)];
                if (objArray == null)
                {
                    try
                    {
                        // The first field is parsed as the offset and the second as the
                        // generation. The next non-space byte must then be n (0x6E) for the entry
                        // to count as in use.
                        double num6 = PdfTokenizer.ParseRealToken(buffer, num5, out num5);
                        int num7 = PdfTokenizer.ParseInt(buffer, num5, out num5);
                        while (PdfTokenizer.IsWhitespace(buffer[num5]))
                        {
                            num5++;
                        }
                        if (((buffer[num5] == 110) && (num6 != 0.0)) && (num6 < this.reader.BaseStream.Length))
                        {
                            objArray = new object[4];
                            this.objectTable[num3.ToString(CultureInfo.InvariantCulture)] = objArray;
                            objArray[0] = (long)num6;
                            objArray[1] = num7;
                            objArray[2] = null;
                            objArray[3] = null;
                            list.Add((long)((int)num6));
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new PdfParseException("Invalid xref offset line. Error: " + exception.Message);
                    }
                }
                index += num;
            }
            // The new offsets are merged into fileOffsets, and the whole array is re-sorted so the
            // binary search in ReadObjectBytes stays valid.
            long[] array = new long[0];
            if (this.objectTable["fileOffsets"] != null)
            {
                array = (long[])this.objectTable["fileOffsets"];
            }
            long[] numArray2 = list.ToArray();
            long[] destinationArray = new long[array.Length + numArray2.Length];
            Array.Copy(array, 0, destinationArray, 0, array.Length);
            Array.Copy(numArray2, 0, destinationArray, array.Length, numArray2.Length);
            Array.Sort<long>(destinationArray);
            this.objectTable["fileOffsets"] = destinationArray;
        }
        /// <summary>
        /// Collects the trailer dictionary from the reader, starting from start, by counting
        /// &lt;&lt; and &gt;&gt; pairs and stopping when the depth returns to zero. Pairs inside a
        /// literal string, tracked by ( and ) not preceded by a backslash, are not counted.
        /// Example: &lt;&lt; /Root 1 0 R /Info &lt;&lt; &gt;&gt; &gt;&gt; reaches depth 2 and ends
        /// at the final &gt;&gt;. Read errors, including end of stream, become PdfParseException
        /// carrying the bytes read so far.
        /// </summary>
        private GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary ReadTrailer(string start)
        {
            MemoryStream ms = new MemoryStream();
            if (start != "")
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(start);
                ms.Write(bytes, 0, bytes.Length);
            }
            int num = 0;
            bool flag = false;
            byte num2 = 0;
            try
            {
                while (!start.EndsWith(">>"))
                {
                    byte num3 = this.reader.ReadByte();
                    ms.WriteByte(num3);
                    if ((num3 == 40) && (num2 != 0x5c))
                    {
                        flag = true;
                    }
                    if ((num3 == 0x29) && (num2 != 0x5c))
                    {
                        flag = false;
                    }
                    if (num3 == 60)
                    {
                        num3 = this.reader.ReadByte();
                        ms.WriteByte(num3);
                        if ((num3 == 60) && !flag)
                        {
                            num++;
                        }
                    }
                    if (num3 == 0x3e)
                    {
                        num3 = this.reader.ReadByte();
                        ms.WriteByte(num3);
                        if ((num3 == 0x3e) && !flag)
                        {
                            num--;
                            if (num == 0) break;
                        }
                    }
                    num2 = num3;
                }
            }catch(Exception ex)
            {
                throw new PdfParseException("Can not read file trailer. Exception: " + ex.Message + "\r\nTrailer data: " + System.Text.Encoding.ASCII.GetString(ms.ToArray()));
            }
            // The collected bytes are parsed with object numbers 0 and 0 and without resolution,
            // so references stay PdfIndirectReference values.
            return this.ReadObject(ms.ToArray(), 0L, 0L, false) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
        }
        /// <summary>
        /// Applies what one trailer dictionary, or xref stream dictionary, contributes. /Encrypt,
        /// given by reference or directly, replaces encryptObject, and the raw bytes of the first
        /// /ID element become fileId for key derivation. /Root and /Info are taken only while still
        /// unset, which keeps the newest ones when sections are read newest first. A /Prev moves
        /// xrefOffset to the older section and makes the result true, which keeps the ReadXrefTable
        /// loop going.
        /// </summary>
        private bool ProcessTrailer(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary trailer)
        {
            bool flag = false;
            if (trailer["/Encrypt"] != null)
            {
                this.encryptObject = trailer["/Encrypt"] as PdfIndirectReference;
                if (this.encryptObject == null)
                {
                    this.encryptObject = trailer["/Encrypt"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                }
                if (this.encryptObject != null)
                {
                    PdfArray fd = trailer["/ID"] as PdfArray;
                    if (fd != null)
                    {
                        this.fileId = (fd[0] as PdfString).GetRawBytes();
                    }
                }
            }
            if (rootReference == null)
            {
                this.rootReference = trailer["/Root"] as PdfIndirectReference;
            }
            if (trailer["/Prev"] != null)
            {
                this.xrefOffset = trailer.GetInt("/Prev", 0);
                flag = true;
            }
            if (this.infoReference == null)
            {
                this.infoReference = trailer["/Info"] as PdfIndirectReference;
            }
            return flag;
        }
        /// <summary>
        /// Loads one node of the page tree and, for intermediate nodes, its kids recursively. Each
        /// node is returned as a PdfStreamObject, even when the file holds a plain dictionary.
        /// Every loaded kid gets /Parent set to its parent node object, which CollectPages later
        /// follows for inherited attributes. A node without /Type becomes /Pages when it has /Kids,
        /// and /Page otherwise.
        /// </summary>
        private PdfStreamObject LoadPageTree(PdfIndirectReference reference, PdfStreamObject parent)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj2 = this.ReadObject(reference, false);
            if (obj2 == null)
            {
                return null;
            }
            PdfStreamObject item = obj2 as PdfStreamObject;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dr = null;
            if (item == null)
            {
                dr = obj2 as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                item = new PdfStreamObject(dr);
            }else
                dr = item.GetDictionary();
            if (parent != null)
            {
                dr["/Parent"] = parent;
            }
            string str = dr.GetObjectText("/Type", "");
            if (str.Length == 0)
            {
                if (dr["/Kids"] != null)
                {
                    str = "/Pages";
                    dr.SetName("/Type", "/Pages");
                }
                else
                {
                    str = "/Page";
                    dr.SetName("/Type", "/Page");
                }
            }
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject obj3;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary;
            PdfIndirectReference ret4;
            PdfArray fd;
            PdfIndirectReference ret3;
            // /Pages is tested before /Page because /Pages also starts with /Page.
            if (str.StartsWith("/Pages"))
            {
                obj3 = dr["/Kids"];
                if (obj3 == null)
                {
                    throw new PdfParseException("Invalid pdf object. The key \"Kids\" does not exist in \"Pages\" object.");
                }
                PdfIndirectReference ref2;
                // An indirect /Kids array is read here. Inheritable /Resources, /MediaBox,
                // /CropBox and /Rotate given by reference are replaced with their resolved values,
                // and a direct /Resources dictionary is resolved in place.
                if (obj3 is PdfIndirectReference)
                obj3 = this.ReadObject(obj3 as PdfIndirectReference, false);
                if (dr["/Resources"] != null)
                {
                    ref2 = dr["/Resources"] as PdfIndirectReference;
                    if (ref2 != null)
                    {
                        dr["/Resources"] = this.ReadObject(ref2, true);
                    }
                    else
                    {
                        dictionary = dr["/Resources"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                        if (dictionary != null)
                        {
                            this.ResolveDictionary(dictionary);
                        }
                    }
                }
                if (dr["/MediaBox"] != null)
                {
                    ret4 = dr["/MediaBox"] as PdfIndirectReference;
                    if (ret4 != null)
                    {
                        dr["/MediaBox"] = this.ReadObject(ret4, true);
                    }
                    else
                    {
                        fd = dr["/MediaBox"] as PdfArray;
                        if (fd != null)
                        {
                            dr["/MediaBox"] = fd;
                        }
                    }
                }
                if (dr["/CropBox"] != null)
                {
                    ret3 = dr["/CropBox"] as PdfIndirectReference;
                    if (ret3 != null)
                    {
                        dr["/CropBox"] = this.ReadObject(ret3, true);
                    }
                    else
                    {
                        fd = dr["/CropBox"] as PdfArray;
                        if (fd != null)
                        {
                            dr["/CropBox"] = fd;
                        }
                    }
                }
                if (dr["/Rotate"] != null)
                {
                    PdfIndirectReference reFer3 = dr["/Rotate"] as PdfIndirectReference;
                    if (reFer3 != null)
                    {
                        dr["/Rotate"] = this.ReadObject(reFer3, true);
                    }
                    else
                    {
                        PdfNumber num = dr["/Rotate"] as PdfNumber;
                        if (num != null)
                        {
                            dr["/Rotate"] = num;
                        }
                    }
                }
                // The node's number stays in pageTreeReferences while its kids load, so a kid
                // pointing back to any node on the current path stays a reference. A kid that is
                // already a loaded object is also left alone. The finally block removes the number
                // even when loading throws.
                PdfArray arrayObject2 = obj3 as PdfArray;
                int objectNumber = reference.GetObjectNumber();
                this.pageTreeReferences.Add(objectNumber);
                try
                {
                    for (int i = 0; i < arrayObject2.Length; i++)
                    {
                        PdfIndirectReference ret5 = arrayObject2[i] as PdfIndirectReference;
                        if ((ret5 != null) && !this.pageTreeReferences.Contains(ret5.GetObjectNumber()))
                        {
                            arrayObject2[i] = this.LoadPageTree(ret5, item);
                        }
                    }
                }
                finally
                {
                    this.pageTreeReferences.Remove(objectNumber);
                }
            }
            else if (str.StartsWith("/Page"))
            {
                // For a leaf page, only an indirect /Rotate is resolved here; the page's other
                // entries load when the page is used.
                ret4 = dr["/Rotate"] as PdfIndirectReference;
                if (ret4 != null)
                {
                    dr["/Rotate"] = this.ReadObject(ret4, true);
                }
            }
            return item;
        }
        /// <summary>
        /// Depth-first walk that appends leaf pages to pages in document order. A node counts as
        /// intermediate when its /Type is /Pages or it has /Kids. Kids are taken as loaded objects
        /// or read from references, and a kid already on the current path is skipped by identity,
        /// which ends cycles. Nodes that are neither intermediate nor /Page are ignored.
        /// </summary>
        private void CollectPages(PdfStreamObject node)
        {
            string str = node.GetDictionary().GetObjectText("/Type", "");
            if ((str == "/Pages") || (node.GetDictionary()["/Kids"] != null))
            {
                PdfArray fd = node.GetDictionary()["/Kids"] as PdfArray;
                if (fd == null)
                {
                    PdfIndirectReference reFer = node.GetDictionary()["/Kids"] as PdfIndirectReference;
                    if (reFer != null)
                    {
                        fd = this.ReadObject(reFer, false) as PdfArray;
                    }
                }
                this.pageTreePath.Add(node);
                try
                {
                    for (int i = 0; i < fd.Length; i++)
                    {
                        node = fd[i] as PdfStreamObject;
                        if (node == null)
                        {
                            PdfIndirectReference ret3 = fd[i] as PdfIndirectReference;
                            if (ret3 != null)
                            {
                                node = this.ReadObject(ret3, false) as PdfStreamObject;
                            }
                        }
                        if ((node != null) && !this.IsOnPageTreePath(node))
                        {
                            this.CollectPages(node);
                        }
                    }
                }
                finally
                {
                    this.pageTreePath.RemoveAt(this.pageTreePath.Count - 1);
                }
            }
            else if (str == "/Page")
            {
                // A page missing /MediaBox, /CropBox, /Rotate or /Resources takes the value from
                // the nearest ancestor along the /Parent chain that has it. This has to happen
                // before Parse flattens the tree, because the intermediate nodes are no longer
                // reachable from the pages afterwards.
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject mediaBox;
                if (node.GetDictionary()["/MediaBox"] == null)
                {
                    for (mediaBox = node.GetDictionary()["/Parent"] as PdfStreamObject; mediaBox != null; mediaBox = (mediaBox as PdfStreamObject).GetDictionary()["/Parent"] as PdfStreamObject)
                    {
                        if ((mediaBox as PdfStreamObject).GetDictionary()["/MediaBox"] != null)
                        {
                            node.GetDictionary()["/MediaBox"] = (mediaBox as PdfStreamObject).GetDictionary()["/MediaBox"];
                            break;
                        }
                    }
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject cropBox;
                if (node.GetDictionary()["/CropBox"] == null)
                {
                    for (cropBox = node.GetDictionary()["/Parent"] as PdfStreamObject; cropBox != null; cropBox = (cropBox as PdfStreamObject).GetDictionary()["/Parent"] as PdfStreamObject)
                    {
                        if ((cropBox as PdfStreamObject).GetDictionary()["/CropBox"] != null)
                        {
                            node.GetDictionary()["/CropBox"] = (cropBox as PdfStreamObject).GetDictionary()["/CropBox"];
                            break;
                        }
                    }
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject mediaBox3;
                if (node.GetDictionary()["/Rotate"] == null)
                {
                    for (mediaBox3 = node.GetDictionary()["/Parent"] as PdfStreamObject; mediaBox3 != null; mediaBox3 = (mediaBox3 as PdfStreamObject).GetDictionary()["/Parent"] as PdfStreamObject)
                    {
                        if ((mediaBox3 as PdfStreamObject).GetDictionary()["/Rotate"] != null)
                        {
                            node.GetDictionary()["/Rotate"] = (mediaBox3 as PdfStreamObject).GetDictionary()["/Rotate"];
                            break;
                        }
                    }
                }
                GARSALIX.Components.PDFEngine.PDFObjects.PdfObject resources;
                if (node.GetDictionary()["/Resources"] == null)
                {
                    for (resources = node.GetDictionary()["/Parent"] as PdfStreamObject; resources != null; resources = (resources as PdfStreamObject).GetDictionary()["/Parent"] as PdfStreamObject)
                    {
                        if ((resources as PdfStreamObject).GetDictionary()["/Resources"] != null)
                        {
                            node.GetDictionary()["/Resources"] = (resources as PdfStreamObject).GetDictionary()["/Resources"];
                            break;
                        }
                    }
                }
                // An indirect /MediaBox or /CropBox, whether inherited or the page's own, is read
                // so that the page holds the box values directly.
                PdfIndirectReference box = node.GetDictionary()["/MediaBox"] as PdfIndirectReference;
                if (box != null)
                {
                    node.GetDictionary()["/MediaBox"] = this.ReadObject(box, false);
                }
                PdfIndirectReference ret6 = node.GetDictionary()["/CropBox"] as PdfIndirectReference;
                if (ret6 != null)
                {
                    node.GetDictionary()["/CropBox"] = this.ReadObject(ret6, false);
                }
                this.pages.Add(node);
            }
        }
        private bool IsOnPageTreePath(PdfStreamObject node)
        {
            return this.pageTreePath.Exists(n => object.ReferenceEquals(n, node));
        }
        /// <summary>
        /// Reads an xref stream at xrefOffset. Its bytes are found by scanning for endobj (useCache
        /// false), because fileOffsets may not yet hold the offset where this object ends. The data
        /// is decoded with /Filter and, when /DecodeParms asks for a predictor above 1, the
        /// predictor is applied. The stream dictionary then serves as the trailer.
        /// </summary>
        private bool ReadXrefStream()
        {
            byte[] buffer = this.ReadObjectBytes(this.xrefOffset, false);
            // Parsed with object numbers 0 and 0 and without resolution; content that starts with
            // a dictionary comes back as a PdfStreamObject holding the raw stream bytes.
            PdfStreamObject _xrefStream = this.ReadObject(buffer, 0L, 0L, false) as PdfStreamObject;
            _xrefStream.GetDictionary().GetInt("/Length", 0);
            string str = _xrefStream.GetDictionary().GetObjectText("/Filter", "");
            byte[] buffer2 = StreamDecoder.Decode(_xrefStream.GetRawStream(), str);
            if ((_xrefStream.GetDictionary()["/DecodeParms"] != null) && (str != ""))
            {
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary = null;
                PdfStreamObject ret2 = _xrefStream.GetDictionary()["/DecodeParms"] as PdfStreamObject;
                if (ret2 != null)
                {
                    dictionary = _xrefStream.GetDictionary();
                }
                else
                {
                    dictionary = _xrefStream.GetDictionary()["/DecodeParms"] as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                }
                int predictor = dictionary.GetInt("/Predictor", 0);
                int columns = dictionary.GetInt("/Columns", 0);
                if (predictor > 1)
                {
                    // PNG predictors (10 and up) prefix each row with one tag byte, so the row
                    // count is Length / (Columns + 1); for example, 60 bytes with 5 columns give
                    // 10 rows. Lower predictors use Length / Columns.
                    int num4 = (predictor >= 10) ? (buffer2.Length / (columns + 1)) : (buffer2.Length / columns);
                    buffer2 = StreamDecoder.ApplyPredictor(buffer2, predictor, 8, num4, columns, 1, columns);
                }
            }
            PdfArray fd = _xrefStream.GetDictionary()["/W"] as PdfArray;
            if (fd != null)
            {
                // /W gives the byte widths of the three fields in each entry.
                int[] wArr = fd.ToIntArray();
                int[] indexArr = null;
                PdfArray fd2 = _xrefStream.GetDictionary()["/Index"] as PdfArray;
                if (fd2 != null)
                {
                    indexArr = fd2.ToIntArray();
                }
                else
                {
                    // /Index defaults to one subsection covering objects 0 through /Size - 1. It
                    // is built as the text [0 Size] and parsed like an array.
                    string n = _xrefStream.GetDictionary().GetObjectText("/Size", "");
                    string s = "[0 " + n + "]";
                    indexArr = PdfTokenizer.ParseIntArray(System.Text.Encoding.ASCII.GetBytes(s));
                }
                this.ParseXrefStreamEntries(buffer2, wArr, indexArr);
            }
            return this.ProcessTrailer(_xrefStream.GetDictionary());
        }
        /// <summary>
        /// Each entry spans the sum of the /W widths: a type field, then two more fields read at
        /// offsets widths[0] and widths[0] + widths[1]. sections holds pairs of first object number
        /// and count. An object that already has an entry keeps it. Type 2 stores the negated
        /// object stream number with generation 0, and type 1 adds its offset to fileOffsets.
        /// Example: widths [1 2 1] and fields 2, 12, 3 for object 40 store [-12, 0, null, 3].
        /// </summary>
        private void ParseXrefStreamEntries(byte[] data, int[] widths, int[] sections)
        {
            int num = 0;
            for (int j = 0; j < widths.Length; j++)
            {
                num += widths[j];
            }
            int index = 0;
            List<long> list = new List<long>();
            for (int i = 0; i < sections.Length; i += 2)
            {
                int num5 = sections[i];
                int num6 = sections[i + 1];
                for (int k = num5; k < (num5 + num6); k++)
                {
                    int num9 = StreamDecoder.ReadInt(data, index, widths[0]);
                    long num7 = StreamDecoder.ReadLong(data, index + widths[0], widths[1]);
                    int num8 = StreamDecoder.ReadInt(data, (index + widths[0]) + widths[1], widths[2]);
                    object[] objArray = (object[])this.objectTable[k.ToString(CultureInfo.InvariantCulture)];
                    if (objArray == null)
                    {
                        objArray = new object[4];
                        this.objectTable[k.ToString(CultureInfo.InvariantCulture)] = objArray;
                        objArray[0] = (num9 == 2) ? -num7 : num7;
                        objArray[1] = (num9 == 2) ? 0 : num8;
                        objArray[2] = null;
                        objArray[3] = num8;
                        if (num9 == 1)
                        {
                            list.Add(num7);
                        }
                    }
                    index += num;
                }
            }
            long[] array = new long[0];
            if (this.objectTable["fileOffsets"] != null)
            {
                array = (long[])this.objectTable["fileOffsets"];
            }
            long[] numArray2 = list.ToArray();
            long[] destinationArray = new long[array.Length + numArray2.Length];
            Array.Copy(array, 0, destinationArray, 0, array.Length);
            Array.Copy(numArray2, 0, destinationArray, array.Length, numArray2.Length);
            Array.Sort<long>(destinationArray);
            this.objectTable["fileOffsets"] = destinationArray;
        }
        /// <summary>
        /// Sixteen bytes from System.Random, used as the trailer /ID, and as the handler's FileId
        /// when the caller gives no key.
        /// </summary>
        private byte[] GenerateFileId()
        {
            Random random = new Random();
            byte[] buffer = new byte[0x10];
            for (int i = 0; i < 0x10; i++)
            {
                buffer[i] = (byte)random.Next(0x100);
            }
            return buffer;
        }
        /// <summary>
        /// Builds a standard security handler from the /Encrypt dictionary and checks the current
        /// password. Only the /Standard filter and the V/R pairs 1/2, 1/3, 2/2, 2/3, 4/4, 5/5 and
        /// 5/6 are accepted; others throw PdfException2, and a missing /U throws PdfParseException.
        /// The password bytes are checked as the user password and then as the owner password. If
        /// neither matches, PdfException is thrown, which Parse turns into a PasswordRequired
        /// prompt.
        /// </summary>
        private StandardSecurityHandler CreateSecurityHandler(GARSALIX.Components.PDFEngine.PDFObjects.PdfObject encryption, byte[] documentFileId)
        {
            if (encryption == null) return null;
            StandardSecurityHandler so2 = new StandardSecurityHandler();
            so2.UserPassword = this.password;
            so2.OwnerPassword = this.password;
            so2.FileId = documentFileId;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary objDict = null;
            PdfIndirectReference obj = encryption as PdfIndirectReference;
            if (obj != null)
            {
                // An indirect /Encrypt is read fully resolved. Since it holds a dictionary,
                // ReadObject returns it as a PdfStreamObject.
                PdfStreamObject encryptStream = this.ReadObject(obj, true) as PdfStreamObject;
                objDict = encryptStream.GetDictionary();
            }
            else
            {
                objDict = encryption as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
            }
            string name = objDict.GetObjectText("/Filter", "");
            if (name != "/Standard")
            {
                throw new PdfException2("Can not decrypt pdf file. Unknown encryption filter used.");
            }
            int num = objDict.GetInt("/V", -1);
            int num2 = objDict.GetInt("/R", -1);
            if (((num != 1) || (num2 != 2)) && ((num != 1) || (num2 != 3)) &&
                ((num != 2) || (num2 != 2)) && ((num != 2) || (num2 != 3)) &&
                ((num != 4) || (num2 != 4)) && ((num != 5) || (num2 != 5)) &&
                ((num != 5) || (num2 != 6)))
            {
                throw new PdfException2("Can not decrypt pdf file. Unknown encryption algorithm used.");
            }
            so2.Revision = num2;
            so2.Permissions = objDict.GetLong("/P", -1L);
            int number = objDict.GetInt("/Length", 40);
            byte[] array = objDict.GetBytes("/U", null);
            if (array == null)
            {
                throw new PdfParseException("Can not decrypt pdf file. /U key does not exist.");
            }
            byte[] key = objDict.GetBytes("/O", null);
            byte[] ueKey = objDict.GetBytes("/UE", null);
            byte[] oeKey = objDict.GetBytes("/OE", null);
            byte[] permsKey = objDict.GetBytes("/Perms", null);
            // For V 4 and 5, the cipher comes from the crypt filter named by /StmF inside /CF.
            // /AESV2 or /AESV3 selects AES: only V 5 with R 6 gets AES256, and every other pair
            // here gets AES128. Any other /CFM means RC4. When /CF or the named filter is missing,
            // EncryptionAlgorithm is not set here.
            if (((num == 4) && (num2 == 4)) || (((num == 5) && (num2 == 5)) || ((num == 5) && (num2 == 6))))
            {
                string str3 = objDict.GetObjectText("/StmF", "");
                GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary = objDict.GetObject("/CF") as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                if (dictionary == null)
                {
                    PdfStreamObject ret5 = objDict.GetObject("/CF") as PdfStreamObject;
                    if (ret5 != null)
                    {
                        dictionary = ret5.GetDictionary();
                    }
                }
                if (dictionary != null)
                {
                    GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictObj2 = dictionary.GetObject(str3) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
                    if (dictObj2 == null)
                    {
                        PdfStreamObject ret6 = dictionary.GetObject(str3) as PdfStreamObject;
                        if (ret6 != null)
                        {
                            dictObj2 = ret6.GetDictionary();
                        }
                    }
                    if (dictObj2 != null)
                    {
                        string modelName = dictObj2.GetObjectText("/CFM", "");
                        if ((modelName == "/AESV2") || (modelName == "/AESV3"))
                        {
                            if ((num == 5) && (num2 == 6))
                            {
                                so2.EncryptionAlgorithm = EncryptionMethod.AES256;
                            }
                            else
                            {
                                so2.EncryptionAlgorithm = EncryptionMethod.AES128;
                            }
                            // No password is tried as the empty one, which opens files that have
                            // only an owner password.
                            byte[] password = this.password ?? new byte[0];
                            so2.UnicodeUserPassword = System.Text.Encoding.UTF8.GetString(password, 0, password.Length);
                            so2.UnicodeOwnerPassword = System.Text.Encoding.UTF8.GetString(password, 0, password.Length);
                        }
                        else
                        {
                            so2.EncryptionAlgorithm = EncryptionMethod.RC4;
                        }
                    }
                }
                so2.EncryptMetadata = objDict.GetBool("/EncryptMetadata", true);
            }
            // Each flag is one bit of /P. Example: /P -44 has the low bits 010100, so AllowPrint
            // and AllowExtractContent are set, AllowModifyDocument and AllowInteractiveEdit are
            // cleared, and the four flags tested at 0x100 and above are all set. The default of -1
            // sets every flag.
            so2.AllowPrint = (so2.Permissions & 4L) == 4L;
            so2.FullQualityPrint = (so2.Permissions & 0x800L) == 0x800L;
            so2.AllowModifyDocument = (so2.Permissions & 8L) == 8L;
            so2.AllowExtractContent = (so2.Permissions & 0x10L) == 0x10L;
            so2.AllowInteractiveEdit = (so2.Permissions & 0x20L) == 0x20L;
            so2.AllowFormsFill = (so2.Permissions & 0x100L) == 0x100L;
            so2.AllowAccessibilityExtractContent = (so2.Permissions & 0x200L) == 0x200L;
            so2.AllowAssembleDocument = (so2.Permissions & 0x400L) == 0x400L;
            // V 1 always means 40 bits. Otherwise /Length, defaulting to 40, chooses 40, 128 or
            // 256 bits, and any other length leaves KeySize as the handler had it. KeyLengthBytes
            // is always /Length / 8; for example, 128 gives 16.
            if (num == 1)
            {
                so2.KeySize = KeyBits.Bits40;
            }
            else
            {
                switch (number)
                {
                    case 0x28:
                        so2.KeySize = KeyBits.Bits40;
                        break;

                    case 0x80:
                        so2.KeySize = KeyBits.Bits128;
                        break;

                    case 0x100:
                        so2.KeySize = KeyBits.Bits256;
                        break;
                }
            }
            so2.KeyLengthBytes = number / 8;
            // flag records whether the user password matched. For 256-bit keys, RecoverFileKey
            // receives it together with /U, /UE, /O, /OE and /Perms.
            bool flag = so2.CheckUserPassword(array, key);
            if (!flag && !so2.CheckOwnerPassword(array, key))
            {
                throw new PdfException("Can not decrypt pdf file. Invalid password.");
            }
            if (so2.KeySize == KeyBits.Bits256)
            {
                so2.RecoverFileKey(flag, array, ueKey, key, oeKey, permsKey);
            }
            return so2;
        }
        /// <summary>
        /// Takes a zero-based page number. The page dictionary is resolved in place before it is
        /// returned, so the stored page object itself ends up fully loaded.
        /// </summary>
        internal PdfStreamObject GetPage(int pageNumber)
        {
            if ((pageNumber < 0) || (pageNumber >= this.pages.Count))
            {
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "Page number is out of range");
            }
            PdfStreamObject item = this.pages[pageNumber];
            this.ResolveDictionary(item.GetDictionary());
            return item;
        }
        /// <summary>
        /// Builds a stand-alone copy of a page. The dictionary from ToReference(true) keeps only
        /// /Rotate, /MediaBox, /CropBox, /Type, /Contents, /Annots and /Resources. It is resolved
        /// through a fresh table, so objects read for it are cached apart from objectTable.
        /// </summary>
        internal PdfStreamObject ExtractPage(int pageNumber)
        {
            if ((pageNumber < 0) || (pageNumber >= this.pages.Count))
            {
                throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "Page number is out of range");
            }
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary parentPage = this.pages[pageNumber].GetDictionary().ToReference(true) as GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;
            GARSALIX.Components.PDFEngine.PDFObjects.PdfObject parent = parentPage["/Parent"];
            // /Parent is taken out before resolution so the walk does not climb into the page
            // tree, and it is put back on the new dictionary at the end.
            parentPage.Remove("/Parent");
            string[] keys = parentPage.GetKeys();
            foreach (string key in keys)
            {
                if ((((key != "/Rotate") && (key != "/MediaBox")) && ((key != "/CropBox") && (key != "/Type"))) && ((key != "/Contents") && (key != "/Annots")) && (key != "/Resources"))
                {
                    parentPage.Remove(key);
                }
            }
            PdfStreamObject item = new PdfStreamObject(parentPage);
            Hashtable parentInLink = new Hashtable();
            this.ResolvePageDictionary(item.GetDictionary(), parentInLink, true);
            parentInLink.Clear();
            parentPage["/Parent"] = parent;
            return item;
        }
    }
}
