/*
 * Wraps one page dictionary of a PDF object tree and keeps its boxes, rotation, content streams,
 * annotations and form fields in step with that dictionary. A page is either built empty or
 * wrapped around an existing raw page. Wrapping runs CheckPageProperties, makes sure /Contents is
 * an array, and can bracket the existing streams with save/restore streams ahead of a fresh canvas
 * stream. Extra content streams are tagged with a "/PDF4NET:Type" name, and later calls find them
 * again by that tag: page numbers, background, flattened fields and the canvas. Box, size and
 * rotation setters write through to the dictionary and refresh the canvas bounding rectangle, with
 * the crop box taking priority over the media box.
 */
using App.Digest;
using ByteGrids;
using Cloning;
using Content;
using Layout;

namespace GARSALIX.Components.PDF4NET
{
    using GARSALIX.Components.PDF4NET.Actions;
    using GARSALIX.Components.PDF4NET.Annotations;
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Forms;
    using GARSALIX.Components.PDF4NET.Graphics;
    using GARSALIX.Components.PDF4NET.Measures;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    /// <summary>
    /// Page object layered on PDFGraphicsContainer. Every property reads or writes the underlying
    /// container object's dictionary, reached through base.GraphicsContainerObject.
    /// </summary>
    public class PDFPage : PDFGraphicsContainer
    {
        #region Private Member Variables
        
        /// <summary>
        /// Whether this page was already saved as partial page.
        /// </summary>
        private bool isPartialSaved;

        /// <summary>
        /// The cached page layer count
        /// </summary>
        private int cachedLayerCount;

        /// <summary>
        /// The document that contains this page.
        /// </summary>
        private PDFDocument document;

        /// <summary>
        /// The number
        /// </summary>
        private PDFPageNumber number;

        /// <summary>
        /// The fields with widgets on this page
        /// </summary>
        private PDFFieldCollection fields;

        /// <summary>
        /// The page annotations.
        /// </summary>
        private PDFAnnotationCollection annotations;

        /// <summary>
        /// The canvas that represents this page.
        /// </summary>
        private PDFCanvas canvas;

        /// <summary>
        /// The page media box. Specify the page size of current page.
        /// </summary>
        private PDFRectangle mediaBox;
        
        /// <summary>
        /// The page crop box. Specify the visible region of default. To provide finer 
        /// grained control over how pages are printed.
        /// </summary>
        private PDFRectangle cropBox;

        /// <summary>
        /// The page art box. Specify the region of which to clip page content for output 
        /// in some applications.
        /// </summary>
        private PDFRectangle artBox;

        /// <summary>
        /// The page trim box. Specify the intended dimensions of the finished page after trimming.
        /// </summary>
        private PDFRectangle trimBox;

        /// <summary>
        /// The page bleed box. Specify the region to which the contents of the page should be clipped
        /// when output in a production environment.
        /// </summary>
        private PDFRectangle bleedBox;

        /// <summary>
        /// Size of the page
        /// </summary>
        protected PDFPageSize pageSize;

        /// <summary>
        /// The page background.
        /// </summary>
        private PDFPageBackground background;

        /// <summary>
        /// The action to be perform when page will opened.
        /// </summary>
        protected PDFAction openAction;

        /// <summary>
        /// The action to be performned when page will closed.
        /// </summary>
        protected PDFAction closeAction;

        /// <summary>
        /// The page separation information.
        /// </summary>
        private PDFSeparationInfo separationInfo;
        
        /// <summary>
        /// The page viewport
        /// </summary>
        protected PDFViewportCollection viewports;

        #endregion

        #region Protected and Private Methods

        /// <summary>
        /// Wraps an existing raw page. The box cache has to be filled before /Contents is reshaped,
        /// because the canvas bounds set further down read cropBox or mediaBox.
        /// </summary>
        internal PDFPage(PDFCosObject rawPage, bool createPageCanvas)
            : base(rawPage)
        {
            //Read the page boxes and normalize the page rotation
            this.CheckPageProperties(base.GraphicsContainerObject);

            //Get the page contents
            PDFArray contentArray = null;
            // A page with no /Contents gets an empty array, so the code below can always insert
            // and append streams.
            if (base.GraphicsContainerObject.Dictionary.GetItem("/Contents") == null)
            {
                contentArray = new PDFArray();
                base.GraphicsContainerObject.Dictionary.SetArray("/Contents", contentArray);
            }
            else
                contentArray = base.GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
            // GetArray returns null here when /Contents exists but is a single stream or reference
            // rather than an array, so that value is wrapped in a new one-element array.
            PDFCosObject streamsArrayItem = null;
            if (contentArray == null)
            {
                contentArray = new PDFArray();

                // A direct stream object is wrapped as is; otherwise an indirect reference to the
                // stream is kept, and any other value leaves the array empty.
                streamsArrayItem = base.GraphicsContainerObject.Dictionary.GetCosObject("/Contents", null);
                if (streamsArrayItem != null)
                {
                    contentArray.Add(streamsArrayItem);
                }
                else
                {
                    IndirectReference reference = base.GraphicsContainerObject.Dictionary["/Contents"] as IndirectReference;
                    if (reference != null)
                        contentArray.Add(reference);
                }

                base.GraphicsContainerObject.Dictionary.SetArray("/Contents", contentArray);
            }
            // The existing content is wrapped in a q ... Q pair so that graphics state it leaves
            // behind is restored before the canvas stream is drawn after it.
            if (createPageCanvas)
            {
                //Create the canvas that represents this page
                this.canvas = new PDFCanvas(this);

                //Insert the begining page stream tag
                streamsArrayItem = new PDFCosObject();
                streamsArrayItem.Dictionary.SetName("/PDF4NET:Type", "/PageEnvelope");
                streamsArrayItem.Stream = CharacterMap.TextEncoding.GetBytes(" q \n");
                // Inserting at index 0 puts the save operator ahead of every stream already on the
                // page.
                contentArray.Insert(0, streamsArrayItem);

                //Insert the end page stream tag
                streamsArrayItem = new PDFCosObject();
                streamsArrayItem.Dictionary.SetName("/PDF4NET:Type", "/EndPageEnvelope");
                streamsArrayItem.Stream = CharacterMap.TextEncoding.GetBytes(" Q \n");
                // The restore stream follows the old content and comes before the canvas stream
                // added next. Resulting order: [PageEnvelope, old streams..., EndPageEnvelope,
                // canvas].
                contentArray.Add(streamsArrayItem);

                contentArray.Add(this.canvas.RawStream);

                // The canvas is bounded by the crop box when one exists, else by the media box,
                // matching the rule used by the box setters.
                this.canvas.BoundingRectangle = this.cropBox != null ? this.cropBox.ToDoubleArray() : this.mediaBox.ToDoubleArray();
            }

            //Create the page annotations object.
            this.annotations = new PDFAnnotationCollection(this);

            //Create the page forms fields object.
            this.fields = new PDFFieldCollection(null);
            this.fields.Page = this;

            // Clears the modified flags across the page dictionary, including the /Contents
            // rewrites made above.
            rawPage.Dictionary.SetModifiedRecursive(false);
        }
        /// <summary>
        /// Creates a new empty letter sized page.
        /// </summary>
        public PDFPage()
            : base(new PDFCosObject())
        {
            //Create the canvas that represents this page
            this.canvas = new PDFCanvas(this);

            // A new page holds only the canvas stream in /Contents and has no save/restore
            // envelope, because there is no earlier content to isolate.
            base.GraphicsContainerObject.Dictionary.SetName("/Type", "/Page");
            PDFArray contentArray = new PDFArray();
            base.GraphicsContainerObject.Dictionary.SetArray("/Contents", contentArray);
            contentArray.Add(this.canvas.RawStream);

            // 612 x 792 is the Letter size in PDF units, the same pair the Size setter uses for
            // PDFPageSize.Letter. It goes through the MediaBox setter so /MediaBox is written and
            // the canvas bounds follow.
            this.MediaBox = new PDFRectangle(0, 0, 612, 792);
            this.canvas.BoundingRectangle = this.cropBox != null ? this.cropBox.ToDoubleArray() : this.mediaBox.ToDoubleArray();

            //Create the page annotations object.
            this.annotations = new PDFAnnotationCollection(this);

            //Create the page forms fields object.
            this.fields = new PDFFieldCollection(null);
            this.fields.Page = this;
        }
        /// <summary>
        /// Checks the page properties.
        /// </summary>
        /// <param name="rawPage">The raw page.</param>
        private void CheckPageProperties(PDFCosObject rawPage)
        {
            // A /MediaBox read from the page is only cached in the field, because the dictionary
            // already holds it. A missing one goes through the setter so that the default Letter
            // box is also written to the dictionary.
            PDFArray defMediaBox = rawPage.Dictionary.GetArray("/MediaBox", null);
            if (defMediaBox != null)
                this.mediaBox = new PDFRectangle(rawPage.Dictionary.GetArray("/MediaBox", null));
            else
                this.MediaBox = new PDFRectangle(0, 0, 612, 792);

            //Get and cache the crop box boundaries.
            PDFArray customCropBox = rawPage.Dictionary.GetArray("/CropBox", null);
            //When defined it specify the visible region of default. To provide finer grained control over how pages are printed.
            if (customCropBox != null)
                this.cropBox = new PDFRectangle(customCropBox);

            //Get and cache the art box boundaries. 
            PDFArray customArtBox = rawPage.Dictionary.GetArray("/ArtBox", null);
            //If defined , specify the region of which to clip page content for output in some applications.
            if (customArtBox != null)
                this.artBox = new PDFRectangle(customArtBox);

            //Get and cache the trim box rectangle
            PDFArray customTrClipTo = rawPage.Dictionary.GetArray("/TrimBox", null);
            //If present specify the intended dimensions of the finished page after trimming. 
            if (customTrClipTo != null)
                this.trimBox = new PDFRectangle(customTrClipTo);

            //Get and cache the bleed box
            PDFArray customBleedClipTo = rawPage.Dictionary.GetArray("/BleedBox", null);
            //If defined, specify the region to which the contents of the page should be clipped when output in a production environment.
            if (customBleedClipTo != null)
                this.bleedBox = new PDFRectangle(customBleedClipTo);

            //Normalize a negative page rotation
            int pageRotation = rawPage.Dictionary.GetInt("/Rotate", 0);
            // Negative rotations are stored as their positive equivalent, for example -90 becomes
            // 360 - 90 = 270, and the corrected value is written back to /Rotate.
            if (pageRotation < 0)
            {
                pageRotation = 360 + pageRotation;
                rawPage.Dictionary.SetInteger("/Rotate", pageRotation);
            }
        }

