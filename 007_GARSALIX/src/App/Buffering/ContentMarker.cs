/*
 * A content item that carries only a kind, set through SetKind, with no payload.
 */
using App.Digest;
using ColorSpaces;
using Annotations;
using App.Buffering;
using System.Drawing.Drawing2D;

namespace App.Buffering
{
    class ContentMarker : Cloning.ContentItem
    {
        internal ContentMarker(ContentItemKind kind)
        {
            this.SetKind(kind);
        }
    }
}
