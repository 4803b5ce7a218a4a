/*
 * Builds an annotation appearance whose form is sized to a bitmap and filled by drawing that
 * bitmap at the origin. Rotation always reports zero degrees. Setting it writes a /Matrix that
 * rotates the form's /BBox by the chosen angle and shifts it back so it starts at the origin.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
  /// <summary>
  /// Represents an annotation appearance built from an image.
  /// </summary>
  public class PDFImageAppearance : PDFAnnotationAppearance
  {
    #region Ctors & destructor
    /// <summary>
    /// Initializes a new instance of a <see cref="PDFImageAppearance"/> class.
    /// </summary>
    /// <param name="image">Image drawn on the appearance.</param>
    public PDFImageAppearance(Bitmap image)
    {
      if (image == null)
        throw new ArgumentNullException("image", "image cannot be null.");

      // The size comes from the bitmap's pixel width and height, used directly as appearance
      // units.
      this.Width = image.Width;
      this.Height = image.Height;
      this.Canvas.DrawImage(image, 0, 0, this.Width, this.Height);
    }
    #endregion
    #region Properties
    internal override PDFRotationMode Rotation
    {
      get { return PDFRotationMode.Rotate0Degrees; }
      set
      {
        // Each matrix rotates the bounding box and translates it so its lower-left corner lands at
        // the origin. For a /BBox of [0 0 100 50] at 90 degrees, the matrix [0 1 -1 0 50 0] maps
        // (0, 0) to (50, 0) and (100, 50) to (0, 100), giving a 50 by 100 area. /BBox must already
        // exist.
        double[] bbox = this.GraphicsContainerObject.Dictionary.GetArray("/BBox", (PDFArray)null).ToDoubleArray();
        double[] matrix = null;

        switch (value)
        {
          case PDFRotationMode.Rotate0Degrees:
            matrix = new double[] { 1, 0, 0, 1, -bbox[0], -bbox[1] };
            break;
          case PDFRotationMode.Rotate90Degrees:
            matrix = new double[] { 0, 1, -1, 0, bbox[3], -bbox[0] };
            break;
          case PDFRotationMode.Rotate180Degrees:
            matrix = new double[] { -1, 0, 0, -1, bbox[2], bbox[3] };
            break;
          case PDFRotationMode.Rotate270Degrees:
            matrix = new double[] { 0, -1, 1, 0, -bbox[1], bbox[2] };
            break;
        }

        this.GraphicsContainerObject.Dictionary.SetArray("/Matrix", new PDFArray(matrix));
      }
    }
    #endregion
  }
}
