/*
 * Models a PDF line annotation whose state lives in its raw annotation dictionary: /L holds the
 * two endpoints, /Rect the annotation box, /BS the border, /IC the interior color, /LE the two
 * line-ending styles and /Rotate the rotation. The visible direction of the line is not stored
 * anywhere; LineDirection decodes it from /L and the rotation through AppearanceStreamResolver.
 * Setters that move the line rebuild /L from a bounding rectangle using a per-rotation coordinate
 * table, and for diagonal directions they then recompute /Rect from /L widened by the border
 * stroke. Most setters end with RebuildStandardAppearance so the drawing follows the dictionary,
 * and because /L is both read and written, the order of steps inside each setter matters.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
    using GARSALIX.Components.PDF4NET;
    using GARSALIX.Components.PDF4NET.Cos;
    using GARSALIX.Components.PDF4NET.Graphics;
    using System;

    /// <summary>
    /// Line annotation built on the markup annotation base. Apart from the border wrapper, each
    /// property here reads or writes the raw dictionary on every access instead of caching a value,
    /// so a change made directly to the dictionary shows up in the next read.
    /// </summary>
    public class PDFLineAnnotation : PDFBaseMarkupAnnotation
    {
        /// <summary>
        /// Wrapper over the /BS dictionary. It stays null for a loaded annotation that has no /BS;
        /// in that case ComputeLineRectangle pads with a stroke width of 1.
        /// </summary>
        private PDFAnnotationBorder border;

        /// <summary>
        /// Builds a new line with a 1-point border, a full-red color and a unit rectangle at the
        /// origin, then lets the LineDirection setter generate /L and /Rect. Border and
        /// PDFRectangle have to be in place before LineDirection is assigned, because that setter
        /// places the endpoints inside the rectangle and pads /Rect by the border width.
        /// </summary>
        public PDFLineAnnotation()
        {
            base.RawAnnotation.SetName("/Subtype", "/Line");
            this.Border = new PDFAnnotationBorder();
            this.Border.Width = 1.0;
            base.Color = new PDFRgbColor(0xff, 0, 0);
            this.annotationType = PDFAnnotationType.Line;
            base.PDFRectangle = new PDFRectangle(0.0, 0.0, 1.0, 1.0);
            // With no /L yet the setter always regenerates. Assuming zero rotation, the unit
            // rectangle gives /L = [0, 1, 1, 0]; at 45 degrees half of the 1-point width projects
            // to about 0.354 on each axis, so /Rect becomes roughly [-0.354, -0.354, 1.354,
            // 1.354].
            this.LineDirection = PDFLineDirection.TopLeftToBottomRight;
            this.RebuildStandardAppearance();
        }

        /// <summary>
        /// Chains to the default constructor, so author and contents are applied to a line that
        /// already has its border, color, endpoints and rectangle.
        /// </summary>
        public PDFLineAnnotation(string author, string contents) : this()
        {
            this.Author = author;
            this.Contents = contents;
        }

        /// <summary>
        /// Wraps a dictionary read from an existing document. This body applies no default border,
        /// rectangle or direction and calls no rebuild, so /L, /Rect and /AP stay as they were read
        /// until a setter changes them.
        /// </summary>
        internal PDFLineAnnotation(PDFCosObject rawAnnotation) : base(rawAnnotation)
        {
            // The border wrapper is created only when /BS is present; otherwise the field stays
            // null and Border returns null.
            PDFDictionary dictionary = base.RawAnnotation.GetDictionary("/BS", null);
            if (dictionary != null)
            {
                this.border = new PDFAnnotationBorder(dictionary);
            }
            this.annotationType = PDFAnnotationType.Line;
        }

        /// <summary>
        /// Rectangle built from the four stored /L numbers. An absent /L, or one whose four values
        /// are all zero, counts as not set, and the annotation's own rectangle is returned instead.
        /// The setters use this extent for diagonal lines so the regenerated /L keeps the line's
        /// own size; building from /Rect instead would fold in the stroke padding
        /// ComputeLineRectangle adds, lengthening the line each time.
        /// </summary>
        private PDFRectangle LineBoundingRectangle
        {
            get
            {
                double[] values = null;
                PDFArray array = base.RawAnnotation["/L"] as PDFArray;
                if (array != null)
                {
                    values = array.ToDoubleArray();
                    if (((values[0] == 0.0) && (values[1] == 0.0)) && ((values[2] == 0.0) && (values[3] == 0.0)))
                    {
                        array = null;
                    }
                }
                if (array != null)
                {
                    return new PDFRectangle(values);
                }
                return base.PDFRectangle;
            }
        }

        /// <summary>
        /// A non-null appearance becomes the /N entry of a freshly created /AP dictionary that
        /// holds only that entry. isStandardAppearance is then cleared, which marks the appearance
        /// as supplied from outside rather than generated. Assigning null removes /AP entirely.
        /// </summary>
        public override PDFAnnotationAppearance Appearance
        {
            get
            {
                return this.appearance;
            }
            set
            {
                // Reference comparison: assigning the same instance again does nothing, while an
                // equal but distinct instance rewrites /AP.
                if ((object) this.appearance != (object) value)
                {
                    this.appearance = value;
                    if (this.appearance != null)
                    {
                        PDFDictionary dictionary = new PDFDictionary();
                        // The appearance's graphics container object is stored directly as the
                        // normal appearance stream.
                        dictionary.SetCosObject("/N", this.appearance.GraphicsContainerObject);
                        base.RawAnnotation.SetDictionary("/AP", dictionary);
                        this.isStandardAppearance = false;
                    }
                    else
                    {
                        base.RawAnnotation.RemoveItem("/AP");
                    }
                }
            }
        }

        /// <summary>
        /// Fill color of the line endings, kept as a number array under /IC.
        /// </summary>
        public PDFDeviceColor InteriorColor
        {
            get
            {
                // Each read decodes /IC afresh through CreateFromArray; nothing is cached in this
                // class.
                PDFArray colorSpace = base.RawAnnotation.GetArray("/IC", null);
                return PDFDeviceColor.CreateFromArray(colorSpace);
            }
            set
            {
                if ((object) this.InteriorColor != (object) value)
                {
                    if (value != null)
                    {
                        // The color's components are written in order as the /IC number array, and
                        // null removes /IC instead.
                        double[] components = ((PDFColor) value).GetComponents();
                        base.RawAnnotation.SetArray("/IC", new PDFArray(components));
                    }
                    else
                    {
                        base.RawAnnotation.RemoveItem("/IC");
                    }
                    // Rebuilt in both branches so the drawn fill follows the new /IC, or its
                    // removal.
                    this.RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// The wrapper's RawBorder dictionary is stored as /BS, and null removes /BS.
        /// ComputeLineRectangle reads Border.Width, so a new border affects the next /Rect computed
        /// by a direction, rotation or size change. This setter itself only rebuilds the appearance
        /// and leaves /Rect unchanged.
        /// </summary>
        public PDFAnnotationBorder Border
        {
            get
            {
                return this.border;
            }
            set
            {
                if ((object) value != (object) this.border)
                {
                    this.border = value;
                    if (this.border != null)
                    {
                        base.RawAnnotation.SetDictionary("/BS", this.border.RawBorder);
                    }
                    else
                    {
                        base.RawAnnotation.RemoveItem("/BS");
                    }
                    this.RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// Rotating keeps the visible direction of the line. The direction is captured first,
        /// /Rotate is changed, and /L is then regenerated so the same direction reads back under
        /// the new rotation. For diagonals /Rect is recomputed around the new endpoints.
        /// </summary>
        public override PDFRotationMode Rotation
        {
            get
            {
                return base.Rotation;
            }
            set
            {
                if (value != this.Rotation)
                {
                    // Must be read before /Rotate is written. LineDirection decodes /L together
                    // with the rotation, so reading it afterwards would interpret the old
                    // endpoints under the new rotation and could give a different direction.
                    PDFLineDirection lineDirection = this.LineDirection;
                    base.RawAnnotation.SetInteger("/Rotate", (int) value);
                    // An existing appearance is given the new rotation too, before the rebuild at
                    // the end.
                    if (base.appearance != null)
                    {
                        base.appearance.Rotation = value;
                    }
                    // Diagonal lines reuse the extent of their current endpoints. LeftToRight and
                    // the directions ordered after it are the straight ones and take the
                    // annotation rectangle instead, for the reason given in the LineDirection
                    // setter.
                    PDFRectangle boundingRect = this.LineBoundingRectangle;
                    if (lineDirection >= PDFLineDirection.LeftToRight)
                    {
                        boundingRect = base.PDFRectangle;
                    }
                    // ComputeLineCoordinates reads this.Rotation, which already holds the new
                    // value, so the table for the new rotation lays out the captured direction.
                    double[] values = this.ComputeLineCoordinates(lineDirection, boundingRect);
                    base.RawAnnotation.SetArray("/L", new PDFArray(values));
                    // Only diagonal lines get a new /Rect; a straight line keeps its previous
                    // /Rect. ComputeLineRectangle decodes LineDirection again from the /L written
                    // just above.
                    if (lineDirection < PDFLineDirection.LeftToRight)
                    {
                        double[] rectangle = this.ComputeLineRectangle();
                        base.RawAnnotation.SetArray("/Rect", new PDFArray(rectangle));
                    }
                    this.RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// Ending style at the start point, stored as the first name in /LE. The getter returns
        /// None when /LE is absent or its first name matches no member of PDFLineEndingStyle.
        /// </summary>
        public PDFLineEndingStyle BeginLineStyle
        {
            get
            {
                PDFLineEndingStyle none = PDFLineEndingStyle.None;
                PDFArray array = base.RawAnnotation.GetArray("/LE", null);
                if (array != null)
                {
                    PDFName styleName = array.GetItem(0) as PDFName;
                    // Substring(1) drops the leading slash of the stored PDF name, so "/None" is
                    // parsed as "None".
                    string name = styleName.Value.Substring(1);
                    try
                    {
                        // Parsing ignores case, and a name that matches no member is swallowed by
                        // the empty catch, leaving the result at None.
                        none = (PDFLineEndingStyle) Enum.Parse(typeof(PDFLineEndingStyle), name, true);
                    }
                    catch
                    {
                    }
                }
                return none;
            }
            set
            {
                if (value != this.BeginLineStyle)
                {
                    // A missing /LE is created with both entries set to /None. Setting only one
                    // end therefore still produces a two-entry array, and the other end reads back
                    // as None.
                    PDFArray array = base.RawAnnotation.GetArray("/LE", null);
                    if (array == null)
                    {
                        array = new PDFArray();
                        array.Add(new PDFName("/None"));
                        array.Add(new PDFName("/None"));
                        base.RawAnnotation.SetArray("/LE", array);
                    }
                    // The member name with a slash in front becomes the PDF name, the same form
                    // the getter strips. The setter only writes when the value differs from the
                    // decoded current one, then rebuilds the appearance.
                    array[0] = new PDFName("/" + value.ToString());
                    this.RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// Ending style at the end point: the same scheme as BeginLineStyle, applied to the second
        /// /LE entry. Both setters create the array the same way, so either end can be set first.
        /// </summary>
        public PDFLineEndingStyle EndLineStyle
        {
            get
            {
                PDFLineEndingStyle none = PDFLineEndingStyle.None;
                PDFArray array = base.RawAnnotation.GetArray("/LE", null);
                if (array != null)
                {
                    PDFName styleName = array.GetItem(1) as PDFName;
                    string name = styleName.Value.Substring(1);
                    try
                    {
                        none = (PDFLineEndingStyle) Enum.Parse(typeof(PDFLineEndingStyle), name, true);
                    }
                    catch
                    {
                    }
                }
                return none;
            }
            set
            {
                if (value != this.EndLineStyle)
                {
                    PDFArray array = base.RawAnnotation.GetArray("/LE", null);
                    if (array == null)
                    {
                        array = new PDFArray();
                        array.Add(new PDFName("/None"));
                        array.Add(new PDFName("/None"));
                        base.RawAnnotation.SetArray("/LE", array);
                    }
                    array[1] = new PDFName("/" + value.ToString());
                    this.RebuildStandardAppearance();
                }
            }
        }

        /// <summary>
        /// Direction of the line as it appears once rotation is taken into account. The getter
        /// decodes /L, and the setter regenerates /L, plus /Rect for diagonals, from a bounding
        /// rectangle.
        /// </summary>
        public PDFLineDirection LineDirection
        {
            get
            {
                // Returned when /L is absent or the resolver yields a code not listed below. An
                // all-zero /L is not excluded here and goes to the resolver like any other value.
                PDFLineDirection direction = PDFLineDirection.BottomLeftToTopRight;
                PDFArray array = base.RawAnnotation.GetArray("/L", null);
                if (array != null)
                {
                    double[] pattern = array.ToDoubleArray();
                    // The resolver receives the four /L numbers and the integer value of Rotation,
                    // which is the same integer the Rotation setter writes to /Rotate. It returns
                    // a four-character code; the codes containing spaces map to the horizontal and
                    // vertical directions.
                    switch (CharacterSets.AppearanceStreamResolver.GetLineDirection(pattern, (int) this.Rotation))
                    {
                        case "TLBR":
                            return PDFLineDirection.TopLeftToBottomRight;

                        case "BLTR":
                            return PDFLineDirection.BottomLeftToTopRight;

                        case "TRBL":
                            return PDFLineDirection.TopRightToBottomLeft;

                        case "BRTL":
                            return PDFLineDirection.BottomRightToTopLeft;

                        case " L R":
                            return PDFLineDirection.LeftToRight;

                        case " R L":
                            return PDFLineDirection.RightToLeft;

                        case "T B ":
                            return PDFLineDirection.TopToBottom;

                        case "B T ":
                            return PDFLineDirection.BottomToTop;
                    }
                }
                return direction;
            }
            set
            {
                // An all-zero /L is treated as missing, which forces regeneration even when the
                // decoded direction already equals the new value.
                PDFArray array = base.RawAnnotation.GetArray("/L", null);
                if (array != null)
                {
                    double[] values = array.ToDoubleArray();
                    if (((values[0] == 0.0) && (values[1] == 0.0)) && ((values[2] == 0.0) && (values[3] == 0.0)))
                    {
                        array = null;
                    }
                }
                // The old direction decides where the bounding rectangle comes from, while the new
                // value decides which endpoints are produced from it.
                PDFLineDirection currentDirection = this.LineDirection;
                if ((value != currentDirection) || (array == null))
                {
                    // A horizontal or vertical /L has zero height or zero width, so the annotation
                    // rectangle is used instead, as in the Rotation setter.
                    PDFRectangle boundingRect = this.LineBoundingRectangle;
                    if (currentDirection >= PDFLineDirection.LeftToRight)
                    {
                        boundingRect = base.PDFRectangle;
                    }
                    // Endpoints for the requested direction under the current rotation, laid out
                    // inside the chosen rectangle.
                    double[] coordinates = this.ComputeLineCoordinates(value, boundingRect);
                    base.RawAnnotation.SetArray("/L", new PDFArray(coordinates));
                    // Only a diagonal target gets a new /Rect; a straight line keeps the current
                    // /Rect.
                    if (value < PDFLineDirection.LeftToRight)
                    {
                        double[] rectangle = this.ComputeLineRectangle();
                        base.RawAnnotation.SetArray("/Rect", new PDFArray(rectangle));
                    }
                }
                // Runs even when nothing was regenerated, so assigning the current direction still
                // rebuilds the appearance.
                this.RebuildStandardAppearance();
            }
        }

        /// <summary>
        /// Moves the stored endpoints when the annotation's geometry changes. Both points pass
        /// through ComputeArcPoint with a pivot taken from oldRectangle and the given sweep. Only
        /// /L is written here; /Rect and the appearance are left to the caller.
        /// </summary>
        internal override void OnGeometryChanged(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
        {
            PDFArray array = base.RawAnnotation.GetArray("/L", null);
            // Without /L, the four numbers of oldRectangle are stored as /L and then moved like
            // any other endpoints.
            if (array == null)
            {
                array = new PDFArray(oldRectangle);
                base.RawAnnotation.SetArray("/L", array);
            }
            double[] values = array.ToDoubleArray();
            // The pivot comes from oldRectangle's entries according to the rotation before the
            // change. Zero rotation, or any value not listed, uses entries 0 and 3; 90 degrees
            // uses 0 and 1; 180 degrees uses 2 and 1; 270 degrees uses 2 and 3. Example:
            // oldRectangle [10, 20, 110, 70] at zero rotation gives the pivot (10, 70).
            double x = oldRectangle[0];
            double y = oldRectangle[1];
            double width = oldRectangle[2];
            double height = oldRectangle[3];
            double startX = x;
            double startY = height;
            switch (oldRotation)
            {
                case PDFRotationMode.Rotate90Degrees:
                    startX = x;
                    startY = y;
                    break;

                case PDFRotationMode.Rotate180Degrees:
                    startX = width;
                    startY = y;
                    break;

                case PDFRotationMode.Rotate270Degrees:
                    startX = width;
                    startY = height;
                    break;
            }
            // Both endpoints use the same pivot and sweep, so they keep their positions relative
            // to each other; the results overwrite the array in start-then-end order.
            PDFPoint point = this.ComputeArcPoint(startX, startY, values[0], values[1], sweep);
            values[0] = point.X;
            values[1] = point.Y;
            PDFPoint point2 = this.ComputeArcPoint(startX, startY, values[2], values[3], sweep);
            values[2] = point2.X;
            values[3] = point2.Y;
            base.RawAnnotation.SetArray("/L", new PDFArray(values));
        }

        /// <summary>
        /// Chooses the endpoint table for the current Rotation. A rotation matching none of the
        /// four cases returns null.
        /// </summary>
        private double[] ComputeLineCoordinates(PDFLineDirection lineDirection, PDFRectangle boundingRect)
        {
            double[] coordinates = null;
            switch (this.Rotation)
            {
                case PDFRotationMode.Rotate0Degrees:
                    return this.ComputeLineCoordinatesRotate0(lineDirection, boundingRect);

                case PDFRotationMode.Rotate90Degrees:
                    return this.ComputeLineCoordinatesRotate90(lineDirection, boundingRect);

                case PDFRotationMode.Rotate180Degrees:
                    return this.ComputeLineCoordinatesRotate180(lineDirection, boundingRect);

                case PDFRotationMode.Rotate270Degrees:
                    coordinates = this.ComputeLineCoordinatesRotate270(lineDirection, boundingRect);
                    break;
            }
            return coordinates;
        }

        /// <summary>
        /// Unrotated layout, returned as [startX, startY, endX, endY]: diagonals run corner to
        /// corner and straight directions cross the middle. PDF y grows upward, so "top" is LLY +
        /// Height. Example: for LLX 10, LLY 20, width 100, height 50, TopLeftToBottomRight yields
        /// [10, 70, 110, 20], LeftToRight yields [10, 45, 110, 45], and TopToBottom yields [60, 70,
        /// 60, 20].
        /// </summary>
        private double[] ComputeLineCoordinatesRotate0(PDFLineDirection lineDirection, PDFRectangle boundingRect)
        {
            double[] coordinates = new double[4];
            switch (lineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.LeftToRight:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.RightToLeft:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.TopToBottom:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.BottomToTop:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;
            }
            return coordinates;
        }

        /// <summary>
        /// Each direction at 90 degrees reuses a zero-rotation layout. TopLeftToBottomRight gets
        /// the endpoints Rotate0 gives BottomLeftToTopRight, BottomLeftToTopRight gets
        /// BottomRightToTopLeft's, TopRightToBottomLeft gets TopLeftToBottomRight's, and
        /// BottomRightToTopLeft gets TopRightToBottomLeft's. LeftToRight runs bottom to top at
        /// mid-width, RightToLeft top to bottom, TopToBottom left to right at mid-height, and
        /// BottomToTop right to left.
        /// </summary>
        private double[] ComputeLineCoordinatesRotate90(PDFLineDirection lineDirection, PDFRectangle boundingRect)
        {
            double[] coordinates = new double[4];
            switch (lineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.LeftToRight:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.RightToLeft:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.TopToBottom:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.BottomToTop:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;
            }
            return coordinates;
        }

        /// <summary>
        /// At 180 degrees every direction gets the zero-rotation endpoints of its reverse. For
        /// example, TopLeftToBottomRight runs from (right, bottom) to (left, top), LeftToRight runs
        /// right to left, and TopToBottom runs bottom to top.
        /// </summary>
        private double[] ComputeLineCoordinatesRotate180(PDFLineDirection lineDirection, PDFRectangle boundingRect)
        {
            double[] coordinates = new double[4];
            switch (lineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.LeftToRight:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.RightToLeft:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.TopToBottom:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.BottomToTop:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY;
                    break;
            }
            return coordinates;
        }

        /// <summary>
        /// At 270 degrees TopLeftToBottomRight gets the endpoints Rotate0 gives
        /// TopRightToBottomLeft, BottomLeftToTopRight gets TopLeftToBottomRight's,
        /// TopRightToBottomLeft gets BottomRightToTopLeft's, and BottomRightToTopLeft gets
        /// BottomLeftToTopRight's. LeftToRight runs top to bottom, RightToLeft bottom to top,
        /// TopToBottom right to left, and BottomToTop left to right.
        /// </summary>
        private double[] ComputeLineCoordinatesRotate270(PDFLineDirection lineDirection, PDFRectangle boundingRect)
        {
            double[] coordinates = new double[4];
            switch (lineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.LeftToRight:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY + boundingRect.Height;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY;
                    break;

                case PDFLineDirection.RightToLeft:
                    coordinates[0] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[1] = boundingRect.LLY;
                    coordinates[2] = boundingRect.LLX + (boundingRect.Width / 2.0);
                    coordinates[3] = boundingRect.LLY + boundingRect.Height;
                    break;

                case PDFLineDirection.TopToBottom:
                    coordinates[0] = boundingRect.LLX + boundingRect.Width;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;

                case PDFLineDirection.BottomToTop:
                    coordinates[0] = boundingRect.LLX;
                    coordinates[1] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    coordinates[2] = boundingRect.LLX + boundingRect.Width;
                    coordinates[3] = boundingRect.LLY + (boundingRect.Height / 2.0);
                    break;
            }
            return coordinates;
        }

        /// <summary>
        /// Computes /Rect as [left, bottom, right, top] from the stored /L, padded by the border
        /// width, or by 1 when there is no border. A rotation matching none of the four cases
        /// returns null.
        /// </summary>
        private double[] ComputeLineRectangle()
        {
            double width = (this.Border != null) ? this.Border.Width : 1.0;
            PDFArray array = base.RawAnnotation["/L"] as PDFArray;
            // /L has to exist at this point; each caller writes it just before calling.
            double[] values = array.ToDoubleArray();
            double[] rectangle = null;
            switch (this.Rotation)
            {
                case PDFRotationMode.Rotate0Degrees:
                    return this.ComputeLineRectangleRotate0(values, width);

                case PDFRotationMode.Rotate90Degrees:
                    return this.ComputeLineRectangleRotate90(values, width);

                case PDFRotationMode.Rotate180Degrees:
                    return this.ComputeLineRectangleRotate180(values, width);

                case PDFRotationMode.Rotate270Degrees:
                    rectangle = this.ComputeLineRectangleRotate270(values, width);
                    break;
            }
            return rectangle;
        }

        /// <summary>
        /// Each case first orders the endpoints so that (startX, startY) is the left end of a
        /// diagonal, or the lower or left end of a straight line, as ComputeLineCoordinatesRotate0
        /// lays them out for that direction. Because the direction is decoded again from /L here,
        /// the result is only right while /L still has that layout.
        /// </summary>
        private double[] ComputeLineRectangleRotate0(double[] lineCoords, double borderWidth)
        {
            double angle = 0.0;
            double rectLeft = 0.0;
            double rectBottom = 0.0;
            double rectRight = 0.0;
            double rectTop = 0.0;
            double startX = 0.0;
            double startY = 0.0;
            double endX = 0.0;
            double endY = 0.0;
            switch (this.LineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    // Descending line, where the left end is higher. With θ the slope angle from
                    // the atan2, angle becomes 90 degrees minus θ, so cos(angle) = sin θ pads x
                    // and sin(angle) = cos θ pads y; these are the two axis projections of half
                    // the stroke width. Example: /L [10, 70, 110, 20] with width 1 gives θ ≈
                    // 0.464, x padding ≈ 0.224 and y padding ≈ 0.447, so /Rect ≈ [9.776, 19.553,
                    // 110.224, 70.447].
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    // Ascending line: angle is the slope itself. cos(90 degrees minus angle) pads
                    // x and cos(angle) pads y, the same projections as the descending case. A
                    // 45-degree line of width 2 gets about 0.707 on every side.
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.LeftToRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    // Straight lines get no padding along their length and a full border width,
                    // not half, on each side across it. For example, a horizontal line at y 45
                    // with width 1 gives bottom 44 and top 46.
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.RightToLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.TopToBottom:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.BottomToTop:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;
            }
            return new double[] { rectLeft, rectBottom, rectRight, rectTop };
        }

        /// <summary>
        /// Same formulas as zero rotation; only the endpoint ordering changes, following the layout
        /// ComputeLineCoordinatesRotate90 writes. For example, TopLeftToBottomRight is stored
        /// rising from the lower-left corner, so it takes the ascending formula with /L in stored
        /// order. LeftToRight is vertical in this table, so it is padded in x.
        /// </summary>
        private double[] ComputeLineRectangleRotate90(double[] lineCoords, double borderWidth)
        {
            double angle = 0.0;
            double rectLeft = 0.0;
            double rectBottom = 0.0;
            double rectRight = 0.0;
            double rectTop = 0.0;
            double startX = 0.0;
            double startY = 0.0;
            double endX = 0.0;
            double endY = 0.0;
            switch (this.LineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.LeftToRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.RightToLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.TopToBottom:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.BottomToTop:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;
            }
            return new double[] { rectLeft, rectBottom, rectRight, rectTop };
        }

        /// <summary>
        /// Compared with zero rotation, each case takes the opposite /L point as its start, because
        /// ComputeLineCoordinatesRotate180 stores each direction reversed. The formula used for
        /// each direction (descending, ascending, horizontal or vertical padding) stays the same.
        /// </summary>
        private double[] ComputeLineRectangleRotate180(double[] lineCoords, double borderWidth)
        {
            double angle = 0.0;
            double rectLeft = 0.0;
            double rectBottom = 0.0;
            double rectRight = 0.0;
            double rectTop = 0.0;
            double startX = 0.0;
            double startY = 0.0;
            double endX = 0.0;
            double endY = 0.0;
            switch (this.LineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.LeftToRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.RightToLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.TopToBottom:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.BottomToTop:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;
            }
            return new double[] { rectLeft, rectBottom, rectRight, rectTop };
        }

        /// <summary>
        /// Compared with Rotate90, each case takes the opposite /L point as its start with the same
        /// formula, since ComputeLineCoordinatesRotate270 stores every direction reversed relative
        /// to the 90-degree table.
        /// </summary>
        private double[] ComputeLineRectangleRotate270(double[] lineCoords, double borderWidth)
        {
            double angle = 0.0;
            double rectLeft = 0.0;
            double rectBottom = 0.0;
            double rectRight = 0.0;
            double rectTop = 0.0;
            double startX = 0.0;
            double startY = 0.0;
            double endX = 0.0;
            double endY = 0.0;
            switch (this.LineDirection)
            {
                case PDFLineDirection.TopLeftToBottomRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.BottomLeftToTopRight:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.TopRightToBottomLeft:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    angle = Math.Atan2(startY - endY, endX - startX);
                    angle = 1.5707963267948966 - angle;
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectBottom = endY - ((borderWidth / 2.0) * Math.Sin(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(angle));
                    rectTop = startY + ((borderWidth / 2.0) * Math.Sin(angle));
                    break;

                case PDFLineDirection.BottomRightToTopLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    angle = Math.Atan2(endY - startY, endX - startX);
                    rectLeft = startX - ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectBottom = startY - ((borderWidth / 2.0) * Math.Cos(angle));
                    rectRight = endX + ((borderWidth / 2.0) * Math.Cos(1.5707963267948966 - angle));
                    rectTop = endY + ((borderWidth / 2.0) * Math.Cos(angle));
                    break;

                case PDFLineDirection.LeftToRight:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.RightToLeft:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX - borderWidth;
                    rectBottom = startY;
                    rectRight = endX + borderWidth;
                    rectTop = endY;
                    break;

                case PDFLineDirection.TopToBottom:
                    startX = lineCoords[2];
                    startY = lineCoords[3];
                    endX = lineCoords[0];
                    endY = lineCoords[1];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;

                case PDFLineDirection.BottomToTop:
                    startX = lineCoords[0];
                    startY = lineCoords[1];
                    endX = lineCoords[2];
                    endY = lineCoords[3];
                    rectLeft = startX;
                    rectBottom = startY - borderWidth;
                    rectRight = endX;
                    rectTop = endY + borderWidth;
                    break;
            }
            return new double[] { rectLeft, rectBottom, rectRight, rectTop };
        }

        /// <summary>
        /// Refits the line to the current annotation rectangle while keeping its direction. /L is
        /// rebuilt from PDFRectangle, /Rect is recomputed for diagonals, and the appearance is
        /// rebuilt.
        /// </summary>
        internal override void UpdateAppearanceSize(double width, double height)
        {
            // LineDirection is decoded from the old /L before it is overwritten. Unlike the
            // setters, the whole annotation rectangle is used here, not the extent of the old /L.
            double[] values = this.ComputeLineCoordinates(this.LineDirection, base.PDFRectangle);
            base.RawAnnotation.SetArray("/L", new PDFArray(values));
            // The direction is decoded again from the new /L. As in the setters, only diagonals
            // get a new /Rect, and that /Rect is the line's extent plus stroke padding, so it
            // reaches past the rectangle the line was just fitted to.
            if (this.LineDirection < PDFLineDirection.LeftToRight)
            {
                double[] rectangle = this.ComputeLineRectangle();
                base.RawAnnotation.SetArray("/Rect", new PDFArray(rectangle));
            }
            this.RebuildStandardAppearance();
        }
    }
}
