using System.Drawing;

namespace GARSALIX.Components.PDF4NET.PageObjects
{
    /// <summary>
    /// Represents an image page object.
    /// </summary>
    public class PDFImagePageObject : PDFPageObject
    {
        private Bitmap image;
        /// <summary>
        /// Orientation value; stays 0 until it is assigned internally.
        /// </summary>
        private double orientation;
        /// <summary>
        /// Bounds in default user space, unlike DisplayBounds, which accounts for cropping and
        /// rotation.
        /// </summary>
        private PDFRectangle pdfBounds;
        private DisplayRectangle displayBounds;
        /// <summary>
        /// Initializes a new instance of the PDFImagePageObject.
        /// </summary>
        /// <param name="image">Image.</param>
        internal PDFImagePageObject(Bitmap image)
        {
            // Holds a reference to the bitmap it was given rather than a copy of it.
            this.image = image;
            this.objectType = PDFPageObjectType.Image;
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        public Bitmap Image
        {
            get { return image; }
            internal set { image = value; }
        }

        /// <summary>
        /// Gets the orientation.
        /// </summary>
        public double Orientation
        {
            get { return orientation; }
            internal set { orientation = value; }
        }

        /// <summary>
        /// Gets the location and size of this image on the page in default user space units.
        /// </summary>
        public PDFRectangle PDFBounds
        {
            get { return pdfBounds; }
            internal set { pdfBounds = value; }
        }

        /// <summary>
        /// Gets the location and size of this image on the page in display space, taking into 
        /// account cropping and rotation.
        /// </summary>
        public DisplayRectangle DisplayBounds
        {
            get { return displayBounds; }
            internal set { displayBounds = value; }
        }
    }
}
