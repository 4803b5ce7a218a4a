/*
 * Holds what is needed to draw a list of content items with GDI+: the items, held by reference, a
 * quality flag, an annotation flag and an empty stack for saved Graphics states. The constructor
 * takes width and height but keeps only the items and the two flags. graphics, origin, scale and
 * printing keep their default values. Dispose only sets the disposed flag.
 */
using Annotations;
using Encoding.Tables;
using Cloning;
using App.Buffering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Drawing.Drawing2D;

namespace Encoding.Tables
{
    class RenderContext : IDisposable
    {
        private System.Collections.Generic.List<ContentItem> items;

        private bool highQuality;
        private bool renderAnnotations;
        private bool printing;
        private System.Drawing.Graphics graphics;
        private System.Collections.Generic.Stack<GraphicsState> graphicsStates;

        private ColorSpaces.Point origin;
        private ColorSpaces.Point scale;

        private bool disposed;

        public RenderContext(System.Collections.Generic.List<ContentItem> items, double width, double height, bool highQuality, bool renderAnnotations)
        {
            this.renderAnnotations = renderAnnotations;
            this.highQuality = highQuality;
            this.items = items;
            this.graphicsStates = new System.Collections.Generic.Stack<GraphicsState>();
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }
    }
}
