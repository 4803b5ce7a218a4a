/*
 * Holds search results grouped by page. Each entry pairs a page number with that page's result
 * collection, both set at construction and read-only afterwards. The outer collection lists these
 * entries read-only.
 */
namespace GARSALIX.Components.PDFView4NET.Text
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class PDFPageSearchTextResult
    {
        private int m_PageNumber;
        private PDFSearchTextResultCollection m_SearchTextResults;

        internal PDFPageSearchTextResult(int pageNumber, PDFSearchTextResultCollection searchTextResults)
        {
            this.m_PageNumber = pageNumber;
            this.m_SearchTextResults = searchTextResults;
        }

        public int PageNumber
        {
            get
            {
                return this.m_PageNumber;
            }
        }

        public PDFSearchTextResultCollection SearchTextResults
        {
            get
            {
                return this.m_SearchTextResults;
            }
        }
    }

    public class PDFPageSearchTextResultCollection : ReadOnlyCollection<PDFPageSearchTextResult>
    {
        /// <summary>
        /// ReadOnlyCollection wraps the given list without copying, so later changes to that list
        /// show through.
        /// </summary>
        internal PDFPageSearchTextResultCollection(IList<PDFPageSearchTextResult> pageResults)
            : base(pageResults)
        {
        }
    }
}