        /// <summary>
        /// Sets or removes a page additional action.
        /// </summary>
        /// <param name="actionKey">The action key.</param>
        /// <param name="action">The action.</param>
        private void SetPageActionNotEergonomicCode(string actionKey, PDFAction action)
        {
            // Keeps page additional actions in the /AA dictionary under the given key. A non-null
            // action is stored, creating /AA on first use. A null action removes the key.
            PDFDictionary actionsDictionary;
            if (action != null)
            {
                actionsDictionary = this.Dictionary.GetDictionary("/AA", null);
                if (actionsDictionary == null)
                {
                    actionsDictionary = new PDFDictionary();
                    this.Dictionary.SetDictionary("/AA", actionsDictionary);
                }
                actionsDictionary.SetDictionary(actionKey, action.Dictionary);
            }
            else
            {
                actionsDictionary = this.Dictionary.GetDictionary("/AA", null);
                if (actionsDictionary != null)
                {
                    actionsDictionary.RemoveItem(actionKey);
                    // When removing the last key leaves /AA empty, /AA itself is dropped, so the
                    // page never keeps an empty additional-actions dictionary.
                    if (actionsDictionary.Count == 0)
                        this.Dictionary.RemoveItem("/AA");
                }
            }
        }
        /// <summary>
        /// Embeds the font subsets used by the page and its annotations.
        /// </summary>
        /// <param name="partialSubsets">The partialed font subsets.</param>
        internal void EmbedFontSubsets(Dictionary<FontParser, PDFObject[]> partialSubsets)
        {
            // Replaces font subsets referenced from the page resources, then lets each annotation
            // add its own fonts to the shared partialSubsets map.
            PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
            Dictionary<object, object> fallBackPartialItems = new Dictionary<object,object>();
            if (resources != null)
                PrintSettings.ReplaceFontSubsets(resources, fallBackPartialItems, partialSubsets);

            // Annotation fonts are collected after the page resources, into the same map.
            for (int i = 0; i < this.Annotations.Count; i++)
                this.Annotations[i].CollectFontSubsets(partialSubsets);
        }
        /// <summary>
        /// These four methods hand back layer arrays from the canvas layer collection. Being
        /// virtual, a subclass may supply them from elsewhere.
        /// </summary>
        internal virtual PDFArray GetLayerXObjectArray()
        {
            return this.Canvas.Layers.GetLayerObjects();
        }
        internal virtual PDFArray GetLayerObjects()
        {
            return this.Canvas.Layers.GetNestedLayerObjects();
        }
        internal virtual PDFArray GetLayerReferences()
        {
            return this.Canvas.Layers.GetVisibleLayerObjects();
        }
        internal virtual PDFArray GetLayerEntries()
        {
            return this.Canvas.Layers.GetHiddenLayerObjects();
        }
        /// <summary>
        /// Transfers all resources objects not eergonomic code this method its called because this page was cloned from other page.
        /// </summary>
        internal virtual void DisposePage(bool completeDestroy)
        {
            //Cache page layer count
            if (this.canvas != null)
                this.cachedLayerCount = this.canvas.Layers.Count;
            // A background counts as one extra layer, so a page with three canvas layers and a
            // background caches 4. LayerCount returns this value when no canvas is present.
            if (this.background != null)
                this.cachedLayerCount++;

            //Remove all page annotations references
            if (this.annotations != null)
            {
                // Annotations are cleared before the collection is dropped, so each annotation is
                // taken out through the collection rather than only losing the reference.
                this.annotations.Clear();
                this.annotations = null;
            }

            //Remove all page fields
            if (this.fields != null)
            {
                // Fields are removed from last to first, so removals do not shift the indices
                // still to be visited.
                for (int i = this.fields.Count - 1; i >= 0; i--)
                    this.fields.RemoveFieldIfPresent(this.fields[i]);
                this.fields = null;
            }

            //Remove all canvas references
            if (this.canvas != null)
                this.canvas.RawStream = null;

            //Remove all actions
            this.openAction = null;
            this.closeAction = null;

            //Remove all page references
            this.background = null;
            this.mediaBox = null;
            this.cropBox = null;
            this.trimBox = null;
            this.bleedBox = null;
            this.artBox = null;

            // With completeDestroy the page is only emptied. Otherwise the code below swaps the
            // page object for an indirect reference to its own object id.
            if (completeDestroy)
                return;

            //Create reference to current page and replace the current one.
            long pageID = base.GraphicsContainerObject.ObjectID;
            // The reference carries only the page's object id, so anything that held the page can
            // still resolve it by that number after the in-memory content is gone.
            IndirectReference newPageReference = new IndirectReference();
            newPageReference.RefObjectId = pageID;

            //Replace page reference on the parent document Kids array
            PDFDictionary page = base.GraphicsContainerObject.Dictionary.GetDictionary("/Parent", null);
            PDFArray pageParentDocumentKidsArray = page.GetArray("/Kids", null);
            // Assumes the page's position in Document.Pages equals its slot in the parent /Kids
            // array. That slot is overwritten with the reference, and then the container object
            // itself is replaced.
            int pageIndex = this.Document.Pages.IndexOf(this);
            pageParentDocumentKidsArray[pageIndex] = newPageReference;

            //Replace all 'outside' page references with the new reference
            this.rawGraphicsContainer = newPageReference;
        }
        /// <summary>
        /// Replaces the canvas stream with a reference and inserts a new empty canvas stream after it.
        /// </summary>
        internal virtual void RestoreCanvasStream()
        {
            //Find the canvas original object
            int canvasPosition = -1;
            // Turns each tagged canvas stream into an indirect reference to the same object id and
            // records the last such position. A fresh canvas stream then goes right after it.
            PDFArray contents = this.Dictionary.GetArray("/Contents", null);
            if (contents != null)
            {
                for (int i = 0; i < contents.Length; i++)
                {
                    PDFCosObject cosStream = contents[i] as PDFCosObject;
                    if (cosStream != null)
                    {
                        string streamType = cosStream.Dictionary.GetText("/PDF4NET:Type", "");
                        // Only streams tagged "/Canvas" are replaced. Envelope, background and
                        // other tagged streams stay as direct objects.
                        if (streamType == "/Canvas")
                        {
                            //Set the back reference to old canvas
                            IndirectReference tempRef = new IndirectReference();
                            tempRef.RefObjectId = cosStream.ObjectID;
                            contents[i] = tempRef;

                            canvasPosition = i;
                        }
                    }
                }
            }
            // For example, with the canvas at index 3, index 3 becomes a reference and the new
            // empty canvas is inserted at index 4. Nothing is inserted when no canvas stream was
            // found or the page has no canvas.
            if (canvas != null && canvasPosition != -1)
            {
                this.canvas.RawStream = new PDFCosObject();
                this.canvas.RawStream.InternalStream = new MemoryStream();
                this.canvas.RawStream.Dictionary.SetName("/PDF4NET:Type", "/Canvas");
                contents.Insert(canvasPosition + 1, this.canvas.RawStream);
            }
        }
        /// <summary>
        /// Draws the page number.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <returns></returns>
        internal bool DrawPageNumber(string pageNumber)
        {
            // Returns false, without touching the page, when no page number object is set.
            bool success = false;
            if (number != null)
            {
                double x = 0,
                        y = 0;
                // The alignment flags are checked in order and a later match overwrites an earlier
                // one. Y is measured down from the top: with Bottom|Right, offsets 20 and 30 on a
                // 612 x 792 page give x = 612 - 30 = 582 and y = 792 - 20 = 772.
                if ((number.Align & PDFTextAlign.Top) == PDFTextAlign.Top)
                    y = this.number.VerticalOffset;
                if ((number.Align & PDFTextAlign.CenterY) == PDFTextAlign.CenterY)
                    y = this.Height / 2;
                if ((number.Align & PDFTextAlign.Bottom) == PDFTextAlign.Bottom)
                    y = this.Height - number.VerticalOffset;
                if ((number.Align & PDFTextAlign.Left) == PDFTextAlign.Left)
                    x = this.number.HorizontalOffset;
                if ((number.Align & PDFTextAlign.CenterX) == PDFTextAlign.CenterX)
                    x = this.Width / 2;
                if ((number.Align & PDFTextAlign.Right) == PDFTextAlign.Right)
                    x = this.Width - number.HorizontalOffset;

                //Set the page number canvas
                PDFCanvas pageNumberCanvas = new PDFCanvas(this);
                // The tag is what RemovePageNumberCanvas searches for to take this stream off
                // again.
                pageNumberCanvas.RawStream.Dictionary.SetName("/PDF4NET:Type", "/PageNumberCanvas");
                // The number canvas uses the same bounds rule as the main canvas: the crop box
                // when present, else the media box.
                pageNumberCanvas.BoundingRectangle = this.cropBox != null ? this.cropBox.ToDoubleArray() : this.mediaBox.ToDoubleArray();
                pageNumberCanvas.DrawText(pageNumber, number.Font, number.Pen, number.Brush, x, y, 0, number.Align);

                // The number stream is appended last in /Contents, so it is drawn over all earlier
                // content.
                PDFArray contents = base.GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
                contents.Add(pageNumberCanvas.RawStream);

                success = true;
            }
            return success;
        }
        /// <summary>
        /// Removes the page number canvas.
        /// </summary>
        internal void RemovePageNumberCanvas()
        {
            PDFArray contents = base.GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
            // Searches from the end and stops at the first match, so only the most recently
            // appended page-number stream is removed.
            for (int i = contents.Length - 1; i >= 0; i--)
            {
                PDFCosObject currCosObject = contents.GetCosObject(i);
                if (currCosObject.Dictionary.GetText("/PDF4NET:Type", "") == "/PageNumberCanvas")
                {
                    contents.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// Draws the evaluation notice on the page.
        /// </summary>
        internal void DrawEvaluationNotice()
        {
            // Text positions come from the crop box when present, else the media box. The array
            // holds lower-left x and y followed by upper-right x and y.
            double[] pageBB = this.mediaBox.ToDoubleArray();
            if (this.cropBox != null)
                pageBB = this.cropBox.ToDoubleArray();
            
            //Insert at begining of the page
            PDFCosObject beginContentStream = new PDFCosObject();
            // The leading save operator pairs with the Q at the start of the end stream, so the
            // notice is drawn in the page's initial graphics state.
            string q = "q ";
            beginContentStream.Stream = CharacterMap.TextEncoding.GetBytes(q);

            //Insert at end of the page
            PDFCosObject endContentStream = new PDFCosObject();
            // Draws the same red 16-point line twice with text render mode 0. On a 0 0 612 792
            // box, the formatted positions are 2,2 at the bottom and 2,776 at the top, since 792 -
            // 16 = 776.
            string s = " Q /DeviceRGB cs 1 w 1 0 0 sc BT 0 Tr /Helv 16 Tf 1 0 0 1 {0:0.#####} {1:0.#####} Tm (PDF4NET evaluation version {3}) Tj 1 0 0 1 {0:0.#####} {2:0.#####} Tm (PDF4NET evaluation version {3}) Tj ET";
            // InvariantCulture keeps a period as the decimal separator in the coordinates whatever
            // the current culture is, because content stream numbers require one.
            string drawCommand = String.Format(CultureInfo.InvariantCulture, 
                    s,
                    pageBB[0] + 2, pageBB[1] + 2, pageBB[3] - 16, "5.0.1.12");
            endContentStream.Stream = CharacterMap.TextEncoding.GetBytes(drawCommand);

            PDFArray contents = this.Dictionary.GetArray("/Contents", null);
            // The begin stream goes ahead of all existing streams and the end stream after them,
            // which brackets the whole page.
            contents.Insert(0, beginContentStream);
            contents.Add(endContentStream);
            this.Dictionary.SetArray("/Contents", contents);

            //Insert the font to page resources dictionary.
            PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
            if (resources == null)
            {
                resources = new PDFDictionary();
                this.Dictionary.SetDictionary("/Resources", resources);
            }
            // /Resources and /Font are created when absent so the /Helv name used in the text
            // operator always resolves.
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if (fonts == null)
            {
                fonts = new PDFDictionary();
                resources.SetDictionary("/Font", fonts);
            }

            // A standard Type 1 Helvetica with WinAnsiEncoding needs no embedded font program, so
            // the dictionary alone is enough.
            PDFCosObject font = new PDFCosObject();
            font.Dictionary.SetName("/Type", "/Font");
            font.Dictionary.SetName("/Subtype", "/Type1");
            font.Dictionary.SetName("/Encoding", "/WinAnsiEncoding");
            font.Dictionary.SetName("/BaseFont", "/Helvetica");

            // Registered as /Helv to match the Tf operator, replacing any font already stored
            // under that name.
            fonts.SetCosObject("/Helv", font);
        }
        /// <summary>
        /// Draws the visible form field widgets into a page layer and removes them from the page.
        /// </summary>
        internal void FlattenFormFields()
        {
            // Reuses a stream already tagged "/FormFieldsLayer" when one exists, so repeated
            // flattening writes into the same stream. Otherwise a new stream is built and only
            // added if something is drawn into it.
            PDFCosObject pageFormLayerObject = null;
            bool newlyCreatedPageFormLayer = true;

            if (this.GraphicsContainerObject != null)
            {
                PDFArray pageContents = this.GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
                // Without a break the last tagged stream found wins.
                for (int i = 0; i < pageContents.Length; i++)
                {
                    PDFCosObject contentStream = pageContents.GetCosObject(i);
                    string type = contentStream.Dictionary.GetText("/PDF4NET:Type", "");
                    if (type == "/FormFieldsLayer")
                    {
                        pageFormLayerObject = contentStream;
                        newlyCreatedPageFormLayer = false;
                    }
                }

                if (pageFormLayerObject == null)
                {
                    pageFormLayerObject = new PDFCosObject();
                    pageFormLayerObject.Dictionary.SetName("/PDF4NET:Type", "/FormFieldsLayer");
                    pageFormLayerObject.InternalStream = new MemoryStream();
                }

                bool addNewLayerToPage = false;
                // The index only advances for non-widget annotations. Removing a widget shifts the
                // next annotation into the current slot.
                for (int i = 0; i < this.annotations.Count; )
                {
                    PDFFieldWidget formWidget = this.annotations[i] as PDFFieldWidget;
                    if (formWidget != null)
                    {
                        // Visible and hidden-but-printable widgets get their appearance written
                        // into the layer stream. Other widgets are dropped without drawing.
                        if (formWidget.VisibilityStatus == PDFFieldWidgetVisibilityStatus.Visible ||
                            formWidget.VisibilityStatus == PDFFieldWidgetVisibilityStatus.HiddenPrintable)
                        {
                            formWidget.WriteFlattenedContent(pageFormLayerObject.InternalStream);
                            addNewLayerToPage = true;
                        }
                        // Every widget is removed from the page, whether it was drawn or not.
                        this.annotations.Remove(formWidget);
                    }
                    else
                    {
                        i++;
                    }
                }
                // All fields go, because their widgets no longer exist on the page.
                this.fields.Clear();
                // Only a newly built layer that received content is appended. A reused layer is
                // already in /Contents and was written in place.
                if (addNewLayerToPage)
                {
                    if (newlyCreatedPageFormLayer)
                        pageContents.Add(pageFormLayerObject);
                }
            }

        }
        internal override PDFCosObject FindMatchingXObject(PDFDictionary resourcesDictionary, PDFCosObject image)
        {
            // The base search returns the passed image itself when it finds no match, which is
            // what the equality test detects.
            PDFCosObject compatibleImage = base.FindMatchingXObject(resourcesDictionary, image);
            if (compatibleImage == image)
            {
                PDFDictionary parentDictionary = this.Dictionary.GetDictionary("/Parent", null);
                if (parentDictionary != null)
                {
                    PDFArray parentKids = parentDictionary.GetArray("/Kids", null);
                    // Falls back to the resources of each sibling page under the same /Parent and
                    // stops at the first page that yields a different, matching object, so
                    // identical images can be shared across pages.
                    for (int i = 0; i < parentKids.Length; i++)
                    {
                        PDFCosObject page = parentKids.GetCosObject(i);
                        if (page != null)
                        {
                            resourcesDictionary = page.Dictionary.GetDictionary("/Resources", null);
                            compatibleImage = base.FindMatchingXObject(resourcesDictionary, image);
                            if (compatibleImage != image)
                                break;
                        }
                    }
                }
            }
            return compatibleImage;
        }
        internal override PDFCosObject FindExtGState(PDFDictionary resourcesDictionary, PDFCosObject resource)
        {
            // Same fallback as FindMatchingXObject, applied to graphics state resources: check
            // this page first, then sibling pages under /Parent, stopping at the first match.
            PDFCosObject compatibleResource = base.FindExtGState(resourcesDictionary, resource);

            if (compatibleResource == resource)
            {
                PDFDictionary parentDictionary = this.Dictionary.GetDictionary("/Parent", null);
                if (parentDictionary != null)
                {
                    PDFArray parentKids = parentDictionary.GetArray("/Kids", null);
                    for (int i = 0; i < parentKids.Length; i++)
                    {
                        PDFCosObject page = parentKids.GetCosObject(i);
                        if (page != null)
                        {
                            resourcesDictionary = page.Dictionary.GetDictionary("/Resources", null);
                            compatibleResource = base.FindExtGState(resourcesDictionary, resource);
                            if (compatibleResource != resource)
                                break;
                        }
                    }
                }
            }
            return compatibleResource;
        }
        /// <summary>
        /// Imports the page annotations.
        /// </summary>
        /// <param name="cloneAnnotations">if set to <c>true</c> [clone annotations].</param>
        internal void ImportAnnotations(bool cloneAnnotations)
        {
            // Builds annotation objects for every entry of the page /Annots array. A second pass
            // then links markup replies to their parents. Pages without /Annots are left
            // untouched.
            PDFArray pageAnnotations = this.GraphicsContainerObject.Dictionary.GetArray("/Annots", null);
            if (pageAnnotations == null)
                return;

            {
                PDFArray newAnnotationsArray = new PDFArray();
                // When cloning, /Annots is replaced with a new empty array. The loop still reads
                // the original array held in pageAnnotations.
                if (cloneAnnotations)
                    this.GraphicsContainerObject.Dictionary.SetArray("/Annots", newAnnotationsArray);
                Dictionary<long, PDFCosObject> annotationsObjectsPairs = new Dictionary<long, PDFCosObject>();
                for (int i = 0; i < pageAnnotations.Length; i++)
                {
                    PDFAnnotation annotation = null;

                    // Inline annotation dictionaries are wrapped in a PDFCosObject and written
                    // back into the source array, so every later step deals with one object type.
                    PDFCosObject rawAnnotation = pageAnnotations.GetItem(i) as PDFCosObject;
                    if (rawAnnotation == null)
                    {
                        PDFDictionary annotDict = pageAnnotations.GetItem(i) as PDFDictionary;
                        if (annotDict != null)
                        {
                            rawAnnotation = new PDFCosObject(annotDict);
                            pageAnnotations[i] = rawAnnotation;
                        }
                    }

                    if (rawAnnotation != null)
                    {
                        // The source object id is captured before any cloning. The /IRT rewrite
                        // and the lookup map both use source ids, which keeps reply links
                        // resolvable once objects are copied.
                        long originalObjectID = rawAnnotation.SourceObjectID;
                        PDFCosObject irtAnnotation = rawAnnotation.Dictionary["/IRT"] as PDFCosObject;
                        
                        // An in-reply-to target given as an object becomes an indirect reference
                        // to its source id. The second pass resolves it against
                        // annotationsObjectsPairs.
                        if (irtAnnotation != null)
                            rawAnnotation.Dictionary["/IRT"] = new IndirectReference((int)irtAnnotation.SourceObjectID, 0);

                        // /P is pointed at this page so imported annotations refer to their new
                        // owner.
                        rawAnnotation.Dictionary["/P"] = this.RawPage;

                        // Cloning drops /Popup, and /Parent on popup annotations, before the copy
                        // is made, so the copy carries no links to popups or parents.
                        if (cloneAnnotations)
                        {
                            //We create new annotation with partial properties in order to not write some 
                            //read-only properties.
                            rawAnnotation.Dictionary.RemoveItem("/Popup");
                            string subType = rawAnnotation.Dictionary.GetText("/Subtype", "");
                            if (subType == "/Popup")
                                rawAnnotation.Dictionary.RemoveItem("/Parent");
                            // The appearance dictionary is copied without its /Resources entries
                            // and taken out of the source before the copy is made. The copy is
                            // then set on both the original and the new annotation object.
                            PDFDictionary apdict = rawAnnotation.Dictionary.GetDictionary("/AP", null);
                            if (apdict != null)
                            {
                                apdict = apdict.CloneExcluding(new ObjectDictionary(), new string[] { "/Resources" });
                                rawAnnotation.Dictionary.RemoveItem("/AP");
                            }

                            // The new object is built from the dictionary returned by GetSelf,
                            // after the removals above. From here rawAnnotation refers to the
                            // copy.
                            PDFCosObject nRawAnnotation = new PDFCosObject(rawAnnotation.Dictionary.GetSelf() as PDFDictionary);
                            if (apdict != null)
                            {
                                rawAnnotation.Dictionary["/AP"] = apdict;
                                nRawAnnotation.Dictionary["/AP"] = apdict;
                            }
                            rawAnnotation = nRawAnnotation;
                        }
                        else
                        {
                            // Without cloning, the existing annotation object is kept and its
                            // modified flag cleared. Widgets are matched to an existing field
                            // widget first, so the field and the page share one object.
                            rawAnnotation.Dictionary.Modified = false;
                            string subType = rawAnnotation.Dictionary.GetText("/Subtype", "");
                            if (subType == "/Widget")
                                //If it is a widget annotation than we must find the same form field object.  
                                annotation = this.fields.FindWidgetByAnnotation(rawAnnotation);
                        }

                        // Keyed by source id. Two entries with the same source id leave only the
                        // later object in the map.
                        annotationsObjectsPairs[originalObjectID] = rawAnnotation;

                        // Any annotation not matched to a field widget is created from its raw
                        // object according to its subtype.
                        if (annotation == null)
                            annotation = PDFAnnotation.CreateFromCosObject(rawAnnotation);
                        this.Annotations.Add(annotation);
                    }
                }

                // Every annotation already exists at this point, so a reply can link to a parent
                // that appears after it in /Annots.
                for (int i = 0; i < this.Annotations.Count; i++)
                {
                    PDFBaseMarkupAnnotation markupAnnot = this.Annotations[i] as PDFBaseMarkupAnnotation;
                    if (markupAnnot != null)
                    {
                        IndirectReference inReplyToReference = markupAnnot.RawAnnotation["/IRT"] as IndirectReference;
                        if (inReplyToReference != null)
                        {
                            PDFCosObject nIRTAnnot = null;
                            // A reply whose target id was not imported from this page stays
                            // unlinked, keeping its indirect reference.
                            if (annotationsObjectsPairs.ContainsKey(inReplyToReference.RefObjectId))
                            {
                                nIRTAnnot = annotationsObjectsPairs[inReplyToReference.RefObjectId];
                            }

                            if (nIRTAnnot != null)
                            {
                                //Find the annotation object and replace it in resulted document
                                for (int j = 0; j < this.Annotations.Count; j++)
                                {
                                    if (this.Annotations[j].AnnotationObject == nIRTAnnot)
                                    {
                                        // The flags are read before InReplyTo is assigned and
                                        // written back after it, so the annotation keeps the flags
                                        // it was imported with.
                                        PDFAnnotationFlags actualAnnotationFlags = markupAnnot.Flags;
                                        markupAnnot.InReplyTo = this.Annotations[j];
                                        markupAnnot.Flags = actualAnnotationFlags;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Binds the widget annotations of this page to their form fields.
        /// </summary>
        /// <param name="acroFormDictionary">The acro form dictionary.</param>
        internal void BindAcroFormWidgets(PDFDictionary acroFormDictionary)
        {
            // Does nothing without an AcroForm dictionary. Otherwise it turns each widget
            // annotation on the page into a field widget and adds its field to Fields.
            if (acroFormDictionary != null)
            {
                Dictionary<string, bool> calculatedFields = new Dictionary<string, bool>();
                // Collects the fully qualified names of the fields listed in the /CO calculation
                // order, so matching fields can be marked as calculated below.
                PDFArray calculationOrderArray = acroFormDictionary["/CO"] as PDFArray;
                if (calculationOrderArray != null)
                {
                    for (int i = 0; i < calculationOrderArray.Length; i++)
                    {
                        PDFCosObject cosRawField = calculationOrderArray[i] as PDFCosObject;
                        if (cosRawField != null)
                        {
                            string formFieldName = cosRawField.Dictionary.GetText("/T", "");
                            // Walks up the /Parent chain and puts each non-empty /T in front. A
                            // field "total" under a parent "order" becomes "order.total". Parents
                            // with no /T add nothing.
                            for (PDFCosObject rawParentField = cosRawField.Dictionary["/Parent"] as PDFCosObject; rawParentField != null; rawParentField = rawParentField.Dictionary["/Parent"] as PDFCosObject)
                            {
                                string parentFieldName = rawParentField.Dictionary.GetText("/T", "");
                                if (parentFieldName != "")
                                    formFieldName = parentFieldName + "." + formFieldName;
                            }
                            (calculatedFields)[formFieldName] = true;
                        }
                    }
                }

                // When the form carries /XFA, every bound field is marked with /XFld further down.
                bool hasXfaForm = !(acroFormDictionary["/XFA"] == null);

                for (int i = 0; i < this.Annotations.Count; i++)
                {
                    string subtype = this.Annotations[i].RawAnnotation.GetText("/Subtype", "");
                    if (subtype == "/Widget")
                    {
                        // A widget without its own /DR receives the AcroForm default resources,
                        // merged into a new dictionary since the widget had none.
                        PDFDictionary resources = this.Annotations[i].AnnotationObject.Dictionary.GetDictionary("/DR", null);
                        if (resources == null)
                        {
                            PDFDictionary acroResources = acroFormDictionary.GetDictionary("/DR", null);
                            if (acroResources != null)
                            {
                                resources = PrintSettings.MergeResources(resources, acroResources);
                                this.Annotations[i].AnnotationObject.Dictionary["/DR"] = resources;
                            }
                        }

                        // The default appearance string is looked up on the widget, then on its
                        // direct parent, then on the AcroForm. Only the AcroForm fallback is
                        // copied onto the widget.
                        string defaultAppearanceStream = this.Annotations[i].AnnotationObject.Dictionary.GetText("/DA", null);
                        if (defaultAppearanceStream == null)
                        {
                            PDFDictionary parentDictionary = this.Annotations[i].AnnotationObject.Dictionary.GetDictionary("/Parent", null);
                            if (parentDictionary != null)
                                defaultAppearanceStream = parentDictionary.GetText("/DA", null);
                        }

                        if (defaultAppearanceStream == null)
                        {
                            defaultAppearanceStream = acroFormDictionary.GetText("/DA", null);
                            if (defaultAppearanceStream != null)
                                this.Annotations[i].AnnotationObject.Dictionary["/DA"] = new PDFString(defaultAppearanceStream);
                        }

                        // Widgets whose field object cannot be found stay as plain annotations.
                        PDFCosObject cosRawField = ActionHandler.FindFieldObject(this.Annotations[i].AnnotationObject);
                        if (cosRawField != null)
                        {
                            PDFField field = ActionHandler.CreateField(cosRawField, true);

                            if (hasXfaForm)
                                field.FieldObject.Dictionary["/XFld"] = new PDFBoolean(true);

                            if (calculatedFields.ContainsKey(field.Name))
                                field.IsCalculated = true;

                            // The page annotation is swapped for the field's first widget, so the
                            // annotations collection and Fields point at the same object.
                            this.Annotations[i] = field.Widgets[0];
                            this.fields.Add(field);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the page background.
        /// </summary>
        internal void DrawBackground()
        {
            // Draws nothing unless the location and the background both have positive width and
            // height. This also keeps the scale divisions below from dividing by zero.
            if (background.Location != null && background.Location.Width > 0
                                       && background.Location.Height > 0
                                       && background.Width > 0 && background.Height > 0)
            {
                PDFCosObject ps = null;
                PDFArray contents = this.Dictionary.GetArray("/Contents", null);
                // Looks for an existing background stream to rewrite, so redrawing never stacks a
                // second background.
                for (int i = 0; i < contents.Length; i++)
                {
                    PDFCosObject c = contents.GetCosObject(i);
                    if (c != null)
                    {
                        string type = c.Dictionary.GetText("/PDF4NET:Type", "");
                        if (type == "/Background")
                        {
                            ps = c;
                            break;
                        }
                    }

                }

                // A new background stream goes in at index 0, so it is painted beneath all other
                // content. The background XObject is registered in /Resources only at that point.
                if (ps == null)
                {
                    ps = new PDFCosObject();
                    contents.Insert(0, ps);
                    PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
                    if (resources == null)
                    {
                        resources = new PDFDictionary();
                        this.Dictionary.SetDictionary("/Resources", resources);
                    }
                    PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
                    if (xObjects == null)
                    {
                        xObjects = new PDFDictionary();
                        resources.SetDictionary("/XObject", xObjects);
                    }
                    // Registered under background.Name, the same name written on the stream and
                    // used by the draw operator, and later read by RemoveBackground.
                    xObjects.SetCosObject(background.Name, background.GraphicsContainerObject);
                }
                ps.Dictionary.SetName("/PDF4NET:BackgroundXObject", background.Name);
                // The stream body is replaced on every call, so an older drawing is discarded
                // rather than appended to.
                ps.InternalStream = new MemoryStream();

                //Page bounding box
                PDFRectangle pageBB = this.CropBox;
                if (pageBB == null)
                    pageBB = this.MediaBox;

                //Begin marked content
                ColorSpaceInfo.BeginMarkedContent(ps.InternalStream);
                // The drawing is clipped to the crop box, or to the media box when no crop box is
                // set.
                ColorSpaceInfo.WriteClipRectangle(ps.InternalStream, pageBB.LLX, pageBB.LLY, pageBB.URX, pageBB.URY, 0);

                // Scale is the location size divided by the background's own size. A 600-wide
                // background placed in a 300-wide location gives scaleX = 0.5.
                double scaleX = background.Location.Width / background.Width;
                double scaleY = background.Location.Height / background.Height;

                //Draw content
                ColorSpaceInfo.WriteXObject(ps.InternalStream, background.Name, background.Location.Left, background.Location.Top,
                                               background.Location.Width, background.Location.Height,
                                               background.Orientation, scaleX, scaleY, 1, 1);

                //End marked content
                ColorSpaceInfo.EndMarkedContent(ps.InternalStream);
            }
        }
        /// <summary>
        /// Removes the page background.
        /// </summary>
        internal void RemoveBackground()
        {
            // Removes the first background stream, then the XObject entry named on it. Each
            // missing link (no name, no /Resources, no /XObject) stops after the stream itself has
            // been removed.
            PDFArray contents = this.Dictionary.GetArray("/Contents", null);
            for (int i = 0; i < contents.Length; i++)
            {
                PDFCosObject c = contents.GetCosObject(i);
                string type = c.Dictionary.GetText("/PDF4NET:Type", "");
                if (type == "/Background")
                {
                    contents.RemoveAt(i);

                    string xobject = c.Dictionary.GetText("/PDF4NET:BackgroundXObject", "");
                    if (xobject == "")
                        break;

                    PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
                    if (resources == null)
                        break;

                    PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
                    if (xObjects == null)
                        break;

                    xObjects.RemoveItem(xobject);

                    break;
                }

            }
        }
        /// <summary>
        /// Converts a display rectangle to page coordinates.
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        internal override double[] TransformRectangle(double left, double top, double width, double height)
        {
            // The display rectangle is handed to the converter together with this page, so the
            // result depends on this page's properties, and is returned as a coordinate array.
            DisplayRectangle viewRect = new DisplayRectangle(left, top, width, height);
            PDFRectangle pdfRectangle = PrintSettings.ToPdfRectangle(viewRect, this);
            return pdfRectangle.ToDoubleArray();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the page dictionary.
        /// </summary>
        /// <value>The page dictionary.</value>
        public PDFDictionary Dictionary
        {
            get
            {
                return base.GraphicsContainerObject.Dictionary;
            }
        }
        /// <summary>
        /// Gets or sets the page number object that specify the current page number.
        /// </summary>
        /// <value>The number object.</value>
        public PDFPageNumber Number
        {
            get
            {
                return number;
            }
            set { number = value; }
        }
        /// <summary>
        /// Gets the form fields collection.
        /// </summary>
        /// <value>The fields.</value>
        public PDFFieldCollection Fields
        {
            get { return fields; }
        }
        /// <summary>
        /// Gets the page annotations.
        /// </summary>
        /// <value>The annotations.</value>
        public PDFAnnotationCollection Annotations
        {
            get
            {
                return annotations;
            }
        }
        /// <summary>
        /// Gets the canvas object.
        /// </summary>
        /// <value>The canvas.</value>
        public PDFCanvas Canvas
        {
            get
            {
                return canvas;
            }
        }
        /// <summary>
        /// Gets or sets the media box.
        /// </summary>
        /// <value>The media box.</value>
        public PDFRectangle MediaBox
        {
            get
            {
                return mediaBox;
            }
            set
            {
                // Null is rejected because Width, Height and the bounds fallbacks read the media
                // box without a null check.
                if (value == null)
                    throw new ArgumentNullException("MediaBox", "MediaBox cannot be null.");

                // The dictionary is rewritten only when a different rectangle object is assigned.
                if (mediaBox != value)
                {
                    mediaBox = value;
                    base.GraphicsContainerObject.Dictionary.SetArray("/MediaBox", mediaBox.RawRectangle);
                }

                // The canvas follows the media box only while there is no crop box, since the crop
                // box takes priority as the visible region.
                if (cropBox == null && canvas != null)
                    canvas.BoundingRectangle = mediaBox.ToDoubleArray();
            }
        }
        /// <summary>
        /// Gets or sets the crop box.
        /// </summary>
        /// <value>The crop box.</value>
        public PDFRectangle CropBox
        {
            get
            {
                return cropBox;
            }
            set
            {
                //This way we remove ana entry
                if (value == null)
                {
                    // Null removes /CropBox. The canvas bounds then fall back to the media box
                    // further down.
                    base.GraphicsContainerObject.Dictionary.RemoveItem("/CropBox");
                    cropBox = value;
                }
                //This way we add or modidfy an entry
                else if (cropBox != value)
                {
                    cropBox = value;
                    base.GraphicsContainerObject.Dictionary.SetArray("/CropBox", cropBox.RawRectangle);
                }

                // Unlike the media box setter, this always refreshes the canvas bounds, including
                // after removal.
                if (canvas != null)
                    canvas.BoundingRectangle = cropBox != null ? cropBox.ToDoubleArray() : mediaBox.ToDoubleArray();
            }
        }
        /// <summary>
        /// Gets or sets the art box.
        /// </summary>
        /// <value>The art box.</value>
        public PDFRectangle ArtBox
        {
            get
            {
                return artBox;
            }
            set
            {
                //This way we remove ana entry
                if (value == null)
                {
                    // Art, trim and bleed boxes only update the dictionary. They never affect the
                    // canvas bounds.
                    base.GraphicsContainerObject.Dictionary.RemoveItem("/ArtBox");
                    artBox = value;
                    return;
                }

                //This way we add or modify an entry
                if (artBox != value)
                {
                    artBox = value;
                    base.GraphicsContainerObject.Dictionary.SetArray("/ArtBox", artBox.RawRectangle);
                }
            }
        }
        /// <summary>
        /// Gets or sets the trim box rectangle.
        /// </summary>
        /// <value>The trim box rectangle.</value>
        public PDFRectangle TrimBox
        {
            get
            {
                return trimBox;
            }
            set
            {
                //This way we remove ana entry
                if (value == null)
                {
                    base.GraphicsContainerObject.Dictionary.RemoveItem("/TrimBox");
                    trimBox = value;
                    return;
                }

                //This way we add or modify an entry
                if (trimBox != value)
                {
                    trimBox = value;
                    base.GraphicsContainerObject.Dictionary.SetArray("/TrimBox", trimBox.RawRectangle);
                }
            }
        }
        /// <summary>
        /// Gets or sets the bleed box.
        /// </summary>
        /// <value>The bleed box.</value>
        public PDFRectangle BleedBox
        {
            get
            {
                return bleedBox;
            }
            set
            {
                //This way we remove ana entry
                if (value == null)
                {
                    base.GraphicsContainerObject.Dictionary.RemoveItem("/BleedBox");
                    bleedBox = value;
                    return;
                }

                //This way we add or modify an entry
                if (bleedBox != value)
                {
                    bleedBox = value;
                    base.GraphicsContainerObject.Dictionary.SetArray("/BleedBox", bleedBox.RawRectangle);
                }
            }
        }
        /// <summary>
        /// Gets or sets the width of the page.
        /// </summary>
        /// <value>The width.</value>
        public double Width
        {
            get
            {
                // At 90 or 270 degrees the displayed width is the media box height, so a rotated
                // Letter page reports 792. Negative sizes from reversed corners are returned as
                // positive.
                double pageWidth = this.IsRotated ? mediaBox.Height : mediaBox.Width;
                if (pageWidth < 0)
                    pageWidth = -pageWidth;
                return pageWidth;
            }
            set
            {
                // The value goes into the media box edge that is horizontal on screen: the height
                // when the page is rotated, the width otherwise.
                bool rotated = this.IsRotated;

                //Set mediabox
                if (rotated)
                    mediaBox.Height = value;
                else
                    mediaBox.Width = value;

                //Set cropbox
                if (cropBox != null)
                {
                    // The crop box gets the same edge. Reassigning it through its setter refreshes
                    // the canvas bounds. Without a crop box the media box setter does that
                    // instead.
                    if (rotated)
                        cropBox.Height = value;
                    else
                        cropBox.Width = value;

                    this.CropBox = cropBox;
                }
                else
                {
                    this.MediaBox = mediaBox;
                }
            }
        }
        /// <summary>
        /// Gets or sets the height of the page.
        /// </summary>
        /// <value>The height.</value>
        public double Height
        {
            get
            {
                // Mirror of Width: at 90 or 270 degrees the displayed height is the media box
                // width.
                double pageHeight = this.IsRotated ? mediaBox.Width : mediaBox.Height;
                if (pageHeight < 0)
                    pageHeight = -pageHeight;
                return pageHeight;
            }
            set
            {
                // Same rotation-aware write as the Width setter, applied to the other edge of the
                // boxes.
                bool rotated = this.IsRotated;

                //Set mediabox
                if (rotated)
                    mediaBox.Width = value;
                else
                    mediaBox.Height = value;

                //Set cropbox
                if (cropBox != null)
                {
                    if (rotated)
                        cropBox.Width = value;
                    else
                        cropBox.Height = value;

                    this.CropBox = cropBox;
                }
                else
                {
                    this.MediaBox = mediaBox;
                }
            }
        }
        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>The size of the page.</value>
        public PDFPageSize Size
        {
            get { return pageSize; }
            set
            {
                // The chosen size is stored as given. A value not listed below leaves the boxes
                // unchanged.
                pageSize = value;
                // Sizes are in PDF units of 1/72 inch, portrait except Ledger. Because Width and
                // Height follow rotation, A4 on a page rotated 90 degrees ends with a media box
                // width of 842 and height of 595.
                switch (pageSize)
                {
                    case PDFPageSize.A0:
                        this.Width = 2380;
                        this.Height = 3368;
                        break;
                    case PDFPageSize.A1:
                        this.Width = 1684;
                        this.Height = 2380;
                        break;
                    case PDFPageSize.A2:
                        this.Width = 1190;
                        this.Height = 1684;
                        break;
                    case PDFPageSize.A3:
                        this.Width = 842;
                        this.Height = 1190;
                        break;
                    case PDFPageSize.A4:
                        this.Width = 595;
                        this.Height = 842;
                        break;
                    case PDFPageSize.A5:
                        this.Width = 420;
                        this.Height = 595;
                        break;
                    case PDFPageSize.B4:
                        this.Width = 729;
                        this.Height = 1032;
                        break;
                    case PDFPageSize.B5:
                        this.Width = 516;
                        this.Height = 729;
                        break;
                    case PDFPageSize.Letter:
                        this.Width = 612;
                        this.Height = 792;
                        break;
                    case PDFPageSize.Legal:
                        this.Width = 612;
                        this.Height = 1008;
                        break;
                    case PDFPageSize.Tabloid:
                        this.Width = 792;
                        this.Height = 1224;
                        break;
                    // Ledger is Tabloid with the sides swapped.
                    case PDFPageSize.Ledger:
                        this.Width = 1224;
                        this.Height = 792;
                        break;
                    case PDFPageSize.Statement:
                        this.Width = 396;
                        this.Height = 612;
                        break;
                    case PDFPageSize.Executive:
                        this.Width = 540;
                        this.Height = 720;
                        break;
                    case PDFPageSize.Folio:
                        this.Width = 612;
                        this.Height = 936;
                        break;
                    case PDFPageSize.Quarto:
                        this.Width = 610;
                        this.Height = 780;
                        break;
                    case PDFPageSize.Size10x14:
                        this.Width = 720;
                        this.Height = 1008;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        public PDFRotationMode Rotation
        {
            get
            {
                // Folds any stored angle into 0 to 359: 450 reads as 90 and -90 reads as 270.
                int rotation = base.GraphicsContainerObject.Dictionary.GetInt("/Rotate", 0);
                while (rotation < 0)
                    rotation = rotation + 360;

                while (rotation >= 360)
                    rotation = rotation - 360;

                return (PDFRotationMode)rotation;
            }
            set
            {
                // /Rotate is written only when the normalized angle changes, and the canvas bounds
                // are then recomputed with the crop-box-first rule.
                if (this.Rotation != value)
                {
                    base.GraphicsContainerObject.Dictionary.SetInteger("/Rotate", (int)value);

                    if (canvas != null)
                        canvas.BoundingRectangle = cropBox != null ? cropBox.ToDoubleArray() : mediaBox.ToDoubleArray();
                }
            }
        }
        /// <summary>
        /// Gets or sets the orientation.
        /// </summary>
        /// <value>The orientation.</value>
        public PDFPageOrientation Orientation
        {
            get
            {
                // Landscape means rotated by 90 or 270 degrees, not that the media box is wider
                // than tall.
                return this.IsRotated ? PDFPageOrientation.Landscape : PDFPageOrientation.Portrait;
            }
            set
            {
                // Landscape always sets 90 degrees. A page already at 270 is switched to 90.
                if (value == PDFPageOrientation.Portrait)
                    this.Rotation = PDFRotationMode.Rotate0Degrees;
                else
                    this.Rotation = PDFRotationMode.Rotate90Degrees;
            }
        }
        /// <summary>
        /// Gets whether the page is rotated by 90 or 270 degrees.
        /// </summary>
        /// <value><c>true</c> if the page is rotated; otherwise <c>false</c>.</value>
        internal bool IsRotated
        {
            get
            {
                PDFRotationMode rotation = this.Rotation;
                // True only for 90 and 270. Width, Height and Orientation use this to decide which
                // box edge is horizontal.
                return rotation == PDFRotationMode.Rotate90Degrees || rotation == PDFRotationMode.Rotate270Degrees;
            }
        }
        /// <summary>
        /// Gets the number of layers of this page.
        /// </summary>
        /// <value>The layer count.</value>
        internal virtual int LayerCount
        {
            get
            {
                // Without a canvas, falls back to the count cached by DisposePage, which is zero
                // unless DisposePage ran.
                if (this.Canvas != null)
                    return this.Canvas.Layers.Count;
                return this.cachedLayerCount;
            }
        }
        /// <summary>
        /// Gets the number of bytes that this page take.
        /// </summary>
        /// <value>The byte count.</value>
        public long ByteCount
        {
            get
            {
                // A new map is used for each call, so nothing from an earlier count carries over.
                Dictionary<PDFObject, bool> iterationMap = new Dictionary<PDFObject, bool>();
                long size = base.GraphicsContainerObject.Dictionary.CountObjects(iterationMap);
                iterationMap.Clear();

                return size;
            }
        }
        /// <summary>
        /// Gets or sets the native pdf background.
        /// </summary>
        /// <value>The native pdf background.</value>
        public PDFPageBackground Background
        {
            get { return background; }
            set
            {
                // Reassigning the same background does nothing. A change first unlinks this page
                // from the old background and removes its stream and resource.
                if (background != value)
                {
                    //Remove current background
                    if (background != null)
                    {
                        background.Pages.Remove(this);
                        this.RemoveBackground();
                    }

                    background = value;

                    //Add new background
                    if (background != null)
                    {
                        background.Pages.Add(this);
                        // The page registers with the new background before drawing it.
                        this.DrawBackground();
                    }
                }
            }
        }
        /// <summary>
        /// Gets or sets the open action.
        /// </summary>
        /// <value>The open action.</value>
        public PDFAction OpenAction
        {
            get { return this.openAction; }
            set
            {
                this.openAction = value;
                // Stored under /O in /AA. Null removes the entry.
                this.SetPageActionNotEergonomicCode("/O", this.openAction);
            }
        }
        /// <summary>
        /// Gets or sets the close action.
        /// </summary>
        /// <value>The close action.</value>
        public PDFAction CloseAction
        {
            get { return this.closeAction; }
            set
            {
                this.closeAction = value;
                // Stored under /PC in /AA. Null removes the entry.
                this.SetPageActionNotEergonomicCode("/PC", this.closeAction);
            }
        }
        /// <summary>
        /// Gets or sets the separation info.
        /// </summary>
        /// <value>The separation info.</value>
        public PDFSeparationInfo SeparationInfo
        {
            get
            {
                return this.separationInfo;
            }
            set
            {
                this.separationInfo = value;
                // Null removes /SeparationInfo. Otherwise the entry points at the info object's
                // dictionary.
                if (separationInfo == null)
                    this.Dictionary.RemoveItem("/SeparationInfo");
                else
                    this.Dictionary["/SeparationInfo"] = this.separationInfo.SeparationInfoDictionary;
            }
        }
        /// <summary>
        /// Gets or sets the collection of viewport objects.
        /// </summary>
        /// <value>The Viewports.</value>
        public PDFViewportCollection Viewports
        {
            get
            {
                return this.viewports;
            }
            set
            {
                this.viewports = value;
                // The /VP entry is bound to the collection's underlying cos array.
                if (this.viewports != null)
                    this.Dictionary["/VP"] = this.viewports.CosViewports;
                else
                    this.Dictionary["/VP"] = null;
            }
        }
        #endregion

        #region Internal Properties
        internal PDFObject RawPage
        {
            get
            {
                // The same object that base.GraphicsContainerObject returns. ImportAnnotations
                // stores it as each annotation's /P.
                return base.GraphicsContainerObject;
            }
        }
        /// <summary>
        /// Gets or sets the own pdf document.
        /// </summary>
        /// <value>The own pdf document.</value>
        public PDFDocument Document
        {
            get { return document; }
            // Only code in the same assembly can attach a page to its owning document. DisposePage
            // goes through this to find the page index.
            internal set { this.document = value; }
        }
        internal bool IsPartialSaved
        {
            get
            {
                // Plain flag. Nothing in this class sets or reads it besides this property.
                return isPartialSaved;
            }
            set
            {
                isPartialSaved = value;
            }
        }
        #endregion
    }

}
