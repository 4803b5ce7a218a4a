using System;
using System.Runtime.Serialization;
using ViewerRendering;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents a text markup annotation.
    /// </summary>
    [Serializable]
    public class PDFTextMarkupAnnotation : PDFMarkupAnnotation, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFTextMarkupAnnotation"/> class.
        /// </summary>
        protected PDFTextMarkupAnnotation()
        {
            // A new markup starts with one all-zero quadrilateral (four x,y pairs), so /QuadPoints
            // is always present.
            this.GetDictionary().SetNumberArray("/QuadPoints", new double[8]);
        }

        internal PDFTextMarkupAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
        {
            this.annotationType = PDFAnnotationType.Highlight;
        }

        /// <summary>
        /// Constructs a new PDFTextMarkupAnnotation and initializes it from a SerializationInfo and StreamingContext.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        protected PDFTextMarkupAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.annotationType = PDFAnnotationType.Highlight;
        }

        /// <summary>
        /// Gets the markup type of the text markup annotation.
        /// </summary>
        public virtual PDFTextMarkupType MarkupType
        {
            get
            {
                PDFTextMarkupType type = PDFTextMarkupType.Highlight;
                string stype = this.GetDictionary().GetObjectText("/Subtype", "");

                if (stype.Length > 0)
                {
                    // The leading '/' is dropped and the name is matched case-insensitively. An
                    // unknown subtype keeps the Highlight default.
                    stype = stype.Substring(1);
                    try
                    {
                        type = (PDFTextMarkupType)Enum.Parse(typeof(PDFTextMarkupType), stype, true);
                    }
                    catch { }
                }

                return type;
            }
        }

        /// <summary>
        /// Gets the boundary of the markup.
        /// </summary>
        public override PDFRectangle PDFRectangle
        {
            get
            {
                return base.PDFRectangle;
            }
            set
            {
                PDFRectangle bounds = value;
                // A single quadrilateral is built from the rectangle corners in the order LL, LR,
                // UR, UL, replacing any existing multi-quad highlight.
                double[] quadPoints = new double[8]
                {
                    bounds.LLX,bounds.LLY,
                    bounds.URX,bounds.LLY,
                    bounds.URX,bounds.URY,
                    bounds.LLX,bounds.URY
                };
                this.GetDictionary().SetNumberArray("/QuadPoints", quadPoints);
                base.PDFRectangle = value;
                this.NotifyPropertyChanged("/PDFRectangle", true);
            }
        }

        /// <summary>
        /// Gets or sets the coordinates of the quadrilaterals which Markup the text.
        /// </summary>
        public double[] QuadPoints
        {
            get
            {
                double[] values = null;
                PdfArray array = this.GetDictionary()["/QuadPoints"] as PdfArray;
                if (array != null)
                    values = array.ToDoubleArray();
                return values;
            }
            set
            {
                if (value != null)
                    this.GetDictionary().SetNumberArray("/QuadPoints", value);
                else
                {
                    this.GetDictionary().Remove("/QuadPoints");
                }

                if (value != null)
                {
                    // An odd trailing coordinate is ignored when computing bounds, although it is
                    // still stored in /QuadPoints.
                    int len = (value.Length % 2 == 0) ? value.Length : value.Length - 1;
                    if (len > 0)
                    {
                        // The sentinels assume coordinates within ±999999. For example, points
                        // (10,20) (50,20) (50,30) (10,30) give /Rect [10 20 50 30].
                        double L = 999999.0;
                        double B = 999999.0;
                        double R = -999999.0;
                        double T = -999999.0;
                        for (int idx = 0; idx < len; idx += 2)
                        {
                            if (value[idx] < L)
                                L = value[idx];
                            if (value[idx + 1] < B)
                                B = value[idx + 1];
                            if (value[idx] > R)
                                R = value[idx];
                            if (value[idx + 1] > T)
                                T = value[idx + 1];
                        }
                        double[] bounds = new double[4] { L, B, R, T };
                        // /Rect is written directly here, bypassing the PDFRectangle setter, which
                        // would otherwise overwrite the quads with a single box.
                        this.GetDictionary()["/Rect"] = new PdfArray(bounds);

                    }
                }
                this.NotifyPropertyChanged("/QuadPoints", true);
            }
        }

        /// <summary>
        /// Gets or sets the quad points to display.
        /// </summary>
        /// <remarks>
        /// The DisplayQuadPoints are used when the page is rotated.
        /// </remarks>
        public PDFPoint[] DisplayQuadPoints
        {
            get
            {
                PDFPoint[] displayQuadPoints = null;
                double[] quadPoints = this.QuadPoints;
                if (quadPoints != null)
                {
                    // An odd-length array drops the last coordinate.
                    displayQuadPoints = new PDFPoint[quadPoints.Length / 2];
                    for (int idx = 0; idx < displayQuadPoints.Length; idx++)
                        if (this.page != null)
                        {
                            // With a page, points are mapped through its rotation to display
                            // space; without one, they are passed through unchanged.
                            PDFPoint dqp = page.ToDisplayPoint(new PDFPoint(quadPoints[2 * idx], quadPoints[2 * idx + 1]));
                            displayQuadPoints[idx] = dqp;
                        }
                        else displayQuadPoints[idx] = new PDFPoint(quadPoints[2 * idx], quadPoints[2 * idx + 1]);
                }
                return displayQuadPoints;
            }
            set
            {
                if (value == null || value.Length == 0)
                    throw new ArgumentException("DisplayQuadPoints cannot be null or empty.", "DisplayQuadPoints");

                double[] qpoints = new double[value.Length * 2];
                for (int idx = 0; idx < value.Length; idx++)
                    if (this.page != null)
                    {
                        PDFPoint point = page.ToPagePoint(value[idx]);
                        qpoints[2 * idx] = point.X;
                        qpoints[2 * idx + 1] = point.Y;
                    }
                    else
                    {
                        qpoints[2 * idx] = value[idx].X;
                        qpoints[2 * idx + 1] = value[idx].Y;
                    }

                this.QuadPoints = qpoints;
            }
        }

        /// <summary>
        /// Gets or sets the rotation of the annotation.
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
                    // Without an appearance stream, the base class handles rotation entirely.
                    if (this.appearance == null)
                    {
                        base.Rotation = value;
                        return;
                    }
                    this.appearance.Rotation = value;
                    // The appearance rotation and /Rotate are updated together so that the stored
                    // value and the drawing agree.
                    this.GetDictionary().SetInt("/Rotate", (int)value);

                    this.hasAppearanceChanged = true;
                    this.NotifyPropertyChanged("Rotation", false);
                }
            }
        }

        internal override void CreateAppearance()
        {
            PdfStreamObject appearanceStreamObject = null;
            // The appearance is regenerated from the dictionary, so /QuadPoints and the colour
            // must already be set.
            appearanceStreamObject = AppearanceBuilder.BuildAppearance(this.GetDictionary(), null, null);

            this.appearance = new PDFAnnotationAppearance(appearanceStreamObject);
            PdfDictionary ap = new PdfDictionary();
            ap["/N"] = this.appearance.GetAnnotationDictionary();
            // /AP is replaced outright, discarding any down or rollover appearances.
            this.GetDictionary()["/AP"] = ap;

            this.isStandardAppearance = true;
        }

        #region ISerializable Members

        /// <summary>Populates a SerializationInfo with the data needed to serialize the target object.</summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }

    /// <summary>
    /// Represents a Highlight markup annotation.
    /// </summary>
    [Serializable]
    public class PDFHighlightAnnotation : PDFTextMarkupAnnotation, ISerializable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFHighlightAnnotation"/> class.
        /// </summary>
        public PDFHighlightAnnotation()
        {
            this.GetDictionary().SetName("/Subtype", "/Highlight");
            // New highlights default to yellow.
            this.Color = new PDFRgbColor(255, 255, 0);
            this.annotationType = PDFAnnotationType.Highlight;
        }

        internal PDFHighlightAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
        {
            this.annotationType = PDFAnnotationType.Highlight;
        }

        /// <summary>
        /// Constructs a new PDFHighlightAnnotation and initializes it from a SerializationInfo and StreamingContext.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Serialization context.</param>
        protected PDFHighlightAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.annotationType = PDFAnnotationType.Highlight;
        }

        #region ISerializable Members

        /// <summary>Populates a SerializationInfo with the data needed to serialize the target object.</summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
