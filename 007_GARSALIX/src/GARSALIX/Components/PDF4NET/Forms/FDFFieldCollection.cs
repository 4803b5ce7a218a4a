namespace GARSALIX.Components.PDF4NET.Forms
{
    /// <summary>
    /// Represents a collection of PDF form fields.
    /// </summary>
    public class FDFFieldCollection : PDFCollection<FDFField, FDFFile>
    {
        /// <summary>
        /// Fields are filled only by FDFFile while it reads.
        /// </summary>
        internal FDFFieldCollection(FDFFile parent)
            : base(parent)
        {
        }
    }
}
