using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Represents the PDF highlight annotation object.
  /// </summary>
  public class PDFHighlightAnnotation : PDFTextMarkupAnnotation
  {
    #region Ctors & destructor
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFHighlightAnnotation"/> class.
    /// </summary>
    public PDFHighlightAnnotation()
      : base()
    {
      // Since the subtype is set only now, the base constructor runs before this annotation is
      // identified as a highlight.
      this.RawAnnotation.SetName("/Subtype", "/Highlight");
      this.Color = new PDFRgbColor(255, 255, 0);
      this.annotationType = PDFAnnotationType.Highlight;

      // The appearance is rebuilt after the colour is set so it uses yellow.
      this.RebuildStandardAppearance();
    }
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFHighlightAnnotation"/> class.
    /// </summary>
    /// <param name="author">Annotation author.</param>
    /// <param name="contents">Annotation contents.</param>
    public PDFHighlightAnnotation(string author, string contents)
      : this()
    {
      this.Author = author;
      this.Contents = contents;
    }
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFHighlightAnnotation"/> class.
    /// </summary>
    /// <param name="rawAnnotation">Annotation dictionary.</param>
    internal PDFHighlightAnnotation(PDFCosObject rawAnnotation)
      : base(rawAnnotation)
    {
      this.annotationType = PDFAnnotationType.Highlight;
    }
    #endregion
  }
}
