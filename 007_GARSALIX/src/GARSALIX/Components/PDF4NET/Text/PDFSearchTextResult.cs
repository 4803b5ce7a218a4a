namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// One place where the searched text stands on the page.
    /// </summary>
    public class PDFSearchTextResult
    {
        private PDFTextRunCollection textRuns;

        internal PDFSearchTextResult(SearchMatch match)
        {
            this.textRuns = new PDFTextRunCollection(match.TextRuns);
        }

        /// <summary>
        /// Gets the parts of the text runs that the found text covers.
        /// </summary>
        public PDFTextRunCollection TextRuns
        {
            get { return textRuns; }
        }
    }
}
