using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a collection of <see cref="PDFMetadataSchema"/> objects.
    /// </summary>    
    public class PDFMetadataSchemaCollection : PDFCollection<PDFMetadataSchema, PDFDocument>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFMetadataSchemaCollection"/> class.
        /// </summary>
        /// <param name="parent">The owner of the collection.</param>
        internal PDFMetadataSchemaCollection(PDFDocument parent)
            : base(parent)
        {
        }
    }
}
