namespace GARSALIX.Components.PDF4NET.PDFA
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;

    /// <summary>
    /// This class is used to represent a collection of PDFA validation errors.
    /// Use its indexer to retrieve a PDFA validation error by its index.
    /// </summary>
    public class PDFAValidationErrorCollection : ReadOnlyCollection<PDFAValidationError>
    {
        /// <summary>
        /// PFA Validation error collection ctor
        /// </summary>
        internal PDFAValidationErrorCollection(IList<PDFAValidationError> validationErrors)
            : base(validationErrors)
        {
        }
    }
}
