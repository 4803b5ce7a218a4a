using System.Drawing;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using PdfFormGraphics;
using ViewerRendering;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Specifies a bitmap image that will be used for annotation appearance.
    /// </summary>
    public class PDFImageAppearance : PDFAnnotationAppearance
    {
        #region Private Members

        private Bitmap image;

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// Constructor of <see cref="PDFImageAppearance"/> class.
        /// </summary>
        public PDFImageAppearance()
        {
        }

        /// <summary>
        /// Constructor of <see cref="PDFImageAppearance"/> class.
        /// </summary>
        /// <param name="image">The image to display as appearance.</param>
        public PDFImageAppearance(Bitmap image)
        {
            Image = image;
        }

        #endregion // Constructors

        #region Public Members

        /// <summary>
        /// Gets or sets the <see cref="Bitmap"/> to display as annotation appearance.
        /// </summary>
        /// <value>Specifies a <see cref="Bitmap"/> object to display as appearance.</value>
        /// <remarks>Image will be rescaled so that it fits the annotation <see cref="Bounds"/></remarks>
        public Bitmap Image
        {
            get { return image; }
            set
            {
                // Setting the same instance again does nothing, so no new image stream is built
                // and no change notification is raised.
                if (image != value)
                {
                    image = value;
                    if (image != null)
                    {
                        // The bitmap is encoded into a PDF image stream and wrapped in a form
                        // XObject. The appearance core is replaced on every change and is never
                        // patched in place.
                        PdfStreamObject resource = AppearanceBuilder.GetImageStream(image, 0);

                        Core = new FormXObject(resource);
                    }
                    else
                        Core = null;

                    NotifyPropertyChanged("Image");
                }
            }
        }
        #endregion // Public Members

        #region Protected Members

        internal override PDFRotationMode Rotation
        {
            set
            {
                // The matrix maps the form's /BBox so that it starts at the origin. The
                // translation terms come from the BBox corners, for example with BBox [10 20 110
                // 70] at 0 degrees the translation is (-10, -20).
                double[] bbox = (GetAnnotationDictionary().GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
                double[] transformMatrix = null;
                // per PDF Reference 1.7, transformation matrix is defined in such a way that you can
                // combine transform matrices with a normal CTM and position matrix to achieve rotation,
                // position at the same time.
                switch (value)
                {
                    case PDFRotationMode.Rotate0Degrees:
                        transformMatrix = new double[] { 1, 0, 0, 1, -bbox[0], -bbox[1] };
                        break;
                    case PDFRotationMode.Rotate90Degrees:
                        // At 90 degrees x' = -y + bbox[3] and y' = x - bbox[0], which turns the
                        // box a quarter turn and keeps it in positive space.
                        transformMatrix = new double[] { 0, 1, -1, 0, bbox[3], - bbox[0] }; 
                        break;
                    case PDFRotationMode.Rotate180Degrees:
                        transformMatrix = new double[] { -1, 0, 0, -1, bbox[2], bbox[3] };
                        break;
                    case PDFRotationMode.Rotate270Degrees:
                        transformMatrix = new double[] { 0, -1, 1, 0, -bbox[1], bbox[2] };
                        break;                    
                }

                // An unlisted rotation value leaves transformMatrix null, and that null is written
                // as /Matrix.
                GetAnnotationDictionary().GetDictionary().SetNumberArray("/Matrix", transformMatrix);
                // The cached metafile was rendered with the old matrix, so it is dropped to force
                // a redraw with the new rotation.
                if (GetAnnotationDictionary().GetMetafile() != null)
                    GetAnnotationDictionary().SetMetafile(null);                
            }
        }
        #endregion // Protected Members
    }
}
