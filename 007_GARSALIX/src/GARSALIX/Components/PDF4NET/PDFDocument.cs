/*
 * Wraps a parsed or newly created PDF file as an editable document. A constructor either builds an
 * empty file or parses one from a path or stream. Init then builds wrappers for pages, form,
 * annotations, attachments, scripts, outlines, page labels, actions, output intents, metadata and
 * portfolio from the document catalog, and finally clears the catalog's Modified flag. Property
 * setters write straight into the catalog dictionary, so the wrappers and the catalog stay in
 * step. A full Save runs a fixed series of Prepare steps that push wrapper state into COS objects,
 * hands the parser a PdfSaveSession to write the file, and then patches digital signatures into
 * the written bytes. The partial path needs BeginSave first, then any SavePage or SavePageContent
 * calls, then EndSave, all sharing _encoder and the font-subset map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.PDFFile;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Security;
using GARSALIX.Components.PDF4NET.Portfolios;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a PDF document.
    /// </summary>
    public class PDFDocument : IDisposable
    {
        #region Private fields

        /// <summary>
        /// Session for the partial save path. It is null until BeginSave assigns it, and SavePage,
        /// SavePageContent and EndSave throw InvalidOperationException while it is still null.
        /// </summary>
        private global::PdfWriting.PdfSaveSession _encoder;

        /// <summary>
        /// Filled by page EmbedFontSubsets during partial saves. WritePartialFontSubsets reads each
        /// value as an indirect reference at [0] and the font COS object at [1], and EndSave hands
        /// the whole map to the encoder.
        /// </summary>
        private Dictionary<global::Cloning.FontParser, PDFObject[]> subsettablesAndInitialObjects;

        /// <summary>
        /// Set only by the parameterless constructor. When true, Save opens files with
        /// FileMode.Create and forces IncrementalUpdate off on the parser's options, so a document
        /// built from nothing is always written in full.
        /// </summary>
        private bool forceTrueNewPDF;
 
        /// <summary>
        /// The file model. Catalog lookups in this class go through its Parser, and Dispose
        /// disposes it and sets it to null.
        /// </summary>
        private PDFFile.PDFFile _file;

        /// <summary>
        /// Created empty by Init and exposed through the internal SharedObjectsCache property.
        /// </summary>
        private Dictionary<string, object> sharedObjectsCache;

        /// <summary>
        /// Created by Init, exposed through FontCache and cleared by Dispose.
        /// </summary>
        private global::Cloning.ObjectDictionary fontCache;

        /// <summary>
        /// Result of the last SerialNumber assignment. When it is false and the file-level
        /// PDFFile.IsValidSerialNumber check is also false, FinalizePageContent draws an evaluation
        /// notice on each fully finalized page.
        /// </summary>
        private bool validSerialNumber = false;

        /// <summary>
        /// Null unless the catalog had /OutputIntents at load time or the OutputIntents setter
        /// assigned a collection.
        /// </summary>
        private PDFOutputIntentCollection outputIntents;

        // 128 Bit, 16 Byte PDF document ID -> contained in save trailer
        private byte[] documentID;

        // Each save gets its own session number, which marks the objects it has written.
        private static int saveSessionCounter;

        #region Form

        /// <summary>
        /// Holds whatever the VersionExtension setter last stored. Init does not read /Extensions,
        /// so this starts null even when the loaded file carries that entry.
        /// </summary>
        private PDFVersionExtension versionExtension;

        #endregion Form.

        #region Document

        // Document general properties.

        private PDFPageNumber pageNumber;

        /// <summary>
        /// Default page background; it is only stored and returned here, and AddPage does not apply
        /// it.
        /// </summary>
        private PDFPageBackground pageBackground;

        /// <summary>
        /// Default width in points for pages made by AddPage. Init sets 612, and the PageSize
        /// setter overwrites it.
        /// </summary>
        private double pageWidth;

        /// <summary>
        /// Default height in points for pages made by AddPage. Init sets 792, and the PageSize
        /// setter overwrites it.
        /// </summary>
        private double pageHeight;

        /// <summary>
        /// Last page size chosen. Its setter derives PageWidth and PageHeight, but assigning width
        /// or height directly does not change this value back.
        /// </summary>
        private PDFPageSize pageSize;

        /// <summary>
        /// Default orientation copied onto each page that AddPage creates.
        /// </summary>
        private PDFPageOrientation pageOrientation;

        /// <summary>
        /// Created in Init before the other Init steps, because annotation and outline loading
        /// index into it by page position.
        /// </summary>
        private PDFPageCollection pages;

        /// <summary>
        /// Taken from the parser after loading. Save passes it to the writer only when it is
        /// non-null and not IsImported; otherwise Save passes null. The partial save path passes it
        /// unconditionally.
        /// </summary>
        private GARSALIX.Components.PDF4NET.Security.PDFSecurityManager securityManager;

        /// <summary>
        /// Built from the catalog /Collection dictionary by InitPortfolioInformation. Its setter
        /// writes or removes that catalog entry.
        /// </summary>
        private GARSALIX.Components.PDF4NET.Portfolios.PDFPortfolioInformation portfolioInformation;

        /// <summary>
        /// XMP wrapper over the catalog /Metadata stream. PrepareMetadata creates one when a PDF/A
        /// format is requested and links it into the catalog on save.
        /// </summary>
        private PDFXMPMetadata xmpMetadata;

        /// <summary>
        /// Wraps the parser's document information object when one exists. Its setter replaces that
        /// object on the parser.
        /// </summary>
        private PDFDocumentInformation docInfo;

        /// <summary>
        /// Wraps the catalog /ViewerPreferences dictionary when present. Its setter writes or
        /// removes that entry.
        /// </summary>
        private PDFViewerPreferences viewerPreferences;

        #endregion Document

        #region Form

        /// <summary>
        /// AcroForm wrapper built by InitAcroForm. PrepareFormResources, PrepareXfaForm and
        /// SignDocument dereference it without a null check.
        /// </summary>
        private GARSALIX.Components.PDF4NET.Forms.PDFForm acroForm;
        
        #endregion Form.

        #region Outline

        /// <summary>
        /// Root bookmark collection filled from the /Outlines tree by InitOutline.
        /// </summary>
        private PDFBookmarkCollection bookmarks;

        #endregion Outline.

        #region Table of Content

        /// <summary>
        /// Ranges read from the catalog. GetPageLabel scans them in order and expects ascending
        /// StartPageIndex.
        /// </summary>
        private PDFPageNumberingRangeCollection pageNumberingRanges;

        #endregion Table of Content.

        #region Attachments

        /// <summary>
        /// Left null when the /Names /EmbeddedFiles entry is an indirect reference.
        /// PrepareAttachments and Dispose check for null before using it.
        /// </summary>
        private PDFDocumentAttachmentCollection documentAttachments;

        #endregion Attachments.

        #region JavaScripts

        /// <summary>
        /// Left null when /Names /JavaScript is an indirect reference. PrepareJavaScripts then
        /// returns without writing anything.
        /// </summary>
        private PDFJavaScriptCollection javaScripts;

        #endregion JavaScripts.

        #region Action

        /// <summary>
        /// Wrapper of the catalog /OpenAction when that entry is a dictionary. The OpenAction
        /// setter writes or removes the entry.
        /// </summary>
        private GARSALIX.Components.PDF4NET.Actions.PDFAction fOpenAction;

        /// <summary>
        /// This field and the four below mirror the catalog /AA entries /WC, /WS, /DS, /WP and /DP.
        /// Each stays null when its entry is absent or the action there is not a JavaScript action,
        /// because InitOpenAction reads them with an "as" cast.
        /// </summary>
        private GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction beforeCloseAction;

        private GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction beforeSaveAction;

        private GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction afterSaveAction;

        private GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction beforePrintAction;

        private GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction afterPrintAction;
        
        #endregion Action.

        #endregion Private fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the PDFDocument class.
        /// </summary>
        public PDFDocument()
        {
            // An empty file model. Init still reads this file's Parser.DocumentCatalog and edits
            // it, so the new file must already expose a catalog.
            _file = new PDFFile.PDFFile();
            // Marks the document as new, so Save never opens the target for an incremental update.
            forceTrueNewPDF = true;

            // A new document always gets page canvases, and the cyclic-bookmark check is off.
            Init(_file, true, false);
        }

        /// <summary>
        /// Initializes a new instance of the PDFDocument class from the specified file name.
        /// </summary>
        /// <param name="pdfFile">The PDF file.</param>
        public PDFDocument(string pdfFile)
            : this(pdfFile, new FileStream(pdfFile, FileMode.Open, FileAccess.Read, FileShare.Read), new PDFDocumentLoadOptions()) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFDocument class from the specified password protected file.
        /// </summary>
        /// <param name="pdfFile">The PDF file.</param>
        /// <param name="password">The password or certificate to open PDF document.</param>
        public PDFDocument(string pdfFile, byte[] password)
            : this(pdfFile, new FileStream(pdfFile, FileMode.Open, FileAccess.Read, FileShare.Read), password)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFDocument class with specified load options.
        /// </summary>
        /// <param name="pdfFile">The PDF file.</param>
        /// <param name="loadOptions">The PDF document load options.</param>
        public PDFDocument(string pdfFile, PDFDocumentLoadOptions loadOptions)
            : this(pdfFile, new FileStream(pdfFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite), loadOptions) 
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFDocument class from the specified stream.
        /// </summary>
        /// <param name="stream">The PDF stream.</param>
        public PDFDocument(Stream stream)
            : this(stream, new PDFDocumentLoadOptions())
        {

        } 

        /// <summary>
        /// Initializes a new instance of the PDFDocument class from the specified password protected stream.
        /// </summary>
        /// <param name="stream">The PDF stream.</param>
        /// <param name="password">The password or certificate to open PDF document.</param>
        public PDFDocument(Stream stream, byte[] password)
            : this("", stream, password)
        {

        }

        /// <summary>
        /// Initializes a new instance of the PDFDocument class from the specified stream with specified loading options.
        /// </summary>
        /// <param name="stream">The PDF stream.</param>
        /// <param name="loadOptions">The PDF document load options.</param>
        public PDFDocument(Stream stream, PDFDocumentLoadOptions loadOptions)
            : this("", stream, loadOptions)
        {
        }

        /// <summary>
        /// Wraps the password in load options, so password loads and option loads share one
        /// constructor.
        /// </summary>
        internal PDFDocument(string fileName, Stream stream, byte[] password)
            : this(fileName, stream, new PDFDocumentLoadOptions(password))
        {
        }

        /// <summary>
        /// Shared loading constructor. It parses the stream, builds all wrappers, and then takes
        /// the parser's security manager.
        /// </summary>
        internal PDFDocument(string fileName, Stream stream, PDFDocumentLoadOptions loadOptions)
        {
            try
            {
                // Parsing must finish first, because Init reads the catalog, pages and document
                // information from the resulting parser.
                _file = PDFFile.PDFFile.OpenDocument(fileName, stream, loadOptions, true);

                // The load options decide whether page canvases are created and whether sibling
                // cycles are checked while the outline is walked.
                Init(_file, loadOptions.CreatePageCanvas, loadOptions.CheckCyclicBookmarks);

                // Keeps the parser's security manager, so Save can later tell from IsImported
                // whether it came from the loaded file or was replaced.
                securityManager = _file.Parser.SecurityManager;
            }
            catch (Exception ex)
            {
                // A failure in parsing or in any Init step, including wrapper constructors,
                // surfaces as PDFParserException with the original as inner exception.
                throw new PDFParserException("Cannot load PDF file.", ex);
            }
            finally
            {
                // A non-empty name means a file-path constructor opened the stream, so it is
                // closed here even after a failure. Stream constructors pass "", so a caller's
                // stream stays open.
                if (fileName != "")
                    stream.Close();
            }
        }

        #endregion Constructors

        #region Method

        /// <summary>
        /// Internal access to the file model. It returns null after Dispose.
        /// </summary>
        internal PDFFile.PDFFile File
        {
            get
            {
                return _file; 
            }
        }

        internal Dictionary<string, object> SharedObjectsCache
        {
            get
            {
                return sharedObjectsCache;
            }
        }

        internal global::Cloning.ObjectDictionary FontCache
        {
            get
            {
                return fontCache;
            }
        }

        /// <summary>
        /// True only after a SerialNumber assignment whose validation succeeded.
        /// </summary>
        internal bool IsValidSerialNumber
        {
            get
            {
                return validSerialNumber;
            }
        }

        private void Init(GARSALIX.Components.PDF4NET.PDFFile.PDFFile file, bool createPageCanvas, bool checkCyclicBookmarks)
        {
            // Fills the 16-byte document ID with values from a new Random. ID returns these bytes
            // as hex, and every save passes them to the parser.
            Random r = new Random();
            documentID = new byte[16];
            for (int i = 0; i < documentID.Length; i++)
                documentID[i] = (byte)r.Next(256);

            // The defaults match the Letter branch of the PageSize setter: 612 by 792 points,
            // which is 8.5 by 11 inches at 72 points per inch.
            pageSize = PDFPageSize.Letter;
            pageWidth = 612;
            pageHeight = 792;
            pageOrientation = PDFPageOrientation.Portrait;

            GARSALIX.Components.PDF4NET.Cos.PDFCosObject catalogObject = _file.Parser.DocumentCatalog;
            // Removes /Perms from the catalog before any wrapper is built. The Modified reset at
            // the end of Init keeps this removal from counting as an edit on its own.
            catalogObject.Dictionary.RemoveItem("/Perms");

            // The page collection must exist before InitPageAnnotation and InitOutline, which map
            // destinations to pages by index.
            pages = new PDFPageCollection(this, createPageCanvas);

            sharedObjectsCache = new Dictionary<string, object>();
            fontCache = new global::Cloning.ObjectDictionary();

            // Order matters. Annotations and outlines resolve destinations against the pages built
            // above, and InitPortfolioInformation reads documentAttachments, so InitAttachments
            // must run before it.
            InitAcroForm(catalogObject);
            InitPageAnnotation();
            InitAttachments();
            InitJavaScript();
            InitOutline(checkCyclicBookmarks);
            InitPageNumberingRanges();
            InitOpenAction();
            InitOutputIntents();
            InitMetadata();
            InitPortfolioInformation();

            // Clears the flag set by the normalizations above, such as storing a wrapped /Outlines
            // object or removing /Perms, so a freshly loaded document does not count as edited.
            catalogObject.Modified = false;
        }

        /// <summary>
        /// Loads the form fields and then prepares XFA containers. XFAForm is dereferenced without
        /// a null check, so the form must always supply one.
        /// </summary>
        private void InitAcroForm(GARSALIX.Components.PDF4NET.Cos.PDFCosObject catalogObject)
        {
            acroForm = new GARSALIX.Components.PDF4NET.Forms.PDFForm(this, catalogObject);
            acroForm.LoadFields();
            acroForm.XFAForm.PrepareContainers();
        }

        private void InitPageAnnotation()
        {
            // Root page-tree node and its /Kids array. A link target is looked up by its position
            // in this top-level array, and that position is used as the Pages index.
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary pagesDictionary = File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Pages", null);
            GARSALIX.Components.PDF4NET.Cos.PDFArray kidsArray = pagesDictionary.GetArray("/Kids", null);

            for (int i = 0; i < pages.Count; i++)
            {
                // Imports the page's annotations, so link annotations can be inspected below.
                pages[i].ImportAnnotations(false);
                PDFAnnotationCollection annotations = pages[i].Annotations;
                for (int aindex = 0; aindex < annotations.Count; aindex++)
                {
                    PDFLinkAnnotation linkAnnotation = annotations[aindex] as PDFLinkAnnotation;
                    if(linkAnnotation != null)
                    {
                        // A link without an action first resolves its destination against the
                        // catalog, so the GoTo check below can see it.
                        if (linkAnnotation.Action == null)
                            linkAnnotation.ResolveDestination(this.File.Parser.DocumentCatalog);

                        GARSALIX.Components.PDF4NET.Actions.PDFGoToAction goToAction = linkAnnotation.Action as GARSALIX.Components.PDF4NET.Actions.PDFGoToAction;
                        if (goToAction != null && goToAction.Destination != null)
                        {
                            // Element 0 of the raw destination array names the target. Only an
                            // object reference there is matched to a page.
                            GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject = goToAction.Destination.RawDestination.GetCosObject(0);
                            if(cosObject != null)
                            {
                                int ii = kidsArray.IndexOf(cosObject);
                                // Example: a target equal to Kids[2], in a document with at least
                                // three pages, links the action to Pages[2]. A result of -1, or an
                                // index at or past Pages.Count, leaves Page unset.
                                if (ii != -1 && ii < this.Pages.Count)
                                {
                                    goToAction.Destination.Page = this.Pages[ii];
                                }
                            }
                        }
                    }
                }
            }
        }

        private void InitAttachments()
        {
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject catalogObject = this.File.Parser.DocumentCatalog;

            GARSALIX.Components.PDF4NET.Cos.PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);
            if (namesDictionary != null)
            {
                // The collection is built only when /EmbeddedFiles is absent or is not an
                // IndirectReference. Otherwise the method returns early and documentAttachments
                // stays null.
                global::App.Digest.IndirectReference embeddedFilesObject = namesDictionary.GetItem("/EmbeddedFiles") as global::App.Digest.IndirectReference;

                if (embeddedFilesObject != null)
                {
                    return;
                }

                documentAttachments = new PDFDocumentAttachmentCollection(this);
            }
            else
            {
                documentAttachments = new PDFDocumentAttachmentCollection(this);
            }
        }

        private void InitJavaScript()
        {
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject catalogObject = this.File.Parser.DocumentCatalog;
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);
            if (namesDictionary != null)
            {
                // Same rule as for attachments: when /JavaScript under /Names is an
                // IndirectReference, no collection is built.
                global::App.Digest.IndirectReference JavaScriptObject = namesDictionary.GetItem("/JavaScript") as global::App.Digest.IndirectReference;

                if (JavaScriptObject == null)
                    javaScripts = new PDFJavaScriptCollection(catalogObject);
                
                // Clears the /Names flag before returning, so building the script collection is
                // not taken as an edit of /Names.
                namesDictionary.Modified = false;
                return;
            }
            
            javaScripts = new PDFJavaScriptCollection(catalogObject);
        }

        private void InitOutline(bool checkCyclicBookmarks)
        {
            // The root collection has a null parent object. Setting Document links it to this
            // instance.
            bookmarks = new PDFBookmarkCollection(null);
            bookmarks.Document = this;

            GARSALIX.Components.PDF4NET.Cos.PDFDictionary parentDictionary = null;

            // /Outlines may be an indirect object or a direct dictionary. A direct dictionary is
            // wrapped in a new PDFCosObject and stored back, so /Outlines is an object from then
            // on.
            GARSALIX.Components.PDF4NET.Cos.PDFCosObject outlines = this.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Outlines", null);
            if (outlines == null)
            {
                parentDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Outlines", null);
                if (parentDictionary != null)
                {
                    outlines = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject(parentDictionary);
                    this.File.Parser.DocumentCatalog.Dictionary.SetCosObject("/Outlines", outlines);
                }
            }
            else
            {
                parentDictionary = outlines.Dictionary;
            }

            if (parentDictionary != null)
            {
                // Load bookmark tree
                GARSALIX.Components.PDF4NET.Cos.PDFCosObject first = parentDictionary.GetCosObject("/First", null);

                // Loads the whole bookmark tree, starting at the first top-level item.
                InitOutline(first, bookmarks, checkCyclicBookmarks);

                // Walking the tree through the wrapper constructors is not counted as an edit of
                // the outline root.
                parentDictionary.Modified = false;
                return;
            }

            // With no outline, a placeholder is added with /Count 0 and the private /New flag.
            // PrepareOutlines removes it at save if no bookmarks were added, or strips /New if
            // some were.
            outlines = new GARSALIX.Components.PDF4NET.Cos.PDFCosObject();
            outlines.Dictionary.SetName("/Type", "/Outlines");
            outlines.Dictionary.SetInteger("/Count", 0);
            outlines.Dictionary.SetBoolean("/New", true);

            outlines.Dictionary.Modified = false;

            this.File.Parser.DocumentCatalog.Dictionary.SetCosObject("/Outlines", outlines);
        }

        private void InitOutline(GARSALIX.Components.PDF4NET.Cos.PDFCosObject rawBookmark, PDFBookmarkCollection bookmarks, bool checkCyclicBookmarks)
        {
            // Walks one sibling chain through /Next and recurses into each item's /First for its
            // children.
            while (rawBookmark != null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFCosObject next = rawBookmark.Dictionary.GetCosObject("/Next", null);
                GARSALIX.Components.PDF4NET.Cos.PDFCosObject prev = rawBookmark.Dictionary.GetCosObject("/Prev", null);
                
                // check cyclic references
                if (checkCyclicBookmarks)
                {
                    bool isCyclic = false;

                    // Holds the next sibling and every /Prev object seen so far. Example: A.Next
                    // is B, B.Prev is A and B.Next is A. At B the map starts as {A}, the walk
                    // meets A through /Prev, the chain counts as cyclic, and the walk of this
                    // level ends after B.
                    Dictionary<GARSALIX.Components.PDF4NET.Cos.PDFCosObject, byte> bookmarksMap = new Dictionary<GARSALIX.Components.PDF4NET.Cos.PDFCosObject, byte>();

                    if (next != null)
                        bookmarksMap[next] = 1;

                    while (prev != null)
                    {
                        if (bookmarksMap.ContainsKey(prev))
                        {
                            isCyclic = true;
                            break;
                        }
                        else
                        {
                            bookmarksMap[prev] = 1;
                        }

                        // Reads /Prev through the indexer. An entry that is not a PDFCosObject
                        // ends the backward walk.
                        prev = prev.Dictionary["/Prev"] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
                    }

                    if (isCyclic)
                        next = null;

                    bookmarksMap.Clear();
                    bookmarksMap = null;
                }
                
                PDFBookmark bookmark = new PDFBookmark(rawBookmark);
                bookmarks.Add(bookmark);

                // Clears the parent's Modified flag after Add, so loading a bookmark does not mark
                // its parent as edited.
                if (bookmarks.Parent != null)
                    bookmarks.Parent.Dictionary.Modified = false;

                GARSALIX.Components.PDF4NET.Actions.PDFGoToAction goToAction = bookmark.Action as GARSALIX.Components.PDF4NET.Actions.PDFGoToAction;
				// check if destination is kid of page and not an object number
				if (goToAction != null && goToAction.Destination != null) {
					// The first destination element is either an object reference, matched by
					// position in the top-level /Kids array, or a number used as a 0-based page
					// index.
					GARSALIX.Components.PDF4NET.Cos.PDFCosObject co = goToAction.Destination.RawDestination [0] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
					if (co != null) {
						GARSALIX.Components.PDF4NET.Cos.PDFDictionary pageDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary ("/Pages", null);
						GARSALIX.Components.PDF4NET.Cos.PDFArray kidsArray = pageDictionary.GetArray ("/Kids", null);
						int index = kidsArray.IndexOf (co);
						if (index != -1 && index < Pages.Count) {
							goToAction.Destination.Page = Pages [index];
							// The page link is made without the raw destination array counting as
							// modified.
							goToAction.Destination.RawDestination.Modified = false;
						}
					} else {
						GARSALIX.Components.PDF4NET.Cos.PDFNumber number = goToAction.Destination.RawDestination [0] as GARSALIX.Components.PDF4NET.Cos.PDFNumber;
						// Example: a number 3 in a 10-page document maps to Pages[3]. A value of
						// Pages.Count or more leaves Page unset.
						if (number != null && number.Value < Pages.Count)
							goToAction.Destination.Page = Pages [(int)number.Value];
					}	
				}
                
                GARSALIX.Components.PDF4NET.Cos.PDFCosObject children = rawBookmark.Dictionary.GetCosObject("/First", null);
                // Skips recursion when /First points back to the bookmark itself, which would
                // otherwise recurse without end.
                if (children != rawBookmark) 
                    InitOutline(children, bookmark.Bookmarks, checkCyclicBookmarks);

                // Moves to the saved /Next, which is null when a cycle was found above.
                rawBookmark = next;
                // Cleared only after the children are loaded, so nothing from the subtree marks
                // this item as edited.
                bookmark.Dictionary.Modified = false;
            }
        }

        private void InitPageNumberingRanges()
        {
            // Built directly on the catalog. PreparePageLabels removes /PageLabels at save when
            // this collection is empty.
            pageNumberingRanges = new PDFPageNumberingRangeCollection(this.File.Parser.DocumentCatalog);
        }

        private void InitOpenAction()
        {
            // Only the dictionary form of /OpenAction is read here.
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary openActionDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/OpenAction", null);
            if (openActionDictionary != null)
                fOpenAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(openActionDictionary);

            // The catalog /AA keys are /WC for will close, /WS for will save, /DS for did save,
            // /WP for will print and /DP for did print. Each is read only when present.
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary aad = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/AA", null);
            if (aad != null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary wc = aad.GetDictionary("/WC", null);
                if (wc != null) beforeCloseAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(wc) as GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction;

                GARSALIX.Components.PDF4NET.Cos.PDFDictionary ws = aad.GetDictionary("/WS", null);
                if (ws != null) beforeSaveAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(ws) as GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction;

                GARSALIX.Components.PDF4NET.Cos.PDFDictionary ds = aad.GetDictionary("/DS", null);
                if (ds != null) afterSaveAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(ds) as GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction;

                GARSALIX.Components.PDF4NET.Cos.PDFDictionary wp = aad.GetDictionary("/WP", null);
                if (wp != null) beforePrintAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(wp) as GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction;

                GARSALIX.Components.PDF4NET.Cos.PDFDictionary dp = aad.GetDictionary("/DP", null);
                if (dp != null) afterPrintAction = GARSALIX.Components.PDF4NET.Actions.PDFAction.FromDictionary(dp) as GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction;
            }
        }

        private void InitOutputIntents()
        {
            // outputIntents stays null when the catalog has no /OutputIntents array.
            PDFArray outputIntentArray = this.File.Parser.DocumentCatalog.Dictionary.GetArray("/OutputIntents", null);
            if (outputIntentArray != null)
            {
                outputIntents = new PDFOutputIntentCollection(outputIntentArray);
            }
        }

        private void InitMetadata()
        {
            // The info, viewer preferences and XMP wrappers are each built only when their source
            // exists, so each field stays null otherwise.
            if (File.Parser.DocumentInformation != null)
            {
                docInfo = new PDFDocumentInformation(File.Parser.DocumentInformation);
            }

            GARSALIX.Components.PDF4NET.Cos.PDFDictionary viewerPreferencesDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/ViewerPreferences", null);
            if (viewerPreferencesDictionary != null)
            {
                viewerPreferences = new PDFViewerPreferences(viewerPreferencesDictionary);
            }

            GARSALIX.Components.PDF4NET.Cos.PDFCosObject metadataObject = this.File.Parser.DocumentCatalog.Dictionary.GetCosObject("/Metadata", null);
            if (metadataObject != null)
            {
                xmpMetadata = new PDFXMPMetadata(metadataObject);
            }
        }

        private void InitPortfolioInformation()
        {
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary collectionDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Collection", null);
            if (collectionDictionary != null)
            {
                portfolioInformation = new GARSALIX.Components.PDF4NET.Portfolios.PDFPortfolioInformation(collectionDictionary);
                // /D names the attachment a portfolio opens with. It is matched against the name
                // entries of the attachments name array.
                string startupDocName = portfolioInformation.Dictionary.GetText("/D", "");
                if (startupDocName != "")
                {
                    // DocumentAttachmentArray alternates a name and a file specification, so the
                    // name at index i belongs to attachment i / 2. Example: names at 0, 2 and 4
                    // belong to attachments 0, 1 and 2. With several matches the last one wins.
                    for (int i = 0; i < documentAttachments.DocumentAttachmentArray.Length; i += 2)
                    {
                        GARSALIX.Components.PDF4NET.Cos.PDFString str = this.documentAttachments.DocumentAttachmentArray[i] as GARSALIX.Components.PDF4NET.Cos.PDFString;
                        if (str != null && str.Value == startupDocName)
                            portfolioInformation.StartupDocument = this.documentAttachments[i / 2];
                    }
                }

                if (portfolioInformation.Folder != null)
                {
                    for (int i = 0; i < documentAttachments.DocumentAttachmentArray.Length; i += 2)
                    {
                        GARSALIX.Components.PDF4NET.Cos.PDFString str = this.documentAttachments.DocumentAttachmentArray[i] as GARSALIX.Components.PDF4NET.Cos.PDFString;
                        if (str != null)
                        {
                            string fileName = str.Value;
                            // A folder prefix is written as "<id>" by PrepareAttachments. For
                            // "<3>report.pdf", fdIndex1 is 0 and fdIndex2 is 2, so fd is "3". For
                            // "<>x", 0 < 0 fails and the name is skipped.
                            int fdIndex1 = fileName.IndexOf("<");
                            int fdIndex2 = fileName.IndexOf(">");
                            if (fdIndex1 != -1 && fdIndex2 != -1 && fdIndex1 < fdIndex2 - 1)
                            {
                                string fd = fileName.Substring(fdIndex1 + 1, fdIndex2 - fdIndex1 - 1);
                                int ffd = -1;
                                // Non-numeric text between the brackets is skipped. For a parsed
                                // number, the result of FindById is assigned to the attachment's
                                // Folder.
                                if (int.TryParse(fd, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out ffd))
                                    this.documentAttachments[i / 2].Folder = portfolioInformation.Folder.FindById(ffd);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// For a non-null action, creates /AA if needed and stores the action dictionary under key.
        /// For null, removes key and drops /AA once it is empty, so no empty /AA dictionary is left
        /// in the catalog.
        /// </summary>
        private void SetAction(string key, GARSALIX.Components.PDF4NET.Actions.PDFAction action)
        {
            if (action != null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary aad = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/AA", null);

                if (aad == null)
                {
                    aad = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
                    this.File.Parser.DocumentCatalog.Dictionary.SetDictionary("/AA", aad);
                }

                aad.SetDictionary(key, action.Dictionary);
            }
            else
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary aad = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/AA", null);
                if (aad != null)
                {
                    aad.RemoveItem(key);
                    if (aad.Count == 0)
                        this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/AA");
                }
            }
        }

        #endregion Method

        #region Property

        /// <summary>
        /// Gets or sets the PDF document level output intent collection. At the moment, only one PDF output intent is supported in PDF specification, so the collection may contain not more than one element.
        /// </summary>
        public PDFOutputIntentCollection OutputIntents
        {
            get
            {
                return outputIntents;
            }
            set
            {
                // The field and the catalog /OutputIntents entry are updated together, so a null
                // value removes the entry.
                outputIntents = value;
                if (outputIntents != null)
                {
                    Dictionary["/OutputIntents"] = outputIntents.OutputIntentArray;
                }
                else
                {
                    Dictionary.RemoveItem("/OutputIntents");
                }
            }
        }

        /// <summary>
        /// Sets the serial number of PDF4NET library.
        /// </summary>
        public string SerialNumber
        {
            set
            {
                // Only the validation result is kept. A failing value sets the flag back to false,
                // and FinalizePageContent reads that flag.
                validSerialNumber = global::Masks.LicenseValidator.Validate(value, "GARSALIX.Components.PDF4NET.GARSALIX.Components.PDF4NET.License.GARSALIX.Components.PDF4NET.5.0.lic", "GARSALIX.Components.PDF4NET.GARSALIX.Components.PDF4NET.License.GARSALIX.Components.PDF4NET.5.0.plsk");
            }
        }
        
        /// <summary>
        /// Gets the PDF document catalog dictionary.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Cos.PDFDictionary Dictionary
        {
            get
            {
                // Returns the catalog dictionary itself, so edits through this property change
                // what is saved.
                return this.File.Parser.DocumentCatalog.Dictionary;
            }
        }

        /// <summary>
        /// Gets the PDF document ID as string.
        /// </summary>
        public string ID
        {
            get
            {
                // Hex text of the documentID bytes generated in Init.
                return global::StreamFilters.DateFormatter.ToHex(documentID);
            }
        }
        
        /// <summary>
        /// Gets or sets PDF version.
        /// </summary>
        public PDFVersion PDFVersion
        {
            get
            {
                PDFVersion ver = PDFVersion.Unknown;

                // Reads only the catalog /Version name. Example: "/1.7" gives Version17, while an
                // absent entry or an unlisted value gives Unknown.
                string value = this.File.Parser.DocumentCatalog.Dictionary.GetText("/Version", "");
                switch (value)
                {
                    case "/1.0":
                        ver = PDFVersion.Version10;
                        break;
                    case "/1.1":
                        ver = PDFVersion.Version11;
                        break;
                    case "/1.2":
                        ver = PDFVersion.Version12;
                        break;
                    case "/1.3":
                        ver = PDFVersion.Version13;
                        break;
                    case "/1.4":
                        ver = PDFVersion.Version14;
                        break;
                    case "/1.5":
                        ver = PDFVersion.Version15;
                        break;
                    case "/1.6":
                        ver = PDFVersion.Version16;
                        break;
                    case "/1.7":
                        ver = PDFVersion.Version17;
                        break;
                }

                return ver;
            }

            set
            {
                // Unknown is rejected. Any other value not listed in the switch keeps the initial
                // "/1.4".
                if (value == PDFVersion.Unknown)
                    throw new ArgumentOutOfRangeException("PDFVersion", "PDFVersion cannot be set to unknown.");

                string s = "/1.4";
                switch (value)
                {
                    case PDFVersion.Version10:
                        s = "/1.0";
                        break;
                    case PDFVersion.Version11:
                        s = "/1.1";
                        break;
                    case PDFVersion.Version12:
                        s = "/1.2";
                        break;
                    case PDFVersion.Version13:
                        s = "/1.3";
                        break;
                    case PDFVersion.Version14:
                        s = "/1.4";
                        break;
                    case PDFVersion.Version15:
                        s = "/1.5";
                        break;
                    case PDFVersion.Version16:
                        s = "/1.6";
                        break;
                    case PDFVersion.Version17:
                        s = "/1.7";
                        break;
                }

                this.File.Parser.DocumentCatalog.Dictionary.SetName("/Version", s);
            }
        }

        /// <summary>
        /// Gets or sets the PDF version extension.
        /// </summary>
        public PDFVersionExtension VersionExtension
        {
            get
            {
                return versionExtension;
            }
            set
            {
                // Assigning the same reference does nothing. A non-null value creates /Extensions
                // and /ADBE as needed and copies /ExtensionLevel and /BaseVersion. Null removes
                // just those two keys and leaves the /ADBE and /Extensions dictionaries in place.
                if (versionExtension != value)
                {
                    versionExtension = value;
                    if (versionExtension != null)
                    {
                        GARSALIX.Components.PDF4NET.Cos.PDFDictionary extensions = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Extensions", null);
                        if (extensions == null)
                        {
                            extensions = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
                            this.File.Parser.DocumentCatalog.Dictionary["/Extensions"] = extensions;
                        }

                        GARSALIX.Components.PDF4NET.Cos.PDFDictionary adbe = extensions.GetDictionary("/ADBE", null);
                        if (adbe == null)
                        {
                            adbe = new GARSALIX.Components.PDF4NET.Cos.PDFDictionary();
                            extensions["/ADBE"] = adbe;
                        }

                        adbe["/ExtensionLevel"] = versionExtension.Dictionary["/ExtensionLevel"];
                        adbe["/BaseVersion"] = versionExtension.Dictionary["/BaseVersion"];
                    }
                    else
                    {
                        GARSALIX.Components.PDF4NET.Cos.PDFDictionary extensions = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Extensions", null);
                        if (extensions != null)
                        {
                            GARSALIX.Components.PDF4NET.Cos.PDFDictionary adbe = extensions.GetDictionary("/ADBE", null);
                            if (adbe != null)
                            {
                                adbe.RemoveItem("/ExtensionLevel");
                                adbe.RemoveItem("/BaseVersion");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the default page number.
        /// </summary>
        public PDFPageNumber PageNumber
        {
            get
            {
                return pageNumber;
            }

            set
            {
                pageNumber = value;
            }
        }
        
        /// <summary>
        /// Get or sets the default page background.
        /// </summary>
        public PDFPageBackground PageBackground
        {
            get
            {
                return pageBackground;
            }

            set
            {
                pageBackground = value;
            }
        }
        
        /// <summary>
        /// Gets a value specify the default page width.
        /// </summary>
        public double PageWidth
        {
            get
            {
                return pageWidth;
            }

            set
            {
                pageWidth = value;
            }
        }
        
        /// <summary>
        /// Gets a value specify the default page height.
        /// </summary>
        public double PageHeight
        {
            get
            {
                return pageHeight;
            }

            set
            {
                pageHeight = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a value specify the default PDFPageSize.
        /// </summary>
        public PDFPageSize PageSize
        {
            get
            {
                return pageSize;
            }

            set
            {
                // The branches are independent checks, and at most one matches. Sizes are in
                // points: A4 gives 595 by 842, and Ledger is the only entry wider than it is tall,
                // at 1224 by 792. An unlisted size keeps the previous width and height.
                pageSize = value;
                if (pageSize == PDFPageSize.A0) //A0
                {
                    PageWidth = 2380;
                    PageHeight = 3368;
                }
                if (pageSize == PDFPageSize.A1) //A1
                {
                    PageWidth = 1684;
                    PageHeight = 2380;
                }
                if (pageSize == PDFPageSize.A2) //A2
                {
                    PageWidth = 1190;
                    PageHeight = 1684;
                }
                if (pageSize == PDFPageSize.A3) //A3
                {
                    PageWidth = 842;
                    PageHeight = 1190;
                }
                if (pageSize == PDFPageSize.A4) //A4
                {
                    PageWidth = 595;
                    PageHeight = 842;
                }
                if (pageSize == PDFPageSize.A5) //A5
                {
                    PageWidth = 420;
                    PageHeight = 595;
                }
                if (pageSize == PDFPageSize.B4) //B4
                {
                    PageWidth = 729;
                    PageHeight = 1032;
                }
                if (pageSize == PDFPageSize.B5) //B5
                {
                    PageWidth = 516;
                    PageHeight = 729;
                }
                if (pageSize == PDFPageSize.Letter) //Letter
                {
                    PageWidth = 612;
                    PageHeight = 792;
                }
                if (pageSize == PDFPageSize.Legal) //Legal
                {
                    PageWidth = 612;
                    PageHeight = 1008;
                }
                if (pageSize == PDFPageSize.Tabloid) //Tabloid
                {
                    PageWidth = 792;
                    PageHeight = 1224;
                }
                if (pageSize == PDFPageSize.Ledger) // Ledger
                {
                    PageWidth = 1224;
                    PageHeight = 792;
                }
                if (pageSize == PDFPageSize.Statement) // Statement
                {
                    PageWidth = 396;
                    PageHeight = 612;
                }
                if (pageSize == PDFPageSize.Executive) //Executive
                {
                    PageWidth = 540;
                    PageHeight = 720;
                }
                if (pageSize == PDFPageSize.Folio) //Folio
                {
                    PageWidth = 612;
                    PageHeight = 936;
                }
                if (pageSize == PDFPageSize.Quarto) //Quarto
                {
                    PageWidth = 610;
                    PageHeight = 780;
                }
                if (pageSize == PDFPageSize.Size10x14) //10x14
                {
                    PageWidth = 720;
                    PageHeight = 1008;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value specify the default PDFPageOreintation.
        /// </summary>
        public PDFPageOrientation PageOrientation
        {
            get
            {
                return pageOrientation;
            }

            set
            {
                // Only the default changes. AddPage copies it onto new pages, and existing pages
                // are not updated.
                pageOrientation = value;
            }
        }
        
        /// <summary>
        /// Gets a PDFPageCollection contains all pages of this PDF document.
        /// </summary>
        public PDFPageCollection Pages
        {
            get
            {
                // The same collection instance created in Init. Dispose clears it.
                return pages;
            }
        }

        /// <summary>
        /// Gets or sets the GARSALIX.Components.PDF4NET.Security.PDFSecurityManager object for this PDF document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Security.PDFSecurityManager SecurityManager
        {
            get
            {
                return securityManager;
            }
            set
            {
                // A replacement manager whose IsImported is false is passed to the writer on the
                // next full Save.
                securityManager = value;
            }
        }
        
        /// <summary>
        /// Gets the GARSALIX.Components.PDF4NET.PDFPortfolioInformation 
        /// </summary>
        public GARSALIX.Components.PDF4NET.Portfolios.PDFPortfolioInformation PortfolioInformation
        {
            get
            {
                return portfolioInformation;
            }
            set
            {
                // Assigning the same reference does nothing. Otherwise the catalog /Collection
                // entry is written from the new value or removed.
                if (portfolioInformation != value)
                {
                    portfolioInformation = value;

                    if (portfolioInformation != null)
                    {
                        this.File.Parser.DocumentCatalog.Dictionary.SetDictionary("/Collection", portfolioInformation.Dictionary);
                    }
                    else
                    {
                        this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/Collection");
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the PDF document XMP metadata.
        /// </summary>
        public PDFXMPMetadata Metadata
        {
            get
            {
                return xmpMetadata;
            }
            set
            {
                // Only the field changes here. PrepareMetadata updates the catalog /Metadata at
                // save and removes it when this is null.
                xmpMetadata = value;
            }
        }

        /// <summary>
        /// Gets or sets the PDF document information dictionary.
        /// </summary>
        public PDFDocumentInformation DocumentInformation
        {
            get
            {
                return docInfo;
            }
            set
            {
                // Assigning the same reference does nothing. Clearing also removes the catalog
                // /Metadata entry, while xmpMetadata itself is left as it was.
                if (docInfo != value)
                {
                    docInfo = value;

                    if (docInfo != null)
                    {
                        this.File.Parser.DocumentInformation = docInfo.DocInfoObject;
                    }
                    else
                    {
                        this.File.Parser.DocumentInformation = null;
                        this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/Metadata");
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets viewer preferences dictionary
        /// </summary>
        public PDFViewerPreferences ViewerPreferences
        {
            get
            {
                return viewerPreferences;
            }
            set
            {
                // Assigning the same reference does nothing. Otherwise the catalog
                // /ViewerPreferences entry is written or removed.
                if (viewerPreferences != value)
                {
                    viewerPreferences = value;

                    if (viewerPreferences != null)
                    {
                        this.File.Parser.DocumentCatalog.Dictionary.SetDictionary("/ViewerPreferences", viewerPreferences.Dictionary);
                    }
                    else
                    {
                        this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/ViewerPreferences");
                    }
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a value that specify how the PDF document should be displayed when opened.
        /// </summary>
        public PDFDisplayMode DisplayMode
        {
            get
            {
                PDFDisplayMode dm = PDFDisplayMode.UseNone;

                try
                {
                    // Strips the leading slash and parses case-insensitively, so "/UseOutlines"
                    // becomes UseOutlines. An unknown name, or an empty value where Substring(1)
                    // throws, falls back to UseNone through the empty catch.
                    string name = this.File.Parser.DocumentCatalog.Dictionary.GetText("/PageMode", "/UseNone").Substring(1);
                    dm = (PDFDisplayMode)Enum.Parse(typeof(PDFDisplayMode), name, true);
                }
                catch
                {
                }

                return dm;
            }
            set
            {
                // Setting the mode already in effect writes nothing. An absent /PageMode reads as
                // UseNone, so setting UseNone on such a document adds no entry.
                if (DisplayMode != value)
                    this.File.Parser.DocumentCatalog.Dictionary.SetName("/PageMode", "/" + value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the PDF document page layout option.
        /// </summary>
        public PDFPageLayout PageLayout
        {
            get
            {
                PDFPageLayout pl = PDFPageLayout.SinglePage;

                try
                {
                    // Same parsing as DisplayMode. An absent or unparsable /PageLayout reads as
                    // SinglePage.
                    string name = this.File.Parser.DocumentCatalog.Dictionary.GetText("/PageLayout", "/SinglePage").Substring(1);
                    pl = (PDFPageLayout)Enum.Parse(typeof(PDFPageLayout), name, true);
                }
                catch
                {
                }

                return pl;
            }
            set
            {
                // Unlike DisplayMode, this always writes /PageLayout, even when the value is
                // unchanged.
                this.File.Parser.DocumentCatalog.Dictionary.SetName("/PageLayout", "/" + value.ToString());
            }
        }

        /// <summary>
        /// Gets the interactive form contained in the PDF file. 
        /// </summary>
        public GARSALIX.Components.PDF4NET.Forms.PDFForm Form
        {
            get
            {
                return this.acroForm;
            }
        }

        /// <summary>
        /// Gets the XML forms architecture (XFA) form contained in the PDF file. 
        /// </summary>
        public GARSALIX.Components.PDF4NET.Forms.XFA.XFAForm XFAForm
        {
            get
            {
                // Throws if acroForm is null.
                return this.acroForm.XFAForm;
            }
        }

        /// <summary>
        /// Gets a PDFBookmarkCollection for this PDF document.
        /// </summary>
        public PDFBookmarkCollection Bookmarks
        {
            get
            {
                return bookmarks;
            }
        }

        /// <summary>
        /// Gets a PDFPageNumberingRangeCollection for this PDF document.
        /// </summary>
        public PDFPageNumberingRangeCollection PageNumberingRanges
        {
            get
            {
                return pageNumberingRanges;
            }
        }

        /// <summary>
        /// Gets a PDFDocumentAttachmentCollection for this PDF document.
        /// </summary>
        public PDFDocumentAttachmentCollection Attachments
        {
            get
            {
                return documentAttachments;
            }
        }

        /// <summary>
        /// Gets a PDFJavaScriptCollection for this PDF document.
        /// </summary>
        public PDFJavaScriptCollection JavaScripts
        {
            get
            {
                return javaScripts;
            }
        }

        /// <summary>
        /// Gets or sets the PDFAction to execute when the document is opened.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFAction OpenAction
        {
            get
            {
                return fOpenAction;
            }
            set
            {
                fOpenAction = value;

                if (fOpenAction != null)
                {
                    this.File.Parser.DocumentCatalog.Dictionary.SetDictionary("/OpenAction", fOpenAction.Dictionary);
                }
                else
                {
                    this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/OpenAction");
                }
            }
        }

        /// <summary>
        /// Gets or sets the javascript action to execute before closing document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction BeforeCloseAction
        {
            get
            {
                return beforeCloseAction;
            }
            set
            {
                beforeCloseAction = value;

                SetAction("/WC", beforeCloseAction);
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript action to execute before save document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction BeforeSaveAction
        {
            get
            {
                return beforeSaveAction;
            }
            set
            {
                beforeSaveAction = value;

                SetAction("/WS", beforeSaveAction);
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript action to execute after save document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction AfterSaveAction
        {
            get
            {
                return afterSaveAction;
            }
            set
            {
                afterSaveAction = value;

                SetAction("/DS", afterSaveAction);
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript action to execute before printing document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction BeforePrintAction
        {
            get
            {
                return beforePrintAction;
            }
            set
            {
                beforePrintAction = value;

                SetAction("/WP", beforePrintAction);
            }
        }

        /// <summary>
        /// Gets or sets the JavaScript action to execute after printing document.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Actions.PDFJavaScriptAction AfterPrintAction
        {
            get
            {
                return afterPrintAction;
            }
            set
            {
                afterPrintAction = value;

                SetAction("/DP", afterPrintAction);
            }
        }

        #endregion Property

        /// <summary>
        /// Gets the PDFDestination object from the PDF document name dictionary.
        /// </summary>
        /// <param name="destinationName">The name of the requested destination.</param>
        /// <returns>A PDFDestination object - if requested destination found, or null reference if not found.</returns>
        public PDFDestination GetNamedDestination(string destinationName)
        {
            // Searches the /Names /Dests name tree. A found value must carry a /D array whose
            // first element is a page object, and that object is then matched by identity against
            // each page's GraphicsContainerObject.
            PDFPageDestination ret = null;
            GARSALIX.Components.PDF4NET.Cos.PDFDictionary namesDictionary = this.File.Parser.DocumentCatalog.Dictionary.GetDictionary("/Names", null);
            if (namesDictionary != null)
            {
                GARSALIX.Components.PDF4NET.Cos.PDFDictionary destsDictionary = namesDictionary.GetDictionary("/Dests", null);
                if (destsDictionary != null)
                {
                    // Returns the first object stored under the name, or null.
                    GARSALIX.Components.PDF4NET.Cos.PDFCosObject destinationObject = InternalGetNamedDestination(destsDictionary, destinationName);
                    if (destinationObject != null)
                    {
                        PDFArray rawDestination = destinationObject.Dictionary.GetArray("/D", null);
                        if (rawDestination != null && rawDestination.Length > 0)
                        {
                            GARSALIX.Components.PDF4NET.Cos.PDFCosObject pageObject = rawDestination[0] as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
                            if (pageObject != null)
                            {
                                // The destination is returned even when no page matches. Its Page
                                // is then left unset.
                                ret = new PDFPageDestination(rawDestination);

                                for (int i = 0; i < Pages.Count; i++)
                                    if (((PDFGraphicsContainer)Pages[i]).GraphicsContainerObject == pageObject)
                                    {
                                        ret.Page = Pages[i];

                                        break;
                                    }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        private PDFCosObject InternalGetNamedDestination(PDFDictionary nodeDictionary, string destinationName)
        {
            // Depth-first name-tree search. Leaf /Names arrays hold key and value pairs, so keys
            // sit at even indices. Example: [(Ch1) obj5 (Ch2) obj9] searched for "Ch2" returns
            // obj9. /Limits is not consulted, so a miss visits every node.
            PDFArray names = nodeDictionary["/Names"] as PDFArray;
            if (names != null)
            {
                for (int i = 0; i < names.Length; i += 2)
                {
                    PDFString name = names[i] as PDFString;
                    // A matching key whose value is not a PDFCosObject yields null for this leaf,
                    // and the search goes on into /Kids.
                    if (name != null && name.Value == destinationName)
                        return names[i + 1] as PDFCosObject;
                }
            }

            PDFArray kids = nodeDictionary["/Kids"] as PDFArray;
            if (kids != null)
            {
                for (int i = 0; i < kids.Length; i++)
                {
                    PDFCosObject kid = kids[i] as PDFCosObject;
                    if (kid != null)
                    {
                        // Children are searched in array order, and the first hit ends the search.
                        PDFCosObject destination = InternalGetNamedDestination(kid.Dictionary, destinationName);
                        if (destination != null)
                            return destination;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Begins a partial save of the PDF document into the specified stream.
        /// </summary>
        /// <param name="stream">The stream destination to save PDF document.</param>
        public void BeginSave(Stream stream)
        {
            // Starts a partial save with default options. Metadata is prepared before any page is
            // written, and no PDF/A validation runs on this overload.
            PDFDocumentSaveOptions opts = new PDFDocumentSaveOptions();

            PrepareMetadata(opts);
            // A fresh map per partial save collects subset fonts from each SavePage call until
            // EndSave embeds them.
            subsettablesAndInitialObjects = new Dictionary<global::Cloning.FontParser, PDFObject[]>();

            Random r = new Random();
            // The seed comes from a new Random. The full Save path uses saveSessionCounter
            // instead.
            int seed = r.Next(Int32.MaxValue);
            _encoder = new global::PdfWriting.PdfSaveSession(seed, stream, false);

            // Each write clears this set first, so it only tracks objects reached during that one
            // write.
            _encoder.VisitedObjects = new Dictionary<GARSALIX.Components.PDF4NET.Cos.PDFCosObject, bool>();

            // Hands the session, security manager and document ID to the parser, which keeps
            // writing into the same stream on later calls.
            this.File.Parser.BeginSave(_encoder, securityManager, documentID);
        }

        /// <summary>
        /// Begins a partial save of the PDF document into the specified stream, in the specified format.
        /// </summary>
        /// <param name="stream">Stream destination.</param>
        /// <param name="saveFormat">Save the document in conformance with the specified version of PDF/A.</param>
        public void BeginSave(Stream stream, PDFDocumentSaveFormat saveFormat)
        {
            PDFDocumentSaveOptions opts = new PDFDocumentSaveOptions();
            opts.SaveFormat = saveFormat;

            PrepareMetadata(opts);

            // PDF/A formats are validated before anything is written. A failure throws
            // PDFInvalidPDFAFormatException and leaves _encoder unchanged.
            switch (saveFormat)
            {
                case PDFDocumentSaveFormat.PDFA1b:
                case PDFDocumentSaveFormat.PDFA2b:
                case PDFDocumentSaveFormat.PDFA2u:
                case PDFDocumentSaveFormat.PDFA3b:
                case PDFDocumentSaveFormat.PDFA3u:
                    CheckPDFAValidity(saveFormat);
                    break;
            }

            subsettablesAndInitialObjects = new Dictionary<global::Cloning.FontParser, PDFObject[]>();

            Random r = new Random();
            int seed = r.Next(Int32.MaxValue);
            _encoder = new global::PdfWriting.PdfSaveSession(seed, stream, false);

            // Storing the format lets SavePage, SavePageContent and EndSave validate PDF/A again
            // after each step.
            _encoder.SaveFormat = saveFormat;
            _encoder.VisitedObjects = new Dictionary<GARSALIX.Components.PDF4NET.Cos.PDFCosObject, bool>();

            this.File.Parser.BeginSave(_encoder, securityManager, documentID);
        }

        /// <summary>
        /// Saves the selected page only.
        /// </summary>
        /// <param name="pageNumber">The page index (0-based) to save.</param>
        public void SavePage(int pageNumber)
        {
            if (_encoder == null)
                throw new InvalidOperationException("Partial save must be initiated by BeginSave method.");

            // Layer streams must be merged into /Contents before FinalizePageContent compresses
            // the page's streams.
            PreparePageLayers(pageNumber);
            // Subset fonts are recorded in the shared map instead of being embedded now.
            // WritePartialFontSubsets embeds them during EndSave.
            Pages[pageNumber].EmbedFontSubsets(subsettablesAndInitialObjects);
            FinalizePageContent(pageNumber, false);

            // Validation runs after finalizing, so a page that breaks PDF/A stops the save before
            // it is written.
            if (_encoder.SaveFormat == PDFDocumentSaveFormat.PDFA1b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2u ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3u)
                CheckPDFAValidity(_encoder.SaveFormat);

            PDFPage page = pages[pageNumber];

            _encoder.VisitedObjects.Clear();
            // Writes the page object and what it reaches into the open session stream.
            this.File.Parser.WriteObject(_encoder, securityManager, ((PDFGraphicsContainer)page).GraphicsContainerObject);

            // The page's resources are released once written. IsPartialSaved then tells EndSave to
            // skip this page.
            page.DisposePage(false);

            page.IsPartialSaved = true;
        }

        /// <summary>
        /// Saves the page content only.
        /// </summary>
        /// <param name="pageNumber">The page index (0-based) to save.</param>
        public void SavePageContent(int pageNumber)
        {
            if (_encoder == null)
                throw new InvalidOperationException("Partial save must be initiated by BeginSave method.");

            // Runs in partial mode: no evaluation notice, no closing Q on canvas streams, and the
            // private type tag is kept, so the page can be finalized fully later.
            FinalizePageContent(pageNumber, true);

            if (_encoder.SaveFormat == PDFDocumentSaveFormat.PDFA1b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2u ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3u)
                CheckPDFAValidity(_encoder.SaveFormat);

            PDFPage page = pages[pageNumber];

            _encoder.VisitedObjects.Clear();
            // WritePartialObject is used instead of WriteObject, and the page is not marked
            // IsPartialSaved, so EndSave still saves it in full.
            this.File.Parser.WritePartialObject(_encoder, securityManager, ((PDFGraphicsContainer)page).GraphicsContainerObject);

            // Restores the canvas stream so drawing on the page can continue after this partial
            // write.
            page.RestoreCanvasStream();
        }

        /// <summary>
        /// This method ends the partial save operation of PDF document in to the opened stream.
        /// </summary>
        public void EndSave()
        {
            if (_encoder == null)
                throw new InvalidOperationException("There is no partial save operation in progress.");

            // Every page not yet written through SavePage is saved now, so each page reaches the
            // output once in full.
            for (int i = 0; i < Pages.Count; i++)
            {
                if (!Pages[i].IsPartialSaved)
                    SavePage(i);
            }

            // Embeds the subsets gathered by all SavePage calls, writing each font under the
            // object number its reference already carries.
            WritePartialFontSubsets();
            // These steps differ from Save: outlines and separation info are not prepared, layers
            // were merged per page in SavePage, and metadata was prepared in BeginSave.
            PrepareFormResources();
            PrepareXfaForm();
            PrepareOptionalContent();
            PrepareAttachments();
            PrepareJavaScripts();
            PreparePageLabels();

            if (_encoder.SaveFormat == PDFDocumentSaveFormat.PDFA1b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA2u ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                _encoder.SaveFormat == PDFDocumentSaveFormat.PDFA3u)
                CheckPDFAValidity(_encoder.SaveFormat);

            _encoder.VisitedObjects.Clear();
            // The parser receives the font map with the session for its final write.
            _encoder.PartialFontSubsets = subsettablesAndInitialObjects;
            this.File.Parser.EndSave(_encoder, securityManager, documentID);

            _encoder.VisitedObjects.Clear();
            _encoder.VisitedObjects = null;

            // Signatures are filled in only after the file is complete, because ByteRange needs
            // the final length. Interactive signing is off on this path.
            SignDocument(_encoder.DestinationStream, false);

            // Writes all remaining data to backing store.
            _encoder.DestinationStream.Flush();
        }

        /// <summary>
        /// Returns a PDF document in array of bytes.
        /// </summary>
        public byte[] GetPDFAsByteArray()
        {
            // Runs a full save into memory. ToArray takes the bytes out before the stream is
            // disposed.
            MemoryStream st = new MemoryStream();
            Save(st);

            byte[] tmp = st.ToArray();

            st.Dispose();

            return tmp;
        }

        /// <summary>
        /// Adds a new PDF document page.
        /// </summary>
        /// <returns>The newly added page.</returns>
        public PDFPage AddPage()
        {
            // The new page takes the current default width, height and orientation. The default
            // page number and background are not applied.
            PDFPage page = new PDFPage();
            page.Width = this.PageWidth;
            page.Height = this.PageHeight;
            page.Orientation = this.PageOrientation;

            Pages.Add(page);

            return page;
        }

        /// <summary>
        /// Saves PDF document to the specified file.
        /// </summary>
        /// <param name="fileName">The file name where save PDF document.</param>
        public void Save(string fileName)
        {
            Save(fileName, true);
        }

        /// <summary>
        /// Saves PDF document to the specified file.
        /// </summary>
        /// <param name="fileName">The file name where save PDF document.</param>
        /// <param name="saveForFastWebView">Specify whether save PDF document for fast web view.</param>
        public void Save(string fileName, bool saveForFastWebView)
        {
            PDFDocumentSaveOptions options = new PDFDocumentSaveOptions();
            options.FastWebView = saveForFastWebView;
            Save(fileName, options);
        }

        /// <summary>
        /// Saves PDF document to the specified file.
        /// </summary>
        /// <param name="fileName">The file name where save PDF document.</param>
        /// <param name="saveOptions">The PDF document save options.</param>
        public void Save(string fileName, PDFDocumentSaveOptions saveOptions)
        {
            // Null options fall back to defaults. Create truncates the file, while OpenOrCreate
            // keeps the existing bytes so an incremental update can append. OpenOrCreate is used
            // only for loaded documents.
            if (saveOptions == null)
                saveOptions = new PDFDocumentSaveOptions();

            FileMode fm = (!saveOptions.IncrementalUpdate || forceTrueNewPDF ? FileMode.Create : FileMode.OpenOrCreate);

            using (FileStream stream = new FileStream(fileName, fm, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                Save(fileName, stream, saveOptions);
 
                // Flushes before the using block disposes the file stream.
                stream.Flush();
                stream.Close();
            }
        }

        /// <summary>
        /// Saves PDF document to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where save PDF document.</param>
        public void Save(Stream stream)
        {
            // Default options mean a non-incremental save with the default format.
            PDFDocumentSaveOptions opts = new PDFDocumentSaveOptions();

            Save(stream, opts);
        }

        /// <summary>
        /// Saves PDF document to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where save PDF document.</param>
        /// <param name="saveForFastWebView">Specify whether save PDF document for fast web view.</param>
        public void Save(Stream stream, bool saveForFastWebView)
        {
            PDFDocumentSaveOptions opts = new PDFDocumentSaveOptions();
            opts.FastWebView = saveForFastWebView;

            Save(stream, opts);
        }
        
        /// <summary>
        /// Saves PDF document to the specified stream.
        /// </summary>
        /// <param name="stream">The stream where save PDF document.</param>
        /// <param name="saveOptions">The PDF document save options.</param>
        public void Save(Stream stream, PDFDocumentSaveOptions saveOptions)
        {
            Save(null, stream, saveOptions);
        }

        private void Save(string fileName, Stream stream, PDFDocumentSaveOptions saveOptions)
        {
            // Order matters: form resources and outlines come first, layers are merged into
            // /Contents before fonts are embedded and page streams compressed, and attachments,
            // scripts, labels and metadata follow.
            PrepareFormResources();
            PrepareOutlines();
            PrepareSeparationInfo();
            PrepareXfaForm();
            PrepareOptionalContent();
            PrepareLayerContents();
            EmbedPageFonts();
            FinalizePageContents();
            PrepareAttachments();
            PrepareJavaScripts();
            PreparePageLabels();
            PrepareMetadata(saveOptions);

            // Page numbers are drawn only for this save and removed again after writing, so
            // repeated saves do not stack numbers on the pages.
            bool pageNumbersDrawn = DrawPageNumbers();
            
            // The parser gets its own options object, so the IncrementalUpdate override below does
            // not change the caller's options.
            File.Parser.SaveOptions = new PDFDocumentSaveOptions(saveOptions);
            if (forceTrueNewPDF)
                File.Parser.SaveOptions.IncrementalUpdate = false;

            // A thread-safe increment of the shared static counter gives each save a distinct
            // seed. The first save in a process uses 1, and the next uses 2.
            int seed = System.Threading.Interlocked.Increment(ref saveSessionCounter);

            global::PdfWriting.PdfSaveSession encoder = new global::PdfWriting.PdfSaveSession(seed, stream, File.Parser.SaveOptions.IncrementalUpdate);
            encoder.VisitedObjects = new Dictionary<PDFCosObject, bool>();

            // PDF/A validation runs after all Prepare steps, on the document exactly as it will be
            // written.
            if (saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA1b ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2u ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3u)
                CheckPDFAValidity(saveOptions.SaveFormat);

            // An imported security manager is not passed on. Only a replacement manager reaches
            // the writer, otherwise null is passed.
            PDFSecurityManager saveSecurityManager = (securityManager != null && !securityManager.IsImported) ? securityManager : null;

            // File and memory streams are written and signed in place, because SignDocument seeks
            // back, reads and overwrites written bytes. Any other stream is filled through a
            // MemoryStream that is signed and then copied out.
            if (stream is FileStream || stream is MemoryStream)
            {
                File.Parser.Save(encoder, saveSecurityManager, documentID);
                SignDocument(stream, saveOptions.AllowInteractiveSignatures);
            }
            else
            {
                // The initial capacity is 128000 bytes, and the memory stream grows as needed.
                MemoryStream memStream = new MemoryStream(128000);
                encoder.DestinationStream = memStream;

                File.Parser.Save(encoder, saveSecurityManager, documentID);
                SignDocument(memStream, saveOptions.AllowInteractiveSignatures);

                memStream.WriteTo(stream);

                memStream.Close();
                memStream = null;
            }

            // Removes the page-number canvases drawn above only when at least one page drew a
            // number.
            if (pageNumbersDrawn)
                RemovePageNumbers();
        }

        private void CheckPDFAValidity(PDFDocumentSaveFormat pdfaFormat)
        {
            global::App.Forms.ValidationState pdfaValidator = new global::App.Forms.ValidationState();
            // Any validation error aborts with all errors attached to the exception, and this
            // method writes nothing.
            List<PDFA.PDFAValidationError> errors = pdfaValidator.Validate(this, pdfaFormat);

            if (errors.Count > 0)
                throw new PDFInvalidPDFAFormatException("Document cannot be saved in PDF-A format.", errors);
        }

        private void WritePartialFontSubsets()
        {
            // Each entry gives the font object the object number and session ID of the reference
            // stored at [0], so the font is written under the number already used for it.
            foreach (KeyValuePair<global::Cloning.FontParser, PDFObject[]> entry in subsettablesAndInitialObjects)
            {
                global::App.Digest.IndirectReference reference = entry.Value[0] as global::App.Digest.IndirectReference;
                PDFCosObject fontObject = entry.Value[1] as PDFCosObject;
                fontObject.ObjectID = reference.RefObjectId;
                fontObject.SaveSessionID = reference.SaveSessionID;

                // The font parser is read back from the private /PDF4NET:TTP entry, where it is
                // held in a SourceHolder.
                global::Grouping.SourceHolder fontSource = fontObject.Dictionary["/PDF4NET:TTP"] as global::Grouping.SourceHolder;
                global::Cloning.FontParser fontParser = fontSource.Data as global::Cloning.FontParser;
                global::Layout.PrintSettings.EmbedFontSubset(fontObject, fontParser);
            }
        }

        private void PrepareOutlines()
        {
            PDFDictionary outlines = Dictionary.GetDictionary("/Outlines", null);
            if (outlines != null)
            {
                bool isNew = outlines.GetBoolean("/New", false);
                // A placeholder from InitOutline with no bookmarks added is removed entirely. The
                // catalog's Modified flag is restored, so this cleanup alone does not count as an
                // edit.
                if (isNew && Bookmarks.Count == 0)
                {
                    bool catalogModified = Dictionary.Modified;
                    Dictionary.RemoveItem("/Outlines");
                    Dictionary.Modified = catalogModified;
                    return;
                }

                // Otherwise the outline stays, and only the private /New marker is stripped with
                // its Modified flag kept.
                bool outlinesModified = outlines.Modified;
                outlines.RemoveItem("/New");
                outlines.Modified = outlinesModified;
            }
        }

        private void PrepareFormResources()
        {
            // Starts from the form's /DR, or an empty dictionary when it is absent, and merges
            // each top-level field's /DR into it.
            PDFDictionary resources = Form.FormObject.Dictionary.GetDictionary("/DR", new PDFDictionary());
            PDFArray fields = Form.FormObject.Dictionary.GetArray("/Fields", null);
            if (fields != null)
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    PDFCosObject field = fields.GetCosObject(i);
                    if (field != null)
                    {
                        bool fieldModified = field.Dictionary.Modified;
                        // /Parent is removed from each top-level field while its Modified flag is
                        // kept as it was.
                        field.Dictionary.RemoveItem("/Parent");
                        field.Dictionary.Modified = fieldModified;

                        PDFDictionary fieldResources = field.Dictionary.GetDictionary("/DR", null);
                        if (fieldResources != null)
                            resources = global::Layout.PrintSettings.MergeResources(resources, fieldResources);
                    }
                }
            }

            // The flags are cleared on fonts, /ProcSet, the merged resources and the form
            // dictionary, so writing /DR back here does not by itself mark them as edited.
            PDFDictionary fonts = resources["/Font"] as PDFDictionary;
            if (fonts != null)
                fonts.Modified = false;

            PDFArray procSet = resources["/ProcSet"] as PDFArray;
            if (procSet != null)
                procSet.Modified = false;

            resources.Modified = false;
            Form.FormObject.Dictionary["/DR"] = resources;
            Form.FormObject.Dictionary.Modified = false;
        }

        private void PrepareSeparationInfo()
        {
            // Each page's SeparationInfo lists page indices, which are turned into page objects
            // for /Pages. Example: indices {0, 5} in a three-page document give an array holding
            // page 0 only.
            for (int i = 0; i < Pages.Count; i++)
            {
                if (Pages[i].SeparationInfo != null && Pages[i].SeparationInfo.Pages != null)
                {
                    PDFArray separationPages = new PDFArray();
                    for (int j = 0; j < Pages[i].SeparationInfo.Pages.Length; j++)
                    {
                        int pageIndex = Pages[i].SeparationInfo.Pages[j];
                        if (pageIndex < Pages.Count)
                            separationPages.Add(((PDFGraphicsContainer)Pages[pageIndex]).GraphicsContainerObject);
                    }

                    Pages[i].SeparationInfo.SeparationInfoDictionary.SetArray("/Pages", separationPages);
                }
            }
        }

        private void PrepareXfaForm()
        {
            // Only a form that already has /XFA is rebuilt. The packets replace the entry, and
            // ForceRendering adds /NeedsRendering true to the catalog.
            if (Form.FormObject.Dictionary["/XFA"] != null)
            {
                PDFArray xfaPackets = acroForm.XFAForm.BuildXfaPackets();
                Form.FormObject.Dictionary["/XFA"] = xfaPackets;

                if (acroForm.XFAForm.ForceRendering)
                    Dictionary.SetBoolean("/NeedsRendering", true);
            }
        }

        private void EmbedPageFonts()
        {
            // A null map makes each page embed its own subsets at once, unlike SavePage, which
            // defers them to EndSave.
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].EmbedFontSubsets(null);
        }

        private void FinalizePageContents()
        {
            for (int i = 0; i < Pages.Count; i++)
                FinalizePageContent(i, false);
        }

        private void FinalizePageContent(int pageNumber, bool isPartialPageContent)
        {
            // The notice is skipped when either serial check passed or when only partial content
            // is being finalized.
            if (!validSerialNumber && !PDFFile.PDFFile.IsValidSerialNumber && !isPartialPageContent)
                Pages[pageNumber].DrawEvaluationNotice();

            // The layer counts decide whether the under-canvas and canvas streams get a closing
            // "Q\n" here. They get one only when that canvas has no layers and the whole page is
            // being finalized.
            int underLayerCount = 0;
            PDFFile.PDFImportedPage importedPage = Pages[pageNumber] as PDFFile.PDFImportedPage;
            if (importedPage != null)
                underLayerCount = importedPage.UnderCanvas != null ? importedPage.UnderCanvas.Layers.Count : 0;

            int layerCount = Pages[pageNumber].Canvas != null ? Pages[pageNumber].Canvas.Layers.Count : 0;

            PDFCosObject envelopeStream = null;
            PDFCosObject endLayerStream = null;

            PDFDictionary pageDictionary = Pages[pageNumber].Dictionary;
            PDFArray contents = pageDictionary.GetArray("/Contents", new PDFArray());
            // Only uncompressed streams tagged with the private /PDF4NET:Type entry are touched.
            // Untagged or already filtered streams are left as they are.
            for (int i = 0; i < contents.Length; i++)
            {
                PDFCosObject content = contents[i] as PDFCosObject;
                if (content == null)
                    continue;

                string filter = content.Dictionary.GetText("/Filter", "");
                if (filter != "")
                    continue;

                string contentType = content.Dictionary.GetText("/PDF4NET:Type", "");
                if (contentType == "")
                    continue;

                // Q restores the graphics state in PDF content syntax. It is appended before
                // compression in the same pass, so it ends up inside the compressed data.
                if (contentType == "/UnderCanvas" && underLayerCount == 0 && !isPartialPageContent)
                    global::StreamFilters.StreamDecoder.WriteString(content.InternalStream, "Q\n");
                if (contentType == "/Canvas" && layerCount == 0 && !isPartialPageContent)
                    global::StreamFilters.StreamDecoder.WriteString(content.InternalStream, "Q\n");
                // The last /EndCanvasLayer stream is remembered. A later /PageEnvelope hands it to
                // envelopeStream. Example: with [E1, Envelope, E2], E1 and E2 each get a Q after
                // the loop, and with [E1, Envelope] only E1 does.
                if (contentType == "/EndCanvasLayer")
                    endLayerStream = content;
                if (contentType == "/PageEnvelope")
                {
                    envelopeStream = endLayerStream;
                    endLayerStream = null;
                }

                // The tag is removed only on a full finalize. SavePageContent keeps it so the
                // stream can be handled again.
                if (!isPartialPageContent)
                    content.Dictionary.RemoveItem("/PDF4NET:Type");

                // Other tagged streams are Flate-compressed and marked /FlateDecode. End-layer and
                // envelope streams stay uncompressed, so the Q appended after the loop is plain
                // content text.
                if (contentType != "/EndCanvasLayer" && contentType != "/PageEnvelope")
                {
                    content.Dictionary.SetName("/Filter", "/FlateDecode");
                    content.Stream = global::ByteGrids.CharacterMap.EncodeStream(content.Stream);
                }
            }

            if (envelopeStream != null)
                global::StreamFilters.StreamDecoder.WriteString(envelopeStream.InternalStream, "Q\n");
            if (endLayerStream != null)
                global::StreamFilters.StreamDecoder.WriteString(endLayerStream.InternalStream, "Q\n");

            // Form XObjects reachable from the page resources are compressed too, with a fresh
            // visited map for each page.
            PDFDictionary resources = pageDictionary.GetDictionary("/Resources", null);
            if (resources != null)
            {
                Dictionary<object, object> visitedObjects = new Dictionary<object, object>();
                CompressResources(resources, visitedObjects);
            }
        }

        private void CompressResources(PDFDictionary resourcesDictionary, Dictionary<object, object> objects)
        {
            // /IsCompressing is a temporary marker that stops recursion into a resource dictionary
            // already being processed. It is removed, and Modified restored, before returning.
            if (resourcesDictionary["/IsCompressing"] != null)
                return;

            bool resourcesModified = resourcesDictionary.Modified;
            resourcesDictionary["/IsCompressing"] = new PDFBoolean(true);

            PDFDictionary xObjects = resourcesDictionary.GetDictionary("/XObject", null);
            if (xObjects != null)
            {
                string[] keys = xObjects.Keys;
                foreach (string key in keys)
                {
                    PDFCosObject xObject = xObjects.GetCosObject(key, null);
                    // objects records each XObject handled during this page's walk, so a form
                    // shared by several resource dictionaries is compressed once. Across pages,
                    // the /Filter check below has the same effect.
                    if (xObject == null || objects.ContainsKey(xObject))
                        continue;

                    objects[xObject] = xObject;

                    string subtype = xObject.Dictionary.GetText("/Subtype", "");
                    string filter = xObject.Dictionary.GetText("/Filter", "");
                    // Only uncompressed form XObjects are compressed. Images and forms that
                    // already have a filter are left unchanged.
                    if (subtype == "/Form" && filter == "")
                    {
                        xObject.Stream = global::ByteGrids.CharacterMap.EncodeStream(xObject.Stream);
                        xObject.Dictionary.SetName("/Filter", "/FlateDecode");
                    }

                    PDFDictionary xObjectResources = xObject.Dictionary.GetDictionary("/Resources", null);
                    // Nested form resources are walked with the same visited map.
                    if (xObjectResources != null)
                        CompressResources(xObjectResources, objects);
                }
            }

            resourcesDictionary.RemoveItem("/IsCompressing");
            resourcesDictionary.Modified = resourcesModified;
        }

        private void PrepareAttachments()
        {
            // Folder IDs are assigned from a counter starting at 0 before names are built, so the
            // "<id>" prefixes below match the current folder tree.
            if (portfolioInformation != null && portfolioInformation.Folder != null)
            {
                int folderID = 0;
                portfolioInformation.Folder.AssignIds(ref folderID);
            }

            PDFCosObject catalogObject = this.File.Parser.DocumentCatalog;

            if (documentAttachments != null && documentAttachments.Count > 0)
            {
                PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);
                if (namesDictionary == null)
                {
                    namesDictionary = new PDFDictionary();
                    catalogObject.Dictionary.SetDictionary("/Names", namesDictionary);
                }

                // /EmbeddedFiles is created as an indirect object when missing.
                PDFCosObject embeddedFilesObject = namesDictionary.GetCosObject("/EmbeddedFiles", null);
                if (embeddedFilesObject == null)
                {
                    embeddedFilesObject = new PDFCosObject();
                    namesDictionary.SetCosObject("/EmbeddedFiles", embeddedFilesObject);
                }

                // Each even slot is rebuilt as "<folderID>fileName" or the bare file name.
                // Example: a.pdf in folder 2 becomes "<2>a.pdf", which InitPortfolioInformation
                // parses back on load.
                for (int i = 0; i < documentAttachments.DocumentAttachmentArray.Length; i += 2)
                {
                    string folderPrefix = "";
                    if (documentAttachments[i / 2].Folder != null)
                        folderPrefix = "<" + documentAttachments[i / 2].Folder.ID + ">";

                    PDFString attachmentName = new PDFString(folderPrefix + documentAttachments[i / 2].FileName);
                    documentAttachments.DocumentAttachmentArray[i] = attachmentName;

                    // The portfolio /D is pointed at the rebuilt name of the startup attachment,
                    // matched by reference identity of its attachment object.
                    if (portfolioInformation != null && portfolioInformation.StartupDocument != null &&
                        (object)documentAttachments.DocumentAttachmentArray[i + 1] == (object)portfolioInformation.StartupDocument.AttachmentObject)
                        portfolioInformation.Dictionary["/D"] = attachmentName;
                }

                // The name tree is written flat: the sorted pairs go into /Names and any /Kids is
                // removed, so the old tree structure is replaced.
                PDFArray sortedAttachments = documentAttachments.GetSortedAttachmentArray();
                embeddedFilesObject.Dictionary.SetArray("/Names", sortedAttachments);
                embeddedFilesObject.Dictionary.RemoveItem("/Kids");
                // The catalog /AF is set from the collection's associated-files array.
                catalogObject.Dictionary.SetArray("/AF", documentAttachments.AssociatedFilesArray);
            }
            else
            {
                PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);
                if (namesDictionary != null)
                    namesDictionary["/EmbeddedFiles"] = null;

                catalogObject.Dictionary["/AF"] = null;
            }
        }

        private void PrepareJavaScripts()
        {
            // With a null or empty collection nothing is written, and an existing /JavaScript tree
            // is left as it is.
            if (javaScripts == null || javaScripts.Count == 0)
                return;

            PDFCosObject catalogObject = this.File.Parser.DocumentCatalog;
            PDFDictionary namesDictionary = catalogObject.Dictionary.GetDictionary("/Names", null);
            if (namesDictionary == null)
            {
                namesDictionary = new PDFDictionary();
                catalogObject.Dictionary.SetDictionary("/Names", namesDictionary);
            }

            PDFCosObject javaScriptObject = namesDictionary.GetCosObject("/JavaScript", null);
            if (javaScriptObject == null)
            {
                javaScriptObject = new PDFCosObject();
                namesDictionary.SetCosObject("/JavaScript", javaScriptObject);
            }

            List<PDFJavaScript> sortedScripts = new List<PDFJavaScript>();
            for (int i = 0; i < javaScripts.Count; i++)
            {
                // An unnamed script gets its index as a six-digit name, so index 7 becomes
                // "000007" and every entry has a key for the sorted name tree.
                if (string.IsNullOrEmpty(javaScripts[i].Name))
                    javaScripts[i].Name = i.ToString("000000");
                sortedScripts.Add(javaScripts[i]);
            }

            // Scripts are sorted by Name, and the collection is rebuilt in that order, so
            // JavaScriptArray holds the sorted pairs.
            sortedScripts.Sort(CompareTwoJavaScript);

            javaScripts.Clear();
            for (int i = 0; i < sortedScripts.Count; i++)
            {
                javaScripts.Add(sortedScripts[i]);
                // Re-adding the scripts is not counted as an edit of the script objects or their
                // dictionaries.
                sortedScripts[i].JavaScriptObject.Modified = false;
                sortedScripts[i].JavaScriptObject.Dictionary.Modified = false;
            }
            sortedScripts.Clear();

            javaScripts.JavaScriptArray.Modified = false;
            javaScriptObject.Dictionary.SetArray("/Names", javaScripts.JavaScriptArray);
            javaScriptObject.Dictionary.Modified = false;
        }

        private void PreparePageLabels()
        {
            // Removing the entry when no ranges remain keeps an old /PageLabels from being saved
            // after every range was removed.
            if (pageNumberingRanges.Count == 0)
                this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/PageLabels");
        }

        private void PrepareMetadata(PDFDocumentSaveOptions saveOptions)
        {
            // PDF/A needs XMP metadata, so an empty PDFXMPMetadata is created for those formats
            // when none exists.
            if (xmpMetadata == null &&
                (saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA1b ||
                 saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2b ||
                 saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA2u ||
                 saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3b ||
                 saveOptions.SaveFormat == PDFDocumentSaveFormat.PDFA3u))
                xmpMetadata = new PDFXMPMetadata();

            // Without XMP metadata, the catalog /Metadata entry is removed.
            if (xmpMetadata == null)
            {
                this.File.Parser.DocumentCatalog.Dictionary.RemoveItem("/Metadata");
                return;
            }

            // The document information is reconciled with the XMP schemas through
            // ExportSchemasToDocInfo before the XMP stream is written.
            if (docInfo != null)
                xmpMetadata.ExportSchemasToDocInfo(docInfo);

            xmpMetadata.SaveXmpToCosStream(this, saveOptions);

            // A changed info dictionary also marks the metadata object as modified, so both are
            // written together.
            if (docInfo != null && docInfo.Dictionary.Modified)
                xmpMetadata.MetadataObject.Modified = true;

            // Only an object whose SourceObjectID is 0 is linked into the catalog as /Metadata
            // here. Others keep the link they already have.
            if (xmpMetadata.MetadataObject.SourceObjectID == 0)
                this.File.Parser.DocumentCatalog.Dictionary.SetCosObject("/Metadata", xmpMetadata.MetadataObject);
        }

        private void SignDocument(Stream pdfStream, bool allowInteractiveSignatures)
        {
            // The stream position right after writing is taken as the file length, so the stream
            // must still be positioned at the end of the written PDF.
            long documentLength = pdfStream.Position;

            for (int i = 0; i < Form.Fields.Count; i++)
            {
                GARSALIX.Components.PDF4NET.Forms.PDFSignatureField signatureField = Form.Fields[i] as GARSALIX.Components.PDF4NET.Forms.PDFSignatureField;
                if (signatureField == null || signatureField.Signature == null)
                    continue;

                PDFDigitalSignature signature = signatureField.Signature;
                long contentsStart = signature.ContentsStartOffset;
                // ByteRange covers two spans and skips the reserved contents. Example: length
                // 10000 with contents from 800 to 8992 gives "[0 800 8992 1008]", because 10000 -
                // 8992 = 1008.
                long trailingLength = documentLength - signature.ContentsEndOffset;

                if (contentsStart > 0)
                {
                    string byteRange = string.Format(System.Globalization.CultureInfo.InvariantCulture, "[0 {0} {1} {2}]",
                        contentsStart, signature.ContentsEndOffset, trailingLength);
                    // Shorter text is padded with spaces to 34 characters, so earlier placeholder
                    // text at ByteRangeOffset is fully overwritten.
                    if (byteRange.Length < 34)
                        byteRange = byteRange.PadRight(34, ' ');

                    pdfStream.Seek(signature.ByteRangeOffset, SeekOrigin.Begin);
                    byte[] byteRangeBytes = System.Text.Encoding.ASCII.GetBytes(byteRange);
                    pdfStream.Write(byteRangeBytes, 0, byteRangeBytes.Length);
                }

                // Only fields with a certificate are signed. Fields without one still get their
                // ByteRange written above.
                if (signatureField.Signature.Certificate != null)
                {
                    // The buffer holds exactly the two ByteRange spans: contentsStart bytes from
                    // the start, then trailingLength bytes after the contents end.
                    byte[] signedBytes = new byte[contentsStart + trailingLength];
                    pdfStream.Seek(0, SeekOrigin.Begin);
                    pdfStream.Read(signedBytes, 0, (int)contentsStart);
                    pdfStream.Seek(signature.ContentsEndOffset, SeekOrigin.Begin);
                    pdfStream.Read(signedBytes, (int)contentsStart, (int)trailingLength);

                    // The SHA-1 hash of the covered bytes, not the bytes themselves, becomes the
                    // CMS content. The false argument keeps that content attached.
                    SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
                    byte[] hash = sha1.ComputeHash(signedBytes);
                    signedBytes = null;

                    ContentInfo contentInfo = new ContentInfo(hash);
                    SignedCms signedCms = new SignedCms(contentInfo, false);
                    CmsSigner signer = new CmsSigner(signature.Certificate);
                    // Only the signer's own certificate is included, not its chain.
                    signer.IncludeOption = X509IncludeOption.EndCertOnly;
                    // The second argument is the silent flag. It is true unless interactive
                    // signatures are allowed, so by default no prompt may appear while signing.
                    signedCms.ComputeSignature(signer, !allowInteractiveSignatures);

                    byte[] encodedSignature = signedCms.Encode();
                    // A shorter signature is padded with zero bytes to ContentsLength bytes. A
                    // longer one does not fit and aborts with InvalidOperationException.
                    if (encodedSignature.Length < signature.ContentsLength)
                    {
                        byte[] paddedSignature = new byte[signature.ContentsLength];
                        Array.Copy(encodedSignature, paddedSignature, encodedSignature.Length);
                        encodedSignature = paddedSignature;
                    }
                    else if (encodedSignature.Length > signature.ContentsLength)
                        throw new InvalidOperationException("The encoded signature does not fit in the reserved contents space.");

                    string hexSignature = global::StreamFilters.DateFormatter.ToHexString(encodedSignature);
                    // The hex text goes at contentsStart, inside the span that ByteRange leaves
                    // out, so writing it does not change the hashed bytes.
                    pdfStream.Seek(contentsStart, SeekOrigin.Begin);
                    byte[] hexBytes = System.Text.Encoding.ASCII.GetBytes(hexSignature);
                    pdfStream.Write(hexBytes, 0, hexBytes.Length);
                }
            }
        }

        private void PrepareLayerContents()
        {
            // Runs PreparePageLayers for each page in turn.
            for (int i = 0; i < Pages.Count; i++)
                PreparePageLayers(i);
        }

        private void PreparePageLayers(int pageNumber)
        {
            // A page without a canvas has no layers to merge.
            if (Pages[pageNumber].Canvas == null)
                return;

            List<PDFLayer> underLayers = new List<PDFLayer>();
            PDFFile.PDFImportedPage importedPage = Pages[pageNumber] as PDFFile.PDFImportedPage;
            if (importedPage != null)
                underLayers = importedPage.UnderCanvas.Layers.GetAllLayers();

            List<PDFLayer> layers = Pages[pageNumber].Canvas.Layers.GetAllLayers();
            if (underLayers.Count + layers.Count == 0)
                return;

            PDFDictionary resources = Pages[pageNumber].Dictionary.GetDictionary("/Resources", null);
            if (resources == null)
            {
                resources = new PDFDictionary();
                Pages[pageNumber].Dictionary.SetDictionary("/Resources", resources);
            }

            // Each layer object is registered in /Resources /Properties under its ID, so page
            // content can refer to it by that name.
            PDFDictionary properties = resources.GetDictionary("/Properties", null);
            if (properties == null)
            {
                properties = new PDFDictionary();
                resources.SetDictionary("/Properties", properties);
            }

            for (int i = 0; i < underLayers.Count; i++)
                properties.SetCosObject(underLayers[i].ID, underLayers[i].LayerObject);
            for (int i = 0; i < layers.Count; i++)
                properties.SetCosObject(layers[i].ID, layers[i].LayerObject);

            // Rebuilds /Contents. It keeps the slice from just after the last under-layer's raw
            // stream up to and including the first layer's raw stream, then inserts under-layer
            // streams after the first kept element and appends the layer streams.
            PDFArray contents = Pages[pageNumber].Dictionary.GetArray("/Contents", null);
            int firstIndex = 0;
            int lastIndex = contents.Length - 1;

            if (underLayers.Count > 0)
                firstIndex = contents.IndexOf(((PDFBasicCanvas)underLayers[underLayers.Count - 1].Canvas).RawStream) + 1;

            if (layers.Count > 0)
            {
                lastIndex = contents.IndexOf(((PDFBasicCanvas)layers[0].Canvas).RawStream);
                // When the first layer's raw stream is not in /Contents, the slice runs to the
                // last element.
                if (lastIndex == -1)
                    lastIndex = contents.Length - 1;
            }

            PDFArray newContents = new PDFArray();
            for (int i = firstIndex; i <= lastIndex; i++)
                newContents.Add(contents.GetItem(i));

            PDFArray layerStreams = null;
            if (importedPage != null)
            {
                layerStreams = importedPage.UnderCanvas.Layers.GetRawStreams();
                // Under-layer streams go in from index 1, after the first kept element and in
                // their own order.
                for (int i = 0; i < layerStreams.Length; i++)
                    newContents.Insert(i + 1, layerStreams.GetItem(i));
            }

            layerStreams = Pages[pageNumber].Canvas.Layers.GetRawStreams();
            for (int i = 0; i < layerStreams.Length; i++)
                newContents.Add(layerStreams.GetItem(i));

            // The form fields layer is always drawn last.
            PDFCosObject formFieldsLayer = null;
            // Only the first stream tagged /FormFieldsLayer is moved to the end. Example: [A, F,
            // B] becomes [A, B, F].
            for (int i = 0; i < newContents.Length; i++)
            {
                PDFCosObject content = newContents[i] as PDFCosObject;
                if (content != null && content.Dictionary.GetText("/PDF4NET:Type", "") == "/FormFieldsLayer")
                {
                    formFieldsLayer = content;
                    newContents.RemoveAt(i);
                    break;
                }
            }

            if (formFieldsLayer != null)
                newContents.Add(formFieldsLayer);

            Pages[pageNumber].Dictionary.SetArray("/Contents", newContents);

            layers.Clear();
            underLayers.Clear();
        }

        private void PrepareOptionalContent()
        {
            // Counts layers page by page and stops at the first page with a background, since any
            // non-zero count leads to building /OCProperties.
            int layerCount = 0;
            int backgroundCount = 0;
            for (int i = 0; i < Pages.Count; i++)
            {
                backgroundCount = Pages[i].Background == null ? 0 : 1;
                layerCount = layerCount + Pages[i].LayerCount + backgroundCount;
                if (backgroundCount > 0)
                    break;
            }

            if (layerCount == 0)
                return;

            // /OCProperties is created when missing. Its /D entry is replaced by a fresh default
            // configuration on each save.
            PDFDictionary ocProperties = File.Parser.DocumentCatalog.Dictionary.GetDictionary("/OCProperties", null);
            if (ocProperties == null)
            {
                ocProperties = new PDFDictionary();
                File.Parser.DocumentCatalog.Dictionary.SetDictionary("/OCProperties", ocProperties);
            }

            // /OCGs lists each page's layer XObjects together with the background groups.
            ocProperties.SetArray("/OCGs", GetLayerList("flat"));

            PDFDictionary defaultConfiguration = new PDFDictionary();
            ocProperties.SetDictionary("/D", defaultConfiguration);

            // The visible and invisible lists decide which groups start on or off. /Order and
            // /Locked come from the ordered and locked lists.
            defaultConfiguration.SetArray("/ON", GetLayerList("visible"));
            defaultConfiguration.SetArray("/OFF", GetLayerList("invisible"));
            defaultConfiguration.SetArray("/Order", GetLayerList("ordered"));
            defaultConfiguration.SetArray("/Locked", GetLayerList("locked"));
            defaultConfiguration.SetText("/Name", "Layers");
            // Usage entries for view, print and export, each listing the flat layer set.
            defaultConfiguration.SetArray("/AS", CreateUsageApplicationArray());
        }

        private PDFArray GetLayerList(string listType)
        {
            PDFArray layerList = new PDFArray();

            // Lists are built page by page in page order. Pages without a canvas are skipped, so
            // their backgrounds are not listed either.
            for (int i = 0; i < Pages.Count; i++)
            {
                PDFPage page = Pages[i];
                if (page.Canvas == null)
                    continue;

                PDFArray pageLayers = null;
                switch (listType)
                {
                    case "locked":
                        pageLayers = page.GetLayerXObjectArray();
                        // Walks back to front, so RemoveAt does not shift entries not yet checked.
                        // Only layers with /Locked true remain.
                        for (int j = pageLayers.Length - 1; j >= 0; j--)
                        {
                            PDFCosObject layer = pageLayers[j] as PDFCosObject;
                            if (layer != null && !layer.Dictionary.GetBoolean("/Locked", false))
                                pageLayers.RemoveAt(j);
                        }
                        break;

                    case "flat":
                        pageLayers = page.GetLayerXObjectArray();
                        // A page background adds its optional-content group to the flat list when
                        // that group can be found.
                        if (page.Background != null)
                        {
                            PDFCosObject backgroundGroup = GetBackgroundLayerGroup(page);
                            if (backgroundGroup != null)
                                pageLayers.Add(backgroundGroup);
                        }
                        break;

                    case "ordered":
                        pageLayers = page.GetLayerObjects();
                        break;

                    case "visible":
                        pageLayers = page.GetLayerReferences();
                        // A background counts as visible only if it both displays and prints.
                        // Example: Display true with Print false puts it in the invisible list
                        // instead.
                        if (page.Background != null && page.Background.Display && page.Background.Print)
                        {
                            PDFCosObject backgroundGroup = GetBackgroundLayerGroup(page);
                            if (backgroundGroup != null)
                                pageLayers.Add(backgroundGroup);
                        }
                        break;

                    case "invisible":
                        pageLayers = page.GetLayerEntries();
                        if (page.Background != null && (!page.Background.Display || !page.Background.Print))
                        {
                            PDFCosObject backgroundGroup = GetBackgroundLayerGroup(page);
                            if (backgroundGroup != null)
                                pageLayers.Add(backgroundGroup);
                        }
                        break;
                }

                // Items from each page are appended in order, so the lists keep page order.
                for (int j = 0; j < pageLayers.Length; j++)
                    layerList.Add(pageLayers.GetItem(j));
            }

            return layerList;
        }

        /// <summary>
        /// A page number in a numbering style (PDF page labels): 1 2 3, I II III, i ii iii,
        /// A..Z then AA..ZZ, a..z then aa..zz, or nothing.
        /// </summary>
        private static string FormatPageNumber(int number, PDFNumberingStyle style)
        {
            switch (style)
            {
                case PDFNumberingStyle.Arabic:
                    return number.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case PDFNumberingStyle.UpperCaseRoman:
                case PDFNumberingStyle.LowerCaseRoman:
                    // Greedy subtraction over descending values that include the subtractive
                    // pairs. Example: 1994 gives M, CM, XC and IV, which is MCMXCIV. Zero or a
                    // negative number gives an empty string.
                    string[] symbols = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
                    int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
                    StringBuilder roman = new StringBuilder();
                    for (int i = 0; i < values.Length; i++)
                        for (; number >= values[i]; number -= values[i])
                            roman.Append(symbols[i]);
                    return style == PDFNumberingStyle.UpperCaseRoman ? roman.ToString() : roman.ToString().ToLowerInvariant();
                case PDFNumberingStyle.UpperCaseLetter:
                case PDFNumberingStyle.LowerCaseLetter:
                    if (number < 1)
                        return "";
                    // The letter is (number - 1) mod 26, repeated (number - 1) / 26 + 1 times. So
                    // 1 gives A, 26 gives Z, 27 gives AA, 28 gives BB and 53 gives AAA.
                    string letters = new string((char)('A' + (number - 1) % 26), (number - 1) / 26 + 1);
                    return style == PDFNumberingStyle.UpperCaseLetter ? letters : letters.ToLowerInvariant();
            }
            // Any style not matched above gives an empty number.
            return "";
        }

        private PDFCosObject GetBackgroundLayerGroup(PDFPage page)
        {
            // The background's /OC may hold /OCGs as a single object or as an array. For an array,
            // the first element is used.
            PDFCosObject optionalContent = ((PDFGraphicsContainer)page.Background).GraphicsContainerObject.Dictionary.GetCosObject("/OC", null);
            PDFCosObject group = optionalContent.Dictionary.GetCosObject("/OCGs", null);
            if (group == null)
            {
                PDFArray groups = optionalContent.Dictionary.GetArray("/OCGs", null);
                if (groups != null)
                    group = groups.GetCosObject(0);
            }

            return group;
        }

        private PDFArray CreateUsageApplicationArray()
        {
            // Three usage dictionaries are built, one each for the View, Print and Export events.
            // Each gets its own freshly built copy of the flat layer list.
            PDFArray usageApplications = new PDFArray();

            PDFDictionary viewUsage = new PDFDictionary();
            viewUsage.SetName("/Event", "/View");
            viewUsage.SetTextObject("/Category", "[/View]");
            viewUsage.SetArray("/OCGs", GetLayerList("flat"));

            PDFDictionary printUsage = new PDFDictionary();
            printUsage.SetName("/Event", "/Print");
            printUsage.SetTextObject("/Category", "[/Print]");
            printUsage.SetArray("/OCGs", GetLayerList("flat"));

            PDFDictionary exportUsage = new PDFDictionary();
            exportUsage.SetName("/Event", "/Export");
            exportUsage.SetTextObject("/Category", "[/Export]");
            exportUsage.SetArray("/OCGs", GetLayerList("flat"));

            usageApplications.Add(viewUsage);
            usageApplications.Add(printUsage);
            usageApplications.Add(exportUsage);

            return usageApplications;
        }

        private bool DrawPageNumbers()
        {
            bool pageNumbersDrawn = false;
            for (int i = 0; i < Pages.Count; i++)
            {
                // drawn is computed before the OR, so every page still gets its number even after
                // one page has reported true.
                string pageLabel = GetPageLabel(Pages[i]);
                bool drawn = Pages[i].DrawPageNumber(pageLabel);
                pageNumbersDrawn = pageNumbersDrawn || drawn;
            }

            // True when any page drew a number, which tells Save to remove the number canvases
            // after writing.
            return pageNumbersDrawn;
        }

        private void RemovePageNumbers()
        {
            // Undoes the page-number drawing done for a save.
            for (int i = 0; i < Pages.Count; i++)
                Pages[i].RemovePageNumberCanvas();
        }

        private string GetPageLabel(PDFPage page)
        {
            if (pageNumberingRanges.Count == 0)
                return "";

            int pageIndex = Pages.IndexOf(page);
            if (pageIndex == -1)
                return "";

            int rangeIndex = 0;
            // Finds the last range whose StartPageIndex is at or before the page, scanning ranges
            // in ascending order.
            while (rangeIndex < pageNumberingRanges.Count && pageIndex >= pageNumberingRanges[rangeIndex].StartPageIndex)
                rangeIndex++;

            // Steps back to the last range that matched. A page before the first range gets
            // rangeIndex -1 and an empty label.
            rangeIndex--;
            if (rangeIndex == -1)
                return "";

            PDFPageNumberingRange range = pageNumberingRanges[rangeIndex];
            // Example: ranges start at index 0 and at index 4, the second numbering from 1. Page
            // index 5 gives 1 + (5 - 4) = 2, so the label is prefix + "2" + suffix in that range's
            // style.
            int number = range.StartPageNumber + (pageIndex - range.StartPageIndex);

            return range.PageNumberPrefix + FormatPageNumber(number, range.NumberingStyle) + range.PageNumberSuffix;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases all resources in memory.
        /// </summary>
        public void Dispose()
        {
            // Pages are disposed fully first, then the collections are emptied and the actions
            // dropped. The file model is disposed last and set to null, so a second Dispose skips
            // it.
            for (int i = 0; i < pages.Count; i++)
                pages[i].DisposePage(true);

            pages.Clear();

            if (documentAttachments != null)
                documentAttachments.Clear();

            if (javaScripts != null)
                javaScripts.Clear();

            if (pageNumberingRanges != null)
                pageNumberingRanges.Clear();

            fontCache.Clear();

            fOpenAction = null;
            beforeCloseAction = null;
            beforePrintAction = null;
            afterPrintAction = null;

            beforeSaveAction = null;
            afterSaveAction = null;


            if (_file != null)
                _file.Dispose();
            _file = null;
        }
        #endregion IDisposable Members

        private static int CompareTwoJavaScript(PDFJavaScript js1, PDFJavaScript js2)
        {
            // Orders scripts by Name with string.CompareTo. Names are non-empty here, because
            // PrepareJavaScripts fills empty ones before sorting.
            return js1.Name.CompareTo(js2.Name);
        }
    }
}
