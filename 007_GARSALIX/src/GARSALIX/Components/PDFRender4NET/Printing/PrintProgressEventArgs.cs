using System;

namespace GARSALIX.Components.PDFRender4NET.Printing
{
    /// <summary>
    /// Printing process event used when PrintingProgress event handling
    /// </summary>
    public class PrintProgressEventArgs : EventArgs
    {
        bool cancel;
        int pageNumber;
        int currentPage;
        int printPageCount;

        /// <summary>
        /// Printing process event used when PrintingProgress event handling
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="currentPage"></param>
        /// <param name="printPageCount"></param>
        public PrintProgressEventArgs(int pageNumber, int currentPage, int printPageCount)
        {
            // Cancel always starts false; a handler sets it to true to ask for printing to stop.
            this.pageNumber = pageNumber;
            this.currentPage = currentPage;
            this.printPageCount = printPageCount;
            cancel = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the event should be canceled
        /// </summary>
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

        /// <summary>
        /// Gets the page number
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
            // Set only inside this assembly, so handlers can read progress but not change it.
            internal set
            {
                this.pageNumber = value;
            }
        }


        /// <summary>
        /// Gets the current page
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return this.currentPage;
            }
            internal set
            {
                this.currentPage = value;
            }
        }

        /// <summary>
        /// Gets the number of print pages
        /// </summary>
        public int PrintPageCount
        {
            get
            {
                return this.printPageCount;
            }
            internal set
            {
                this.printPageCount = value;
            }
        }
    }
}
