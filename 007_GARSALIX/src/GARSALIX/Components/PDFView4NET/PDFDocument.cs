/*
 * Wraps a PDF engine document as a designer component that loads a PDF from a file or stream,
 * exposes its pages, bookmarks, file attachments, form, metadata and catalog settings, and writes
 * it back out. Load resets all state, opens the engine document, and then runs LoadTargetData,
 * which builds pages first so that bookmark and link destinations can be resolved to page objects.
 * Attached view collections (page, thumbnail, bookmark, attachment and annotation views) are
 * notified from here when documents load, collections change or the document is reset. Save pushes
 * the in-memory collections back into the catalog before the engine writes the file, and then
 * patches signature byte ranges and contents into the written stream.
 */
using System;
using System.Collections;
using System.IO;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Printing;
using System.Security.Cryptography;
using OptionalContentModel;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFView4NET.Actions;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using GARSALIX.Components.PDFEngine.PDFObjects;
using PdfNavigation;
using System.ComponentModel;
using PDFPageLayout = GARSALIX.Components.PDF4NET.PDFPageLayout;
using PDFPageMode = GARSALIX.Components.PDF4NET.PDFDisplayMode;

namespace GARSALIX.Components.PDFView4NET
{
    [ToolboxBitmap(typeof(PDFDocument), "PDFDocument.bmp")]
    public class PDFDocument : Component, IRawPDFData
    {
        #region Private fields

        /// <summary>
        /// The engine document; null while no PDF is open, and most catalog-backed properties check
        /// it before use.
        /// </summary>
        private ViewerRendering.PdfDocument pdfParser;
        /// <summary>
        /// Handed out through GetObjectCache; it is emptied on each reset.
        /// </summary>
        private Hashtable pdfParserContext;
        /// <summary>
        /// Handed out through GetRawValues; it is emptied on each reset and again after every Save.
        /// </summary>
        private Dictionary<string, object> pdfViewContext;

        private bool loadIncremental, delayLoadingFileAttachments;

        private PDFPageCollection pdfPages;
        private PDFPageThumbnailViewCollection pdfThumbnailViews;
        private PDFPageViewCollection pdfPageViews;
        private PDFFileAttachmentCollection pdfFileAttachments;
        private PDFFileAttachmentsViewCollection pdfFileAttachmentsViews;
        private PDFBookmarkCollection pdfBookmarks;
        private PDFBookmarksViewCollection pdfBookmarksViews;
        private PDFAnnotationsViewCollection pdfAnnotationsViews;

        private EventHandler<PasswordRequiredEventArgs> pdfPasswordRequired;
        private string pdfFilePath;
        private string pdfSerialNumber;
        private PDFDocumentInformation pdfDocInformation;
        private PDFViewerPreferences pdfViewerPreferences;
        private PDFXMPMetadata pdfMetadata;
        private PDFForm pdfFormFields;
        private PDFSecurityManager pdfSecurityManager;

        private byte[] fileID;
        private EventHandler<BookmarkEventArgs> pdfBookmarkAdded;
        private EventHandler<BookmarkEventArgs> pdfBookmarkRemoved;
        private bool metadataChanged;
        private bool prerenderPages;

        private EventHandler<PrintProgressEventArgs> pdfPrintProgress;

        private EventHandler<PrintPageEventArgs> pdfBeforePrintPage;

        private EventHandler<PrintPageEventArgs> pdfAfterPrintPage;

        private OptionalContentConfig pdfOptionalContentProperties;

        /// <summary>
        /// Records bookmark objects already visited, so outlines that point back to earlier entries
        /// stop instead of recursing forever; it is non-null only while LoadBookmarks runs.
        /// </summary>
        private Dictionary<PdfStreamObject, Byte> loadedBookmarkObjects;
        
        #endregion

        #region Public constructors

        public PDFDocument()
        {
            // Every collection is created once here and reused across loads; ResetState empties
            // them rather than replacing them, so views bound to them stay attached.
            pdfPageViews = new PDFPageViewCollection(this);
            pdfThumbnailViews = new PDFPageThumbnailViewCollection(this);
            pdfFileAttachments = new PDFFileAttachmentCollection(this);
            pdfFileAttachmentsViews = new PDFFileAttachmentsViewCollection(this);
            // The bookmark handler keeps each bookmark's Document pointing at this instance;
            // ResetState removes it and Load adds it back, so one subscription exists while a
            // document is open.
            pdfBookmarks = new PDFBookmarkCollection(null);
            pdfBookmarks.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFBookmark>>(Bookmarks_CollectionChanged);
            pdfBookmarksViews = new PDFBookmarksViewCollection(this);
            pdfAnnotationsViews = new PDFAnnotationsViewCollection(this);
            pdfPages = new PDFPageCollection(this);
            pdfPages.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFPage>>(Pages_CollectionChanged);
            delayLoadingFileAttachments = false;
            loadIncremental = true;
            prerenderPages = false;
            metadataChanged = false;
            // Sixteen random bytes form the file identifier passed to the engine on Save; the
            // value is fixed for the lifetime of this instance, so it stays the same across loads.
            Random rnd = new Random();
            fileID = new byte[16];
            for (int i = 0; i < fileID.Length; i++)
                fileID[i] = (byte)rnd.Next(256);
            pdfViewContext = new Dictionary<string, object>();
            pdfParserContext = new Hashtable();
        }

        public PDFDocument(System.ComponentModel.IContainer container)
            : this()
        {
            // The parameterless constructor runs first, so the component is fully initialised
            // before the container takes ownership of it.
            container.Add((System.ComponentModel.IComponent)this);
        }

        internal ViewerRendering.PdfDocument GetEngineDocument()
        {
            return pdfParser;
        }

        internal PdfCore.PdfDocument GetCatalog()
        {
            // The catalog is reached through the engine's PdfFile; while no document is open this
            // yields null, and callers such as LoadTargetData assume a document is open.
            return pdfParser == null ? null : pdfParser.PdfFile;
        }

        internal Hashtable GetObjectCache()
        {
            return pdfParserContext;
        }

        internal Dictionary<string, object> GetRawValues()
        {
            return pdfViewContext;
        }

