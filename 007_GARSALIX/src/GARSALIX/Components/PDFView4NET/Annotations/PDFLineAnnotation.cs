/*
 * Implements a PDF line annotation whose endpoints are kept in the annotation dictionary under
 * "/L", with "/Rect" recomputed as the line's bounding box grown by 20 units on every side. When
 * the annotation is attached to a page, endpoints are converted between window and page space
 * through the page's ToPagePoint and ToDisplayPoint. Without a page, a window-space copy waits in
 * "/GARSALIX:DisplayL" until ApplyDisplayRectangle turns it into "/L". PrepareForCopyPaste writes
 * that copy back out from the page-space line. Rotation changes turn the line about its midpoint,
 * and HitTest narrows the base hit test to points near the line itself.
 */
namespace GARSALIX.Components.PDFView4NET.Annotations
{
    using GARSALIX.Components.PDFEngine;
    using GARSALIX.Components.PDFEngine.PDFObjects;
    using GARSALIX.Components.PDFView4NET;
    using GARSALIX.Components.PDFView4NET.Graphics;
    using ViewerRendering;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// A line annotation whose geometry lives in "/L" as four numbers: start x, start y, end x, end
    /// y. A window-space copy of that line can sit under "/GARSALIX:DisplayL" while the annotation
    /// has no page.
    /// </summary>
    [Serializable]
    public class PDFLineAnnotation : PDFMarkupAnnotation, ISerializable
    {
        /// <summary>
        /// A new line starts as the degenerate segment [0 0 0 0] under "/L", with a width of 1
        /// stored in "/BS" "/W" and a red color.
        /// </summary>
        public PDFLineAnnotation()
        {
            this.GetDictionary().SetName("/Subtype", "/Line");
            this.GetDictionary()["/L"] = new PdfArray(new double[4]);
            this.LineWidth = 1.0;
            this.Color = new PDFRgbColor(0xff, 0, 0);
            this.annotationType = PDFAnnotationType.Line;
        }

        /// <summary>
        /// Wraps a line annotation read from an existing stream object, so "/L" and the other
        /// entries come from that object as they stand.
        /// </summary>
        internal PDFLineAnnotation(PdfStreamObject streamObject) : base(streamObject)
        {
            this.GetDictionary().GetSubDictionary("/BS", null);
            this.annotationType = PDFAnnotationType.Line;
        }

        /// <summary>
        /// Restores the object through the base serialization constructor; only the annotation type
        /// is set here.
        /// </summary>
        protected PDFLineAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.annotationType = PDFAnnotationType.Line;
        }

        /// <summary>
        /// Takes window-space endpoints, stores them in "/GARSALIX:DisplayL" and sets
        /// DisplayRectangle to their bounds grown by 20 on each side. For example, start (100,50)
        /// and end (40,80) give x 20, y 30, width 100 and height 70.
        /// </summary>
        public void SetDisplayLinePoints(PDFPoint startPoint, PDFPoint endPoint)
        {
            double[] numbers = new double[] { startPoint.X, startPoint.Y, endPoint.X, endPoint.Y };
            this.GetDictionary()["/GARSALIX:DisplayL"] = new PdfArray(numbers);
            double a = Math.Min(startPoint.X, endPoint.X) - 20.0;
            double num2 = Math.Min(startPoint.Y, endPoint.Y) - 20.0;
            double num3 = Math.Max(startPoint.X, endPoint.X) + 20.0;
            double num4 = Math.Max(startPoint.Y, endPoint.Y) + 20.0;
            this.DisplayRectangle = new DisplayRectangle(a, num2, num3 - a, num4 - num2);
            // Without a page, "/L" and "/Rect" keep their old values. Only the window-space copy
            // and DisplayRectangle change, and ApplyDisplayRectangle converts that copy once a
            // page is present.
            if (base.page != null)
            {
                startPoint = base.page.ToPagePoint(startPoint);
                endPoint = base.page.ToPagePoint(endPoint);
                // SetLinePoints clears the "/GARSALIX:DisplayL" key written above, so once a page
                // exists only the PDF-space line remains.
                this.SetLinePoints(startPoint, endPoint);
            }
        }

