using GARSALIX.Components.PDFEngine.PDFObjects;

namespace App.Internals
{
    /// <summary>
    /// The members the operators of this renderer call. Its operator loop is not in the tree and
    /// nothing creates this class (the viewer renders through ViewerRendering.ContentInterpreter), so
    /// the form, image and text drawing are plain stand-ins that draw nothing.
    /// </summary>
    internal partial class PdfContentRenderer
    {
        /// <summary>
        /// The constructor pushes the first state, so the stack is never empty.
        /// </summary>
        private Annotations.ContentRendererGraphicsState GetTopGraphicsContainer()
        {
            return (Annotations.ContentRendererGraphicsState)this.myStackGfx.Peek();
        }

        private void LOParseForm(PDFCosObject form)
        {
        }

        private void LOParseImage(string name, PDFCosObject image)
        {
        }

        private void ZDrawText(byte[] text)
        {
        }
    }
}
