using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Represents the PDF text markup annotation object.
  /// </summary>
  public class PDFTextMarkupAnnotation : PDFBaseMarkupAnnotation
  {
    #region Ctors & destructor
    protected PDFTextMarkupAnnotation()
      : base()
    {
    }
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFTextMarkupAnnotation"/> class.
    /// </summary>
    /// <param name="rawAnnotation">Annotation dictionary.</param>
    internal PDFTextMarkupAnnotation(PDFCosObject rawAnnotation)
      : base(rawAnnotation)
    {
      this.annotationType = PDFAnnotationType.Highlight;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Gets the type of markup appliation to the annotation.
    /// </summary>
    public virtual PDFTextMarkupType MarkupType
    {
      get
      {
        PDFTextMarkupType type = PDFTextMarkupType.Highlight;
        string subtype = this.RawAnnotation.GetText("/Subtype", "");
        if (subtype.Length > 0)
        {
          // The leading slash is removed from the subtype, so "/Underline" is parsed
          // case-insensitively; unknown subtypes fall back to Highlight.
          subtype = subtype.Substring(1);
          try
          {
            type = (PDFTextMarkupType)Enum.Parse(typeof(PDFTextMarkupType), subtype, true);
          }
          catch { }
        }
        return type;
      }
    }
    /// <summary>
    /// Gets or sets the annotation rectangle.
    /// </summary>
    public override PDFRectangle PDFRectangle
    {
      get { return base.PDFRectangle; }
      set
      {
        base.PDFRectangle = value;
        // Quad points run upper-left, upper-right, lower-left, lower-right, which is the order
        // readers expect for a single quad.
        this.QuadPoints = new double[] {
          value.LLX, value.URY,
          value.URX, value.URY,
          value.LLX, value.LLY,
          value.URX, value.LLY 
      };
      }
    }
    /// <summary>
    /// Gets or sets the quad points of the annotation.
    /// </summary>
    public double[] QuadPoints
    {
      get
      {
        double[] quadPoints = null;

        PDFArray qpArray = this.RawAnnotation.GetArray("/QuadPoints", (PDFArray)null);
        if (qpArray != null)
          quadPoints = qpArray.ToDoubleArray();

        return quadPoints;
      }
      set
      {
        if (value == null)
          this.RawAnnotation.RemoveItem("/QuadPoints");
        else
          this.RawAnnotation.SetArray("/QuadPoints", new PDFArray(value));

        this.RebuildStandardAppearance();
      }
    }
    #endregion
    #region Privates
    internal override void OnGeometryChanged(double[] oldRectangle, double[] newRectangle,
      PDFRotationMode oldRotation, int sweep)
    {
      // Rectangles are [llx, lly, urx, ury], so this builds one quad covering the new rectangle;
      // the old rectangle and the rotation are not used.
      double[] quadPoints = new double[] {
        newRectangle[0], newRectangle[3],
        newRectangle[2], newRectangle[3],
        newRectangle[0], newRectangle[1], 
        newRectangle[2], newRectangle[1] 
      };

      this.QuadPoints = quadPoints;
    }
    /// <summary>
    /// Size changes are intentionally ignored here; the rectangle setter already regenerates the
    /// quad points.
    /// </summary>
    internal override void UpdateAppearanceSize(double width, double height)
    {
    }
    #endregion
  }
}
