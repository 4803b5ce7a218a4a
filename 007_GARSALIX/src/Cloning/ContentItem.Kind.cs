using App.Buffering;

namespace Cloning
{
    partial class ContentItem
    {
        internal void SetKind(ContentItemKind kind)
        {
            this.kind = kind;
        }
    }
}
