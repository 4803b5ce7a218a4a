using System.ComponentModel;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
    /// <summary>
    /// Represents an annotation appearance stream.
    /// </summary>
    public class PDFAnnotationAppearance : INotifyPropertyChanged
    {
        /// <summary>
        /// Stores internal object.
        /// </summary>
        internal PdfFormGraphics.FormXObject Core;

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAnnotationAppearance"/> class.
        /// </summary>
        internal PDFAnnotationAppearance()
        {
            this.Core = new PdfFormGraphics.FormXObject();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDFAnnotationAppearance"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal PDFAnnotationAppearance(PdfStreamObject parent)
        {
            this.Core = new PdfFormGraphics.FormXObject(parent);
        }

        /// <summary>
        /// Gets the annotation.
        /// </summary>
        /// <returns></returns>
        internal PdfStreamObject GetAnnotationDictionary()
        {
            return this.Core.GetPdfObject();
        }

        /// <summary>
        /// Gets the content writer.
        /// </summary>
        /// <returns></returns>
        internal PdfContent.ContentWriter GetAppearanceData()
        {
            return this.Core.GetContentWriter();
        }

        /// <summary>
        /// Gets the width of annotation.
        /// </summary>
        /// <value>The width.</value>
        internal double Width
        {
            get { return this.Core.Width; }
            set { this.Core.Width = value; }
        }

        /// <summary>
        /// Gets the height of annotation.
        /// </summary>
        /// <value>The height.</value>
        internal double Height
        {
            get { return this.Core.Height; }
            set { this.Core.Height = value; }
        }

        /// <summary>
        /// Sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        internal virtual PDFRotationMode Rotation
        {
            set
            {
                // The /BBox array is read as [llx, lly, urx, ury]; each matrix below maps the
                // box's lower-left corner back to the origin after rotating it, so the rotated
                // appearance fits the annotation rectangle.
                double[] numArray1 = (this.GetAnnotationDictionary().GetDictionary()["/BBox"] as PdfArray).ToDoubleArray();
                double[] numArray2 = null;
                switch (value)
                {
                    case PDFRotationMode.Rotate0Degrees:
                        // No rotation: a plain translation. For a box [10, 20, 110, 70] this gives
                        // [1 0 0 1 -10 -20].
                        numArray2 = new double[]
                        {
                            1,
                            0,
                            0,
                            1,
                            -numArray1[0],
                            -numArray1[1]
                        };
                        break;
                    case PDFRotationMode.Rotate90Degrees:
                        // Maps (x, y) to (-y + ury, x - llx); for [10, 20, 110, 70] the corner
                        // (10, 70) lands at the origin.
                        numArray2 = new double[]
                        {
                            0,
                            1,
                            -1,
                            0,
                            numArray1[3],
                            -numArray1[0]
                        };
                        break;
                    case PDFRotationMode.Rotate180Degrees:
                        // Maps (x, y) to (urx - x, ury - y), so the upper-right corner becomes the
                        // origin.
                        numArray2 = new double[]
                        {
                            -1,
                            0,
                            0,
                            -1,
                            numArray1[2],
                            numArray1[3]
                        };
                        break;
                    case PDFRotationMode.Rotate270Degrees:
                        // Maps (x, y) to (y - lly, urx - x); for [10, 20, 110, 70] the corner
                        // (110, 20) lands at the origin.
                        numArray2 = new double[]
                        {
                            0,
                            -1,
                            1,
                            0,
                            -numArray1[1],
                            numArray1[2]
                        };
                        break;
                }
                // An unmatched rotation value leaves numArray2 null, which is passed through
                // unchanged to SetNumberArray.
                this.GetAnnotationDictionary().GetDictionary().SetNumberArray("/Matrix", numArray2);
                // Any cached metafile was drawn with the old matrix, so it is dropped to force the
                // appearance to be rendered again.
                if (this.GetAnnotationDictionary().GetMetafile() != null)
                    this.GetAnnotationDictionary().SetMetafile(null);
            }
        }

        /// <summary>
        /// Occurs when property value changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }

}
