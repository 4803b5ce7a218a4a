/*
 * Event data describing a page rendering failure: the page number, the error kind and the message,
 * plus a Cancel flag that starts false and any handler may set.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class PageRenderingErrorEventArgs : EventArgs
    {
        private bool cancel;

        private int pageNumber;

        private string errorMessage;

        private PDFPageRenderingError pageRenderingError;

        /// <summary>
        /// Unlike most event data here, the constructor is public. PageNumber also has an internal
        /// setter, so this assembly can change the page after construction, while ErrorMessage and
        /// PageRenderingError stay fixed.
        /// </summary>
        public PageRenderingErrorEventArgs(int pageNumber, PDFPageRenderingError pageRenderingError, string errorMessage)
        {
            this.pageNumber = pageNumber;
            this.pageRenderingError = pageRenderingError;
            this.cancel = false;
            this.errorMessage = errorMessage;
        }

        public bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
            internal set
            {
                this.pageNumber = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.errorMessage;
            }
        }

        public PDFPageRenderingError PageRenderingError
        {
            get
            {
                return this.pageRenderingError;
            }
        }
    }
}
