#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

#endregion

namespace GARSALIX.Components.PDF4NET.Annotations
{
    ///<summary>
    /// Represents the base class of all the annotations supported by the PDF4NET.
    ///</summary>
    public class PDFAnnotation
    {
        #region Data Members
        protected PDFAnnotationType annotationType;

        private PDFCosObject annotationObject;
        private PDFAction mouseEnter;
        private PDFAction mouseLeave;
        private PDFAction mouseDown;
        private PDFAction mouseUp;

        private PDFAction pageOpen;
        private PDFAction pageClose;
        private PDFAction pageShow;
        private PDFAction pageHide;

        /// <summary>
        /// The page of the PDF document.
        /// </summary>
        protected PDFPage page;

        /// <summary>
        /// The raw Display Rectangle of the annotation.
        /// </summary>
        DisplayRectangle rawDisplayRectangle;

        /// <summary>
        /// The appearance of the annotation.
        /// </summary>
        protected PDFAnnotationAppearance appearance;

        /// <summary>
        /// If the appearance of the annotation is not standard then this 
        /// flag is false. The flag is used to specify removing the AP 
        /// dictionary of the annotation if the annotation is changed.
        /// </summary>
        protected bool isStandardAppearance = true;
        #endregion // end of data members

        #region Constructors

        /// <summary>
        /// Initializes the structure of the annotation.
        /// </summary>
        protected PDFAnnotation()
        {
            // The annotation dictionary is created empty and filled with the entries every
            // annotation carries: its type, flags, modification date, a unique name and a
            // rectangle.
            annotationObject = new PDFCosObject();
            RawAnnotation.SetName("/Type", "/Annot");
            // Flag value 4 is written as the default on every new annotation; the Flags property
            // reads and replaces it.
            RawAnnotation.SetInteger("/F", (int)PDFAnnotationFlags.Print);
            RawAnnotation.SetDate("/M", DateTime.Now);
            // A fresh GUID in "D" format gives each new annotation a distinct /NM name, so two
            // annotations created in one session do not share an ID.
            RawAnnotation.SetText("/NM", Guid.NewGuid().ToString("D"));
            // The rectangle starts as four zeros, so Width and Height are 0 until a position is
            // assigned; WriteFlattenedContent draws nothing while either is 0.
            RawAnnotation.SetArray("/Rect", new PDFArray(new double[4]));

            annotationType = PDFAnnotationType.Unknown;
            // CreationDate is set through its property, which writes /CreationDate only when the
            // value differs from the one already parsed.
            CreationDate = DateTime.Now;
        }

        /// <summary>
        /// Initializes the structure of the annotation starting from an existing annotation object.
        /// </summary>
        /// <param name="rawAnnotation">The dictionary that stocks the information about the one existing annotation.</param>
        internal PDFAnnotation(PDFCosObject rawAnnotation)
        {
            // Loading order matters: the rectangle is normalized first, so the appearance and
            // actions read afterwards see a rectangle whose lower-left corner really is
            // lower-left.
            isStandardAppearance = true;
            annotationObject = rawAnnotation;
            annotationType = PDFAnnotationType.Unknown;

            AnnotationRectangleInitialization();
            LoadAppearance();
            LoadAdditionalActions();
        }
        #endregion

        #region Properties

        ///<summary>
        /// Represents the type of the annotation.
        ///</summary>
        public PDFAnnotationType Type
        {
            get { return annotationType; }
        }

        ///<summary>
        /// Represents the name of the annotation
        ///</summary>
        public string ID
        {
            get
            {
                return annotationObject.Dictionary.GetText("/NM", "");
            }
            set
            {
                if (value != null)
                {
                    annotationObject.Dictionary.SetText("/NM", value);
                }
                else
                {
                    annotationObject.Dictionary.RemoveItem("/NM");
                }
            }
        }

        ///<summary>
        /// Represents the annotation object
        ///</summary>
        internal PDFCosObject AnnotationObject
        {
            get { return annotationObject; }
            set { annotationObject = value; }
        }

        /// <summary>
        /// Represents the annotation dictionary.
        /// </summary>
        internal PDFDictionary RawAnnotation
        {
            get { return annotationObject.Dictionary; }
        }

        /// <summary>
        /// Represents the Logical PDFRectangle that represent the rotated with 90,270 degrees Rectangle from PDFRectangle; 
        /// </summary>
        internal PDFRectangle LogicalRectangle
        {
            get
            {
                // The logical rectangle always starts at the origin; only its size depends on
                // rotation. For example, a 100 x 40 annotation rotated 90 or 270 degrees gives a
                // logical size of 40 x 100.
                PDFRectangle logical = new PDFRectangle(0, 0, PDFRectangle.Width, PDFRectangle.Height);
                PDFRotationMode rotation = Rotation;
                if (rotation == PDFRotationMode.Rotate90Degrees || rotation == PDFRotationMode.Rotate270Degrees)
                {
                    logical.Width = PDFRectangle.Height;
                    logical.Height = PDFRectangle.Width;
                }
                return logical;
            }
        }

