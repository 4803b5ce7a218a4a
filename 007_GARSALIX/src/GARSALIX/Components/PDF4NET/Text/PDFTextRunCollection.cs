using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// Represents a collection of text runs.
    /// </summary>
    public class PDFTextRunCollection : System.Collections.ObjectModel.ReadOnlyCollection<PDFTextRun>
    {
        internal PDFTextRunCollection(IList<PDFTextRun> textRuns)
            : base(textRuns)
        {
        }
    }
}
