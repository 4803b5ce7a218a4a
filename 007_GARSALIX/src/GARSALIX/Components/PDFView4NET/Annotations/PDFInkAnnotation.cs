/*
 * Keeps an ink annotation's strokes in two matching forms: the dictionary's /InkList, an array of
 * flat x,y coordinate arrays in page space, and a PDFPointsCollection that mirrors it.
 * Constructors fill the collection from /InkList before subscribing points_CollectionChanged,
 * which from then on rewrites /Rect and copies each single change into /InkList. Bulk rebuilds
 * (the DisplayPoints setter, shifting and ApplyDisplayRectangle) detach that handler while they
 * refill the collection, then attach it again. Without a page, display-space strokes are parked
 * under /GARSALIX:DisplayInkList, and ApplyDisplayRectangle converts them to page space once a
 * page is set. The /BS /W width pads the bounding rectangle.
 */
using System.Collections.Generic;
using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using System.Runtime.Serialization;
using PdfContent;
using ViewerRendering;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a scrible annotation
    /// </summary>
    [Serializable]
    public class PDFInkAnnotation : PDFMarkupAnnotation, ISerializable
    {
        #region Private Members

        /// <summary>
        /// Mirror of /InkList in page space; each entry is one stroke stored flat as x0, y0, x1, y1
        /// and so on. The handler attached to it keeps the dictionary in step.
        /// </summary>
        PDFPointsCollection points;        

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// Constructor of <see cref="PDFInkAnnotation"/> class.
        /// </summary>
        public PDFInkAnnotation()
            : base()
        {
            // The subtype marks the dictionary as an ink annotation for any PDF reader.
            GetDictionary().SetName("/Subtype", "/Ink");
            
            // An empty stroke list exists from the start, so the dictionary is complete even
            // before any stroke is added.
            GetDictionary()["/InkList"] = new PdfArray();           
            this.Color = new PDFRgbColor(255, 0, 0);

            // The collection is created and then subscribed, so every later Add, Insert, Remove,
            // Replace or Clear is copied into /InkList and /Rect.
            points = new PDFPointsCollection(this);
            points.CollectionChanged += new EventHandler<GARSALIX.Components.PDFView4NET.PDFCollectionChangedEventArgs<double[]>>(points_CollectionChanged);
            this.annotationType = PDFAnnotationType.Ink;
            this.isResizable = false;
        }        

        /// <summary>
        /// Loads an annotation from an existing dictionary. Strokes are added before the handler is
        /// attached, so loading leaves the stored /InkList and /Rect exactly as they were read.
        /// </summary>
        internal PDFInkAnnotation(PdfStreamObject primary)
            :base(primary)
        {
            points = new PDFPointsCollection(this);
            // If /InkList is absent, the collection simply starts empty.
            PdfArray inkList = GetDictionary()["/InkList"] as PdfArray;
            if (inkList != null)
            {
                for (int i = 0; i < inkList.Length; i++)
                {
                    double[] pointsData = (inkList[i] as PdfArray).ToDoubleArray();
                    points.Add(pointsData);
                }
            }
            this.isResizable = false;

            points.CollectionChanged += new EventHandler<GARSALIX.Components.PDFView4NET.PDFCollectionChangedEventArgs<double[]>>(points_CollectionChanged);
            this.annotationType = PDFAnnotationType.Ink;           
        }

        /// <summary>
        /// Deserialization rebuilds the collection from /InkList the same way the loading
        /// constructor does; GetObjectData adds no separate point data.
        /// </summary>
        protected PDFInkAnnotation(SerializationInfo info, StreamingContext context)
            :base(info, context)
        {
            this.isResizable = false;
            points = new PDFPointsCollection(this);
            PdfArray inkList = GetDictionary()["/InkList"] as PdfArray;
            if (inkList != null)
            {
                for (int i = 0; i < inkList.Length; i++)
                {
                    double[] pointsData = (inkList[i] as PdfArray).ToDoubleArray();
                    points.Add(pointsData);
                }
            }
            points.CollectionChanged += new EventHandler<GARSALIX.Components.PDFView4NET.PDFCollectionChangedEventArgs<double[]>>(points_CollectionChanged);
            this.annotationType = PDFAnnotationType.Ink;

        }

        #endregion // Constructors

        #region Public Members
        
        /// <summary>
        /// Gets the ink annotation points.
        /// </summary>
        /// <value>The list of point arrays.</value>
        /// <remarks>All points must be in page space, not display space. To convert points from display space to page space use CoordinatesConverter.</remarks>
        /// <seealso cref="GARSALIX.Components.PDFView4NET.PDFPageRenderer.CoordinatesConverter"/>
        /// <example>
        /// <code>
        ///     PDFInkAnnotation ink = page.Annotations[0] as PDFInkAnnotation;
        ///     if(ink != null)
        ///     {
        ///         PDFPointsCollection points = ink.Points;
        ///     }
        /// </code>
        /// </example>
        public PDFPointsCollection Points
        {
            // Returns the live collection, so edits made through it go straight through
            // points_CollectionChanged into the dictionary.
            get { return points; }            
        }

        /// <summary>
        /// Gets or sets the points that are used when annotation is rendered on specific page.
        /// </summary>
        /// <value>
        /// Array of points arrays in display space.
        /// </value>
        /// <remarks>Points' coordinates are in display space, not page space.</remarks>
        /// <example>
        /// <code>
        ///     PDFInkAnnotation ink = page.Annotations[0] as PDFInkAnnotation;
        ///     if(ink != null)
        ///     {
        ///         PDFPoint[][] points = ink.DisplayPoints;
        ///     }
        /// </code>
        /// </example>
        public PDFPoint[][] DisplayPoints
        {
            // A stored display list wins and is returned as it stands; otherwise, when a page is
            // attached, /InkList is converted point by point with page.ToDisplayPoint.
            get
            {
                List<PDFPoint[]> points = null;
                PdfArray displayInkList = this.GetDictionary()["/GARSALIX:DisplayInkList"] as PdfArray;
                if (displayInkList != null)
                {
                    points = new List<PDFPoint[]>();
                    for (int i = 0; i < displayInkList.Length; i++)
                    {
                        PdfArray list = displayInkList[i] as PdfArray;
                        if (list != null)
                        {
                            double[] inkPoints = list.ToDoubleArray();
                            // Each pair of numbers becomes one point, so integer division drops an
                            // odd trailing value: [10, 20, 30, 40, 50] gives (10,20) and (30,40).
                            PDFPoint[] pointList = new PDFPoint[inkPoints.Length / 2];
                            for (int idx = 0; idx < (inkPoints.Length / 2); idx++)
                                pointList[idx] = new PDFPoint(inkPoints[2 * idx], inkPoints[2 * idx + 1]);
                            points.Add(pointList);
                        }
                    }
                }
                else if(page != null)
                {
                    // Entries of /InkList that are not arrays are skipped rather than returned as
                    // empty strokes.
                    PdfArray oldInkList = this.GetDictionary()["/InkList"] as PdfArray;
                    if (oldInkList != null)
                    {
                        points = new List<PDFPoint[]>();
                        for (int i = 0; i < oldInkList.Length; i++)
                        {
                            PdfArray list = oldInkList[i] as PdfArray;
                            if (list != null)
                            {
                                double[] inkPoints = list.ToDoubleArray();
                                PDFPoint[] pointList = new PDFPoint[inkPoints.Length / 2];
                                for (int idx = 0; idx < (inkPoints.Length / 2); idx++)
                                {
                                    pointList[idx] = new PDFPoint(inkPoints[2 * idx], inkPoints[2 * idx + 1]);
                                    pointList[idx] = page.ToDisplayPoint(pointList[idx]);
                                }
                                points.Add(pointList);
                            }
                        }
                    }
                }
                // If there is neither a display list nor a page, points stays null and an empty
                // array is returned.
                return points != null ? points.ToArray() : new PDFPoint[0][];
            }
            set
            {                
                // if value is not specified - scrible is hidden. 
                if (value == null)
                {
                    // The handler is still attached here, so the Clear event also empties /InkList
                    // and rewrites /Rect from the empty collection; the two lines below then drop
                    // the display list and shrink /Rect to a 1 by 1 box.
                    this.points.Clear();
                    GetDictionary()["/GARSALIX:DisplayInkList"] = null;                    
                    GetDictionary()["/Rect"] = new PdfArray(new double[] { 0, 0, 1, 1 });
                }
                else
                {
                    // Sentinel extremes, so the first point always replaces them; the mins and
                    // maxes are then narrowed point by point.
                    double[] boundingBox = new double[] { 999999, 999999, -999999, -999999 };
                    
                    // in case when page is attached, annotation points are already in right coordinates. 
                    // we want to update them and update bounding box.
                    if (page != null)
                    {
                        // The new /InkList is written directly below, so the handler is detached
                        // first; otherwise each points.Add would append the same stroke to this
                        // array a second time.
                        PdfArray array = new PdfArray();
                        GetDictionary()["/InkList"] = array;
                        points.CollectionChanged -= points_CollectionChanged;
                        points.Clear();
                        for (int index = 0; index < value.Length; index++)
                        {
                            PDFPoint[] ll = value[index];
                            double[] vertices = new double[ll.Length * 2];
                            for (int j = 0; j < ll.Length; j++)
                            {
                                // The incoming points are in display space and are converted to
                                // page space before they are stored.
                                PDFPoint point = page.ToPagePoint(ll[j]);
                                vertices[2 * j] = point.X;
                                vertices[2 * j + 1] = point.Y;
                                if (point.X < boundingBox[0])
                                    boundingBox[0] = point.X;
                                if (point.Y < boundingBox[1])
                                    boundingBox[1] = point.Y;
                                if (point.X > boundingBox[2])
                                    boundingBox[2] = point.X;
                                if (point.Y > boundingBox[3])
                                    boundingBox[3] = point.Y;
                            }
                            // The same vertices array goes into both the collection and the
                            // dictionary entry for this stroke.
                            points.Add(vertices);
                            array.Add(new PdfArray(vertices));
                        }
                        points.CollectionChanged += points_CollectionChanged;

                        // This /Rect is the bare extent of the points, without the ink-width
                        // padding that RecalculateBoundingBox and the handler add.
                        GetDictionary()["/Rect"] = new PdfArray(boundingBox);
                        // /InkList now holds the strokes, so the display copy is removed and the
                        // getter converts from /InkList.
                        GetDictionary()["/GARSALIX:DisplayInkList"] = null;
                        NotifyPropertyChanged("Points", true);
                    }
                    else
                    {
                        // With no page there is no coordinate conversion, so display points are
                        // stored verbatim and /InkList is removed; ApplyDisplayRectangle converts
                        // them once a page is attached.
                        PdfArray displayInkList = new PdfArray();
                        this.GetDictionary()["/GARSALIX:DisplayInkList"] = displayInkList;
                        // Because /InkList is gone, a later handler call creates a fresh one from
                        // the collection.
                        this.GetDictionary()["/InkList"] = null;

                        points.CollectionChanged -= points_CollectionChanged;
                        points.Clear();
                        for (int index = 0; index < value.Length; index++)
                        {
                            PDFPoint[] ll = value[index];
                            double[] vertices = new double[ll.Length * 2];
                            for (int j = 0; j < ll.Length; j++)
                            {
                                vertices[2 * j] = ll[j].X;
                                vertices[2 * j + 1] = ll[j].Y;
                                if (ll[j].X < boundingBox[0])
                                    boundingBox[0] = ll[j].X;
                                if (ll[j].Y < boundingBox[1])
                                    boundingBox[1] = ll[j].Y;
                                if (ll[j].X > boundingBox[2])
                                    boundingBox[2] = ll[j].X;
                                if (ll[j].Y > boundingBox[3])
                                    boundingBox[3] = ll[j].Y;
                            }
                            points.Add(vertices);
                            displayInkList.Add(new PdfArray(vertices));
                        }
                        points.CollectionChanged += points_CollectionChanged;
                        // The display rectangle is stored as x, y, width, height rather than two
                        // corners: points (10,20) and (50,80) give [10, 20, 40, 60].
                        boundingBox[2] -= boundingBox[0];
                        boundingBox[3] -= boundingBox[1];
                        this.GetDictionary()["/GARSALIX:DisplayRect"] = new PdfArray(boundingBox);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the line width of scrible annotation.
        /// </summary>
        /// <value>The line width.</value>
        public double InkWidth
        {
            // The width lives in the border style dictionary /BS under /W; with no /BS or no /W it
            // reads as 0.
            get
            {
                double width = 0;
                PdfDictionary borderStyle = this.GetDictionary().GetSubDictionary("/BS", null);
                if (borderStyle != null)
                    width = borderStyle.GetNumber("/W", 0);
                return width;
            }
            set
            {
                // Negative widths are clamped to zero, and zero is kept by removing /W rather than
                // storing it.
                if (value < 0.0)
                    value = 0.0;
                if (value != 0.0)
                {
                    PdfDictionary borderStyle = this.GetDictionary().GetSubDictionary("/BS", null);
                    if (borderStyle == null)
                    {
                        borderStyle = new PdfDictionary();
                        this.GetDictionary().SetDictionaryValue("/BS", borderStyle);
                    }
                    borderStyle.SetNumber("/W", value);
                }
                else
                {
                    PdfDictionary borderStyle = this.GetDictionary().GetSubDictionary("/BS", null);
                    if (borderStyle != null)
                    {
                        borderStyle.Remove("/W");
                        // /BS is removed as a whole only when /W was its last entry, so other
                        // border style keys survive.
                        if (borderStyle.GetCount() == 0)
                            this.GetDictionary().Remove("/BS");
                    }
                }

                // /Rect is recomputed with the new width so the stroke edges stay inside the
                // annotation rectangle.
                RecalculateBoundingBox(value);
                NotifyPropertyChanged("InkWidth", true);
            }
        }

        /// <summary>
        /// Scans every x,y pair of every stroke for the extremes and pads them by the ink width on
        /// all sides. Example: points (10,20) and (30,5) with width 2 give min (10,5), max (30,20),
        /// so /Rect becomes [8, 3, 32, 22]. With no strokes the sentinel values are written,
        /// padded.
        /// </summary>
        private void RecalculateBoundingBox(double inkWidth)
        {
            double[] boundingBox = new double[] { 999999, 999999, -999999, -999999 };
            for (int index = 0; index < points.Count; index++)
            {
                double[] ll = points[index];
                // Steps two values at a time and reads ll[j + 1], so each stroke array needs an
                // even length.
                for (int j = 0; j < ll.Length; j+=2)
                {
                    if (ll[j] < boundingBox[0])
                        boundingBox[0] = ll[j];
                    if (ll[j + 1] < boundingBox[1])
                        boundingBox[1] = ll[j + 1];
                    if (ll[j] > boundingBox[2])
                        boundingBox[2] = ll[j];
                    if (ll[j + 1] > boundingBox[3])
                        boundingBox[3] = ll[j + 1];
                }
            }
            // expand by the line width
            boundingBox[0] = boundingBox[0] - inkWidth;
            boundingBox[1] = boundingBox[1] - inkWidth;
            boundingBox[2] = boundingBox[2] + inkWidth;
            boundingBox[3] = boundingBox[3] + inkWidth;

            this.GetDictionary().SetNumberArray("/Rect", boundingBox);   
        }

        /// <summary>
        /// Runs on every single change to the collection: it first recomputes the padded /Rect from
        /// all strokes, then copies just that change into /InkList so the two stay in the same
        /// order.
        /// </summary>
        void points_CollectionChanged(object sender, GARSALIX.Components.PDFView4NET.PDFCollectionChangedEventArgs<double[]> e)
        {
            // recalculate bounding box
            double[] boundingBox = new double[] { 99999, 99999, -99999, -99999 };
            // The current /BS /W width pads the box, the same way RecalculateBoundingBox does.
            double inkWidth = this.InkWidth;
            for (int index = 0; index < points.Count; index++)
            {
                double[] ll = points[index];
                for (int j = 0; j < ll.Length; j += 2)
                {
                    if (ll[j] < boundingBox[0])
                        boundingBox[0] = ll[j];
                    if (ll[j + 1] < boundingBox[1])
                        boundingBox[1] = ll[j + 1];
                    if (ll[j] > boundingBox[2])
                        boundingBox[2] = ll[j];
                    if (ll[j + 1] > boundingBox[3])
                        boundingBox[3] = ll[j + 1];
                }
            }
            // expand by the line width
            boundingBox[0] = boundingBox[0] - inkWidth;
            boundingBox[1] = boundingBox[1] - inkWidth;
            boundingBox[2] = boundingBox[2] + inkWidth;
            boundingBox[3] = boundingBox[3] + inkWidth;
            this.GetDictionary().SetNumberArray("/Rect", boundingBox);

            // /InkList can be missing, for example after the page-less DisplayPoints setter
            // removed it, so one is created before the change is applied.
            PdfArray oldPoints = this.GetDictionary()["/InkList"] as PdfArray;
            if (oldPoints == null)
            {
                oldPoints = new PdfArray();
                this.GetDictionary()["/InkList"] = oldPoints;
            }
            if (e.ChangeType == ChangeType.Add)
            {
                // Add appends, matching a stroke appended at the end of the collection.
                PdfArray newInkArray = new PdfArray(e.NewItem);
                oldPoints.Add(newInkArray);
            }
            else if (e.ChangeType == ChangeType.Insert)
            {
                // The position comes from looking the new item up in the collection, so /InkList
                // receives it at the same index.
                int index = points.IndexOf(e.NewItem);                
                PdfArray newInkArray = new PdfArray(e.NewItem);
                oldPoints.InsertAt(index, newInkArray);                
            }
            else if (e.ChangeType == ChangeType.Remove)
            {
                // For a removal the whole /InkList is rebuilt from the collection instead of
                // removing one entry.
                oldPoints.Clear();
                for (int i = 0; i < points.Count; i++)
                    oldPoints.Add(new PdfArray(points[i]));
            }
            else if (e.ChangeType == ChangeType.Replace)
            {
                // A replaced stroke overwrites the /InkList entry at the index where the new item
                // now sits in the collection.
                int index = points.IndexOf(e.NewItem);
                PdfArray insertInkArray = new PdfArray(e.NewItem);
                oldPoints[index] = insertInkArray;
            }
            else if (e.ChangeType == ChangeType.Clear)
                oldPoints.Clear();

            // The page-space strokes changed, so any display copy is dropped and the getter
            // recomputes it from /InkList.
            GetDictionary()["/GARSALIX:DisplayInkList"] = null;
            NotifyPropertyChanged("Points", true);
        }
        #endregion // Public Members

        #region Protected Members

        /// <summary>
        /// The base class handles the handle move first; for a Shift, every coordinate in /InkList
        /// moves by dx,dy and the collection is rebuilt with the handler detached. Example: point
        /// (10,20) with dx 5 and dy -3 becomes (15,17). This method itself leaves /Rect alone.
        /// </summary>
        internal override void ResizeByHandle(ResizeHandle shift, double dx, double dy)
        {
            base.ResizeByHandle(shift, dx, dy);
            if (shift == ResizeHandle.Shift)
            {
                // Detached because /InkList is written directly below; the per-add mirroring would
                // otherwise append each stroke again.
                points.CollectionChanged -= points_CollectionChanged;
                points.Clear();
                PdfArray array = GetDictionary()["/InkList"] as PdfArray;
                if (array != null)
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        double[] ll = (array[i] as PdfArray).ToDoubleArray();
                        for (int j = 0; j < ll.Length; j += 2)
                        {
                            ll[j] += dx;
                            ll[j+1] += dy;
                        }
                        // The shifted array is stored both in the dictionary and in the
                        // collection.
                        array[i] = new PdfArray(ll);
                        points.Add(ll);
                    }
                }
                points.CollectionChanged += points_CollectionChanged;
            }
        }

        /// <summary>
        /// The handler is detached before the clear, so disposal empties the collection without
        /// rewriting /InkList or /Rect.
        /// </summary>
        protected override void DisposeResources()
        {
            base.DisposeResources();
            points.CollectionChanged -= points_CollectionChanged;
            points.Clear();
        }

        /// <summary>
        /// Builds an appearance stream from the current annotation dictionary and installs it as
        /// the normal appearance.
        /// </summary>
        internal override void CreateAppearance()
        {
            // create appearance stream
            PdfStreamObject appearanceStream = AppearanceBuilder.BuildAppearance(GetDictionary(), null, null);

            appearance = new PDFAnnotationAppearance(appearanceStream);
            // set the necessary information in the annotation dictionary 
            // add or modify appearance stream
            PdfDictionary annotationAppearanceObjects = new PdfDictionary();
            // /N holds the normal appearance, here the dictionary of the stream just built.
            annotationAppearanceObjects["/N"] = appearance.GetAnnotationDictionary();
            GetDictionary()["/AP"] = annotationAppearanceObjects;

            isStandardAppearance = true;
        }

        /// <summary>
        /// Only the base data is written; the points are rebuilt from /InkList by the protected
        /// deserialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Snapshots the current strokes in display coordinates under /GARSALIX:DisplayInkList, so
        /// a pasted copy can be re-placed in page space by ApplyDisplayRectangle.
        /// </summary>
        public override void PrepareForCopyPaste()
        {
            base.PrepareForCopyPaste();
            
            if(page != null)
            {
                PdfArray displayInkList = new PdfArray();
                for (int i = 0; i < points.Count; i++)
                {
                    double[] currList = points[i];
                    double[] coords = new double[currList.Length];
                    for (int j = 0; j < currList.Length; j += 2)
                    {
                        // Each page-space point is converted with the current page, keeping the
                        // flat x,y layout of the stroke.
                        PDFPoint point = page.ToDisplayPoint(new PDFPoint(currList[j], currList[j + 1]));
                        coords[j] = point.X;
                        coords[j + 1] = point.Y;
                    }
                    PdfArray array = new PdfArray(coords);
                    displayInkList.Add(array);
                }
                GetDictionary()["/GARSALIX:DisplayInkList"] = displayInkList;
            }
        }

        /// <summary>
        /// Converts the stored display strokes to page space, pads /Rect by the ink width, replaces
        /// /InkList and rebuilds the collection; nothing happens unless both a display list and a
        /// page exist.
        /// </summary>
        internal override void ApplyDisplayRectangle()
        {
            base.ApplyDisplayRectangle();

            PdfArray displayInkList = GetDictionary()["/GARSALIX:DisplayInkList"] as PdfArray;

            // Without a page the display coordinates cannot be converted, so the display list is
            // kept for later.
            if (displayInkList != null && page != null)
            {
                double[] boundingBox = new double[] { 999999, 999999, -999999, -999999 };
                double inkWidth = this.InkWidth;

                PdfArray newInkList = new PdfArray();
                for (int i = 0; i < displayInkList.Length; i++)
                {
                    PdfArray displayList = displayInkList[i] as PdfArray;
                    if (displayList != null)
                    {
                        double[] displayListValues = displayList.ToDoubleArray();
                        double[] originalListValues = new double[displayListValues.Length];
                        for (int j = 0; j < displayListValues.Length; j += 2)
                        {
                            // Each display point is mapped back to page space while the bounding
                            // extremes are collected in the same pass.
                            PDFPoint orPoint = page.ToPagePoint(new PDFPoint(displayListValues[j], displayListValues[j + 1]));
                            originalListValues[j] = orPoint.X;
                            originalListValues[j + 1] = orPoint.Y;
                            if (originalListValues[j] < boundingBox[0])
                                boundingBox[0] = originalListValues[j];
                            if (originalListValues[j + 1] < boundingBox[1])
                                boundingBox[1] = originalListValues[j + 1];
                            if (originalListValues[j] > boundingBox[2])
                                boundingBox[2] = originalListValues[j];
                            if (originalListValues[j + 1] > boundingBox[3])
                                boundingBox[3] = originalListValues[j + 1];
                        }
                        newInkList.Add(new PdfArray(originalListValues));
                    }
                }

                // expand by the line width
                boundingBox[0] = boundingBox[0] - inkWidth;
                boundingBox[1] = boundingBox[1] - inkWidth;
                boundingBox[2] = boundingBox[2] + inkWidth;
                boundingBox[3] = boundingBox[3] + inkWidth;
                GetDictionary().SetNumberArray("/Rect", boundingBox);
                // /InkList is replaced as a whole. The points collection is rebuilt from it, and
                // the display list is left in place.
                GetDictionary().SetArray("/InkList", newInkList);
                // The collection is refilled from the new /InkList with the handler detached, so
                // /InkList is not appended to again.
                points.CollectionChanged -= points_CollectionChanged;
                points.Clear();
                for (int i = 0; i < newInkList.Length; i++)
                    points.Add((newInkList[i] as PdfArray).ToDoubleArray());
                points.CollectionChanged += points_CollectionChanged;
                // One notification is sent after the full rebuild rather than one per stroke.
                NotifyPropertyChanged("Points", true);
            }
        }

        #endregion
    }
}