        ///<summary>
        /// Represents the action to be performed when the cursor enters the annotation's active area. 
        ///</summary>
        ///<returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction MouseEnter
        {
            get { return mouseEnter; }
            set
            {
                mouseEnter = value;
                SetAdditionalAction("/E", mouseEnter);
            }
        }

        /// <summary>
        /// Represents the action to be performed when the cursor exits the annotation's active area. 
        /// </summary>
        /// <returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction MouseLeave
        {
            get { return mouseLeave; }
            set
            {
                mouseLeave = value;
                SetAdditionalAction("/X", mouseLeave);
            }
        }

        ///<summary>
        /// Represents the action to be performed when the mouse button is pressed inside the annotation's active area. 
        ///</summary>
        ///<returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction MouseDown
        {
            get { return mouseDown; }
            set
            {
                mouseDown = value;
                SetAdditionalAction("/D", mouseDown);
            }
        }

        ///<summary>
        /// Represents the action to be performed when the mouse button is released inside the annotation's active area. 
        ///</summary>
        ///<returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction MouseUp
        {
            get { return mouseUp; }
            set
            {
                mouseUp = value;
                SetAdditionalAction("/U", mouseUp);

                // Setting MouseUp removes the /A entry, because LoadAdditionalActions maps /A onto
                // mouseUp; leaving it would give two competing mouse-up actions.
                RawAnnotation.RemoveItem("/A");
            }
        }

        ///<summary>
        /// Represents the action to be performed whe the page containing the annotation is opened. 
        ///</summary>
        ///<returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction PageOpen
        {
            get { return pageOpen; }
            set
            {
                pageOpen = value;
                SetAdditionalAction("/PO", pageOpen);
            }
        }

        ///<summary>
        /// Represents the action to be performed when the page containing the annotation is closed. 
        ///</summary>
        ///<returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction PageClose
        {
            get { return pageClose; }
            set
            {
                pageClose = value;
                SetAdditionalAction("/PC", pageClose);
            }
        }

        /// <summary>
        /// Represents the action to be performed when the page containing the annotation becomes visible in the Viewer application's user interface. 
        /// </summary>
        /// <returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction PageShow
        {
            get { return pageShow; }
            set
            {
                pageShow = value;
                SetAdditionalAction("/PV", pageShow);
            }
        }

        /// <summary>
        /// Represents the action to be performed when the page containing the annotation is no longer visible in the Viewer application's user interface. 
        /// </summary>
        /// <returns>The <see cref="PDFAction"/>.</returns>
        public PDFAction PageHide
        {
            get { return pageHide; }
            set
            {
                pageHide = value;
                SetAdditionalAction("/PI", pageHide);
            }
        }

        /// <summary>
        /// Represents the dictionary of the annotation.
        /// </summary>
        public PDFDictionary Dictionary
        {
            get { return RawAnnotation; }
        }

        ///<summary>
        /// Represents the page of the annotation
        ///</summary>
        public PDFPage Page
        {
            get { return page; }
            internal set
            {
                page = value;
                if (page != null)
                {
                    // A display rectangle assigned before the annotation had a page is stored only
                    // in raw form. Once the page is known it can be converted to PDF units, and
                    // the appearance is rebuilt to the new size.
                    if (rawDisplayRectangle != null)
                    {
                        DisplayRectangle = rawDisplayRectangle;

                        RebuildStandardAppearance();
                    }
                    
                    // The annotation takes the page's rotation only when it has no rotation of its
                    // own and has no /P entry; an annotation that already names a page keeps its
                    // orientation.
                    if (Rotation == PDFRotationMode.Rotate0Degrees && page.Rotation != PDFRotationMode.Rotate0Degrees
                        && RawAnnotation["/P"] == null) Rotation = page.Rotation;
                }
            }
        }

