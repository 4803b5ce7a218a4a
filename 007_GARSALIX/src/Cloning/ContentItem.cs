using App.Buffering;
using System;

namespace Cloning
{
    partial class ContentItem : IDisposable
    {
        /// <summary>
        /// Kind tells which subclass data this item carries, for example a path, an image or a
        /// marker.
        /// </summary>
        private ContentItemKind kind;
        private bool released;

        internal ContentItem()
        {
        }

        internal ContentItem(ContentItemKind kind)
        {
            this.kind = kind;
        }

        /// <summary>
        /// Dispose hands its cleanup to ReleaseResources.
        /// </summary>
        public void Dispose()
        {
            this.ReleaseResources();
        }

        /// <summary>
        /// An item holds nothing to release; items with resources override this.
        /// </summary>
        protected virtual void ReleaseResources()
        {
        }
    }
}
