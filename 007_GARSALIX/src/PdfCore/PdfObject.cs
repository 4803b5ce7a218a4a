namespace PdfCore
{
    /// <summary>
    /// Common base of the concrete PDF object types.
    /// </summary>
    internal class PdfObject : GARSALIX.Components.PDFEngine.PDFObjects.PdfObject
    {
        /// <summary>
        /// Adds nothing to the base. PdfArray and PdfBoolean derive from this class.
        /// </summary>
        public PdfObject()
        {
        }
    }
}
