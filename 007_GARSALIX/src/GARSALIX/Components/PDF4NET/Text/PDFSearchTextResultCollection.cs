using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// Represents the results of a text search on a page.
    /// </summary>
    public class PDFSearchTextResultCollection : System.Collections.ObjectModel.ReadOnlyCollection<PDFSearchTextResult>
    {
        internal PDFSearchTextResultCollection(IList<PDFSearchTextResult> results)
            : base(results)
        {
        }
    }
}
