/*
 * Event data carrying a single bookmark, set by the internal constructor and read through the
 * get-only Bookmark property.
 */
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class BookmarkEventArgs : EventArgs
    {
        private PDFBookmark bookmark;

        internal BookmarkEventArgs(PDFBookmark bookmark)
        {
            this.bookmark = bookmark;
        }

        public PDFBookmark Bookmark
        {
            get
            {
                return this.bookmark;
            }
        }
    }
}