        /// <summary>
        /// Writes page-space endpoints to "/L" and derives "/Rect" from their minimum and maximum
        /// grown by 20, so the rectangle always encloses the line whatever its direction. For
        /// example, (10,200) and (110,100) give the rectangle (-10, 80, 130, 220). Change listeners
        /// get a "PDFRectangle" notification.
        /// </summary>
        public void SetLinePoints(PDFPoint startPoint, PDFPoint endPoint)
        {
            this.GetDictionary()["/GARSALIX:DisplayL"] = null;
            double[] numbers = new double[] { startPoint.X, startPoint.Y, endPoint.X, endPoint.Y };
            this.GetDictionary()["/L"] = new PdfArray(numbers);
            double X = (startPoint.X < endPoint.X) ? startPoint.X : endPoint.X;
            double num2 = (startPoint.X > endPoint.X) ? startPoint.X : endPoint.X;
            double Y = (startPoint.Y < endPoint.Y) ? startPoint.Y : endPoint.Y;
            double num4 = (startPoint.Y > endPoint.Y) ? startPoint.Y : endPoint.Y;
            PDFRectangle rectangle = new PDFRectangle(X - 20.0, Y - 20.0, num2 + 20.0, num4 + 20.0);
            this.GetDictionary()["/Rect"] = rectangle.GetBoundsArray();
            this.NotifyPropertyChanged("PDFRectangle", true);
        }

