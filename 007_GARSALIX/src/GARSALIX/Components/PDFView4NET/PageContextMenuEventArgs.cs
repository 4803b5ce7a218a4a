/*
 * Event data for a page context menu, holding the page number and the mouse position, both set by
 * the internal constructor and read-only.
 */
using System;
using System.Drawing;

namespace GARSALIX.Components.PDFView4NET
{
    public class PageContextMenuEventArgs : EventArgs
    {
        private int pageNumber;

        private Point mousePosition;

        internal PageContextMenuEventArgs(int pageNumber, Point mousePosition)
        {
            this.pageNumber = pageNumber;
            this.mousePosition = mousePosition;
        }

        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
        }

        public Point MousePosition
        {
            get
            {
                return this.mousePosition;
            }
        }
    }
}
