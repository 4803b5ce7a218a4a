/*
 * A content item of a given kind that pairs a GDI+ path with an interpreter graphics state,
 * holding both by reference.
 */
using App.Buffering;
using Cloning;

namespace ColorSpaces
{
    class PathItem : ContentItem
    {
        private System.Drawing.Drawing2D.GraphicsPath path;
        private ContentInterpreterGraphicsState state;

        internal PathItem()
        {
        }

        internal PathItem(ContentItemKind kind, System.Drawing.Drawing2D.GraphicsPath path, ContentInterpreterGraphicsState state) : base(kind)
        {
            this.path = path;
            this.state = state;
        }
    }
}
