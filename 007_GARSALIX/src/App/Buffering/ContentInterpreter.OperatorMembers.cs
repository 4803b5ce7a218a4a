using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;

namespace App.Buffering
{
    /// <summary>
    /// The members the operators of this interpreter call. Its operator loop is not in the tree and
    /// nothing creates this class (the viewer renders through ViewerRendering.ContentInterpreter), so
    /// RenderForm and DrawText are plain stand-ins that record nothing.
    /// </summary>
    partial class ContentInterpreter
    {
        private ContentInterpreterGraphicsState CurrentState()
        {
            return this.stateStack.Peek();
        }

        /// <summary>
        /// PathItem keeps what it is given by reference, so it gets a copy of the path and state.
        /// </summary>
        private void AddPathItem(ContentItemKind kind, GraphicsPath path)
        {
            this.items.Add(new ColorSpaces.PathItem(kind, (GraphicsPath)path.Clone(), new ContentInterpreterGraphicsState(this.CurrentState())));
        }

        private void RaiseRenderingError(PDFPageRenderingError error, string message)
        {
            if (this.renderingError != null)
            {
                PageRenderingErrorEventArgs e = new PageRenderingErrorEventArgs(-1, error, message);
                this.renderingError(this, e);
                this.isCancelled = e.Cancel;
            }
        }

        /// <summary>
        /// Records the image with its dictionary and a copy of the state; no decoder of this
        /// engine's objects is in the tree, so the item carries no bitmap.
        /// </summary>
        private void RenderXObject(string name, PDFCosObject image)
        {
            bool isImageMask = image.Dictionary.GetBoolean("/ImageMask", false) || image.Dictionary.GetBoolean("/IM", false);
            this.items.Add(new Images.ImageItem(image.Dictionary, null, isImageMask, new ContentInterpreterGraphicsState(this.CurrentState())));
        }

        private void RenderForm(PDFCosObject form)
        {
        }

        private void DrawText(byte[] text)
        {
        }
    }
}
