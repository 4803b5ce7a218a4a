/*
 * Event data describing a page reorder: the page array, the insert position and a Cancel flag that
 * starts false. Pages and InsertPosition are get-only, but Pages returns the stored array, so its
 * contents can still be changed.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class BeforePageReorderEventArgs : EventArgs
    {
        private bool cancel;

        private int insertPosition;

        private int[] pages;

        internal BeforePageReorderEventArgs(int[] pages, int position)
        {
            this.pages = pages;
            this.insertPosition = position;
            this.cancel = false;
        }

        public int[] Pages
        {
            get
            {
                return this.pages;
            }
        }

        public int InsertPosition
        {
            get
            {
                return this.insertPosition;
            }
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
    }
}
