/*
 * Carries one image-draw operator: the decoded bitmap, its image dictionary, the graphics state in
 * force, and whether the image was inline. The renderer's _PDFDrawImage maps Image into the unit
 * square of GraphicsState's device matrix, and skips the operator when Image is null. Disposing
 * the operation disposes the bitmap, so the operation owns it.
 */
using System.Drawing;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace PdfRendering
{
  /// <summary>
  /// An image drawn on the page.
  /// </summary>
  internal class ImageOperation : OperatorContext
  {
    System.Drawing.Color[] m_colors;
    // the graphics state the image is drawn with
    PdfGraphicsState m_graphicsState;
    PdfDictionary m_imageStream;
    Bitmap m_image;
    bool m_isInline = false;
    bool m_isNotInline;

    internal ImageOperation()
    {
      Operator = Operator.DrawImage;
    }

    internal ImageOperation(PdfDictionary imageStream, Bitmap m_bmpSource, bool isInline, PdfGraphicsState graphicsState)
      : this()
    {
      m_imageStream = imageStream;
      m_image = m_bmpSource;
      m_isInline = isInline;
      this.m_graphicsState = graphicsState;
      // Kept as the negation of isInline; the parameterless constructor leaves both flags false.
      m_isNotInline = !isInline;
    }

    internal System.Drawing.Color[] Colors
    {
      get { return m_colors; }
      set { m_colors = value; }
    }

    internal PdfGraphicsState GraphicsState { get { return this.m_graphicsState; } }
    internal Bitmap Image { get { return m_image; } }
    internal bool IsInline { get { return m_isInline; } }
    internal bool IsNotInline { get { return m_isNotInline; } }

    #region IDisposable Members
    protected override void DisposeResources()
    {
      if (m_image != null)
        m_image.Dispose();
    }
    #endregion
  }

}