        #endregion

        #region Public events

        public event EventHandler<PasswordRequiredEventArgs> PasswordRequired
        {
            // Delegate.Combine and Remove maintain one multicast delegate per event; the raise
            // methods below check it for null before invoking.
            add { pdfPasswordRequired = (EventHandler<PasswordRequiredEventArgs>)System.Delegate.Combine(pdfPasswordRequired, value); }
            remove { pdfPasswordRequired = (EventHandler<PasswordRequiredEventArgs>)System.Delegate.Remove(pdfPasswordRequired, value); }
        }

        public event EventHandler<BookmarkEventArgs> BookmarkAdded
        {
            add { pdfBookmarkAdded = (EventHandler<BookmarkEventArgs>)System.Delegate.Combine(pdfBookmarkAdded, value); }
            remove { pdfBookmarkAdded = (EventHandler<BookmarkEventArgs>)System.Delegate.Remove(pdfBookmarkAdded, value); }
        }

        public event EventHandler<BookmarkEventArgs> BookmarkRemoved
        {
            add { pdfBookmarkRemoved = (EventHandler<BookmarkEventArgs>)System.Delegate.Combine(pdfBookmarkRemoved, value); }
            remove { pdfBookmarkRemoved = (EventHandler<BookmarkEventArgs>)System.Delegate.Remove(pdfBookmarkRemoved, value); }
        }
	    

        #endregion

        #region Public properties

        [Browsable(false)]
        public string ID
        {
            // Returns the text that StreamFilters.DateFormatter.ToHex produces from the 16
            // identifier bytes.
            get { return StreamFilters.DateFormatter.ToHex(fileID); }
        }

        [DefaultValue(true)]
        [Description("Incremental load option for document content.")]
        [Category("PDF")]
        public bool IncrementalLoad
        {
            get { return loadIncremental; }
            // This only takes effect at the next Load, where LoadPages reads it to choose between
            // resolving selected page entries and fetching whole pages.
            set { loadIncremental = value; }
        }

        [Description("Delayed load option for file attachments.")]
        [DefaultValue(false)]
        [Category("PDF")]
        public bool DelayedLoadForFileAttachments
        {
            get { return delayLoadingFileAttachments; }
            // Read at Load to turn engine linearisation off, and at Save to force every attachment
            // to load before the name tree is rewritten.
            set { delayLoadingFileAttachments = value; }
        }

