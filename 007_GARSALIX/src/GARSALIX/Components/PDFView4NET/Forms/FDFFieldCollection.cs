/*
 * Typed PDFCollection of FDFField items whose parent is the owning FDFFile.
 */
namespace GARSALIX.Components.PDFView4NET.Forms
{
    public class FDFFieldCollection : PDFCollection<FDFField, FDFFile>
    {
        internal FDFFieldCollection(FDFFile parent)
            : base(parent)
        {
        }
    }
}
