/*
 * A content item of kind Image that holds a GDI+ bitmap, its image dictionary, an image-mask flag
 * and an interpreter graphics state. Both constructors set the kind through the parameterless one.
 * The full constructor marks the image as coloured exactly when it is not a mask, and neither
 * constructor sets the palette.
 */
using App.Digest;
using ColorSpaces;
using Annotations;
using App.Buffering;
using Images;
using GARSALIX.Components.PDFEngine.PDFObjects;
using System.Drawing;
using System.Drawing.Imaging;
using Cloning;

namespace Images
{
    class ImageItem : ContentItem
    {
        private System.Drawing.Color[] palette;

        private App.Buffering.ContentInterpreterGraphicsState state;
        private bool isImageMask;
        private bool isColored;
        private GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary imageDictionary;
        private System.Drawing.Bitmap bitmap;

        internal ImageItem()
        {
            this.SetKind(ContentItemKind.Image);
        }

        internal ImageItem(GARSALIX.Components.PDFEngine.PDFObjects.PDFDictionary imageDictionary, System.Drawing.Bitmap bitmap, bool isImageMask, App.Buffering.ContentInterpreterGraphicsState state) : this()
        {
            this.imageDictionary = imageDictionary;
            this.bitmap = bitmap;
            this.isImageMask = isImageMask;
            this.state = state;
            this.isColored = !isImageMask;
        }
    }
}
