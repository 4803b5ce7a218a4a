/*
 * Wraps a page taken from an existing PDF so new content can be drawn above or beneath it, and so
 * its content can be read back. Construction inserts a tagged under-canvas stream at the front of
 * the page's /Contents. ContentStream later joins only untagged streams, so readers see the page's
 * own content. Text extraction, plain-text output and search all start from ExtractTextRuns.
 * Search matches lowercased run text across runs, and AppendTextRuns then cuts out the matched
 * pieces. Image extraction walks /XObject resources recursively, ReplaceImage swaps entries in the
 * same dictionary, and PDFImportedPageInfo is a read-only holder of a page's rotation, boxes and
 * separation info.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Text;
using GARSALIX.Components.PDF4NET.PageObjects;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Measures;
using App.Buffering;
using App.Digest;
using ByteGrids;
using Cloning;
using Content;
using Images;
using Layout;

namespace GARSALIX.Components.PDF4NET.PDFFile
{
    /// <summary>
    /// Used to add new content or modify existing content of an imported page to meet your requirements.
    /// You can also take advantage of the <see cref="GARSALIX.Components.PDF4NET.PDFFile.PDFImportedPage.UnderCanvas"/> property to add content
    /// that will be rendered under the content of the PDFImportedPage.
    /// </summary>
    public class PDFImportedPage : PDFPage
    {
        /// <summary>
        /// Bitmaps decoded in this pixel format are left without the notice drawn by
        /// ExtractImagesFromResourcesDictionary.
        /// </summary>
        private const PixelFormat Format32bppCmyk = (PixelFormat)8207;

        /// <summary>
        /// Stays null when the page was built without a page canvas, and UnderCanvas then returns
        /// null.
        /// </summary>
        private PDFCanvas _underCanvas;

        internal PDFImportedPage(PDFCosObject rawPage, bool createPageCanvas)
            : base(rawPage, createPageCanvas)
        {
            // The under canvas is set up only when a page canvas is requested.
            if (createPageCanvas)
            {
                _underCanvas = new PDFCanvas(this);
                // Tagging the stream with /PDF4NET:Type lets ContentStream leave it out, so
                // extraction and search see only untagged content.
                _underCanvas.RawStream.Dictionary.SetName("/PDF4NET:Type", "/UnderCanvas");
                PDFArray contents = GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
                // Index 0 makes this stream draw before every existing content stream, so anything
                // drawn on UnderCanvas ends up beneath the imported content.
                contents.Insert(0, _underCanvas.RawStream);

                // The under canvas covers the crop box when the page has one, otherwise the media
                // box.
                _underCanvas.BoundingRectangle = CropBox != null ? CropBox.ToDoubleArray() : MediaBox.ToDoubleArray();
            }

            #region PageActions

            // /AA holds the page's additional actions: /O is kept as the open action and /PC as
            // the close action, each only when present.
            PDFDictionary pageActions = rawPage.Dictionary.GetDictionary("/AA", null);
            if (pageActions != null)
            {
                PDFDictionary oa = pageActions.GetDictionary("/O", null);
                if (oa != null)
                    openAction = PDFAction.FromDictionary(oa);
                PDFDictionary ca = pageActions.GetDictionary("/PC", null);
                if (ca != null)
                    closeAction = PDFAction.FromDictionary(ca);
            }

            #endregion

            // Resources passed down as /ParentResources stand in only when the page has no
            // /Resources of its own. The key is set to null below whether or not it was used.
            if (rawPage.Dictionary["/ParentResources"] != null && rawPage.Dictionary["/Resources"] == null)
                rawPage.Dictionary["/Resources"] = rawPage.Dictionary["/ParentResources"];

            // A viewport collection is created only when /VP is an array; otherwise viewports is
            // left as it was.
            PDFArray viewportsArray = rawPage.Dictionary["/VP"] as PDFArray;
            if (viewportsArray != null)
                viewports = new PDFViewportCollection(viewportsArray);

            rawPage.Dictionary["/ParentResources"] = null;
        }

        /// <summary>
        /// Counts the layers of both canvases when the page canvas exists; otherwise it uses the
        /// base count.
        /// </summary>
        internal override int LayerCount
        {
            get
            {
                if (Canvas != null)
                    return UnderCanvas.Layers.Count + Canvas.Layers.Count;
                return base.LayerCount;
            }
        }

        /// <summary>
        /// Under-canvas layers are added first, then page-canvas layers, matching the under canvas
        /// being drawn first. Without a page canvas the result is an empty array, not null.
        /// </summary>
        internal override PDFArray GetLayerXObjectArray()
        {
            PDFArray allLayers = new PDFArray();
            if (Canvas != null)
            {
                PDFArray underLayers = UnderCanvas.Layers.GetLayerObjects();
                for (int i = 0; i < underLayers.Length; i++)
                    allLayers.Add(underLayers[i]);
                PDFArray pageLayers = Canvas.Layers.GetLayerObjects();
                for (int i = 0; i < pageLayers.Length; i++)
                    allLayers.Add(pageLayers[i]);
            }
            return allLayers;
        }

        /// <summary>
        /// Same merge and order as GetLayerXObjectArray, built from each canvas's
        /// GetNestedLayerObjects.
        /// </summary>
        internal override PDFArray GetLayerObjects()
        {
            PDFArray visibleLayers = new PDFArray();
            if (Canvas != null)
            {
                PDFArray underLayers = UnderCanvas.Layers.GetNestedLayerObjects();
                for (int i = 0; i < underLayers.Length; i++)
                    visibleLayers.Add(underLayers[i]);
                PDFArray pageLayers = Canvas.Layers.GetNestedLayerObjects();
                for (int i = 0; i < pageLayers.Length; i++)
                    visibleLayers.Add(pageLayers[i]);
            }
            return visibleLayers;
        }

        /// <summary>
        /// Collects each canvas's GetVisibleLayerObjects, under canvas first; empty when there is
        /// no page canvas.
        /// </summary>
        internal override PDFArray GetLayerReferences()
        {
            PDFArray notPrintableLayers = new PDFArray();
            if (Canvas != null)
            {
                PDFArray underLayers = UnderCanvas.Layers.GetVisibleLayerObjects();
                for (int i = 0; i < underLayers.Length; i++)
                    notPrintableLayers.Add(underLayers[i]);
                PDFArray pageLayers = Canvas.Layers.GetVisibleLayerObjects();
                for (int i = 0; i < pageLayers.Length; i++)
                    notPrintableLayers.Add(pageLayers[i]);
            }
            return notPrintableLayers;
        }

        /// <summary>
        /// Collects each canvas's GetHiddenLayerObjects, under canvas first; empty when there is no
        /// page canvas.
        /// </summary>
        internal override PDFArray GetLayerEntries()
        {
            PDFArray notViewableLayers = new PDFArray();
            if (Canvas != null)
            {
                PDFArray underLayers = UnderCanvas.Layers.GetHiddenLayerObjects();
                for (int i = 0; i < underLayers.Length; i++)
                    notViewableLayers.Add(underLayers[i]);
                PDFArray pageLayers = Canvas.Layers.GetHiddenLayerObjects();
                for (int i = 0; i < pageLayers.Length; i++)
                    notViewableLayers.Add(pageLayers[i]);
            }
            return notViewableLayers;
        }

        /// <summary>
        /// Rebuilds a field array in place: each field flagged /IncludeNode is replaced by the
        /// object ActionHandler.AddCosObject returns for it, and unflagged entries at this level
        /// stay as they are. A flagged field with /Kids gets a fresh /Kids array holding only its
        /// flagged kids. Those kids are processed recursively before their /Parent is set, so the
        /// parent links land on the replaced kid objects and point to the new field.
        /// </summary>
        private void RefreshAcroFormsFields(PDFArray fieldsArray)
        {
            for (int i = 0; i < fieldsArray.Length; i++)
            {
                PDFCosObject widget = fieldsArray.GetCosObject(i);
                if (widget.Dictionary.GetBoolean("/IncludeNode", false))
                {
                    widget.Dictionary.RemoveItem("/IncludeNode");
                    PDFCosObject newWidget = ActionHandler.AddCosObject(widget);
                    fieldsArray[i] = newWidget;
                    // Kids are read from the original field, not from the object returned by
                    // AddCosObject.
                    PDFArray kids = widget.Dictionary.GetArray("/Kids", null);
                    if (kids != null)
                    {
                        PDFArray newKids = new PDFArray();
                        newWidget.Dictionary.SetArray("/Kids", newKids);
                        for (int j = 0; j < kids.Length; j++)
                        {
                            PDFCosObject kid = kids.GetCosObject(j);
                            if (kid.Dictionary.GetBoolean("/IncludeNode", false))
                            {
                                newKids.Add(kid);
                            }
                        }
                        // The recursion replaces the entries of newKids, so the loop below must
                        // run after it to reach the final kid objects.
                        RefreshAcroFormsFields(newKids);
                        for (int j = 0; j < newKids.Length; j++)
                        {
                            PDFCosObject kid = newKids.GetCosObject(j);
                            kid.Dictionary.SetCosObject("/Parent", newWidget);
                        }
                    }
                }
            }
        }

        #region search text

        private List<SearchMatch> InternalSearchText(string searchText)
        {
            // The query is lowercased once here, so the run matching and AppendTextRuns use the
            // same lowercase query. A null query throws from ToLower.
            searchText = searchText.ToLower();
            PDFTextRunCollection textRuns = ExtractTextRuns();
            List<SearchMatch> textRunResults = InternalSearchText(searchText, textRuns);
            AppendTextRuns(textRunResults, textRuns, searchText);
            return textRunResults;
        }

        /// <summary>
        /// Scans the runs in order and carries a partial match across run boundaries.
        /// searchTextIndex counts how much of the query is matched so far, and searchResult records
        /// the run and position where the match began. A match is stored only once the whole query
        /// is consumed. Example with "hello world": run 0 "say hello" matches five characters from
        /// position 4, leaving searchTextIndex at 5. Run 1 "world" is judged a new line, so the
        /// query's space is skipped and the last five characters match, adding one result at run 0,
        /// position 4.
        /// </summary>
        private List<SearchMatch> InternalSearchText(string searchText, PDFTextRunCollection textRuns)
        {
            PDFMatrix prevTextMatrix = null;
            double prevWidth = 0;
            PDFMatrix projMatrix = new PDFMatrix();
            double[] areaBox = CropBox != null ? CropBox.ToDoubleArray() : MediaBox.ToDoubleArray();
            // The projection is built from the crop box (or media box) and the page rotation, so
            // the line tests below compare positions after both are applied.
            PrintSettings.Projection(areaBox[0], areaBox[1],
                                        areaBox[2], areaBox[3],
                                        (int)Rotation, projMatrix);
            int searchTextIndex = 0;
            SearchMatch searchResult = null;
            List<SearchMatch> textRunResults = new List<SearchMatch>();
            // The empty check must come before the loop, which indexes searchText[searchTextIndex]
            // for every character.
            if (searchText.Length == 0)
                return textRunResults;

            for (int i = 0; i < textRuns.Count; i++)
            {
                bool newLine = false;

                if (prevTextMatrix != null)
                {
                    PDFMatrix prevTm = new PDFMatrix(projMatrix);
                    prevTm.Multiply(prevTextMatrix);

                    PDFMatrix currTm = new PDFMatrix(projMatrix);
                    currTm.Multiply(textRuns[i].PDFTextMatrix);

                    // A run starts a new line when its baseline moves vertically by more than 0.9
                    // font sizes. On the same baseline, it also starts one when it does not begin
                    // within 0.3 font sizes of where the previous run ended (previous x plus its
                    // width). With font size 10, a 12-unit drop or a 4-unit gap counts, while a
                    // 2-unit gap does not.
                    if (Math.Abs(prevTm.TY - currTm.TY) > 0.9f * textRuns[i].FontSize)
                        newLine = true;
                    else
                    {
                        if (Math.Abs(currTm.TX - (prevTm.TX + prevWidth)) > 0.3f * textRuns[i].FontSize)
                            newLine = true;
                    }
                }

                if (newLine)
                {
                    // A break between runs stands in for any whitespace at this point in the
                    // query, since that whitespace is not in the run text. This lets "hello world"
                    // match "hello" and "world" in separate runs.
                    while (searchTextIndex < searchText.Length && (searchText[searchTextIndex] == ' ' || searchText[searchTextIndex] == '\r' || searchText[searchTextIndex] == '\n' || searchText[searchTextIndex] == '\t'))
                        searchTextIndex++;
                    // The break stood for the whitespace that ends the search text: the match is complete.
                    if (searchTextIndex == searchText.Length)
                    {
                        if (searchResult != null)
                            textRunResults.Add(searchResult);
                        searchResult = null;
                        searchTextIndex = 0;
                    }
                }

                string text = textRuns[i].Text.ToLower();
                for (int j = 0; j < text.Length; j++)
                {
                    if (text[j] == searchText[searchTextIndex])
                    {
                        if (searchResult == null)
                        {
                            searchResult = new SearchMatch();
                            searchResult.MatchedTextRun = i;
                            searchResult.MatchPosition = j;
                        }
                        bool founded = true;
                        // Compares as much of the query as this run still has characters for; the
                        // rest must come from later runs. For "say hello" at j = 4 with nothing
                        // matched yet, length is min(5, 11) = 5.
                        int length = Math.Min(text.Length - j, searchText.Length - searchTextIndex);
                        for (int k = 0; k < length; k++)
                        {
                            if (text[j + k] != searchText[searchTextIndex + k])
                            {
                                founded = false;
                                searchResult = null;
                                // After a partial match, stepping j back makes the loop's j++
                                // retry the character at j as the first character of the query.
                                // With nothing matched yet, that character is simply passed over.
                                if (searchTextIndex > 0)
                                    j--;
                                searchTextIndex = 0;
                                break;
                            }
                        }
                        if (founded)
                        {
                            // The loop's j++ steps over the last matched character.
                            j += length - 1;
                            // The whole remaining query fit in this run, so the match is complete.
                            // Otherwise the match stays open and continues in the next run.
                            if (length == searchText.Length - searchTextIndex)
                            {
                                textRunResults.Add(searchResult);
                                searchResult = null;
                                searchTextIndex = 0;
                            }
                            else
                                searchTextIndex += length;
                        }
                    }
                    else
                    {
                        // A mismatch after a partial match retries the current character against
                        // the start of the query; a mismatch at the start just moves on.
                        if (searchTextIndex > 0)
                            j--;
                        searchTextIndex = 0;
                        searchResult = null;
                    }
                }

                // This run's matrix and width feed the new-line test for the next run. A run
                // without bounds keeps the previous width.
                prevTextMatrix = textRuns[i].PDFTextMatrix;
                if (textRuns[i].PDFBounds != null)
                    prevWidth = textRuns[i].PDFBounds.Width;
            }
            return textRunResults;
        }

        /// <summary>
        /// For each match, cuts the matching pieces out of the runs it spans and adds them to the
        /// match's TextRuns. searchLength counts query characters still to be covered, and
        /// searchTextSubstring holds query text still to be found. The first run is cut from
        /// MatchPosition and later runs from 0. For "hello world" at run 0 "say hello", position 4,
        /// searchLength becomes 11 - (9 - 4) = 6. If the cut piece is "hello", the remaining
        /// substring is " world" and run 1 is cut from 0 as well.
        /// </summary>
        private void AppendTextRuns(List<SearchMatch> searchResults, PDFTextRunCollection textRuns, string searchText)
        {
            for (int i = 0; i < searchResults.Count; i++)
            {
                int searchLength = searchText.Length;
                string searchTextSubstring = searchText;
                int matchedIndex = searchResults[i].MatchPosition;
                for (int j = searchResults[i].MatchedTextRun; j < textRuns.Count; j++)
                {
                    PDFTextRun subRun = textRuns[j].ExtractRun(matchedIndex, searchLength);
                    if (subRun != null)
                    {
                        searchResults[i].TextRuns.Add(subRun);
                        // The cut piece is located in the lowercase query by its lowercased text,
                        // because run text keeps its original case.
                        int startIndex = searchTextSubstring.IndexOf(subRun.Text.ToLower());
                        searchTextSubstring = searchTextSubstring.Substring(startIndex + subRun.Text.Length);
                    }
                    searchLength = searchLength - (textRuns[j].Text.Length - matchedIndex);
                    matchedIndex = 0;
                    // Stops once the query length is used up or only whitespace is left to find,
                    // so trailing runs are not cut.
                    if (searchLength <= 0 || searchTextSubstring.Trim().Length == 0)
                    {
                        break;
                    }
                }
            }
        }
        #endregion

        #region extract images

        /// <summary>
        /// Walks the /XObject entries of a resources dictionary. Form XObjects are entered through
        /// their own /Resources, and every other entry is decoded as an image and added to images
        /// with its dictionary key in Tag.
        /// </summary>
        private void ExtractImagesFromResourcesDictionary(PDFDictionary resourcesDictionary, List<Bitmap> images)
        {
            PDFDictionary xobjectsDictionary = resourcesDictionary.GetDictionary("/XObject", null);
            if (xobjectsDictionary != null)
            {
                string[] xobjectsDictionaryKeys = xobjectsDictionary.Keys;
                foreach (string key in xobjectsDictionaryKeys)
                {
                    PDFCosObject xObject = xobjectsDictionary.GetCosObject(key, null);
                    // /Visited marks an XObject while it is being handled, so a form that reaches
                    // itself through its own resources is not entered again. The mark is removed
                    // afterwards, so an XObject met again through another path is processed again.
                    if (xObject != null && xObject.Dictionary["/Visited"] == null)
                    {
                        xObject.Dictionary["/Visited"] = new PDFBoolean(true);
                        if (xObject.Dictionary.GetText("/Subtype", "") == "/Form")
                        {
                            PDFDictionary formResources = xObject.Dictionary.GetDictionary("/Resources", null);
                            if (formResources != null)
                                ExtractImagesFromResourcesDictionary(formResources, images);
                            xObject.Dictionary.RemoveItem("/Visited");
                        }
                        else
                        {
                            ImageDecoder im = new ImageDecoder(xObject);
                            Bitmap bmp = im.GetBitmap();
                            bool documentLicensed = Document != null ? Document.IsValidSerialNumber : false;
                            // When neither the library-wide serial number nor the owning
                            // document's is valid, a notice is drawn in red at the top-left of the
                            // image. The notice is decoded from a Base64 constant and filled with
                            // the assembly version numbers.
                            if (!PDFFile.IsValidSerialNumber && !documentLicensed)
                            {
                                string encodedNotice = "";
                                string notice = System.Text.Encoding.Default.GetString(Convert.FromBase64String(encodedNotice));
                                Version version = Assembly.GetExecutingAssembly().GetName().Version;
                                notice = String.Format(notice, version.Major, version.Minor, version.Build, version.Revision);
                                if (bmp != null)
                                {
                                    // GDI+ cannot create a Graphics object on an indexed pixel
                                    // format. So 1bpp and 8bpp indexed images are first copied
                                    // onto a new bitmap in the default pixel format, and the
                                    // original bitmap is disposed and replaced.
                                    if (bmp.PixelFormat == PixelFormat.Format1bppIndexed || bmp.PixelFormat == PixelFormat.Format8bppIndexed)
                                    {
                                        Bitmap colorBitmap = new Bitmap(bmp.Width, bmp.Height);
                                        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(colorBitmap);
                                        graphics.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                                        System.Drawing.Font font = new System.Drawing.Font("Verdana", 16f, FontStyle.Bold, GraphicsUnit.Point);
                                        graphics.DrawString(notice, font, System.Drawing.Brushes.Red, 0f, 0f);
                                        font.Dispose();
                                        graphics.Dispose();
                                        bmp.Dispose();
                                        bmp = colorBitmap;
                                    }
                                    else if (bmp.PixelFormat != Format32bppCmyk)
                                    {
                                        // Images in other formats, except Format32bppCmyk, are
                                        // drawn on in place.
                                        System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bmp);
                                        System.Drawing.Font font = new System.Drawing.Font("Verdana", 16f, FontStyle.Bold, GraphicsUnit.Point);
                                        graphics.DrawString(notice, font, System.Drawing.Brushes.Red, 0f, 0f);
                                        font.Dispose();
                                        graphics.Dispose();
                                    }
                                }
                            }
                            // A bitmap that decodes to null is dropped rather than added.
                            if (bmp != null)
                            {
                                // Tag carries the key as stored in the /XObject dictionary.
                                // ReplaceImage(string) adds a leading "/" itself.
                                bmp.Tag = key;
                                images.Add(bmp);
                            }
                            xObject.Dictionary.RemoveItem("/Visited");
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the PDFCanvas to use to add new content beneath the imported content
        /// </summary>
        public PDFCanvas UnderCanvas
        {
            get { return _underCanvas; }
        }

        /// <summary>
        /// Gets the minimum x-coordinate of the visible bounds of this page
        /// </summary>
        public double VisibleLeft
        {
            get
            {
                // Offset of the visible box's left edge from the media box's left edge, or 0
                // without a crop box. A media box starting at x = 0 with a crop box starting at 36
                // gives 36.
                PDFRectangle prect = CropBox != null ? CropBox : MediaBox;
                return prect.LLX - MediaBox.LLX;
            }
        }

        /// <summary>
        /// Gets the minimum y-coordinate of the visible bounds of this page
        /// </summary>
        public double VisibleTop
        {
            get
            {
                PDFRectangle prect = CropBox != null ? CropBox : MediaBox;
                // Measured down from the media box top: a media box top of 792 and a crop box top
                // of 756 give 36, and the value is 0 without a crop box.
                return MediaBox.URY - prect.URY;
            }
        }

        /// <summary>
        /// Gets the visible width of the page in points.
        /// </summary>
        public double VisibleWidth
        {
            get
            {
                // Crop box size when present, otherwise the media box size.
                PDFRectangle prect = CropBox != null ? CropBox : MediaBox;
                return prect.Width;
            }
        }

        /// <summary>
        /// Gets the visible height of the page in points.
        /// </summary>
        public double VisibleHeight
        {
            get
            {
                PDFRectangle prect = CropBox != null ? CropBox : MediaBox;
                return prect.Height;
            }
        }

        /// <summary>
        /// Gets byte array that contains the contents of this page.
        /// </summary>
        public byte[] ContentStream
        {
            get
            {
                // Returns null when the page has no /Contents array. Otherwise it returns the
                // decoded streams joined in /Contents order, which may be empty.
                byte[] contentStream = null;
                PDFArray contentsArray = GraphicsContainerObject.Dictionary.GetArray("/Contents", null);
                if (contentsArray != null)
                {
                    MemoryStream stream = new MemoryStream();
                    for (int i = 0; i < contentsArray.Length; i++)
                    {
                        PDFCosObject streamObject = contentsArray.GetCosObject(i);
                        // Streams tagged with /PDF4NET:Type, such as the under canvas added by the
                        // constructor, are left out.
                        string type = streamObject.Dictionary.GetText("/PDF4NET:Type", "");
                        if (type == "")
                        {
                            byte[] data = streamObject.DecodedStream;
                            if (data != null)
                            {
                                stream.Write(data, 0, data.Length);
                                // A space after each stream keeps the last token of one stream
                                // from running into the first token of the next.
                                stream.WriteByte((byte)' ');
                            }
                        }
                    }
                    contentStream = stream.ToArray();
                    stream.Close();
                    stream = null;
                }
                return contentStream;
            }
        }

        /// <summary>
        /// extracts all images from this page and returns their array
        /// </summary>
        /// <returns>return the array of images that are in the page content. Note that if there is no image, this method returns empty array</returns>
        public Bitmap[] ExtractImages()
        {
            // Returns an empty array when the page has no /Resources; images inside form XObjects
            // are included.
            List<Bitmap> images = new List<Bitmap>();
            PDFDictionary resourcesDictionary = this.Dictionary.GetDictionary("/Resources", null);
            if (resourcesDictionary != null)
                ExtractImagesFromResourcesDictionary(resourcesDictionary, images);
            return images.ToArray();
        }

        /// <summary>
        /// replaces existing image with given name with new image
        /// </summary>
        /// <param name="imageID">name of the image resource that should be replaced.</param>
        /// <param name="newImage">new image that will replace existing image.</param>
        public void ReplaceImage(string imageID, PDFImage newImage)
        {
            // The name is looked up with "/" prepended. If the page has no /Resources, no /XObject
            // dictionary or no such entry, nothing changes and no error is raised.
            if (String.IsNullOrEmpty(imageID))
                throw new ArgumentNullException("imageID", "ImageID cannot be null or empty.");

            PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
            if (resources != null)
            {
                PDFDictionary xobjectsDictionary = resources.GetDictionary("/XObject", null);
                if (xobjectsDictionary != null)
                {
                    if (xobjectsDictionary["/" + imageID] != null)
                        xobjectsDictionary["/" + imageID] = newImage.ImageObject;
                }
            }
        }

        /// <summary>
        /// replaces existing image with given index with new image
        /// </summary>
        /// <param name="imageIndex">zero based index of image that should be replaced</param>
        /// <param name="newImage">new image that will replace existing image</param>
        public void ReplaceImage(int imageIndex, PDFImage newImage)
        {
            // The position counts every key of the page's /XObject dictionary in Keys order, forms
            // included. So it need not match an index into the ExtractImages result, which skips
            // forms and adds images nested in them. An index past the last key throws, and a page
            // without /Resources or /XObject is left unchanged.
            if (imageIndex < 0)
                throw new ArgumentOutOfRangeException("imageIndex", "ImageIndex cannot be less than zero.");
            PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
            if (resources != null)
            {
                PDFDictionary xobjectsDictionary = resources.GetDictionary("/XObject", null);
                if (xobjectsDictionary != null)
                {
                    int index = 0;
                    string imageid = "";
                    string[] xobjectsDictionaryKeys = xobjectsDictionary.Keys;
                    foreach (string key in xobjectsDictionaryKeys)
                    {
                        if (index == imageIndex)
                        {
                            imageid = key;
                            break;
                        }
                        index++;
                    }
                    if (imageid == "")
                        throw new ArgumentOutOfRangeException("imageIndex", "imageIndex cannot be greater than number of images on the page.");
                    xobjectsDictionary[imageid] = newImage.ImageObject;
                }
            }
        }

        /// <summary>
        /// Extracts all images, texts and path objects (lines, rectangles, etc)
        /// </summary>
        /// <returns></returns>
        public PDFPageObjectCollection ExtractPageObjects()
        {
            // The interpreter reads the joined ContentStream with the page's resources. The loop
            // then adds display-space positions to each text, image and path object.
            ObjectDictionary cmsManager = new ObjectDictionary();
            PDFDictionary resourcesDict = this.Dictionary.GetDictionary("/Resources", null);
            PageContentInterpreter poe = new PageContentInterpreter(Document, (int)Rotation, this.ContentStream, resourcesDict, cmsManager);
            List<PDFPageObject> pageObjects = poe.ExtractPageObjects();
            poe.Dispose();

            for (int i = 0; i < pageObjects.Count; i++)
            {
                switch (pageObjects[i].ObjectType)  
                {
                    case PDFPageObjectType.Text:
                        PDFTextPageObject tpo = pageObjects[i] as PDFTextPageObject;
                        double orientation = tpo.TextRun.PDFTextMatrix.GetRotationAngle();
                        // The text angle becomes degrees minus the page rotation, then is raised
                        // by 360 until it is not negative. An angle of 0 on a page rotated 90
                        // gives -90, then 270.
                        tpo.TextRun.Orientation = 180 * orientation / Math.PI - (int)this.Rotation;
                        while (tpo.TextRun.Orientation < 0)
                            tpo.TextRun.Orientation = tpo.TextRun.Orientation + 360;
                        PDFRectangle pdfBound = tpo.TextRun.PDFBounds;
                        double xs1, ys1;
                        // The lower-left corner and the point one height above it go to
                        // RotatePoint with the negated angle. The resulting point, mapped into
                        // page space, becomes the display origin, and width and height are copied
                        // unchanged.
                        ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs1, out ys1);
                        PDFPoint displayBounds = PrintSettings.GetPageSpace(new PDFPoint(xs1, ys1), this);
                        tpo.TextRun.DisplayBounds = new DisplayRectangle(displayBounds.X, displayBounds.Y, pdfBound.Width, pdfBound.Height);
                        for (int j = 0; j < tpo.TextRun.Glyphs.Count; j++)
                        {
                            pdfBound = tpo.TextRun.Glyphs[j].PDFBounds;
                            if (pdfBound != null)
                            {
                                double xs, ys;
                                ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs, out ys);
                                displayBounds = PrintSettings.GetPageSpace(new PDFPoint(xs, ys), this);
                                tpo.TextRun.Glyphs[j].DisplayBounds = new DisplayRectangle(displayBounds.X, displayBounds.Y, pdfBound.Width, pdfBound.Height);
                            }
                        }
                        break;
                    case PDFPageObjectType.Image:
                        PDFImagePageObject ipo = pageObjects[i] as PDFImagePageObject;
                        // Only Left and Top of the image's display bounds are replaced; its size
                        // is kept.
                        DisplayRectangle displayBounds2 = PrintSettings.GetPageSpace(ipo.PDFBounds, this);
                        ipo.DisplayBounds.Left = displayBounds2.Left;
                        ipo.DisplayBounds.Top = displayBounds2.Top;
                        break;
                    case PDFPageObjectType.Path:
                        PDFPathPageObject ppo = pageObjects[i] as PDFPathPageObject;
                        for (int j = 0; j < ppo.PathPoints.Length; j++)
                            if (ppo.PathPoints[j] != null)
                            {
                                PDFPoint[] points = ppo.PathPoints[j];
                                for (int k = 0; k < points.Length; k++)
                                {
                                    // Each path point is mapped through a zero-size rectangle at
                                    // that point and written back in place, so the returned points
                                    // are in page space. Null sub-paths are skipped.
                                    PDFRectangle rect = new PDFRectangle(points[k].X, points[k].Y,points[k].X, points[k].Y);
                                    DisplayRectangle displayRect = PrintSettings.GetPageSpace(rect, this);
                                    points[k].X = displayRect.Left;
                                    points[k].Y = displayRect.Top;
                                }
                            }
                        break;
                    default:
                        break;
                }
            }
            return new PDFPageObjectCollection(pageObjects);
        }

        /// <summary>
        /// Extracts all texts
        /// </summary>
        /// <returns></returns>
        public PDFTextRunCollection ExtractTextRuns()
        {
            // Feeds ExtractText and text search. Orientation is worked out as in
            // ExtractPageObjects, and runs or glyphs whose PDF bounds are null get no display
            // bounds.
            ObjectDictionary cmsManager = new ObjectDictionary();
            PDFDictionary resourcesDict = this.Dictionary.GetDictionary("/Resources", null);
            TextOperators te = new TextOperators(this.ContentStream, resourcesDict, cmsManager);
            List<PDFTextRun> textRuns = te.ExtractTextRun();
            te.Dispose();

            for (int i = 0; i < textRuns.Count; i++)
            {
                double orientation = textRuns[i].PDFTextMatrix.GetRotationAngle();
                textRuns[i].Orientation = 180 * orientation / Math.PI - (int)this.Rotation;
                while (textRuns[i].Orientation < 0)
                    textRuns[i].Orientation = textRuns[i].Orientation + 360;
                PDFPoint dsp_text = null;
                PDFRectangle pdfBound = textRuns[i].PDFBounds;
                if (pdfBound != null)
                {
                    double xs, ys;
                    ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs, out ys);
                    dsp_text = PrintSettings.GetPageSpace(new PDFPoint(xs, ys), this);
                    textRuns[i].DisplayBounds = new DisplayRectangle(dsp_text.X, dsp_text.Y, pdfBound.Width, pdfBound.Height);
                }
                for (int j = 0; j < textRuns[i].Glyphs.Count; j++)
                {
                    pdfBound = textRuns[i].Glyphs[j].PDFBounds;
                    if (pdfBound != null)
                    {
                        double xs, ys;
                        ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs, out ys);
                        dsp_text = PrintSettings.GetPageSpace(new PDFPoint(xs, ys), this);
                        textRuns[i].Glyphs[j].DisplayBounds = new DisplayRectangle(dsp_text.X, dsp_text.Y, pdfBound.Width, pdfBound.Height);
                    }
                }
            }
            return new PDFTextRunCollection(textRuns);
        }

        /// <summary>
        /// Extracts all texts and add to a string
        /// </summary>
        /// <returns></returns>
        public string ExtractText()
        {
            // Joins run text in extraction order and inserts a line break or a space based on the
            // geometry of consecutive runs, projected through the crop (or media) box and
            // rotation.
            StringBuilder textBuilder = new StringBuilder();
            PDFMatrix prevTextMatrix = null;
            double prevWidth = 0;
            PDFTextRunCollection textRuns = ExtractTextRuns();
            PDFMatrix m_prj = new PDFMatrix();
            PDFRectangle box = this.CropBox;
            if (box == null) box = this.MediaBox;
            PrintSettings.Projection(box.LLX, box.LLY, box.URX, box.URY, (int)this.Rotation, m_prj);

            for (int i = 0; i < textRuns.Count; i++)
            {
                if (prevTextMatrix != null)
                {
                    PDFMatrix prevTm = new PDFMatrix(m_prj);
                    prevTm.Multiply(prevTextMatrix);

                    PDFMatrix currTm = new PDFMatrix(m_prj);
                    currTm.Multiply(textRuns[i].PDFTextMatrix);

                    // A vertical move of more than 0.9 font sizes starts a new line: with size 10,
                    // baselines 700 and 688 differ by 12, which is more than 9.
                    if (Math.Abs(prevTm.TY - currTm.TY) > Math.Abs(0.9f * textRuns[i].FontSize))
                        textBuilder.Append(Environment.NewLine);
                    else
                    {
                        // use font scale factor when comparing space between words
                        double scaleFactor = 0.25;
                        // On the same line, a space goes in when the distance from the end of the
                        // previous run, either side, exceeds a quarter of the scaled font size.
                        // Previous x 100 with width 50 ends at 150, so a run at 153 with scaled
                        // size 10 gives 3 > 2.5 and a space.
                        if (Math.Abs(currTm.TX - (prevTm.TX + prevWidth)) > scaleFactor * textRuns[i].ScaledFontSize)
                            textBuilder.Append(" ");
                    }
                }
                textBuilder.Append(textRuns[i].Text);
                prevTextMatrix = textRuns[i].PDFTextMatrix;
                if (textRuns[i].PDFBounds != null)
                    prevWidth = textRuns[i].PDFBounds.Width;
            }
            return textBuilder.ToString();
        }

        /// <summary>
        /// Searches the page for the given text
        /// </summary>
        /// <returns>collection of search results, or null if the text was not found</returns>
        public PDFSearchTextResultCollection SearchText(string text)
        {
            // Returns null rather than an empty collection when nothing matches. Each match's cut
            // runs get orientation and display bounds the way ExtractTextRuns computes them.
            PDFSearchTextResultCollection searchResult = null;
            List<SearchMatch> textRunResults = InternalSearchText(text);

            if (textRunResults.Count > 0)
            {
                List<PDFSearchTextResult> results = new List<PDFSearchTextResult>();
                for (int k = 0; k < textRunResults.Count; k++)
                {
                    PDFSearchTextResult result = new PDFSearchTextResult(textRunResults[k]);
                    PDFTextRunCollection textRuns = result.TextRuns;
                    for (int i = 0; i < textRuns.Count; i++)
                    {
                        double orientation = textRuns[i].PDFTextMatrix.GetRotationAngle();
                        textRuns[i].Orientation = 180 * orientation / Math.PI - (int)this.Rotation;
                        while (textRuns[i].Orientation < 0)
                            textRuns[i].Orientation = textRuns[i].Orientation + 360;
                        PDFRectangle pdfBound = textRuns[i].PDFBounds;
                        double xs, ys;
                        ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs, out ys);
                        PDFPoint displayBounds = PrintSettings.GetPageSpace(new PDFPoint(xs, ys), this);
                        textRuns[i].DisplayBounds = new DisplayRectangle(displayBounds.X, displayBounds.Y, pdfBound.Width, pdfBound.Height);
                        for (int j = 0; j < textRuns[i].Glyphs.Count; j++)
                        {
                            pdfBound = textRuns[i].Glyphs[j].PDFBounds;
                            if (pdfBound != null)
                            {
                                ColorSpaceInfo.RotatePoint(pdfBound.LLX, pdfBound.LLY, pdfBound.LLX, pdfBound.LLY + pdfBound.Height, -180 * orientation / Math.PI, out xs, out ys);
                                displayBounds = PrintSettings.GetPageSpace(new PDFPoint(xs, ys), this);
                                textRuns[i].Glyphs[j].DisplayBounds = new DisplayRectangle(displayBounds.X, displayBounds.Y, pdfBound.Width, pdfBound.Height);
                            }
                        }
                    }
                    results.Add(result);
                }
                searchResult = new PDFSearchTextResultCollection(results);
            }

            return searchResult;
        }

        /// <summary>
        /// Extracts all color spaces
        /// </summary>
        /// <returns></returns>
        public PDFColorSpaceCollection ExtractColorSpaces()
        {
            // Creates one color space for each key of the page's /ColorSpace resource, in Keys
            // order; the collection is empty when there are none.
            List<PDFColorSpace> ColorSpaces = new List<PDFColorSpace>();
            PDFDictionary resources = this.Dictionary.GetDictionary("/Resources", null);
            if (resources != null)
            {
                PDFDictionary csD = resources.GetDictionary("/ColorSpace", null);
                if (csD != null)
                {
                    string[] csDKeys = csD.Keys;
                    foreach (string key in csDKeys)
                    {
                        PDFColorSpace cs = PDFColorSpace.CreateFromObject(csD[key]);
                        ColorSpaces.Add(cs);
                    }
                }
            }
            return new PDFColorSpaceCollection(ColorSpaces);
        }

        /// <summary>
        /// Extracts all graphic operators
        /// </summary>
        /// <returns></returns>
        public PDFGraphicOperatorCollection ExtractPDFGraphicOperators()
        {
            PDFDictionary resourcesDict = this.Dictionary.GetDictionary("/Resources", null);
            // The parser receives the page both in its constructor and through Context before
            // extracting, and the result wraps its GraphicOperators list.
            ContentStreamParser extractor = new ContentStreamParser(this, this.ContentStream, resourcesDict);
            extractor.Context = this;
            extractor.ExtractGraphicOperators();
            return new PDFGraphicOperatorCollection(extractor.GraphicOperators);
        }
    }

    /// <summary>
    /// Contains information for a imported PDFPage.
    /// </summary>
    public class PDFImportedPageInfo
    {
        /// <summary>
        /// Values are fixed at construction, and every property returns its field as given.
        /// </summary>
        private PDFRotationMode rotationMode;
        private PDFRectangle mediaBox;
        private PDFRectangle cropBox;
        private PDFRectangle artBox;
        private PDFRectangle trimBox;
        private PDFRectangle bleedBox;
        private PDFSeparationInfo separationInfo;

        internal PDFImportedPageInfo(PDFRotationMode rotation, PDFRectangle mediaBox, PDFRectangle cropBox, PDFRectangle artBox, PDFRectangle trimBox, PDFRectangle bleedBox, PDFSeparationInfo separationInfo)
        {
            this.rotationMode = rotation;
            this.mediaBox = mediaBox;
            this.cropBox = cropBox;
            this.artBox = artBox;
            this.trimBox = trimBox;
            this.bleedBox = bleedBox;
            this.separationInfo = separationInfo;
        }

        /// <summary>
        /// Gets the <see cref="GARSALIX.Components.PDF4NET.Graphics.PDFRotationMode"/> of the rotation.
        /// </summary> 
        public PDFRotationMode Rotation
        {
            get { return rotationMode; }
        }

        /// <summary>
        /// Gets the media box of the imported page.
        /// </summary> 
        public PDFRectangle MediaBox
        {
            get { return mediaBox; }
        }

        /// <summary>
        /// Gets the crop box of the imported page.
        /// </summary> 
        public PDFRectangle CropBox
        {
            get { return cropBox; }
        }

        /// <summary>
        /// Gets the art box of the imported page.
        /// </summary> 
        public PDFRectangle ArtBox
        {
            get { return artBox; }
        }

        /// <summary>
        /// Gets the trim box of the imported page.
        /// </summary> 
        public PDFRectangle TrimBox
        {
            get { return trimBox; }
        }

        /// <summary>
        /// Gets the bleed box of the imported page.
        /// </summary> 
        public PDFRectangle BleedBox
        {
            get { return bleedBox; }
        }

        /// <summary>
        /// Gets the separation information of the imported page.
        /// </summary>
        public PDFSeparationInfo SeparationInfo
        {
            get { return separationInfo; }
        }
    }
}
