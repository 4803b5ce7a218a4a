using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// Where a searched text starts (run index and position in that run), and the parts of the runs it covers.
    /// </summary>
    internal class SearchMatch
    {
        internal int MatchedTextRun;
        internal int MatchPosition;
        internal List<PDFTextRun> TextRuns = new List<PDFTextRun>();
    }
}