        [Category("PDF")]
        [Description("The serial number for unlocking the evaluation version")]
        [DefaultValue(null)]
        public string SerialNumber
        {
            get { return pdfSerialNumber; }
            // The value is copied to the engine document on each Load; setting it afterwards has
            // no effect until the next load.
            set { pdfSerialNumber = value; }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public PDFDocumentInformation DocumentInformation
        {
            // Returns null while no document is open, even if a value was assigned earlier.
            get { return pdfParser == null ? null : pdfDocInformation; }
            set
            {
                // Assigning the current instance again does nothing. Otherwise the new object's
                // raw form becomes the engine's PreviousUpdate, and assigning null also drops
                // /Metadata from the catalog.
                if (pdfDocInformation != value)
                {
                    pdfDocInformation = value;
                    if (pdfParser != null)
                    {
                        if (pdfDocInformation != null)
                            pdfParser.PdfFile.PreviousUpdate = pdfDocInformation.GetRawObject();
                        else
                        {
                            pdfParser.PdfFile.PreviousUpdate = null;
                            pdfParser.PdfFile.Root.GetDictionary().Remove("/Metadata");
                        }
                    }
                }
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        public PDFViewerPreferences ViewerPreferences
        {
            get { return pdfParser == null ? null : pdfViewerPreferences; }
            set
            {
                // A non-null value is written into the catalog's /ViewerPreferences entry and null
                // removes that entry; without an open document only the field changes, and the
                // getter still reports null.
                if (pdfViewerPreferences != value)
                {
                    pdfViewerPreferences = value;
                    if (pdfParser != null)
                    {
                        if (pdfViewerPreferences != null)
                            pdfParser.PdfFile.Root.GetDictionary().SetDictionaryValue("/ViewerPreferences", pdfViewerPreferences.GetNativePreferences());
                        else
                            pdfParser.PdfFile.Root.GetDictionary().Remove("/ViewerPreferences");
                    }
                }
            }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool PrerenderDocumentPages
        {
            get { return prerenderPages; }
            // When true, Load renders every page once right after opening, which makes loading
            // slower.
            set { prerenderPages = value; }
        }

        [Browsable(false)]
        public PDFXMPMetadata Metadata
        {
            get { return pdfMetadata; }
            set
            {
                pdfMetadata = value;
                // Marks the metadata dirty so that UpdateMetadata serialises it again on the next
                // Save.
                metadataChanged = true;
            }
        }

        [Browsable(false)]
        public PDFForm Form
        {
            get { return pdfFormFields; }
        }

         [DefaultValue(null)]
        [Browsable(false)]
        public PDFSecurityManager SecurityManager
        {
            get { return pdfSecurityManager; }
            set { pdfSecurityManager = value; }
        }

        [Browsable(false)]
        public PDFPageMode PageMode
        {
            get
            {
                // The catalog stores a name such as /UseOutlines. The leading slash is removed and
                // the rest is parsed case-insensitively. A missing entry defaults to /UseNone, and
                // an unparsable name or any other exception also yields UseNone.
                PDFPageMode pageMode = PDFPageMode.UseNone;
                try
                {
                    if (pdfParser != null)
                    {
                        string mode = pdfParser.PdfFile.Root.GetDictionary().GetObjectText("/PageMode", "/UseNone").Substring(1);
                        pageMode = (PDFPageMode)Enum.Parse(typeof(PDFPageMode), mode, true);
                    }
                }
                catch { }
                return pageMode;
            }
            set
            {
                // The enum name is written back with a slash prefix. Writing is skipped when the
                // value already matches, and also when no document is open.
                if (PageMode != value && pdfParser != null)
                    pdfParser.PdfFile.Root.GetDictionary().SetName("/PageMode", "/" + value.ToString());
            }
        }

        [Browsable(false)]
        public PDFPageLayout PageLayout
        {
            get
            {
                // Works like PageMode: /PageLayout defaults to /SinglePage, and any parsing
                // failure falls back to SinglePage.
                PDFPageLayout layout = PDFPageLayout.SinglePage;
                try
                {
                    if (pdfParser != null)
                    {
                        string lt = pdfParser.PdfFile.Root.GetDictionary().GetObjectText("/PageLayout", "/SinglePage").Substring(1);
                        layout = (PDFPageLayout)Enum.Parse(typeof(PDFPageLayout), lt, true);
                    }
                }
                catch { }
                return layout;
            }
            set
            {
                if (PageLayout != value && pdfParser != null)
                    pdfParser.PdfFile.Root.GetDictionary().SetName("/PageLayout", "/" + value.ToString());
            }
        }

        [Description("The path to the PDF file")]
        [Category("PDF")]
        [DefaultValue(null)]
        public string FilePath
        {
            get { return pdfFilePath; }
            set
            {
                // Assigning a new path loads that file at once. An empty or null path leaves the
                // document closed, and a failed load propagates its exception out of the setter.
                if (pdfFilePath != value)
                {
                    pdfFilePath = value;
                    Load(value);
                }
            }
        }

        [Browsable(false)]
        public PDFPageCollection Pages
        {
            get { return pdfPages; }
        }

        [Browsable(false)]
        public int PageCount
        {
            // Returns -1, not 0, when no document is open; a successfully opened document always
            // has at least one page, because Load rejects documents with none.
            get { return pdfParser == null ? -1 : pdfParser.PageCount; }
        }
        
        [Browsable(false)]
        public PDFPageThumbnailViewCollection PDFPageThumbnailViews
        {
            get { return pdfThumbnailViews; }
        }
        
        [Browsable(false)]
        public PDFPageViewCollection PDFPageViews
        {
            get { return pdfPageViews; }
        }

        [Browsable(false)]
        public PDFFileAttachmentCollection FileAttachments
        {
            get { return pdfFileAttachments; }
        }
        
        [Browsable(false)]
        public PDFFileAttachmentsViewCollection FileAttachmentViews
        {
            get { return pdfFileAttachmentsViews; }
        }

        [Browsable(false)]
        public PDFBookmarkCollection Bookmarks
        {
            get { return pdfBookmarks; }
        }

        [Browsable(false)]
        public PDFBookmarksViewCollection BookmarkViews
        {
            get { return pdfBookmarksViews; }
        }
        
        [Browsable(false)]
        public PDFAnnotationsViewCollection AnnotationViews
        {
            get { return pdfAnnotationsViews; }
        }
        
        #endregion

        #region Internal methods

        internal void RaiseBookmarkAdded(PDFBookmark bookmark)
        {
            // Copying to a local is not done, so a handler removed on another thread between the
            // check and the call could still be invoked.
            if (pdfBookmarkAdded != null)
                pdfBookmarkAdded(this, new BookmarkEventArgs(bookmark));
        }

        internal void RaiseBookmarkRemoved(PDFBookmark bookmark)
        {
            if (pdfBookmarkRemoved != null)
                pdfBookmarkRemoved(this, new BookmarkEventArgs(bookmark));
        }
        #endregion

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the engine document; it receives the current path
            // first, in the same order Load uses when it discards a previous document.
            if (disposing && pdfParser != null)
            {
                pdfParser.FileName = pdfFilePath;
                pdfParser.Dispose();
                pdfParser = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void LoadTargetData()
        {
            // Drops /Perms from the catalog and clears /OpenAction, so neither entry survives into
            // the loaded model or a later Save.
            GetCatalog().Root.GetDictionary().Remove("/Perms");

            if (pdfParser.PdfFile.PreviousUpdate != null)
                pdfDocInformation = new PDFDocumentInformation(pdfParser.PdfFile.PreviousUpdate);

            pdfParser.PdfFile.Root.GetDictionary()["/OpenAction"] = null;

            PdfDictionary dictionary = pdfParser.PdfFile.Root.GetDictionary().GetSubDictionary("/ViewerPreferences", null);
            if (dictionary != null)
                pdfViewerPreferences = new PDFViewerPreferences(dictionary);

            // When the catalog has no /Metadata stream, a new empty metadata object is created and
            // marked dirty, so the next Save writes a fresh stream.
            PdfStreamObject xmpData = pdfParser.PdfFile.Root.GetDictionary()["/Metadata"] as PdfStreamObject;
            if (xmpData != null)
            {
                metadataChanged = false;
                pdfMetadata = new PDFXMPMetadata(xmpData);
            }
            else
            {
                metadataChanged = true;
                pdfMetadata = new PDFXMPMetadata();
            }
            // The order matters: pages must exist before annotations, form fields and bookmark
            // destinations are bound to them; annotation views need the loaded annotations;
            // thumbnail generation starts last, once everything else is in place.
            this.LoadPages();
            this.LoadForm();
            this.LoadAnnotations();
            this.LoadNamedDestinations();
            this.LoadFileAttachments();
            this.LoadAnnotationViews(pdfPages);
            this.LoadBookmarks();
            this.LoadOptionalContentProperties();
            this.LoadPageContents();
        }

        private void LoadOptionalContentProperties()
        {
            PdfDictionary ocProps = GetCatalog().Root.GetDictionary().GetSubDictionary("/OCProperties", null);
            if (ocProps != null)
            {
                pdfOptionalContentProperties = new OptionalContentConfig(ocProps);
                // Every optional content group reports its property changes to
                // HandleOptionalContentPropertiesChanged, which asks the page views to refresh.
                for (int i = 0; i < pdfOptionalContentProperties.GetAllOcgs().Count; i++)
                    pdfOptionalContentProperties.GetAllOcgs()[i].PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HandleOptionalContentPropertiesChanged);
            }
        }

        private void LoadBookmarks()
        {
            // Tree updates are suppressed while the bookmark collection is rebuilt, and then
            // re-enabled only after each view has added its nodes.
            for (int i = 0; i < pdfBookmarksViews.Count; i++)
                pdfBookmarksViews[i].SetSuppressUpdates(true);

            PdfDictionary outlines = GetCatalog().Root.GetDictionary().GetSubDictionary("/Outlines", null);
            if (outlines != null)
            {
                PdfStreamObject first = outlines["/First"] as PdfStreamObject;
                loadedBookmarkObjects = new Dictionary<PdfStreamObject, Byte>();
                // The visited set exists only for the duration of this traversal and is discarded
                // afterwards.
                LoadBookmarks(first, pdfBookmarks);
                loadedBookmarkObjects = null;
            }
            for (int i = 0; i < pdfBookmarksViews.Count; i++)
            {
                pdfBookmarksViews[i].AddNodes(pdfBookmarksViews[i].Nodes, pdfBookmarks);
                pdfBookmarksViews[i].SetSuppressUpdates(false);
            }
        }

        /// <summary>
        /// Walks one sibling chain through /Next and recurses into /First for children, adding a
        /// PDFBookmark for each node to the given collection.
        /// </summary>
        private void LoadBookmarks(PdfStreamObject bookmarkObject, PDFBookmarkCollection bookmarks)
        {
            PdfStreamObject next;
            for (; bookmarkObject != null; bookmarkObject = next)
            {
                // An outline node seen before, anywhere in the tree, ends this sibling chain.
                if (loadedBookmarkObjects.ContainsKey(bookmarkObject))
                    break;
                loadedBookmarkObjects[bookmarkObject] = 1;
                next = bookmarkObject.GetDictionary()["/Next"] as PdfStreamObject;
                PdfStreamObject prev = bookmarkObject.GetDictionary()["/Prev"] as PdfStreamObject;
                bool bookmarkLoop = false;
                // The /Prev chain is walked back from the current node, with /Next seeded into a
                // seen set; if any /Prev entry is /Next itself or repeats, the siblings form a
                // loop, so /Next is dropped and this chain ends after the current node.
                Dictionary<PdfStreamObject, Byte> prevNextChecks = new Dictionary<PdfStreamObject, Byte>();
                if (next != null)
                    prevNextChecks[next] = 1;
                while (prev != null)
                {
                    if (prevNextChecks.ContainsKey(prev))
                    {
                        bookmarkLoop = true;
                        break;
                    }
                    prevNextChecks[prev] = 1;
                    prev = prev.GetDictionary()["/Prev"] as PdfStreamObject;
                }
                if (bookmarkLoop)
                    next = null;
                prevNextChecks.Clear();
                prevNextChecks = null;

                PDFBookmark bookmark = new PDFBookmark(bookmarkObject);
                bookmarks.Add(bookmark);
                // Document is set after Add; the bookmark CollectionChanged handler already
                // assigns it for top-level bookmarks while subscribed, and this covers nested
                // collections and loading.
                bookmark.Document = this;
                PDFGoToAction action = bookmark.Action as PDFGoToAction;
                if (action != null)
                    ResolveDestinationPage(action.Destination);
                PdfStreamObject child = bookmarkObject.GetDictionary()["/First"] as PdfStreamObject;
                // A node whose /First points back to itself by object id gets no children, which
                // avoids immediate self-recursion.
                if (child != null && child.GetObjectId() != bookmarkObject.GetObjectId())
                    LoadBookmarks(bookmarkObject.GetDictionary()["/First"] as PdfStreamObject, bookmark.Bookmarks);
            }
        }
        
        /// <summary>
        /// Binds a destination to its PDFPage. Element 0 of the destination array must be a page
        /// object; its index in the catalog page list selects the entry in Pages, and indices of -1
        /// or at least PageCount leave Page unset.
        /// </summary>
        private void ResolveDestinationPage(PDFPageDestination destination)
        {
            if (destination != null)
            {
                PdfStreamObject refObject = destination.GetDestinationArray()[0] as PdfStreamObject;
                if (refObject != null)
                {
                    int indexOfPage = GetCatalog().Pages.IndexOf(refObject);
                    if (indexOfPage != -1 && indexOfPage < PageCount)
                        destination.Page = this.Pages[indexOfPage];
                }
            }
        }

        /// <summary>
        /// Rebuilds the /Outlines dictionary from the top-level bookmarks only. With three
        /// bookmarks, /First is bookmark 0, /Last is bookmark 2 and /Count is 3. An empty
        /// collection removes /Outlines entirely.
        /// </summary>
        private void SaveBookmarks(PdfStreamObject targetDictionary, PDFBookmarkCollection bookmarks)
        {
            if (bookmarks.Count > 0)
            {
                PdfStreamObject outlines = new PdfStreamObject();
                outlines.GetDictionary()["/First"] = bookmarks[0].GetRawObject();
                outlines.GetDictionary()["/Last"] = bookmarks[bookmarks.Count - 1].GetRawObject();
                outlines.GetDictionary().SetInt("/Count", bookmarks.Count);
                targetDictionary.GetDictionary()["/Outlines"] = outlines;
            }
            else
                targetDictionary.GetDictionary().Remove("/Outlines");
        }

        private void SavePageContents()
        {
            // Every page commits its in-memory annotations back into its page dictionary before
            // the file is written.
            for (int i = 0; i < this.Pages.Count; i++)
                this.Pages[i].CommitAnnotations();
        }

        private void LoadPages()
        {
            pdfPages.SetSuppressEvents(true);
            // Page events are suppressed while the collection is filled, so page views are not
            // notified for each page added during load.
            for (int i = 0; i < GetCatalog().Pages.Count; i++)
            {
                PDFPage page = new PDFPage(GetCatalog().Pages[i]);
                page.Document = this;

                // Incremental mode resolves only /Annots, /MediaBox and /CropBox in each page
                // dictionary; otherwise the engine fetches the full page by index.
                if (loadIncremental)
                {
                    GetCatalog().ResolveDictionary(page.GetPageDictionary(), "/Annots");
                    GetCatalog().ResolveDictionary(page.GetPageDictionary(), "/MediaBox");
                    GetCatalog().ResolveDictionary(page.GetPageDictionary(), "/CropBox");
                }
                else
                    GetCatalog().GetPage(i);

                // When a page has neither box, the /Parent chain is climbed and the first
                // /MediaBox found is copied onto the page itself.
                if ((page.GetPageDictionary()["/MediaBox"] == null) && (page.GetPageDictionary()["/CropBox"] == null))
                {
                    //it is a must to find /MediaBox
                    PdfStreamObject parent = page.GetPageDictionary().GetStreamObject("/Parent", null);
                    while (parent != null && page.GetPageDictionary()["/MediaBox"] == null)
                    {
                        PdfArray mediabox = parent.GetDictionary().GetArray("/MediaBox", null);
                        if (mediabox != null)
                            page.GetPageDictionary()["/MediaBox"] = mediabox;
                        parent = parent.GetDictionary().GetStreamObject("/Parent", null);
                    }
                }
                // If no ancestor supplies a box either, the page falls back to 0 0 612 792, which
                // is US Letter (8.5 by 11 inches at 72 points per inch).
                if ((page.GetPageDictionary()["/MediaBox"] == null) && (page.GetPageDictionary()["/CropBox"] == null))
                    page.GetPageDictionary().SetNumberArray("/MediaBox", new double[] { 0.0, 0.0, 612.0, 792.0 });

                pdfPages.Add(page);
                page.RotationChanged += new EventHandler<EventArgs>(OnPageRotationChanged);
            }
            pdfPages.SetSuppressEvents(false);
        }

        private void LoadAnnotations()
        {
            for (int i = 0; i < pdfPages.Count; i++)
            {
                // Annotations are built from the page's /Annots array, and their collection is
                // then watched so page views follow later additions and removals.
                pdfPages[i].LoadAnnotations(pdfPages[i].GetPageDictionary()["/Annots"] as PdfArray, this);
                pdfPages[i].Annotations.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>>(Annotations_CollectionChanged);
                PDFAnnotationCollection annots = pdfPages[i].Annotations;
                for (int j = 0; j < annots.Count; j++)
                {
                    PDFLinkAnnotation link = annots[j] as PDFLinkAnnotation;
                    if (link != null)
                    {
                        PDFGoToAction goToAction = link.Action as PDFGoToAction;

                        // A link that carries a /Dest entry rather than a GoTo action has its
                        // destination loaded against the catalog root, and it is then treated as a
                        // GoTo action.
                        if (goToAction == null && link.GetDictionary()["/Dest"] != null)
                        {
                            link.LoadDestination(GetCatalog().Root);
                            goToAction = link.Action as PDFGoToAction;
                        }

                        if (goToAction != null && goToAction.Destination != null)
                        {
                            // Uses the same page lookup as ResolveDestinationPage: element 0 of
                            // the destination array must be a page object whose catalog index is
                            // below PageCount.
                            PdfStreamObject refObject = goToAction.Destination.GetDestinationArray()[0] as PdfStreamObject;
                            if (refObject != null)
                            {
                                int indexOfPage = GetCatalog().Pages.IndexOf(refObject);
                                if (indexOfPage != -1 && indexOfPage < PageCount)
                                    goToAction.Destination.Page = this.Pages[indexOfPage];
                            }
                        }
                    }
                }
            }
        }

        private void LoadAnnotationViews(PDFPageCollection pages)
        {
            for (int i = 0; i < pdfAnnotationsViews.Count; i++)
                pdfAnnotationsViews[i].PopulateTree(pdfAnnotationsViews[i].Nodes, pages);
        }

        private void LoadPageContents()
        {
            for (int i = 0; i < pdfThumbnailViews.Count; i++)
                pdfThumbnailViews[i].StartThumbnailGeneration();
        }

        private void LoadNamedDestinations()
        {

        }

        /// <summary>
        /// Reads the embedded files name tree from the catalog into the attachment collection, then
        /// hands the filled collection to each attachment view.
        /// </summary>
        private void LoadFileAttachments()
        {
            PdfNameTreeReader.LoadFileAttachments(GetCatalog().Root, pdfFileAttachments);
            for (int i = 0; i < pdfFileAttachmentsViews.Count; i++)
                pdfFileAttachmentsViews[i].LoadAttachments(pdfFileAttachments);
        }

        private void SaveFileAttachments(PdfStreamObject catalog, PDFFileAttachmentCollection fileAttachments)
        {
            // With delayed loading, attachment contents may not have been read yet, so each one is
            // loaded before the tree that references it is rewritten.
            if (delayLoadingFileAttachments)
            {
                for (int k = 0; k < fileAttachments.Count; k++)
                    fileAttachments[k].Load();
            }

            PdfDictionary names = catalog.GetDictionary().GetSubDictionary("/Names", null);
            // With no attachments the /EmbeddedFiles tree is removed, but an empty /Names
            // dictionary is kept.
            if (fileAttachments.Count == 0)
            {
                if (names != null)
                    names.Remove("/EmbeddedFiles");
                return;
            }

            if (names == null)
            {
                names = new PdfDictionary();
                catalog.GetDictionary().SetDictionaryValue("/Names", names);
            }

            PdfDictionary efTree = names.GetSubDictionary("/EmbeddedFiles", null);
            if (efTree == null)
            {
                efTree = new PdfDictionary();
                names.SetDictionaryValue("/EmbeddedFiles", efTree);
            }

            // Any /Kids are cleared and all entries go into a single flat /Names array, which
            // turns the tree into one leaf.
            PdfArray kids = efTree["/Kids"] as PdfArray;
            if (kids != null)
                kids.Clear();

            PdfArray efList = efTree["/Names"] as PdfArray;
            if (efList != null)
                efList.Clear();
            else
            {
                efList = new PdfArray();
                efTree["/Names"] = efList;
            }

            for (int i = 0; i < fileAttachments.Count; i++)
            {
                // Keys are generated from the index with six zero-padded digits, for example 42
                // becomes 000042. This keeps lexical order the same as index order, which name
                // trees require, for up to a million entries. The key and the file specification
                // alternate in the array.
                PdfString fileName = new PdfString(i.ToString("000000"));
                efList.Add(fileName);
                efList.Add(fileAttachments[i].GetFileSpecObject());
            }
        }

        private void LoadForm()
        {
            // The form is built from the catalog root, so LoadPages must already have run before
            // field widgets can be bound to pages.
            pdfFormFields = new PDFForm(this, GetEngineDocument().PdfFile.Root);
            pdfFormFields.LoadFields();
        }

        private void UpdateMetadata()
        {
            // Dirty metadata is serialised again before its native stream is placed under
            // /Metadata; a null Metadata removes the entry.
            if (pdfMetadata != null)
            {
                if (metadataChanged)
                    pdfMetadata.SaveToBytes(this);
                pdfParser.PdfFile.Root.GetDictionary()["/Metadata"] = pdfMetadata.GetNativeMetadata();
            }
            else
                pdfParser.PdfFile.Root.GetDictionary().Remove("/Metadata");
        }

        /// <summary>
        /// Runs after the engine has written the file and patches each signed field in place. It
        /// needs a stream that is readable, writable and seekable, and that is positioned at the
        /// end of the written document.
        /// </summary>
        private void SaveDigitalSignatureFields(Stream stream)
        {
            long pos = stream.Position; //pos is end of document

            for (int i = 0; i < Form.Fields.Count; i++)
            {
                PDFSignatureField field = Form.Fields[i] as PDFSignatureField;
                if (field != null)
                {
                    if (field.Signature != null)
                    {
                        PDFDigitalSignature digitalSig = field.Signature;
                        // The signature covers two byte ranges: from 0 to lbr, and from the
                        // second-range offset to the end of the file. For example, with lbr 1000,
                        // offset 9200 and a stream end at 12000, lbr2 is 2800.
                        long lbr = digitalSig.GetFirstRangeLength();
                        long lbr2 = pos - digitalSig.GetSecondRangeOffset();
                        if (lbr > 0)
                        {
                            // The result is written as "[0 1000 9200 2800]" and padded with spaces
                            // to 34 characters, so it fills the space held for it. It is written
                            // at the offset that GetSecondRangeLength returns.
                            string s = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[0 {0} {1} {2}]", lbr, digitalSig.GetSecondRangeOffset(), lbr2);
                            if (s.Length < 34) s = s.PadRight(34, ' ');
                            stream.Seek(digitalSig.GetSecondRangeLength(), SeekOrigin.Begin);
                            byte[] brs = System.Text.Encoding.ASCII.GetBytes(s);
                            stream.Write(brs, 0, brs.Length);
                        }
                        if (field.Signature.Certificate != null)
                        {
                            // The two ranges are read back into one buffer of lbr + lbr2 bytes
                            // (3800 in the example) and hashed with SHA-1.
                            byte[] buffer = new byte[lbr + lbr2]; //bytes to sign
                            stream.Seek(0, SeekOrigin.Begin);
                            stream.Read(buffer, 0, (int)lbr);
                            stream.Seek(digitalSig.GetSecondRangeOffset(), SeekOrigin.Begin);
                            stream.Read(buffer, (int)lbr, (int)lbr2);
                            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
                            byte[] hash = sha.ComputeHash(buffer);

                            buffer = null;

                            System.Security.Cryptography.Pkcs.ContentInfo contentInfo = new System.Security.Cryptography.Pkcs.ContentInfo(hash);
                            // The hash is the signed content, wrapped in a CMS message that
                            // includes it (not detached); only the signer's end certificate goes
                            // into the message.
                            System.Security.Cryptography.Pkcs.SignedCms signedCms = new System.Security.Cryptography.Pkcs.SignedCms(contentInfo, false);
                            System.Security.Cryptography.Pkcs.CmsSigner cmsSigner = new System.Security.Cryptography.Pkcs.CmsSigner(digitalSig.Certificate);
                            cmsSigner.IncludeOption = System.Security.Cryptography.X509Certificates.X509IncludeOption.EndCertOnly;

                            signedCms.ComputeSignature(cmsSigner);
                         
                            byte[] certs = signedCms.Encode();
                            // The encoded signature is zero-padded to the size reserved for
                            // /Contents; a larger signature cannot be placed and makes the save
                            // fail after the file has already been written.
                            if (certs.Length < digitalSig.GetContentsLength())
                            {
                                byte[] certs2 = new byte[digitalSig.GetContentsLength()];
                                Array.Copy(certs, certs2, certs.Length);
                                certs = certs2;
                            }
                            else if (certs.Length > digitalSig.GetContentsLength())
                                throw new InvalidOperationException("The encoded signature does not fit in the reserved contents space.");

                            // The hex text goes at offset lbr, which is where the first byte range
                            // ends.
                            string sCerts = StreamFilters.DateFormatter.ToHexString(certs);
                            stream.Seek(lbr, SeekOrigin.Begin);
                            byte[] bSigCerts = System.Text.Encoding.ASCII.GetBytes(sCerts);
                            stream.Write(bSigCerts, 0, bSigCerts.Length);
                        }
                    }
                }
            }
        }

        private void ResetState()
        {
            // Tears down everything tied to the previous document: page views unload, caches
            // empty, handlers are unsubscribed, and back-references to this document are cleared
            // before the collections are emptied.
            for (int i = 0; i < pdfPageViews.Count; i++)
                pdfPageViews[i].UnloadPageViews();
            pdfParserContext.Clear();
            pdfViewContext.Clear();

            pdfSecurityManager = null;
            // Unsubscribing here and subscribing again in Load keeps exactly one handler per open
            // document; after Close the handlers stay detached until the next load.
            pdfBookmarks.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFBookmark>>(Bookmarks_CollectionChanged);
            pdfPages.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFPage>>(Pages_CollectionChanged);
            for (int i = 0; i < pdfBookmarks.Count; i++)
                pdfBookmarks[i].SetDocument(null);
            pdfBookmarks.Clear();
            pdfFileAttachments.Clear();
            for (int i = 0; i < pdfPages.Count; i++)
            {
                pdfPages[i].Annotations.CollectionChanged -= new EventHandler<PDFCollectionChangedEventArgs<PDFAnnotation>>(Annotations_CollectionChanged);
                pdfPages[i].RotationChanged -= new EventHandler<EventArgs>(OnPageRotationChanged);
                pdfPages[i].ClearAnnotations();
                pdfPages[i].Document = null;
            }
            pdfPages.Clear();
            // Thumbnail generation is stopped only after the pages are cleared.
            for (int i = 0; i < pdfThumbnailViews.Count; i++)
                pdfThumbnailViews[i].StopThumbnailGeneration();
            for (int i = 0; i < pdfBookmarksViews.Count; i++)
                pdfBookmarksViews[i].ClearTree();
            for (int i = 0; i < pdfFileAttachmentsViews.Count; i++)
                pdfFileAttachmentsViews[i].DetachFromDocument();
            for (int i = 0; i < pdfAnnotationsViews.Count; i++)
                pdfAnnotationsViews[i].ClearTree();
        }

        private void OnPasswordRequired(object sender, PdfCore.PasswordRequestEventArgs e)
        {
            // The engine's request is forwarded as a PasswordRequired event and its answer copied
            // back. With no subscriber the request is cancelled, so an encrypted file opened
            // without a password fails.
            if (pdfPasswordRequired != null)
            {
                PasswordRequiredEventArgs p = new PasswordRequiredEventArgs();
                pdfPasswordRequired(this, p);
                e.Cancel = p.Cancel;
                e.Password = p.Password;
            }
            else
                e.Cancel = true;
        }


        private void Bookmarks_CollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFBookmark> e)
        {
            // A bookmark added at the top level is pointed at this document, and a removed one is
            // detached from it.
            if (e.NewItem != null)
                e.NewItem.Document = this;
            if (e.OldItem != null)
                e.OldItem.Document = null;
        }

        private void Pages_CollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFPage> e)
        {
            // Page list changes are fanned out to every page view collection.
            for (int i = 0; i < pdfPageViews.Count; i++)
                pdfPageViews[i].HandlePagesChanged(sender, e);
        }

        private void HandleOptionalContentPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            for (int i = 0; i < pdfPageViews.Count; i++)
                pdfPageViews[i].ResetPageViewsAfterRefresh(sender, e.PropertyName);
        }

        private void Annotations_CollectionChanged(object sender, PDFCollectionChangedEventArgs<PDFAnnotation> e)
        {
            for (int i = 0; i < pdfPageViews.Count; i++)
                pdfPageViews[i].HandleAnnotationCollectionChanged(sender, e);
        }

        private void OnPageRotationChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Public methods

        public void Load(string file)
        {
            Load(file, null);
        }

        public void Load(string file, byte[] password)
        {
            FileStream fs = null;
            Stream stream = null;
            try
            {
                // This first call with a null stream resets the document and disposes any open
                // engine document before the new file is opened.
                Load(stream, null);
                if (file == null || file.Length == 0)
                    Load(stream, null);
                else
                {
                    // The file is opened read-only with FileShare.Read, and the stream stays open
                    // after a successful load because the engine reads from it. It is closed here
                    // only when loading fails.
                    fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                    Load(fs, password);
                    // The path is recorded after loading succeeds, because Load(Stream, ...)
                    // clears pdfFilePath.
                    pdfFilePath = file;
                }
            }
            catch (PdfCore.PdfException2 ex)
            {
                if (fs != null)
                    fs.Close();
                // This engine exception is rethrown as UnsupportedEncryptionException, carrying
                // the same message.
                throw new UnsupportedEncryptionException(ex.Message);
            }
            catch 
            {
                if (fs != null)
                    fs.Close();
                throw;
            }
        }

        public void Load(Stream stream)
        {
            Load(stream, null);
        }

        /// <summary>
        /// Closes the current document and, when a stream is given, opens a new one from it. A null
        /// stream leaves the component empty, which is how Close works.
        /// </summary>
        public void Load(Stream stream, byte[] password)
        {
            ResetState();
            if (pdfParser != null)
            {
                pdfParser.FileName = pdfFilePath;
                pdfParser.Dispose();
                pdfParser = null;
            }
            // The previous path is kept only to name the engine document being opened; the field
            // stays empty until the string overload sets it.
            string originalFilePath = pdfFilePath;
            pdfFilePath = "";
            if (stream != null)
            {
                ViewerRendering.PdfDocument p = new ViewerRendering.PdfDocument();
                // The password handler is attached only for the Open call; the engine repairs
                // damaged files, compresses streams on save, and linearises unless attachment
                // loading is delayed.
                p.PasswordRequired += new EventHandler<PdfCore.PasswordRequestEventArgs>(OnPasswordRequired);
                p.RepairDamaged = true;
                p.CompressStreams = true;
                p.Linearize = !delayLoadingFileAttachments;
                pdfParser = p.Open(originalFilePath, stream, password);
                p.PasswordRequired -= new EventHandler<PdfCore.PasswordRequestEventArgs>(OnPasswordRequired);
                // Open returning null is treated as a rejected password, and a document with zero
                // pages is refused. Either exception leaves pdfParser set to the rejected or empty
                // result.
                if (pdfParser == null)
                    throw new InvalidPasswordException("Invalid PDF password");
                if (pdfParser.PdfFile.Pages.Count == 0)
                    throw new InvalidDocumentException("The document has no pages.");
                pdfParser.SerialNumber = pdfSerialNumber;
                if (pdfParser.PdfFile.SecurityManager != null)
                    pdfSecurityManager = new PDFSecurityManager(pdfParser.PdfFile.SecurityManager);
                LoadTargetData();
                // The collection handlers are added back only after LoadTargetData, so the initial
                // fill of bookmarks and pages does not notify views through them.
                pdfBookmarks.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFBookmark>>(Bookmarks_CollectionChanged);
                pdfPages.CollectionChanged += new EventHandler<PDFCollectionChangedEventArgs<PDFPage>>(Pages_CollectionChanged);
                if (prerenderPages)
                {
                    // Rendering every page's metafile into a 1 by 1 bitmap does the page parsing
                    // up front; the output itself is thrown away.
                    Bitmap emptyImage = new Bitmap(1, 1);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(emptyImage);
                    for (int i = 0; i < Pages.Count; i++)
                        GetEngineDocument().RenderPageMetafile(i, g);
                    g.Dispose();
                    emptyImage.Dispose();
                }
            }
            if (stream != null)
            {
                // Page views load only after a real document is open; a Close leaves them unloaded
                // by ResetState.
                for (int i = 0; i < pdfPageViews.Count; i++)
                    pdfPageViews[i].LoadPageViews();
            }
        }

        public void Save(string fileName)
        {
            // The stream is opened ReadWrite rather than Write because SaveDigitalSignatureFields
            // reads the written bytes back to hash them; FileMode.Create truncates an existing
            // file.
            var fs = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            Save(fs);
            fs.Flush();
            fs.Close();
            fs = null;
        }
        
        public void Save(Stream stream)
        {
            if (pdfParser != null)
            {
                // The save order: annotations, attachments, bookmarks and metadata are committed
                // into the catalog, every page is fetched from the engine, and only then is the
                // file written.
                SavePageContents();
                SaveFileAttachments(GetCatalog().Root, pdfFileAttachments);
                SaveBookmarks(GetCatalog().Root, pdfBookmarks);
                UpdateMetadata();
                for (int i = 0; i < PageCount; i++)
                    pdfParser.PdfFile.GetPage(i);
                // An unlicensed engine document has an evaluation watermark added before writing.
                if (!pdfParser.IsLicensed)
                    pdfParser.PdfFile.AddEvaluationWatermark();
                // The security manager's native encryption is applied when one is set; a null
                // handler is passed otherwise, along with the fixed file identifier.
                Cryptography.StandardSecurityHandler securityManager = pdfSecurityManager != null ? pdfSecurityManager.GetNativeEncryption() : null;
                pdfParser.PdfFile.Save(stream, securityManager, fileID);
                // Signatures are patched into the stream only after the engine has finished
                // writing to it.
                SaveDigitalSignatureFields(stream);
                pdfViewContext.Clear();
            }
        }

        public void Close()
        {
            // Loading a null stream resets state and releases the engine document without opening
            // another.
            Load((Stream)null);
        }

        public void Print(PDFPrintSettings settings)
        {
            // The default prints page content, annotations and form fields.
            Print(settings, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
        }

        public void Print(PDFPrintSettings settings, PDFPrintContent printContent)
        {
            // The engine's print events are forwarded to this component's subscribers only for the
            // duration of the call, and raw page content is enabled only while printing.
            pdfParser.BeforePrintPage += new EventHandler<PrintPageEventArgs>(DocumentContext_BeforePrintPage);
            pdfParser.AfterPrintPage += new EventHandler<PrintPageEventArgs>(DocumentContext_AfterPrintPage);
            pdfParser.PrintProgress += new EventHandler<PrintProgressEventArgs>(DocumentContext_PrintProgress);
            pdfParser.UseRawPageContent = true;
            pdfParser.Print(settings, printContent);
            pdfParser.UseRawPageContent = false;
            pdfParser.BeforePrintPage -= new EventHandler<PrintPageEventArgs>(DocumentContext_BeforePrintPage);
            pdfParser.AfterPrintPage -= new EventHandler<PrintPageEventArgs>(DocumentContext_AfterPrintPage);
            pdfParser.PrintProgress -= new EventHandler<PrintProgressEventArgs>(DocumentContext_PrintProgress);
        }

        /// <summary>
        /// Forwarders like this one re-raise the engine's print events with this component as the
        /// sender.
        /// </summary>
        void DocumentContext_PrintProgress(object sender, PrintProgressEventArgs e)
        {
            if (pdfPrintProgress != null)
                pdfPrintProgress(this, e);
        }

        void DocumentContext_BeforePrintPage(object sender, PrintPageEventArgs e)
        {
            if (pdfBeforePrintPage != null)
                pdfBeforePrintPage(this, e);
        }

        void DocumentContext_AfterPrintPage(object sender, PrintPageEventArgs e)
        {
            if (pdfAfterPrintPage != null)
                pdfAfterPrintPage(this, e);
        }

        public event EventHandler<PrintProgressEventArgs> PrintProgress
        {
            add { pdfPrintProgress = (EventHandler<PrintProgressEventArgs>)System.Delegate.Combine(pdfPrintProgress, value); }
            remove { pdfPrintProgress = (EventHandler<PrintProgressEventArgs>)System.Delegate.Remove(pdfPrintProgress, value); }
        }

        public event EventHandler<PrintPageEventArgs> BeforePrintPage
        {
            add { pdfBeforePrintPage = (EventHandler<PrintPageEventArgs>)System.Delegate.Combine(pdfBeforePrintPage, value); }
            remove { pdfBeforePrintPage = (EventHandler<PrintPageEventArgs>)System.Delegate.Remove(pdfBeforePrintPage, value); }
        }

        public event EventHandler<PrintPageEventArgs> AfterPrintPage
        {
            add { pdfAfterPrintPage = (EventHandler<PrintPageEventArgs>)System.Delegate.Combine(pdfAfterPrintPage, value); }
            remove { pdfAfterPrintPage = (EventHandler<PrintPageEventArgs>)System.Delegate.Remove(pdfAfterPrintPage, value); }
        }

        public string[] GetDestinationNames()
        {
            List<string> destNames = new List<string>();
            // Collects the destination names from the catalog's name tree and sorts them with the
            // default string comparer before returning them.
            PdfNameTreeReader.ListDestinationNames(GetCatalog().Root, destNames);
            destNames.Sort();
            return destNames.ToArray();
        }

        public PDFNamedDestinationCollection GetNamedDestinations()
        {
            // Named destinations are read from the catalog on every call, and those with page
            // destinations are bound to their PDFPage objects.
            PDFNamedDestinationCollection destNames = new PDFNamedDestinationCollection(this);
            PdfNameTreeReader.LoadNamedDestinations(GetCatalog().Root, destNames);
            foreach (PDFNamedDestination destName in destNames)
                ResolveDestinationPage(destName.Destination as PDFPageDestination);
            return destNames;
        }

        public string GetRawValue(string key)
        {
            // Returns the catalog entry's text for the key, or null when no document or catalog is
            // loaded or when the key is absent.
            if (pdfParser != null && pdfParser.PdfFile != null && pdfParser.PdfFile.Root != null)
                return pdfParser.PdfFile.Root.GetDictionary().GetObjectText(key, null);
            return null;
        }
	    #endregion
    }
}
