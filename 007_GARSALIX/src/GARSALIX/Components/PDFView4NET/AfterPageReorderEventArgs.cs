/*
 * Event data holding a page-number array; Pages returns the stored array itself, so a handler that
 * edits it changes it.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterPageReorderEventArgs : EventArgs
    {
        private int[] pages;

        internal AfterPageReorderEventArgs(int[] pages)
        {
            this.pages = pages;
        }

        public int[] Pages
        {
            get
            {
                return this.pages;
            }
        }
    }
}