        /// <summary>
        /// Rotates the annotation to the specified angle.
        /// </summary>
        public virtual PDFRotationMode Rotation
        {
            get
            {
                PDFRotationMode mode = PDFRotationMode.Rotate0Degrees;
                // -90 is accepted as 270 degrees; any other stored value is cast directly to the
                // enum, so values that do not match an enum member pass through unchanged.
                int rotation = RawAnnotation.GetInt("/Rotate", 0);
                if (rotation == -90)
                    mode = PDFRotationMode.Rotate270Degrees;
                else
                {
                    mode = (PDFRotationMode) rotation;
                }

                // For widgets the rotation in /MK /R overrides /Rotate whenever an /MK dictionary
                // is present, even if that dictionary has no /R entry; in that case the result is
                // 0 degrees.
                string subType = RawAnnotation.GetText("/Subtype", "");
                if (subType == "/Widget")
                {
                    PDFDictionary mk = RawAnnotation.GetDictionary("/MK", null);
                    if (mk != null)
                    {
                        rotation = mk.GetInt("/R", 0);
                        if (rotation == -90)
                            mode = PDFRotationMode.Rotate270Degrees;
                        else
                        {
                            mode = (PDFRotationMode)rotation;
                        }
                    }
                }

                return mode;
            }
            set
            {
                // The comparison uses the getter, so for a widget with /MK it compares against /MK
                // /R, while the setter writes only /Rotate.
                if (value != Rotation)
                {
                    RawAnnotation.SetInteger("/Rotate", (Int32) value);
                    // The appearance is rotated before the standard appearance is rebuilt, so the
                    // rebuild sees the new rotation.
                    if (appearance != null) appearance.Rotation = value;
                    RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// Text content of the annotation.
        /// </summary>
        public virtual string Contents
        {
            get { return RawAnnotation.GetText("/Contents", ""); }
            set
            {
                if (value != Contents)
                    RawAnnotation.SetText("/Contents", value);
            }
        }

        /// <summary>
        /// The date and time when the annotation was created.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                string creationDate = RawAnnotation.GetText("/CreationDate", "");
                // A missing or empty /CreationDate is passed to the parser as an empty string.
                return global::StreamFilters.DateFormatter.ParseDate(creationDate);
            }
            set
            {
                if (value != CreationDate)
                    RawAnnotation.SetDate("/CreationDate", value);
            }
        }

        /// <summary>
        /// Date and time when the annotation was most recently modified.
        /// </summary>
        public DateTime ModifiedDate
        {
            get
            {
                string date = RawAnnotation.GetText("/M", "");
                return global::StreamFilters.DateFormatter.ParseDate(date);
            }
            set
            {
                if (value != ModifiedDate)
                    RawAnnotation.SetDate("/M", value);
            }
        }

        /// <summary>
        /// Set of flags specifying various characteristics of the annotation.
        /// </summary>
        public PDFAnnotationFlags Flags
        {
            get
            {
                return (PDFAnnotationFlags)RawAnnotation.GetInt("/F", 0);
            }
            set
            {
                if (value != Flags)
                    RawAnnotation.SetInteger("/F", (int)value);
            }
        }

        /// <summary>
        /// The background color of the annotation's icon when closed.
        /// </summary>
        public PDFDeviceColor Color
        {
            get
            {
                PDFArray col = RawAnnotation.GetArray("/C", null);
                return PDFDeviceColor.CreateFromArray(col);
            }
            set
            {
                // The comparison is between PDFDeviceColor references unless that type defines
                // equality, so assigning an equal but distinct color object still rewrites /C and
                // rebuilds the appearance.
                if ((Color) != value)
                {
                    if (value != null)
                    {
                        double[] color = value.GetComponents();
                        RawAnnotation.SetArray("/C", new PDFArray(color));
                    }
                    else
                    {
                        RawAnnotation.RemoveItem("/C");
                    }
                    RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// The Annotation rectangle defining the location of the annotation on the page in default PDF units.
        /// </summary>
        public virtual PDFRectangle PDFRectangle
        {
            get
            {
                PDFRectangle rect = null;
                PDFArray pdfRect = RawAnnotation.GetArray("/Rect", null);
                if (pdfRect != null)
                    rect = new PDFRectangle(pdfRect);
                return rect;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");

                // Swapped corners are put back in order on the caller's own object before it is
                // stored, so the caller's rectangle is changed too. For example, LLX 200 and URX
                // 50 become 50 and 200.
                if (value.LLX > value.URX)
                {
                    double aux = value.LLX;
                    value.LLX = value.URX;
                    value.URX = aux;
                }
                if (value.LLY > value.URY)
                {
                    double aux = value.LLY;
                    value.LLY = value.URY;
                    value.URY = aux;
                }

                RawAnnotation.SetArray("/Rect", value.RawRectangle);
                // The width and height are read back from /Rect after storing, so the appearance
                // follows the normalized size.
                UpdateAppearanceSize(PDFRectangle.Width, PDFRectangle.Height);
            }
        }

        /// <summary>
        /// Represents the annotation rectangle defining the location of the annotation on the page in display units.
        /// </summary>
        public RectangleF Rectangle
        {
            get
            {
                DisplayRectangle rect = DisplayRectangle;
                if (rect != null)
                    return rect.ToRectangleF();
                return new RectangleF();
            }
            set
            {
                DisplayRectangle = new DisplayRectangle(value);
            }
        }

        /// <summary>
        /// Represents the annotation rectangle defining the location of the annotation on the page in display units.
        /// </summary>
        public DisplayRectangle DisplayRectangle
        {
            get
            {
                // Without a page there is no page geometry to convert with, so the raw rectangle
                // last assigned is returned; it is null if none was assigned.
                if (Page == null) return rawDisplayRectangle;
                
                return global::Layout.PrintSettings.GetPageSpace(PDFRectangle, Page);
            }
            set
            {
                // The raw value is kept even when a page is present, so it can be reapplied if the
                // page is assigned again.
                rawDisplayRectangle = value;

                if (Page != null)
                    PDFRectangle = global::Layout.PrintSettings.ToPdfRectangle(value, Page);
            }
        }

        /// <summary>
        /// The appearance of the annotation is the small graphic that shows it.
        /// </summary>
        public virtual PDFAnnotationAppearance Appearance
        {
            get { return appearance; }
            set
            {
                if (appearance != value)
                {
                    appearance = value;
                    if (appearance != null)
                    {
                        PDFDictionary apDic = new PDFDictionary();
                        apDic.SetCosObject("/N", appearance.GraphicsContainerObject);
                        RawAnnotation.SetDictionary("/AP", apDic);
                        // An appearance assigned from outside is marked non-standard, so later
                        // property changes do not replace it. RebuildStandardAppearance resets the
                        // flag after it assigns its own appearance.
                        isStandardAppearance = false;
                    }
                    else
                        RawAnnotation.RemoveItem("/AP");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Makes the annotation part of the content of the page, then removes the annotation object.
        /// </summary>
        public virtual void Flatten()
        {
            PDFCosObject annotationsLayer = null;
            bool isNew = true;

            // getting layer ...

            PDFArray contents = Page.Dictionary.GetArray("/Contents", null);
            // The page's /Contents is used as an array; the search keeps the last stream tagged as
            // the annotations layer, so every flattened annotation on the page goes into one
            // shared stream.
            for (int i = 0; i < contents.Length; i++)
            {
                PDFCosObject content = contents.GetCosObject(i);
                if (content.Dictionary.GetText("/PDF4NET:Type", "") == "/AnnotationsLayer")
                {
                    annotationsLayer = content;
                    isNew = false;
                }
            }

            // ... or creating layer

            if (annotationsLayer == null)
            {
                annotationsLayer = new PDFCosObject();
                annotationsLayer.Dictionary.SetName("/PDF4NET:Type", "/AnnotationsLayer");
                annotationsLayer.InternalStream = new System.IO.MemoryStream();
            }

            // drawing annotation ...

            WriteFlattenedContent(annotationsLayer.InternalStream);

            // ... and removing annotation

            Page.Annotations.Remove(this);

            // saving layer

            if (isNew)  
                contents.Add(annotationsLayer);
        }

        ///<summary>
        /// Creates an <see cref="PDFAnnotation"/> object from the <see cref="PDFCosObject"/>.
        ///</summary>
        ///<param name="annotationObject">The annotation object.</param>
        ///<returns>The <see cref="PDFAnnotation"/> object.</returns>
        internal static PDFAnnotation CreateFromCosObject(PDFCosObject annotationObject)
        {
            PDFAnnotation annotation;

            // The /Subtype value selects the wrapper class; "/Screen" maps to the movie
            // annotation, and unknown or missing subtypes fall back to the base class.
            string subtype = annotationObject.Dictionary.GetText("/Subtype", "");
            if (subtype == "/Text")
                annotation = new PDFTextAnnotation(annotationObject);
            else if (subtype == "/Stamp")
                annotation = new PDFRubberStampAnnotation(annotationObject);
            else if (subtype == "/FileAttachment")
                annotation = new PDFFileAttachmentAnnotation(annotationObject);
            else if (subtype == "/Circle")
                annotation = new PDFEllipseAnnotation(annotationObject);
            else if (subtype == "/Square")
                annotation = new PDFRectangleAnnotation(annotationObject);
            else if (subtype == "/Ink")
                annotation = new PDFInkAnnotation(annotationObject);
            else if (subtype == "/Line")
                annotation = new PDFLineAnnotation(annotationObject);
            else if (subtype == "/Link")
                annotation = new PDFLinkAnnotation(annotationObject);
            else if (subtype == "/Highlight")
                annotation = new PDFHighlightAnnotation(annotationObject);
            else if (subtype == "/Underline")
                annotation = new PDFUnderlineAnnotation(annotationObject);
            else if (subtype == "/StrikeOut")
                annotation = new PDFStrikeOutAnnotation(annotationObject);
            else if (subtype == "/Squiggly")
                annotation = new PDFSquigglyAnnotation(annotationObject);
            else if (subtype == "/FreeText")
                annotation = new PDFFreeTextAnnotation(annotationObject);
            else if (subtype == "/Screen")
                annotation = new PDFMovieAnnotation(annotationObject);
            else if (subtype == "/3D")
                annotation = new PDF3DAnnotation(annotationObject);
            else
                annotation = new PDFAnnotation(annotationObject);

            return annotation;
        }

        /// <summary>
        /// Retrieves the stream of the appearance which corresponds with the active state.
        /// </summary>
        /// <returns></returns>
        internal virtual PDFCosObject GetNormalAppearance()
        {
            PDFCosObject stream = null;
            PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);
            // With no /AP entry, a standard appearance is generated first, so flattening still has
            // something to draw when possible.
            if (apDictionary == null)
            {
                RebuildStandardAppearance();
                apDictionary = RawAnnotation.GetDictionary("/AP", null);
            }

            if (apDictionary != null)
            {
                PDFDictionary nDictionary = null;

                stream = apDictionary.GetCosObject("/N", null);

                // /N may be either a single stream or a dictionary of state streams; when it is a
                // stream, its own dictionary is searched for the state key.
                if (stream == null)
                    nDictionary = apDictionary.GetDictionary("/N", null);
                else
                    nDictionary = stream.Dictionary;

                string appearanceState = RawAnnotation.GetText("/AS", "");
                // When /AS names a state that is not found, the result becomes null rather than
                // falling back to the /N stream.
                if (appearanceState != "" && nDictionary != null)
                    stream = nDictionary.GetCosObject(appearanceState, null);
            }

            return stream;
        }

        /// <summary>
        /// Initializes the actions of the additional actions dictionary.
        /// </summary>
        /// <param name="aaDictionary">The additional actions dictionary.</param>
        /// <param name="actionKey">The key of the action.</param>
        /// <param name="action">Returns the initialized action.</param>
        protected void InitAdditionalAction(PDFDictionary aaDictionary, string actionKey, ref PDFAction action)
        {
            PDFDictionary actionDic = aaDictionary.GetDictionary(actionKey, null);
            if (actionDic != null)
                action = PDFAction.FromDictionary(actionDic);
        }

        /// <summary>
        /// Sets the data of the additional action corresponding with the specified key in the annotation Action Dictionary.
        /// </summary>
        /// <param name="actionKey">The name of the action.</param>
        /// <param name="action">The action.</param>
        internal void SetAdditionalAction(string actionKey, PDFAction action)
        {
            PDFDictionary annotationActionDic;
            if (action != null)
            {
                annotationActionDic = RawAnnotation.GetDictionary("/AA", null);
                if (annotationActionDic == null)
                {
                    annotationActionDic = new PDFDictionary();
                    RawAnnotation.SetDictionary("/AA", annotationActionDic);
                }

                // The action's own dictionary is stored under the key, so later changes to that
                // action object show up in /AA.
                annotationActionDic.SetDictionary(actionKey, action.Dictionary);
            }
            else
            {
                PDFDictionary dic = RawAnnotation.GetDictionary("/AA", null);
                if (dic != null)
                {
                    dic.RemoveItem(actionKey);
                    // An /AA dictionary left empty is removed, so an annotation without actions
                    // does not keep an empty entry.
                    if (dic.Count == 0)
                        RawAnnotation.RemoveItem("/AA");
                }
            }
        }

        /// <summary>
        /// Draws the annotation in the provided stream.
        /// </summary>
        /// <param name="stream">The stream that will contain the annotation.</param>
        internal void WriteFlattenedContent(System.IO.MemoryStream stream)
        {
            PDFRectangle rect = PDFRectangle;
            double width = rect.Width;
            double height = rect.Height;

            // Hidden or NoView annotations produce no content, but the caller still removes them
            // from the page.
            bool isVisible = (Flags & PDFAnnotationFlags.Hidden) != PDFAnnotationFlags.Hidden &&
                                        (Flags & PDFAnnotationFlags.NoView) != PDFAnnotationFlags.NoView;

            PDFCosObject appearanceStream = GetNormalAppearance();
            
            if (appearanceStream != null && width > 0 && height > 0)
            {
                if (isVisible)
                {
                    // calculating the matrix

                    double[] matrixValues = null;
                    double angle = 0;
                    PDFMatrix matrix = new PDFMatrix();
                    PDFArray apMatrix = appearanceStream.Dictionary.GetArray("/Matrix", null);
                    if (apMatrix != null)
                    {
                        matrixValues = apMatrix.ToDoubleArray();
                        matrix = new PDFMatrix(matrixValues);

                        // The matrix angle is converted from radians to degrees in the range 0 to
                        // 360.
                        angle = matrix.GetRotationAngle() * 180 / Math.PI;
                        if (angle < 0) angle += 360;
                    }
                    PDFArray bbox = appearanceStream.Dictionary.GetArray("/BBox", null);
                    // A missing /BBox is replaced by a unit box, and that box is stored back on
                    // the appearance stream.
                    if (bbox == null)
                    {
                        double[] bboxValues = new double[4];
                        bboxValues[2] = 1;
                        bboxValues[3] = 1;
                        bbox = new PDFArray(bboxValues);
                        appearanceStream.Dictionary["/BBox"] = bbox;
                    }
                    double[] bboxArray = bbox.ToDoubleArray();
                    // All four corners are transformed because a rotated or skewed matrix can move
                    // any corner to the extreme, so min and max over all four give the bounding
                    // box.
                    PDFPoint[] bboxPoints = new []{
                        new PDFPoint(bboxArray[0], bboxArray[1]),
                        new PDFPoint(bboxArray[2], bboxArray[3]),
                        new PDFPoint(bboxArray[0], bboxArray[3]),
                        new PDFPoint(bboxArray[2], bboxArray[1])
                                                  };
                    matrix.TransformPoints(bboxPoints);
                    double xAP = Math.Min(Math.Min(bboxPoints[0].X, bboxPoints[1].X),
                                          Math.Min(bboxPoints[2].X, bboxPoints[3].X));
                    double yAP = Math.Min(Math.Min(bboxPoints[0].Y, bboxPoints[1].Y),
                                          Math.Min(bboxPoints[2].Y, bboxPoints[3].Y));

                    double xAP2 = Math.Max(Math.Max(bboxPoints[0].X, bboxPoints[1].X),
                                           Math.Max(bboxPoints[2].X, bboxPoints[3].X));
                    double yAP2 = Math.Max(Math.Max(bboxPoints[0].Y, bboxPoints[1].Y),
                                           Math.Max(bboxPoints[2].Y, bboxPoints[3].Y));

                    // These are scale ratios of the transformed appearance size to the annotation
                    // size; the inverse is applied below. For example, a 200-wide box in a
                    // 100-wide rectangle gives wAP = 2 and a scale of 0.5. A degenerate box makes
                    // the ratio 0.
                    double wAP = (xAP2 - xAP) / width;
                    double hAP = (yAP2 - yAP) / height;

                    // drawing
                    global::StreamFilters.StreamDecoder.WriteString(stream, " q\n");

                    // The output is clipped to the annotation rectangle, then moved to its corner
                    // and scaled, so the form is fitted into /Rect. Invariant culture keeps the
                    // decimal point a dot.
                    global::StreamFilters.StreamDecoder.WriteString(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                        "{0:0.######} {1:0.######} {2:0.######} {3:0.######} re W n\n",
                        rect.LLX, rect.LLY, width, 
                        height));

                    global::StreamFilters.StreamDecoder.WriteString(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, "1 0 0 1 {0:0.######} {1:0.######} cm\n", rect.LLX, rect.LLY));
                    global::StreamFilters.StreamDecoder.WriteString(stream, string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.######} 0 0 {1:0.######} 0 0 cm\n", 1 / wAP, 1 / hAP));
                    
                    // A new GUID name is used for each flattening, so it does not clash with
                    // existing XObject names on the page.
                    string appearanceName = "/" + Guid.NewGuid().ToString().ToUpper();
                    global::StreamFilters.StreamDecoder.WriteString(stream, appearanceName + " Do\n");
                    global::StreamFilters.StreamDecoder.WriteString(stream, " Q\n");

                    PDFDictionary resources = Page.Dictionary.GetDictionary("/Resources", null);
                    if (resources == null)
                    {
                        resources = new PDFDictionary();
                        Page.Dictionary["/Resources"] = resources;
                    }

                    PDFDictionary xObject = resources.GetDictionary("/XObject", null);
                    if (xObject == null)
                    {
                        xObject = new PDFDictionary();

                        resources["/XObject"] = xObject;
                    }

                    // The appearance stream is registered under the same name that the Do operator
                    // uses; without this entry the content would refer to an undefined resource.
                    xObject[appearanceName] = appearanceStream;
                }
            }
        }

        /// <summary>
        /// Excludes the resources that are shared between the content of the page and the annotation.
        /// </summary>
        /// <param name="partialSubsets">The partial subsets.</param>
        internal void CollectFontSubsets(Dictionary<global::Cloning.FontParser, PDFObject[]> partialSubsets)
        {
            PDFDictionary apDictionary = RawAnnotation.GetDictionary("/AP", null);
            if (apDictionary != null)
            {
                string[] normal = apDictionary.Keys;
                for (int l = 0; l < normal.Length; l++)
                {
                    // Only /AP entries that are dictionaries are examined; each one is treated
                    // either as a form or as a container of state forms.
                    PDFDictionary stateContainer = apDictionary.GetDictionary(normal[l], null);
                    if (stateContainer != null)
                        ExcludeResources(stateContainer, partialSubsets);
                }
            }
        }

        internal PDFArray GetAppearanceMatrix()
        {
            double[] matrixValues = new[] {1d, 0, 0, 1d, 0, 0};
            PDFArray matrix = new PDFArray(matrixValues);
            // The matrix maps appearance space onto the rotated rectangle. For example, at 90
            // degrees with width 100: [0 1 -1 0 100 0]. 0 degrees and unknown values give
            // identity.
            switch (Rotation)
            {
                case PDFRotationMode.Rotate90Degrees:
                    matrixValues = new[] { 0, 1f, -1f, 0, PDFRectangle.Width, 0 };
                    matrix = new PDFArray(matrixValues);
                    break;
                case PDFRotationMode.Rotate180Degrees:
                    matrixValues = new[] { -1, 0, 0, -1f, PDFRectangle.Width, PDFRectangle.Height };
                    matrix = new PDFArray(matrixValues);
                    break;
                case PDFRotationMode.Rotate270Degrees:
                    matrixValues = new[] { 0, -1f, 1f, 0, 0, PDFRectangle.Height };
                    matrix = new PDFArray(matrixValues);
                    break;
            }
            return matrix;
        }

        private void ExcludeResources(PDFDictionary appearanceDictionary, Dictionary<global::Cloning.FontParser, PDFObject[]> partialSubsets)
        {
            // One visited set is shared across all states of this entry, so shared resources are
            // processed once.
            Dictionary<object, object> visitedObjects = new Dictionary<object, object>();

            string apType = appearanceDictionary.GetText("/Subtype", "");
            if (apType == "/Form")
            {
                //exclude subset chars from used fonts in this state:
                PDFDictionary resources = appearanceDictionary.GetDictionary("/Resources", null);
                if (resources == null)
                {
                    return;
                }

                global::Layout.PrintSettings.ReplaceFontSubsets(resources, visitedObjects, partialSubsets);
            }
            else
            {
                //check all states inside:
                string[] keys = appearanceDictionary.Keys;
                for (int i = 0; i < keys.Length; i++)
                {
                    PDFDictionary stateContainer = appearanceDictionary.GetDictionary(keys[i], null);
                    if (stateContainer != null)
                    {
                        PDFDictionary resources = stateContainer.GetDictionary("/Resources", null);
                        if (resources != null)
                            global::Layout.PrintSettings.ReplaceFontSubsets(resources, visitedObjects, partialSubsets);
                    }
                }

            }
        }

        /// <summary>
        /// To override.
        /// Rebuilds the standard appearance of the annotation.
        /// </summary>
        internal virtual void RebuildStandardAppearance()
        {
            string subtype = RawAnnotation.GetText("/Subtype", "");
            // Widgets are never rebuilt here; otherwise the appearance is replaced only when none
            // exists or the current one is standard.
            if ((Appearance == null || isStandardAppearance) && subtype != "/Widget")
            {
                PDFCosObject apStream = global::CharacterSets.AppearanceStreamResolver.CreateAppearanceStream(RawAnnotation, null);
                PDFAnnotationAppearance apStreamObject;
                if (apStream != null)
                    apStreamObject =  new PDFAnnotationAppearance(apStream);
                else
                    apStreamObject = new PDFAnnotationAppearance();

                Appearance = apStreamObject;
                // The flag is restored after going through the Appearance setter, which marks any
                // new appearance as non-standard.
                isStandardAppearance = true;
                PDFDictionary ap = RawAnnotation.GetDictionary("/AP", null);
                if (ap != null)
                    ap.RemoveItem("/D");
            }
        }

        /// <summary>
        /// To be overriden.
        /// Changes the width and height of the annotation appearance.
        /// </summary>
        internal virtual void UpdateAppearanceSize(double width, double height)
        {
            if (appearance != null)
            {
                // The sizes come from /Rect, not from the parameters.
                appearance.Width = PDFRectangle.Width;
                appearance.Height = PDFRectangle.Height;
            }
        }

        ///<summary>
        ///To be inherited.
        /// Initializes the structure of the appearance. 
        ///</summary>
        internal virtual void LoadAppearance()
        {
            PDFDictionary ap = RawAnnotation.GetDictionary("/AP", null);
            if (ap != null)
            {
                PDFCosObject appearanceObject = ap.GetCosObject("/N", null);
                if (appearanceObject != null)
                {
                    appearance = new PDFAnnotationAppearance(appearanceObject);
                    // A freshly loaded appearance is marked unmodified.
                    appearance.GraphicsContainerObject.Modified = false;
                }
            }
        }
        ///<summary>
        /// Initializes the structure of the annotation action.
        ///</summary>
        internal virtual void LoadAdditionalActions()
        {
            PDFDictionary aaDictionary = RawAnnotation.GetDictionary("/AA", null);
            if (aaDictionary != null)
            {
                InitAdditionalAction(aaDictionary, "/E", ref mouseEnter);
                InitAdditionalAction(aaDictionary, "/X", ref mouseLeave);
                InitAdditionalAction(aaDictionary, "/D", ref mouseDown);
                InitAdditionalAction(aaDictionary, "/U", ref mouseUp);

                InitAdditionalAction(aaDictionary, "/PO", ref pageOpen);
                InitAdditionalAction(aaDictionary, "/PC", ref pageClose);
                InitAdditionalAction(aaDictionary, "/PV", ref pageShow);
                InitAdditionalAction(aaDictionary, "/PI", ref pageHide);
            }

            // /A is read after /AA, so it wins over /AA /U as the mouse-up action.
            PDFDictionary A = RawAnnotation.GetDictionary("/A", null);
            if (A != null)
                mouseUp = PDFAction.FromDictionary(A);
        }

        #endregion // end of methods

        #region Private Members

        /// <summary>
        /// Calculates the angle of the line starting with 0 pointX,0 pointY and ending with pointX, pointY with the reference that is containted in the line.
        /// </summary>
        /// <param name="ox">The pointX of the first end of the line.</param>
        /// <param name="oy">The pointY of the first end of the line.</param>
        /// <param name="x">The pointX of the second end of the line.</param>
        /// <param name="y">The pointY of the second end of the line.</param>
        /// <param name="sweepAngle">The value of the angle by which the end of the line will be rotated.</param>
        /// <returns>A PDFPoint that is the rotation of the line from the second point (pointX, pointY)</returns>
        internal PDFPoint ComputeArcPoint(double ox, double oy, double x, double y, int sweepAngle)
        {
            // calculating the current angle 
            double angle = 0;
            // The angle is measured clockwise from "up" (toward smaller y); a vertical line gives
            // 0 or 180 degrees. Coincident points give radius 0 and return the origin.
            if (x - ox != 0)
            {
                if (x > ox && y < oy)
                    angle = Math.Atan((x - ox) / (oy - y));
                if (x > ox && y >= oy)
                    angle = Math.PI - Math.Atan((x - ox) / (y - oy));
                if (x < ox && y >= oy)
                    angle = Math.PI + Math.Atan((ox - x) / (y - oy));
                if (x < ox && y < oy)
                    angle = 2 * Math.PI - Math.Atan((ox - x) / (oy - y));
            }
            else if (y >= oy)
                angle = Math.PI; // 180 degrees
            else angle = 0;

            // The radius is kept and the point is re-placed at angle + sweep; for example, a sweep
            // of 90 moves a point straight above the origin to its right.
            double radius = Math.Sqrt((x - ox) * (x - ox) + (oy - y) * (oy - y));
            // calculating the rotated point

            x = ox + radius * Math.Sin(angle + sweepAngle * Math.PI / 180);
            y = oy - radius * Math.Cos(angle + sweepAngle * Math.PI / 180);

            return new PDFPoint(x, y);
        }

        /// <summary>
        /// Rotates the annotation by swiping the annotation appearance.
        /// </summary>
        /// <param name="oldRectangle">The old annotation rectangle.</param>
        /// <param name="newRectangle">The new annotation rectangle.</param>
        /// <param name="oldRotation">The old rotation mode.</param>
        /// <param name="sweep">The swipe angle.</param>
        internal virtual void OnGeometryChanged(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
        {
        }

        /// <summary>
        /// Initializes the annotation rectangle to be a rectangle of two points
        /// </summary>
        private void AnnotationRectangleInitialization()
        {
            PDFArray arrayRect = RawAnnotation.GetArray("/Rect", null);
            if (arrayRect != null)
            {
                double[] rect = arrayRect.ToDoubleArray();
                // Corners are swapped in place in the dictionary, so readers see LLX <= URX and
                // LLY <= URY. The array is assumed to hold four values.
                if (rect[0] > rect[2])
                {
                    arrayRect[0] = new PDFNumber(rect[2]);
                    arrayRect[2] = new PDFNumber(rect[0]);
                }
                if (rect[1] > rect[3])
                {
                    arrayRect[1] = new PDFNumber(rect[3]);
                    arrayRect[3] = new PDFNumber(rect[1]);
                }
            }
        }
        #endregion // end of private members
    }

}
