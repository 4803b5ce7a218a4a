/*
 * Wraps one PDF page object and keeps its annotation and form-field collections beside it. It
 * converts rectangles and points between page space (PDF units, y growing upward) and display
 * space (origin at the top-left of the visible box, with the page's /Rotate applied). It also
 * passes text extraction, search, drawing and rasterizing to the owning document's engine, using
 * the page's index in Document.Pages. Cloning and serialization share one path: refresh the page,
 * strip /Parent and /Annots from the dictionary, and keep only annotations that are neither
 * widgets nor popups. Most members read the page dictionary through GetPageDictionary, so
 * PdfObject must hold a PdfStreamObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFView4NET.Printing;
using GARSALIX.Components.PDFView4NET.Text;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;
using ViewerRendering;
using TextLayout;

namespace GARSALIX.Components.PDFView4NET
{
    /// <summary>
    /// Represents a single page in a <see cref="PDFDocument"/> instance.
    /// </summary>
    [Serializable]
    public class PDFPage : PDFGraphicsContainer, ISerializable, ICloneable, INotifyPropertyChanged, IRawPDFData
    {
        PDFAnnotation selectedAnnotation;
        /// <summary>
        /// Root page of a clone; Clone sets it, and ConvertToImage uses it to find a page index
        /// when this page is not in the document's Pages list.
        /// </summary>
        PDFPage parentPage;
        /// <summary>
        /// Owning document. SearchText, Render and ConvertToImage return null or do nothing while
        /// it is null; the text extraction methods expect it to be set.
        /// </summary>
        PDFDocument pdfDocument;
        PDFFieldCollection fields;
        PDFAnnotationCollection annotations;

        /// <summary>
        /// Stores the stream object and creates empty annotation and field collections. The field
        /// collection is built with null and then bound to this page through its Page property.
        /// </summary>
        internal PDFPage(PdfStreamObject obj)
            : base(obj)
        {
            this.PdfObject = obj;
            this.annotations = new PDFAnnotationCollection(this);
            this.fields = new PDFFieldCollection(null);
            this.fields.Page = this;
        }

        /// <summary>
        /// Chains to the internal constructor with null so that both collections exist, then
        /// replaces PdfObject with the stored page object. It re-adds annotations from keys
        /// "Annotation[0]" up to "Annotation[AnnotationCount-1]", the layout that GetObjectData
        /// writes.
        /// </summary>
        protected PDFPage(SerializationInfo info, StreamingContext context)
            : this((PdfStreamObject)null)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            this.PdfObject = (PdfStreamObject)info.GetValue("PageObject", typeof(PdfStreamObject));

            // Get page's annotations data
            int annotationCount = info.GetInt32("AnnotationCount");
            for (int i = 0; i < annotationCount; i++)
            {
                PDFAnnotation annotation = (PDFAnnotation)info.GetValue(
                    "Annotation[" + i.ToString() + "]",
                    typeof(PDFAnnotation));
                this.Annotations.Add(annotation);
            }
        }

        /// <summary>
        /// Builds a standalone page that shows only the given bitmap. The content stream's cm
        /// operator scales the image XObject to 612 by 792 units, the same size as the MediaBox, so
        /// the image fills the whole page.
        /// </summary>
        internal PDFPage(Bitmap digitalMarkAppearance)
            : base(null)
        {
            // Get content stream data
            string temp = "q 612 0 0 792 0 0 cm /DropImage Do Q\n";
            PdfStreamObject contentStream = new PdfStreamObject();
            contentStream.SetRawStream(System.Text.Encoding.ASCII.GetBytes(temp));

            // Get image data
            PdfStreamObject imageObject = ImageOpacityEditor.CreateImageObject(digitalMarkAppearance);

            // Create resource dictionaries
            PdfDictionary xobjects = new PdfDictionary();
            // The "/DropImage" key must match the XObject name that the content stream paints with
            // Do.
            xobjects.SetStreamObject("/DropImage", imageObject);

            PdfDictionary resources = new PdfDictionary();
            resources.SetDictionaryValue("/XObject", xobjects);
            PdfArray procSet = new PdfArray();
            procSet.Add(new PdfName("/PDF"));
            procSet.Add(new PdfName("/Text"));
            procSet.Add(new PdfName("/ImageC"));
            procSet.Add(new PdfName("/ImageB"));
            procSet.Add(new PdfName("/ImageI"));
            resources.SetArray("/ProcSet", procSet);

            // Create page object
            PdfStreamObject obj = new PdfStreamObject();
            obj.GetDictionary().SetName("/Type", "/Page");
            obj.GetDictionary().SetNumberArray("/MediaBox", new double[] { 0, 0, 612, 792, });

            // Add resource dictionaries
            obj.GetDictionary().SetDictionaryValue("/Resources", resources);

            // Add content stream
            obj.GetDictionary().SetStreamObject("/Contents", contentStream);

            // The base constructor got null, so the page object is assigned here, and the
            // collections are created as in the other constructor.
            this.PdfObject = obj;
            this.annotations = new PDFAnnotationCollection(this);
            this.fields = new PDFFieldCollection(null);
            this.fields.Page = this;
        }
        #region Internal Properties
        internal double[] GetCropBoxValues()
        {
            // Can return null when the page has no crop box. Callers then fall back to
            // GetMediaBoxValues.
            return PageGeometry.GetCropBox(this.GetPageDictionary());
        }

        internal double[] GetMediaBoxValues()
        {
            return PageGeometry.GetMediaBox(this.GetPageDictionary());
        }

        internal PdfDictionary GetPageDictionary()
        {
            return GetPageObject().GetDictionary();
        }

        internal PdfStreamObject GetPageObject()
        {
            // Returns null if PdfObject is not a PdfStreamObject, and the dictionary helpers above
            // then fail.
            return this.PdfObject as PdfStreamObject;
        }

        /// <summary>
        /// Hides the base class member with a simple field-backed property on this page.
        /// </summary>
        internal new PDFAnnotation SelectedAnnotation
        {
            get { return this.selectedAnnotation; }
            set { this.selectedAnnotation = value; }
        }

        internal void SetOriginalPage(PDFPage page)
        {
            this.parentPage = page;
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Turns each /Annots entry into a PDFAnnotation and adds it to this page, then links
        /// replies and popups to their targets. A null array returns at once, and the document is
        /// only used to read indirect references. The linking passes run after every entry has been
        /// added, because a reply or popup may come before its target in the array.
        /// </summary>
        internal void LoadAnnotations(PdfArray annotsArray, PDFDocument document)
        {
            if (annotsArray == null)
                return;

            for (int i = 0; i < annotsArray.Length; i++)
            {
                // An entry can be a stream object, an indirect reference or a bare dictionary. Any
                // other kind of entry is skipped.
                PdfStreamObject obj = annotsArray[i] as PdfStreamObject;
                if (obj == null)
                {
                    PdfIndirectReference iobj = annotsArray[i] as PdfIndirectReference;
                    if (iobj != null)
                    {
                        obj = document.GetCatalog().ReadObject(iobj, true) as PdfStreamObject;
                        // The resolved object is written back into the array, so later reads of
                        // the array and the identity checks below see this same instance.
                        annotsArray[i] = obj;
                    }
                    else
                    {
                        PdfDictionary dict = annotsArray[i] as PdfDictionary;
                        if (dict != null)
                            obj = new PdfStreamObject(dict);
                    }
                }

                if (obj != null)
                {
                    PDFAnnotation lt = null;
                    // A missing /Subtype gives an empty string, which skips the widget lookup.
                    string subTypeName = obj.GetDictionary().GetObjectText("/Subtype", string.Empty);

                    if (subTypeName == "/Widget")
                    {
                        // Create field
                        lt = this.fields.FindWidget(obj) as PDFAnnotation;
                    }

                    if (lt == null)
                    {
                        // Create annotation
                        lt = PDFAnnotation.CreateFromObject(obj);
                    }

                    if (lt != null)
                    {
                        // If the annotation's computed bounding rectangle differs from its stored
                        // rectangle, PDFRectangle is replaced with a new rectangle built from
                        // those bounds.
                        if (!lt.GetBoundingRectangle().Equals(lt.PDFRectangle))
                            lt.PDFRectangle = new PDFRectangle(lt.GetBoundingRectangle().LLX, lt.GetBoundingRectangle().LLY, lt.GetBoundingRectangle().URX, lt.GetBoundingRectangle().URY);
                        this.annotations.Add(lt);
                    }
                }
            }

            // Setup some references
            for (int i = 0; i < this.annotations.Count; i++)
            {
                // Links each markup annotation to the annotation named by its /IRT entry. The
                // entry only matches when it holds the same resolved stream object, because the
                // (object) casts force a reference comparison. An indirect reference fails the
                // as-cast and leaves InReplyTo unset.
                PDFMarkupAnnotation markup = this.annotations[i] as PDFMarkupAnnotation;
                if (markup != null)
                {
                    PdfStreamObject replyToObj = markup.GetDictionary()["/IRT"] as PdfStreamObject;
                    if (replyToObj != null)
                    {
                        for (int j = 0; j < this.annotations.Count; j++)
                        {
                            if ((object)this.annotations[j].GetPdfObject() == (object)replyToObj)
                            {
                                markup.InReplyTo = this.annotations[j];
                                break;
                            }
                        }
                    }
                }
            }

            // Same matching for popups: /Parent must be the same instance as an annotation already
            // on this page.
            for (int i = 0; i < this.annotations.Count; i++)
            {
                PDFPopupAnnotation popup = this.annotations[i] as PDFPopupAnnotation;
                if (popup != null)
                {
                    PdfStreamObject parentObj = popup.GetDictionary()["/Parent"] as PdfStreamObject;
                    if (parentObj != null)
                    {
                        for (int j = 0; j < this.annotations.Count; j++)
                        {
                            if ((object)this.annotations[j].GetPdfObject() == (object)parentObj)
                            {
                                // If the matched parent is not a markup annotation, the as-cast
                                // leaves Parent null.
                                popup.Parent = this.annotations[j] as PDFMarkupAnnotation;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans from the end of the collection, so when link areas overlap, the one added last
        /// wins. Returns null when no link's HitTest accepts the point.
        /// </summary>
        internal PDFLinkAnnotation FindLinkAnnotationAt(double x, double y)
        {
            PDFLinkAnnotation result = null;
            for (int i = this.annotations.Count - 1; i >= 0; i--)
            {
                if (this.annotations[i].Type == PDFAnnotationType.Link)
                {
                    if (this.annotations[i].HitTest(x, y))
                    {
                        result = this.annotations[i] as PDFLinkAnnotation;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a zero-size rectangle and keeps its top-left corner. For example, with rotation
        /// 0 and crop box [0 0 612 792], the page point (100, 700) becomes (100, 92).
        /// </summary>
        internal PDFPoint ToDisplayPoint(PDFPoint point)
        {
            PDFRectangle rect = new PDFRectangle(point.X, point.Y, point.X, point.Y);
            DisplayRectangle result = ToDisplayRectangle(rect);
            return new PDFPoint(result.Left, result.Top);
        }

        /// <summary>
        /// Maps a page-space rectangle to display space, relative to the crop box (or the media box
        /// when there is none) and to the normalized Rotation. Corners may come in either order
        /// because min and max are chosen per case. Any other rotation value matches no case and
        /// gives an all-zero rectangle.
        /// </summary>
        internal DisplayRectangle ToDisplayRectangle(PDFRectangle r)
        {
            double x1 = r.LLX;
            double y1 = r.LLY;
            double x2 = r.URX;
            double y2 = r.URY;

            double displayX = 0;
            double displayY = 0;
            double displayWidth = 0;
            double displayHeight = 0;

            PDFRectangle cropBox = null;

            if (this.GetCropBoxValues() != null)
            {
                cropBox = new PDFRectangle(this.GetCropBoxValues());
            }
            else
            {
                cropBox = new PDFRectangle(this.GetMediaBoxValues());
            }

            double left = cropBox.LLX;
            double bottom = cropBox.LLY;
            double right = cropBox.URX;
            double top = cropBox.URY;
            double height = cropBox.Height;
            double width = cropBox.Width;

            switch (this.Rotation)
            {
                case PDFPageRotation.Rotate0Degrees:
                    // Example for 0 degrees with crop box [0 0 612 792] and rectangle
                    // (100,200)-(300,250): X = 100, Y = 792 - 250 = 542, size 200 by 50.
                    displayX = ((x1 < x2) ? x1 : x2) - left;
                    displayY = ((y2 > y1) ? y2 : y1) - bottom;
                    displayY = height - displayY;
                    displayWidth = Math.Abs(x2 - x1);
                    displayHeight = Math.Abs(y2 - y1);
                    break;

                // At 90 degrees the axes swap, and page x and y become display y and x with no
                // flip.
                case PDFPageRotation.Rotate90Degrees:
                    displayWidth = Math.Abs(y2 - y1);
                    displayHeight = Math.Abs(x2 - x1);
                    displayX = ((y1 < y2) ? y1 : y2) - bottom;
                    displayY = ((x1 < x2) ? x1 : x2) - left;
                    break;

                // At 180 degrees only X is mirrored against the crop width. Y is the lower edge's
                // offset from the crop bottom.
                case PDFPageRotation.Rotate180Degrees:
                    displayX = ((x1 > x2) ? x1 : x2) - left;
                    displayX = width - displayX;
                    displayY = ((y1 < y2) ? y1 : y2) - bottom;
                    displayWidth = Math.Abs(x2 - x1);
                    displayHeight = Math.Abs(y2 - y1);
                    break;

                // At 270 degrees the axes swap and both coordinates are mirrored, X against the
                // crop height and Y against the crop width.
                case PDFPageRotation.Rotate270Degrees:
                    displayWidth = Math.Abs(y2 - y1);
                    displayHeight = Math.Abs(x2 - x1);
                    displayX = ((y2 > y1) ? y2 : y1) - bottom;
                    displayX = height - displayX;
                    displayY = ((x2 > x1) ? x2 : x1) - left;
                    displayY = width - displayY;
                    break;
            }
            return new DisplayRectangle(displayX, displayY, displayWidth, displayHeight);
        }

        /// <summary>
        /// Converts a zero-size display rectangle and returns its lower-left page corner. With
        /// rotation 0 and crop box top 792, display (100, 92) gives page (100, 700), the inverse of
        /// ToDisplayPoint.
        /// </summary>
        internal PDFPoint ToPagePoint(PDFPoint point)
        {
            DisplayRectangle rect = new DisplayRectangle(point.X, point.Y, 0, 0);
            PDFRectangle result = ToPageRectangle(rect);
            return new PDFPoint(result.LLX, result.LLY);
        }

        /// <summary>
        /// Inverse of ToDisplayRectangle. Both boxes are normalized with Min and Max, so boxes
        /// stored with reversed corners still give the right edges. The result is sized from the
        /// display width and height, which swap at 90 and 270 degrees.
        /// </summary>
        internal PDFRectangle ToPageRectangle(DisplayRectangle r)
        {
            double pdfX1 = 0;
            double pdfY1 = 0;
            double pdfX2 = 0;
            double pdfY2 = 0;

            double[] mediaBox = this.GetMediaBoxValues();

            double mediaLeft = Math.Min(mediaBox[0], mediaBox[2]);
            double mediaBottom = Math.Min(mediaBox[1], mediaBox[3]);
            double mediaRight = Math.Max(mediaBox[0], mediaBox[2]);
            double mediaTop = Math.Max(mediaBox[1], mediaBox[3]);

            double[] cropBox = this.GetCropBoxValues();
            if (cropBox == null)
                cropBox = mediaBox;

            double left = Math.Min(cropBox[0], cropBox[2]);
            double bottom = Math.Min(cropBox[1], cropBox[3]);
            double right = Math.Max(cropBox[0], cropBox[2]);
            double top = Math.Max(cropBox[1], cropBox[3]);

            double height = Math.Abs(mediaTop - mediaBottom);
            double width = Math.Abs(mediaRight - mediaLeft);

            switch (this.Rotation)
            {
                case PDFPageRotation.Rotate0Degrees:
                    pdfX1 = left + r.Left;
                    // Example: display (100, 542, 200, 50) with crop top 792 gives pdfY1 = 792 -
                    // 542 - 50 = 200, so the result is (100,200)-(300,250). This round-trips the
                    // ToDisplayRectangle example.
                    pdfY1 = top - r.Top - r.Height;
                    pdfX2 = pdfX1 + r.Width;
                    pdfY2 = pdfY1 + r.Height;
                    break;

                case PDFPageRotation.Rotate90Degrees:
                    pdfX1 = left + r.Top;
                    pdfY1 = bottom + r.Left;
                    pdfX2 = pdfX1 + r.Height;
                    pdfY2 = pdfY1 + r.Width;
                    break;

                case PDFPageRotation.Rotate180Degrees:
                    pdfX1 = right - r.Left - r.Width;
                    pdfY1 = bottom + r.Top;
                    pdfX2 = pdfX1 + r.Width;
                    pdfY2 = pdfY1 + r.Height;
                    break;

                case PDFPageRotation.Rotate270Degrees:
                    pdfX1 = right - r.Top - r.Height;
                    pdfY1 = top - r.Left - r.Width;
                    pdfX2 = pdfX1 + r.Height;
                    pdfY2 = pdfY1 + r.Width;
                    break;
            }
            return new PDFRectangle(pdfX1, pdfY1, pdfX2, pdfY2);
        }

        internal void CommitAnnotations()
        {
            for (int i = 0; i < this.annotations.Count; i++)
            {
                // Loads appearance fonts for every annotation on the page, in collection order.
                this.annotations[i].LoadAppearanceFonts();
            }
        }

        internal void ClearAnnotations()
        {
            this.annotations.Clear();
        }


        /// <summary>
        /// Static variant that ExtractTextRuns uses. It reads the raw /Rotate integer without
        /// normalizing it and accepts the negative forms -90, -180 and -270. Any other value, such
        /// as 360 or 45, matches no branch and gives an all-zero rectangle. The crop box corners
        /// are used as stored, without min or max.
        /// </summary>
        internal static DisplayRectangle ToDisplayRectangle(PDFRectangle rect, PDFPage page)
        {
            double x1 = rect.LLX;
            double y1 = rect.LLY;
            double x2 = rect.URX;
            double y2 = rect.URY;

            double displayX = 0;
            double displayY = 0;
            double displayWidth = 0;
            double displayHeight = 0;

            int rotate = page.GetPageDictionary().GetInt("/Rotate", 0);
            double[] cropBox = page.GetCropBoxValues();
            if (cropBox == null)
                cropBox = page.GetMediaBoxValues();

            double left = cropBox[0];
            double bottom = cropBox[1];
            double right = cropBox[2];
            double top = cropBox[3];
            double height = top - bottom;
            double width = right - left;

            if (rotate == 0)
            {
                displayX = ((x1 < x2) ? x1 : x2) - left;
                displayY = ((y2 > y1) ? y2 : y1) - bottom;
                displayY = height - displayY;
                displayWidth = Math.Abs(x2 - x1);
                displayHeight = Math.Abs(y2 - y1);
            }

            if ((rotate == 90) || (rotate == -270))
            {
                displayWidth = Math.Abs(y2 - y1);
                displayHeight = Math.Abs(x2 - x1);

                displayX = ((y1 < y2) ? y1 : y2) - bottom;
                displayY = ((x1 < x2) ? x1 : x2) - left;
            }

            if ((rotate == 180) || (rotate == -180))
            {
                displayX = ((x1 > x2) ? x1 : x2) - left;
                displayX = width - displayX;
                displayY = ((y1 < y2) ? y1 : y2) - bottom;
                displayWidth = Math.Abs(x2 - x1);
                displayHeight = Math.Abs(y2 - y1);
            }

            if ((rotate == 270) || (rotate == -90))
            {
                displayWidth = Math.Abs(y2 - y1);
                displayHeight = Math.Abs(x2 - x1);

                displayX = ((y2 > y1) ? y2 : y1) - bottom;
                displayX = height - displayX;
                displayY = ((x2 > x1) ? x2 : x1) - left;
                displayY = width - displayY;
            }

            return new DisplayRectangle(displayX, displayY, displayWidth, displayHeight);
        }

        /// <summary>
        /// Static inverse that works relative to the media box origin and adds mediaLeft and
        /// mediaBottom back at the end. Height and width come from the media box through
        /// page.Height and page.Width. The gap between media box and crop box, such as mediaTop -
        /// cropBox[3], moves the result into the crop area.
        /// </summary>
        internal static PDFRectangle ToPageRectangle(DisplayRectangle r, PDFPage page)
        {
            double pdfX1 = 0;
            double pdfY1 = 0;
            double pdfX2 = 0;
            double pdfY2 = 0;

            double[] media = page.GetMediaBoxValues();
            double mediaLeft = media[0];
            double mediaBottom = media[1];
            double mediaRight = media[2];
            double mediaTop = media[3];

            double[] cropBox = page.GetCropBoxValues();
            if (cropBox == null)
                cropBox = media;
            double left = cropBox[0];
            double bottom = cropBox[1];
            double right = cropBox[2];
            double top = cropBox[3];
            double height = page.Height;
            double width = page.Width;

            int rotate = page.GetPageDictionary().GetInt("/Rotate", 0);
            if (rotate == 0)
            {
                pdfX1 = left - mediaLeft + r.Left;
                // Example with media box [0 0 612 792] and crop box top 700: pdfY1 = 792 - Top -
                // Height - 92, which equals 700 - Top - Height, the same as the instance method
                // gives.
                pdfY1 = height - r.Top - r.Height - (mediaTop - cropBox[3]);
                pdfX2 = pdfX1 + r.Width;
                pdfY2 = pdfY1 + r.Height;
            }

            if ((rotate == 90) || (rotate == -270))
            {
                pdfX1 = left - mediaLeft + r.Top;
                pdfY1 = bottom - mediaBottom + r.Left;
                pdfX2 = pdfX1 + r.Height;
                pdfY2 = pdfY1 + r.Width;
            }

            if ((rotate == 180) || (rotate == -180))
            {
                pdfX1 = width - (r.Left + r.Width) - (mediaRight - cropBox[2]);
                pdfY1 = bottom - mediaBottom + r.Top;
                pdfX2 = pdfX1 + r.Width;
                pdfY2 = pdfY1 + r.Height;
            }

            if ((rotate == 270) || (rotate == -90))
            {
                pdfX1 = width - (r.Top + r.Height) - (mediaRight - cropBox[2]);
                pdfY1 = height - (r.Left + r.Width) - (mediaTop - cropBox[3]);
                pdfX2 = pdfX1 + r.Height;
                pdfY2 = pdfY1 + r.Width;
            }

            // Shifts the media-relative result back into absolute page coordinates.
            return new PDFRectangle(pdfX1 + mediaLeft, pdfY1 + mediaBottom, pdfX2 + mediaLeft, pdfY2 + mediaBottom);
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Raised by the Rotation setter after the new /Rotate value has been written.
        /// </summary>
        public event EventHandler<EventArgs> RotationChanged;

        #endregion
        #region Public Properties
        public PDFDocument Document
        {
            get { return this.pdfDocument; }
            internal set { this.pdfDocument = value; }
        }

        public PDFFieldCollection Fields
        {
            get { return this.fields; }
        }

        /// <summary>
        /// The getter folds any stored angle into the range 0 to 359 before the enum cast, so -90
        /// reads as 270 and 450 reads as 90.
        /// </summary>
        public PDFPageRotation Rotation
        {
            get
            {
                int rot = PageGeometry.GetRotation(this.GetPageDictionary());
                while (rot >= 360)
                {
                    rot = rot - 360;
                }
                while (rot < 0)
                {
                    rot = rot + 360;
                }

                return (PDFPageRotation)rot;
            }
            set
            {
                if (value != this.Rotation)
                {
                    int rot = (int)value;
                    while (rot >= 360)
                    {
                        rot = rot - 360;
                    }
                    while (rot < 0)
                    {
                        rot = rot + 360;
                    }

                    // The delta is taken before the write, while Rotation still returns the old
                    // angle. Going from 90 to 0 gives -90, so the PropertyChanged name is
                    // "Rotation:-90".
                    int deltaRot = rot - ((int)this.Rotation);
                    this.GetPageDictionary().SetInt("/Rotate", rot);
                    if (this.RotationChanged != null)
                        this.RotationChanged(this, new EventArgs());
                    this.NotifyPropertyChanged("Rotation:" + deltaRot);
                }
            }
        }

        /// <summary>
        /// Returns null when the page has no media box.
        /// </summary>
        public PDFRectangle MediaBox
        {
            get
            {
                PDFRectangle rect = null;
                double[] temp = PageGeometry.GetMediaBox(this.GetPageDictionary());
                if (temp != null)
                    rect = new PDFRectangle(temp);
                return rect;
            }
        }

        /// <summary>
        /// Returns null when the page has no crop box, unlike the internal helpers, which fall back
        /// to the media box.
        /// </summary>
        public PDFRectangle CropBox
        {
            get
            {
                PDFRectangle rect = null;
                double[] temp = PageGeometry.GetCropBox(this.GetPageDictionary());
                if (temp != null)
                    rect = new PDFRectangle(temp);
                return rect;
            }
        }

        public PDFAnnotationCollection Annotations
        {
            get { return this.annotations; }
        }

        /// <summary>
        /// Width as shown on screen: crop box width, or its height when the page is turned 90 or
        /// 270 degrees. A 612 by 792 crop box rotated 90 degrees gives 792.
        /// </summary>
        public double VisibleWidth
        {
            get
            {
                double[] cropBox = this.GetCropBoxValues();
                if (cropBox == null)
                    cropBox = this.GetMediaBoxValues();
                double visibleWidth = Math.Abs(cropBox[2] - cropBox[0]);
                if ((Rotation == PDFPageRotation.Rotate90Degrees) || (Rotation == PDFPageRotation.Rotate270Degrees))
                    visibleWidth = Math.Abs(cropBox[3] - cropBox[1]);
                return visibleWidth;
            }
        }

        public double VisibleHeight
        {
            get
            {
                double[] cropBox = this.GetCropBoxValues();
                if (cropBox == null)
                    cropBox = this.GetMediaBoxValues();
                double visibleHeight = Math.Abs(cropBox[3] - cropBox[1]);
                if ((Rotation == PDFPageRotation.Rotate90Degrees) || (Rotation == PDFPageRotation.Rotate270Degrees))
                    visibleHeight = Math.Abs(cropBox[2] - cropBox[0]);
                return visibleHeight;
            }
        }

        /// <summary>
        /// Unrotated media box width. It ignores the crop box and /Rotate, and expects a media box
        /// to exist.
        /// </summary>
        public double Width
        {
            get
            {
                double[] dims = GetMediaBoxValues();
                double left = dims[0];
                double right = dims[2];

                return Math.Abs(right - left);
            }
        }

        public double Height
        {
            get
            {
                double[] dims = GetMediaBoxValues();
                double bottom = dims[1];
                double top = dims[3];

                return Math.Abs(top - bottom);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets raw runs for this page's index from the engine and wraps each in a PDFTextRun. It
        /// then derives each run's orientation and its display bounds for the whole run and for
        /// every glyph.
        /// </summary>
        public PDFTextRunCollection ExtractTextRuns()
        {
            List<TextRun> textRuns = this.pdfDocument.GetEngineDocument().ExtractTextRuns(this.pdfDocument.Pages.IndexOf(this));
            List<PDFTextRun> pdfTextRuns = new List<PDFTextRun>();
            for (int i = 0; i < textRuns.Count; i++)
            {
                PDFTextRun ptr = new PDFTextRun(textRuns[i]);
                pdfTextRuns.Add(ptr);
            }

            for (int i = 0; i < pdfTextRuns.Count; i++)
            {
                double textMatrixOrientation = MatrixGeometry.GetRotationAngle(pdfTextRuns[i].TextMatrix);
                // GetRotationAngle gives radians, and this converts them to degrees; for example,
                // PI/2 becomes 90.
                pdfTextRuns[i].Orientation = 180 * textMatrixOrientation / Math.PI;
                PDFRectangle pdfR1 = pdfTextRuns[i].Bounds;
                double pdfX1, pdfY1;
                // Passes both corners and the negated orientation to RotatePoint, and uses the
                // returned point as the upper-right corner before converting to display space.
                MatrixGeometry.RotatePoint(pdfR1.LLX, pdfR1.LLY, pdfR1.URX, pdfR1.URY, -pdfTextRuns[i].Orientation, out pdfX1, out pdfY1);
                pdfR1.URX = pdfX1;
                pdfR1.URY = pdfY1;
                PDFRectangle pdfR2 = new PDFRectangle(pdfR1.LLX, pdfR1.LLY, pdfR1.URX, pdfR1.URY);
                pdfTextRuns[i].DisplayBounds = PDFPage.ToDisplayRectangle(pdfR2, this);

                // One display rectangle is made per glyph bound, at the same index, through the
                // same corner rotation and conversion.
                pdfTextRuns[i].DisplayGlyphBounds = new DisplayRectangle[pdfTextRuns[i].GlyphBounds.Length];
                for (int j = 0; j < pdfTextRuns[i].GlyphBounds.Length; j++)
                {
                    pdfR1 = pdfTextRuns[i].GlyphBounds[j];
                    MatrixGeometry.RotatePoint(pdfR1.LLX, pdfR1.LLY, pdfR1.URX, pdfR1.URY, -pdfTextRuns[i].Orientation, out pdfX1, out pdfY1);
                    pdfR1.URX = pdfX1;
                    pdfR1.URY = pdfY1;
                    pdfR2 = new PDFRectangle(pdfR1.LLX, pdfR1.LLY, pdfR1.URX, pdfR1.URY);
                    pdfTextRuns[i].DisplayGlyphBounds[j] = PDFPage.ToDisplayRectangle(pdfR2, this);
                }
            }

            return new PDFTextRunCollection(pdfTextRuns);
        }

        public string ExtractText()
        {
            // Expects Document to be set, and uses the page's position in Document.Pages as the
            // engine page index.
            return this.pdfDocument.GetEngineDocument().ExtractText(this.pdfDocument.Pages.IndexOf(this));
        }

        /// <summary>
        /// Returns null when there is no document, no engine document, or no match. It never
        /// returns an empty collection. Each match is wrapped together with this page.
        /// </summary>
        public PDFSearchTextResultCollection SearchText(string text)
        {
            PDFSearchTextResultCollection result = null;

            if (this.pdfDocument == null)
                return null;

            if (this.pdfDocument.GetEngineDocument() == null)
                return null;

            List<TextRunSet> results = null;
            results = this.pdfDocument.GetEngineDocument().SearchText(this.pdfDocument.Pages.IndexOf(this), text);

            if (results.Count > 0)
            {
                List<PDFSearchTextResult> pdfSearchResults = new List<PDFSearchTextResult>();
                for (int i = 0; i < results.Count; i++)
                {
                    PDFSearchTextResult pdfSearchResult = new PDFSearchTextResult(results[i], this);
                    pdfSearchResults.Add(pdfSearchResult);
                }

                result = new PDFSearchTextResultCollection(pdfSearchResults);
            }


            return result;
        }

        /// <summary>
        /// Searches only the given runs, which are mapped back to the engine's own run objects
        /// through GetSourceRun. Null results follow the same rules as the other overload.
        /// </summary>
        public PDFSearchTextResultCollection SearchText(PDFTextRunCollection textRuns, string text)
        {
            PDFSearchTextResultCollection result = null;

            if (this.pdfDocument == null)
                return null;

            if (this.pdfDocument.GetEngineDocument() == null)
                return null;

            List<TextRun> sdkTextRuns = new List<TextRun>();
            for (int i = 0; i < textRuns.Count; i++)
                sdkTextRuns.Add(textRuns[i].GetSourceRun());

            List<TextRunSet> results = null;
            results = this.pdfDocument.GetEngineDocument().SearchText(
                sdkTextRuns,
                this.pdfDocument.Pages.IndexOf(this),
                text);

            if (results.Count > 0)
            {
                List<PDFSearchTextResult> pdfSearchResults = new List<PDFSearchTextResult>();
                for (int i = 0; i < results.Count; i++)
                {
                    PDFSearchTextResult pdfSearchResult = new PDFSearchTextResult(results[i], this);
                    pdfSearchResults.Add(pdfSearchResult);
                }

                result = new PDFSearchTextResultCollection(pdfSearchResults);
            }


            return result;
        }

        public void Render(System.Drawing.Graphics g, double x, double y)
        {
            // Draws the page content, annotations and form fields together.
            this.Render(g, x, y, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
        }

        /// <summary>
        /// Does nothing without a document or engine document. It initializes the engine's cache
        /// before drawing and looks up the page index again on each call.
        /// </summary>
        public void Render(System.Drawing.Graphics g, double x, double y, PDFPrintContent printContent)
        {
            if (this.pdfDocument != null && this.pdfDocument.GetEngineDocument() != null)
            {
                int pageIndex = this.pdfDocument.Pages.IndexOf(this);
                this.pdfDocument.GetEngineDocument().InitializeDocumentCache(true);
                this.pdfDocument.GetEngineDocument().DrawPage(pageIndex, g, x, y, printContent);
            }
        }

        public Bitmap ConvertToImage(double resolution)
        {
            return ConvertToImage(resolution, null, Color.Empty);
        }

        /// <summary>
        /// Rasterizes only the given area by replacing /CropBox for the length of the CreateBitmap
        /// call and then writing back the earlier value (null if there was no array). Returns null
        /// when the area is null. Unlike the highlight overload, it does not fall back to
        /// parentPage for the index.
        /// </summary>
        public Bitmap ConvertToImage(double resolution, PDFRectangle convertArea)
        {
            if (this.pdfDocument == null || this.pdfDocument.GetEngineDocument() == null || convertArea == null)
                return null;
            this.pdfDocument.GetEngineDocument().InitializeDocumentCache(true);
            PdfArray oldCropBox = this.GetPageDictionary()["/CropBox"] as PdfArray;
            this.GetPageDictionary()["/CropBox"] = convertArea.GetBoundsArray();
            Bitmap result = this.pdfDocument.GetEngineDocument().CreateBitmap(this.pdfDocument.Pages.IndexOf(this), resolution);
            this.GetPageDictionary()["/CropBox"] = oldCropBox;
            return result;
        }

        /// <summary>
        /// Rasterizes the page and can paint search hits over it. A clone that is not in
        /// Document.Pages is drawn by its parent page's index, and the method returns null when
        /// neither page is found.
        /// </summary>
        public Bitmap ConvertToImage(double resolution, PDFSearchTextResultCollection searchResults, Color highlightColor)
        {
            if (this.pdfDocument == null || this.pdfDocument.GetEngineDocument() == null)
                return null;
            this.pdfDocument.GetEngineDocument().InitializeDocumentCache(true);
            int index = this.pdfDocument.Pages.IndexOf(this);
            if (index == -1)
                index = this.pdfDocument.Pages.IndexOf(this.parentPage);
            if (index == -1)
                return null;
            Bitmap result = this.pdfDocument.GetEngineDocument().CreateBitmap(index, resolution);
            if (searchResults != null)
            {
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result);
                // The graphics are set to points and prepared by SetupPrintGraphics, so the text
                // matrices below map from page units onto the bitmap.
                g.PageUnit = GraphicsUnit.Point;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                PageGeometry.SetupPrintGraphics(g, new Point(0, 0), 100, this.GetPageDictionary());

                // Highlight the found text
                SolidBrush sb = new SolidBrush(highlightColor);
                for (int i = 0; i < searchResults.Count; i++)
                {
                    PDFTextRunCollection textRuns = searchResults[i].TextRuns;
                    for (int j = 0; j < textRuns.Count; j++)
                    {
                        // Each run prepends its own text matrix, fills a rectangle of the run's
                        // width and height at that origin, and then restores the state. The
                        // restore stops one run's transform from adding to the next.
                        GraphicsState oldState = g.Save();
                        PDFRectangle r1 = textRuns[j].Bounds;
                        Matrix m = textRuns[j].TextMatrix.ConvertToMatrix2();
                        g.MultiplyTransform(m, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                        m.Dispose();
                        g.FillRectangle(sb, 0, 0, (float)r1.Width, (float)r1.Height);
                        g.Restore(oldState);
                    }
                }
                sb.Dispose();
                g.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns the entry's text, or null when the key is missing. Keys in this class carry a
        /// leading slash, for example "/Rotate".
        /// </summary>
        public string GetRawValue(string key)
        {
            return this.GetPageDictionary().GetObjectText(key, null);
        }

        /// <summary>
        /// Asks the engine to refresh this page, then builds a new page from the dictionary
        /// returned by ToReference(false) with /Parent and /Annots removed. Annotations other than
        /// widgets and popups are cloned onto the new page. The copy shares this page's document
        /// but is not added to its Pages list.
        /// </summary>
        public object Clone()
        {
            if (this.pdfDocument != null)
                this.pdfDocument.GetEngineDocument().RefreshPage(this.pdfDocument.Pages.IndexOf(this));
            PdfDictionary tempDict = this.GetPageDictionary().ToReference(false) as PdfDictionary;
            tempDict.Remove("/Parent");
            tempDict.Remove("/Annots");
            PdfStreamObject obj = new PdfStreamObject(tempDict);
            PDFPage pg = new PDFPage(obj);
            pg.pdfDocument = this.pdfDocument;
            // Every clone points to the root page, so a clone of a clone still resolves to the
            // page that ConvertToImage can find by index.
            if (this.parentPage == null)
                pg.parentPage = this; // If page's parent page is null, then consider this page as a parent of another
            else
                pg.SetOriginalPage(this.parentPage); // Or, set this page's parent page as a parent of another
            for (int i = 0; i < this.Annotations.Count; i++)
            {
                string subType = this.Annotations[i].GetDictionary().GetObjectText("/Subtype", "");
                if (subType != "/Widget" && subType != "/Popup")
                {
                    PDFAnnotation annotation = this.Annotations[i].Clone() as PDFAnnotation;
                    pg.Annotations.Add(annotation);
                }
            }
            return pg;
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Prepares the page data in the same way as Clone, so deserialized pages and clones
            // start from the same dictionary content.
            if (this.pdfDocument != null)
                this.pdfDocument.GetEngineDocument().RefreshPage(this.pdfDocument.Pages.IndexOf(this));
            PdfDictionary tempDict = this.GetPageDictionary().ToReference(false) as PdfDictionary;
            tempDict.Remove("/Parent");
            tempDict.Remove("/Annots");
            PdfStreamObject obj = new PdfStreamObject(tempDict);
            info.AddValue("PageObject", obj);
            int annotationCount = 0;
            for (int i = 0; i < this.Annotations.Count; i++)
            {
                string subType = this.Annotations[i].GetDictionary().GetObjectText("/Subtype", "");
                // Only non-widget, non-popup annotations are written, each as a clone under a key
                // built from its position among the written annotations.
                if (subType != "/Widget" && subType != "/Popup")
                {
                    PDFAnnotation annotation = this.Annotations[i].Clone() as PDFAnnotation;
                    info.AddValue("Annotation[" + annotationCount.ToString() + "]", annotation);
                    annotationCount++;
                    annotation = null;
                }
            }
            // Written after the loop so that it equals the number of annotations actually stored.
            // For example, annotations [Text, Widget, Link] store Text as Annotation[0] and Link
            // as Annotation[1], with a count of 2.
            info.AddValue("AnnotationCount", annotationCount);
            obj = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// The Rotation setter uses this with names of the form "Rotation:&lt;delta&gt;" rather
        /// than a bare property name, so listeners must parse the suffix.
        /// </summary>
        internal void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
