/*
 * Event data bundling a clicked bookmark with the mouse button and the click location, all set by
 * the internal constructor and read-only to handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class BookmarkClickEventArgs : EventArgs
    {
        private PDFBookmark bookmark;

        private MouseButtons mouseButton;

        /// <summary>
        /// Location is a Point struct, so the getter returns a copy of the stored value.
        /// </summary>
        private Point location;

        internal BookmarkClickEventArgs(PDFBookmark bookmark, MouseButtons button, Point location)
        {
            this.bookmark = bookmark;
            this.mouseButton = button;
            this.location = location;
        }

        public PDFBookmark Bookmark
        {
            get
            {
                return this.bookmark;
            }
        }

        public MouseButtons MouseButton
        {
            get
            {
                return this.mouseButton;
            }
        }

        public Point Location
        {
            get
            {
                return this.location;
            }
        }
    }
}