        /// <summary>
        /// Builds a standard appearance stream from the current dictionary and installs it as the
        /// normal appearance "/AP" "/N". It must run again after geometry or style changes for the
        /// drawing to follow.
        /// </summary>
        internal override void CreateAppearance()
        {
            PdfStreamObject form = AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);
            this.appearance = new PDFAnnotationAppearance(form);
            PdfDictionary dictionary = new PdfDictionary {
                ["/N"] = this.appearance.GetAnnotationDictionary()
            };
            this.GetDictionary()["/AP"] = dictionary;
            this.isStandardAppearance = true;
        }

        /// <summary>
        /// Adds nothing of its own; all state lives in the dictionary that the base class
        /// serializes.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Returns "/L" as four numbers. If "/L" is missing it falls back to "/Rect", whose
        /// lower-left and upper-right corners then serve as start and end. It returns null when
        /// neither entry exists, and StartPoint, EndPoint, RotateLine and HitTest index the result
        /// without checking.
        /// </summary>
        private double[] pdfLineCoordinates
        {
            get
            {
                PdfArray array = this.GetDictionary().GetArray("/L", null);
                if (array == null)
                {
                    array = this.GetDictionary().GetArray("/Rect", null);
                }
                if (array == null)
                {
                    return null;
                }
                return array.ToDoubleArray();
            }
        }

        /// <summary>
        /// Page-space start point, taken from the first two numbers of pdfLineCoordinates.
        /// </summary>
        public PDFPoint StartPoint
        {
            get
            {
                double[] pdfLineCoordinates = this.pdfLineCoordinates;
                return new PDFPoint(pdfLineCoordinates[0], pdfLineCoordinates[1]);
            }
        }

        /// <summary>
        /// With a page, converts StartPoint to window space. Without one, it reads the first pair
        /// of "/GARSALIX:DisplayL", and it returns null when that key is also absent.
        /// </summary>
        public PDFPoint DisplayStartPoint
        {
            get
            {
                PDFPoint p = null;
                if (base.page != null)
                {
                    p = base.page.ToDisplayPoint(this.StartPoint);
                    return p;
                }
                PdfArray displayLine = this.GetDictionary()["/GARSALIX:DisplayL"] as PdfArray;
                if (displayLine != null)
                {
                    double[] pdfLineCoordinates = displayLine.ToDoubleArray();
                    p = new PDFPoint(pdfLineCoordinates[0], pdfLineCoordinates[1]);
                }
                return p;
            }
        }

        /// <summary>
        /// Page-space end point, taken from the third and fourth numbers of pdfLineCoordinates.
        /// </summary>
        public PDFPoint EndPoint
        {
            get
            {
                double[] pdfLineCoordinates = this.pdfLineCoordinates;
                return new PDFPoint(pdfLineCoordinates[2], pdfLineCoordinates[3]);
            }
        }

        /// <summary>
        /// Same lookup order as DisplayStartPoint, but uses the third and fourth numbers.
        /// </summary>
        public PDFPoint DisplayEndPoint
        {
            get
            {
                PDFPoint p = null;
                if (base.page != null)
                {
                    p = base.page.ToDisplayPoint(this.EndPoint);
                    return p;
                }
                PdfArray displayLine = this.GetDictionary()["/GARSALIX:DisplayL"] as PdfArray;
                if (displayLine != null)
                {
                    double[] pdfLineCoordinates = displayLine.ToDoubleArray();
                    p = new PDFPoint(pdfLineCoordinates[2], pdfLineCoordinates[3]);
                }
                return p;
            }
        }

        /// <summary>
        /// Fill color kept in "/IC" as RGB components scaled to the range 0 to 1. A null value
        /// removes the entry. The setter compares by reference, so assigning a different object
        /// with equal channels still rewrites the entry and raises a notification.
        /// </summary>
        public PDFRgbColor InteriorColor
        {
            get
            {
                PdfArray value = this.GetDictionary()["/IC"] as PdfArray;
                return (PDFDeviceColor.FromPdfColor(value) as PDFRgbColor);
            }
            set
            {
                if (((object) this.InteriorColor) != ((object) value))
                {
                    if (value != null)
                    {
                        // Each byte channel is divided by 255; for example, R=255 becomes 1.0 and
                        // G=128 about 0.502.
                        double[] numbers = new double[] { ((float) value.R) / 255f, ((float) value.G) / 255f, ((float) value.B) / 255f };
                        this.GetDictionary().SetNumberArray("/IC", numbers);
                    }
                    else
                    {
                        this.GetDictionary().Remove("/IC");
                    }
                    this.NotifyPropertyChanged("InteriorColor", true);
                }
            }
        }

        /// <summary>
        /// Reads "/BS" "/W" and yields 0 when either the border style dictionary or the width is
        /// missing.
        /// </summary>
        public double LineWidth
        {
            get
            {
                double defaultValue = 0.0;
                PdfDictionary dictionary = this.GetDictionary().GetSubDictionary("/BS", null);
                if (dictionary != null)
                {
                    defaultValue = dictionary.GetNumber("/W", 0.0);
                }
                return defaultValue;
            }
            // Negative widths are clamped to 0. Zero is not stored: "/W" is removed, and "/BS" too
            // once it is empty, so a zero width and a missing width read back the same way. Any
            // other width creates "/BS" on demand.
            set
            {
                if (value < 0.0)
                {
                    value = 0.0;
                }
                if (value != 0.0)
                {
                    PdfDictionary dictionary = this.GetDictionary().GetSubDictionary("/BS", null);
                    if (dictionary == null)
                    {
                        dictionary = new PdfDictionary();
                        this.GetDictionary().SetDictionaryValue("/BS", dictionary);
                    }
                    dictionary.SetNumber("/W", value);
                }
                else
                {
                    PdfDictionary dictionary2 = this.GetDictionary().GetSubDictionary("/BS", null);
                    if (dictionary2 != null)
                    {
                        dictionary2.Remove("/W");
                        if (dictionary2.GetCount() == 0)
                        {
                            this.GetDictionary().Remove("/BS");
                        }
                    }
                }
                this.NotifyPropertyChanged("LineWidth", true);
            }
        }

        /// <summary>
        /// Reads the first name in "/LE", drops its leading slash and parses it case-insensitively.
        /// Names that are not members of PDFLineEndingStyle fall back to None, which is also the
        /// result when "/LE" is absent.
        /// </summary>
        public PDFLineEndingStyle BeginLineStyle
        {
            get
            {
                PDFLineEndingStyle none = PDFLineEndingStyle.None;
                PdfArray array = this.GetDictionary()["/LE"] as PdfArray;
                if (array != null)
                {
                    string name = (array[0] as PdfName).Value.Substring(1);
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
            // When "/LE" is missing, a two-entry array [/None /None] is created first, so the end
            // style at index 1 stays defined. The existing name object is then renamed in place.
            set
            {
                if (value != this.BeginLineStyle)
                {
                    PdfArray array = this.GetDictionary()["/LE"] as PdfArray;
                    if (array == null)
                    {
                        array = new PdfArray();
                        array.Add(new PdfName("/None"));
                        array.Add(new PdfName("/None"));
                        this.GetDictionary()["/LE"] = array;
                    }
                    PdfName name = array[0] as PdfName;
                    name.Value = '/' + value.ToString();
                    this.NotifyPropertyChanged("BeginLineStyle", true);
                }
            }
        }

        /// <summary>
        /// Same as BeginLineStyle, but for the second entry of "/LE".
        /// </summary>
        public PDFLineEndingStyle EndLineStyle
        {
            get
            {
                PDFLineEndingStyle none = PDFLineEndingStyle.None;
                PdfArray array = this.GetDictionary()["/LE"] as PdfArray;
                if (array != null)
                {
                    string name = (array[1] as PdfName).Value.Substring(1);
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
            // Same as the BeginLineStyle setter, but edits the second entry of "/LE".
            set
            {
                if (value != this.EndLineStyle)
                {
                    PdfArray array = this.GetDictionary()["/LE"] as PdfArray;
                    if (array == null)
                    {
                        array = new PdfArray();
                        array.Add(new PdfName("/None"));
                        array.Add(new PdfName("/None"));
                        this.GetDictionary()["/LE"] = array;
                    }
                    PdfName name = array[1] as PdfName;
                    name.Value = '/' + value.ToString();
                    this.NotifyPropertyChanged("EndLineStyle", true);
                }
            }
        }

        /// <summary>
        /// Asks the resolver for a direction code from the "/L" numbers and the current rotation,
        /// then maps each known code to an enum value. An unknown code or a missing "/L" yields
        /// BottomLeftToTopRight.
        /// </summary>
        public PDFLineDirection LineDirection
        {
            get
            {
                PDFLineDirection bottomLeftToTopRight = PDFLineDirection.BottomLeftToTopRight;
                PdfArray array = this.GetDictionary()["/L"] as PdfArray;
                if (array != null)
                {
                    double[] pdfCoordinates = array.ToDoubleArray();
                    switch (CharacterSets.AppearanceStreamResolver.GetLineDirection(pdfCoordinates, (int) this.Rotation))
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
                    return bottomLeftToTopRight;
                }
                return bottomLeftToTopRight;
            }
            set
            {
            }
        }

        /// <summary>
        /// On a change, it stores "/Rotate" and then rotates the line itself by the difference
        /// between the new and old enum values. That turn also recomputes "/Rect".
        /// </summary>
        public override PDFRotationMode Rotation
        {
            get => 
                base.Rotation;
            set
            {
                if (value != this.Rotation)
                {
                    double sweep = ((int) value) - ((int) this.Rotation);
                    this.GetDictionary().SetInt("/Rotate", (int) value);
                    this.RotateLine(sweep);
                    this.NotifyPropertyChanged("Rotation", true);
                }
            }
        }

        /// <summary>
        /// Wraps the current "/Rect" array in a new PDFRectangle.
        /// </summary>
        public override PDFRectangle PDFRectangle
        {
            get
            {
                PdfArray rect = this.GetDictionary()["/Rect"] as PdfArray;
                return new PDFRectangle(rect);
            }
            // Swaps reversed corners so that LL is never above UR; for example, LLX 300 and URX
            // 100 become 100 and 300. The swap edits the caller's object. The setter also removes
            // "/GARSALIX:DisplayRect".
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");
                }
                if (value.LLX > value.URX)
                {
                    double lLX = value.LLX;
                    value.LLX = value.URX;
                    value.URX = lLX;
                }
                if (value.LLY > value.URY)
                {
                    double lLY = value.LLY;
                    value.LLY = value.URY;
                    value.URY = lLY;
                }
                this.GetDictionary()["/Rect"] = value.GetBoundsArray();
                this.GetDictionary()["/GARSALIX:DisplayRect"] = null;
                this.NotifyPropertyChanged("PDFRectangle", true);
            }
        }

        /// <summary>
        /// Turns both endpoints about the line's midpoint by sweep, keeping the midpoint and
        /// length, and writes the new "/L". It then rebuilds "/Rect" from the rotated endpoints
        /// with the same 20-unit margin as SetLinePoints. It raises no notification; the Rotation
        /// setter does that.
        /// </summary>
        private void RotateLine(double sweep)
        {
            double[] coordinates = this.pdfLineCoordinates;
            double[] center = this.GetLineCenter(coordinates[0], coordinates[1], coordinates[2], coordinates[3]);
            double[] start = this.RotateAroundCenter(coordinates[0], coordinates[1], center[0], center[1], sweep);
            double[] end = this.RotateAroundCenter(coordinates[2], coordinates[3], center[0], center[1], sweep);
            this.GetDictionary()["/L"] = new PdfArray(new double[] { start[0], start[1], end[0], end[1] });
            double llx = (start[0] < end[0]) ? start[0] : end[0];
            double urx = (start[0] > end[0]) ? start[0] : end[0];
            double lly = (start[1] < end[1]) ? start[1] : end[1];
            double ury = (start[1] > end[1]) ? start[1] : end[1];
            PDFRectangle rectangle = new PDFRectangle(llx - 20.0, lly - 20.0, urx + 20.0, ury + 20.0);
            this.GetDictionary()["/Rect"] = rectangle.GetBoundsArray();
        }

        /// <summary>
        /// Midpoint of the segment; for example, (0,0) and (10,4) give (5,2).
        /// </summary>
        private double[] GetLineCenter(double x1, double y1, double x2, double y2)
        {
            double centerX = x1 + ((x2 - x1) / 2.0);
            double centerY = y1 + ((y2 - y1) / 2.0);
            return new double[] { centerX, centerY };
        }

        /// <summary>
        /// Takes the point's offset from the center and applies a matrix built from a translation
        /// to the center and a rotation by angle. The matrix maps that offset back into absolute
        /// coordinates.
        /// </summary>
        private double[] RotateAroundCenter(double x, double y, double centerX, double centerY, double angle)
        {
            double offsetX = x - centerX;
            double offsetY = y - centerY;
            PDFMatrix matrix = new PDFMatrix();
            matrix.Translate(centerX, centerY);
            matrix.Rotate(angle);
            PDFPoint point = matrix.TransformPoint(offsetX, offsetY);
            return new double[] { point.X, point.Y };
        }

        /// <summary>
        /// If "/L" is missing, it is seeded from the old rectangle. Both endpoints are then turned
        /// by sweep about one corner of the old rectangle, and the result is written back to "/L".
        /// </summary>
        protected override void AdjustAnnotationAttributesToRotation(double[] oldRectangle, double[] newRectangle, PDFRotationMode oldRotation, int sweep)
        {
            PdfArray value = this.GetDictionary()["/L"] as PdfArray;
            if (value == null)
            {
                value = new PdfArray(oldRectangle);
                this.GetDictionary()["/L"] = value;
            }
            double[] floatArray = value.ToDoubleArray();
            double llx = oldRectangle[0];
            double lly = oldRectangle[1];
            double urx = oldRectangle[2];
            double ury = oldRectangle[3];
            double cornerX = llx;
            double cornerY = ury;
            // The pivot depends on the old rotation. It is the upper-left corner (llx, ury) by
            // default, lower-left for 90 degrees, lower-right for 180 and upper-right for 270.
            switch (oldRotation)
            {
                case PDFRotationMode.Rotate90Degrees:
                    cornerX = llx;
                    cornerY = lly;
                    break;

                case PDFRotationMode.Rotate180Degrees:
                    cornerX = urx;
                    cornerY = lly;
                    break;

                case PDFRotationMode.Rotate270Degrees:
                    cornerX = urx;
                    cornerY = ury;
                    break;
            }
            PDFPoint point = this.RotatePoint(cornerX, cornerY, floatArray[0], floatArray[1], sweep);
            floatArray[0] = point.X;
            floatArray[1] = point.Y;
            point = this.RotatePoint(cornerX, cornerY, floatArray[2], floatArray[3], sweep);
            floatArray[2] = point.X;
            floatArray[3] = point.Y;
            this.GetDictionary()["/L"] = new PdfArray(floatArray);
        }

        /// <summary>
        /// Only points that pass the base test are refined. The point must also lie within the line
        /// width plus 2 of the infinite line through the endpoints. x and y are compared directly
        /// with the "/L" values, so they must be in the same page coordinate space.
        /// </summary>
        internal override bool HitTest(double x, double y)
        {
            bool flag = base.HitTest(x, y);
            if (flag)
            {
                double[] pdfLineCoordinates = this.pdfLineCoordinates;
                double num = this.LineWidth;
                // Swapping both coordinates of the two endpoints keeps the same line while
                // ordering it by x.
                if (pdfLineCoordinates[0] > pdfLineCoordinates[2])
                {
                    double num2 = pdfLineCoordinates[0];
                    pdfLineCoordinates[0] = pdfLineCoordinates[2];
                    pdfLineCoordinates[2] = num2;
                    num2 = pdfLineCoordinates[1];
                    pdfLineCoordinates[1] = pdfLineCoordinates[3];
                    pdfLineCoordinates[3] = num2;
                }
                if (Math.Abs((double) (pdfLineCoordinates[2] - pdfLineCoordinates[0])) > 1E-05)
                {
                    // Uses slope m and intercept b, with distance |m·x − y + b| / sqrt(m²+1). For
                    // example, the line (0,0)–(10,10) with width 1 gives m=1 and b=0. The point
                    // (5,7) is then about 1.414 away, which is within 3, so it hits.
                    double num3 = (pdfLineCoordinates[1] - pdfLineCoordinates[3]) / (pdfLineCoordinates[0] - pdfLineCoordinates[2]);
                    double num4 = pdfLineCoordinates[1] - (num3 * pdfLineCoordinates[0]);
                    double num5 = Math.Abs((double) ((num3 * x) - y + num4)) / ((float) Math.Sqrt((double) ((num3 * num3) + 1.0)));
                    flag = num5 <= (num + 2.0);
                }
                else
                {
                    // A nearly vertical line, with x spread of at most 1e-5, has no usable slope,
                    // so only the horizontal distance is checked.
                    flag = Math.Abs((double) (x - pdfLineCoordinates[0])) <= (num + 2.0);
                }
            }
            return flag;
        }

        /// <summary>
        /// With a page, it records the current endpoints in window space under
        /// "/GARSALIX:DisplayL". ApplyDisplayRectangle can later rebuild "/L" from that copy on
        /// whatever page the annotation then belongs to. Without a page, nothing is added.
        /// </summary>
        public override void PrepareForCopyPaste()
        {
            base.PrepareForCopyPaste();
            if (base.page != null)
            {
                PDFPoint start = base.page.ToDisplayPoint(this.StartPoint);
                PDFPoint end = base.page.ToDisplayPoint(this.EndPoint);
                this.GetDictionary()["/GARSALIX:DisplayL"] = new PdfArray(new double[] { start.X, start.Y, end.X, end.Y });
            }
        }

        /// <summary>
        /// After the base step, it converts the window-space copy to page points and overwrites
        /// "/L", but only when both the copy and a page are present.
        /// </summary>
        internal override void ApplyDisplayRectangle()
        {
            base.ApplyDisplayRectangle();
            PdfArray array = this.GetDictionary()["/GARSALIX:DisplayL"] as PdfArray;
            if ((array != null) && (base.page != null))
            {
                double[] floatArray = array.ToDoubleArray();
                PDFPoint start = base.page.ToPagePoint(new PDFPoint(floatArray[0], floatArray[1]));
                PDFPoint end = base.page.ToPagePoint(new PDFPoint(floatArray[2], floatArray[3]));
                this.GetDictionary()["/L"] = new PdfArray(new double[] { start.X, start.Y, end.X, end.Y });
            }
        }
    }
}
