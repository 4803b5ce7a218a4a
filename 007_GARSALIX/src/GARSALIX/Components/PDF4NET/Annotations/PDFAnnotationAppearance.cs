/*
 * Wraps a form XObject used as an annotation appearance and lets its rotation be set by writing a
 * /Matrix derived from the form's /BBox. The getter reports no rotation whatever matrix is stored.
 */
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// This class represents an appearance of some annotations.
    /// </summary>
    public class PDFAnnotationAppearance : PDFFormXObject
    {
        /// <summary>
        /// Initializes a new instance of the PDFAnnotationAppearance class.
        /// </summary>
        public PDFAnnotationAppearance()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PDFAnnotationAppearance class.
        /// </summary>
        internal PDFAnnotationAppearance(PDFCosObject rawAppearance)
            : base(rawAppearance)
        {
        }

        /// <summary>
        /// Gets or sets the initial rotation of the annotation appearance.
        /// </summary>
        internal virtual PDFRotationMode Rotation
        {
            get 
            {
                return PDFRotationMode.Rotate0Degrees;
            }
            set
            {
                // The box is read as [llx lly urx ury]; each matrix [a b c d e f] maps (x, y) to
                // (a*x + c*y + e, b*x + d*y + f), so the rotated box lands with its lower-left
                // corner at the origin.
                double[] boundingRectangle = this.GraphicsContainerObject.Dictionary.GetArray("/BBox", null).ToDoubleArray();
                double[] matrix = null;
                switch(value)
                {
                    case PDFRotationMode.Rotate0Degrees:
                        matrix = new double[6];
                        matrix[0] = 1;
                        matrix[3] = 1;
                        matrix[4] = -boundingRectangle[0];
                        matrix[5] = -boundingRectangle[1];
                        break;
                    // For a box [0 0 100 50] the 90-degree matrix is [0 1 -1 0 50 0], mapping (0,
                    // 0) to (50, 0) and (100, 50) to (0, 100), a 50 by 100 box with width and
                    // height swapped.
                    case PDFRotationMode.Rotate90Degrees:
                        matrix = new double[6];
                        matrix[1] = 1;
                        matrix[2] = -1;
                        matrix[4] = boundingRectangle[3];
                        matrix[5] = -boundingRectangle[0];
                        break;
                    // For a box [10 20 110 70] the 180-degree matrix [-1 0 0 -1 110 70] maps (10,
                    // 20) to (100, 50) and (110, 70) to (0, 0).
                    case PDFRotationMode.Rotate180Degrees:
                        matrix = new double[6];
                        matrix[0] = -1;
                        matrix[3] = -1;
                        matrix[4] = boundingRectangle[2];
                        matrix[5] = boundingRectangle[3];
                        break;
                    case PDFRotationMode.Rotate270Degrees:
                        matrix = new double[6];
                        matrix[1] = -1;
                        matrix[2] = 1;
                        matrix[4] = -boundingRectangle[1];
                        matrix[5] = boundingRectangle[2];
                        break;
                }
                this.GraphicsContainerObject.Dictionary.SetArray("/Matrix", new PDFArray(matrix));
            }
        }
    }
}
