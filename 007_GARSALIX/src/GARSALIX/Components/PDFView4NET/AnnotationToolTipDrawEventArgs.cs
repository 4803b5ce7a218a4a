/*
 * Event data for drawing an annotation tooltip. It carries the annotation, the bounds, the
 * Graphics to draw on, the Font and the tooltip text, all fixed by the internal constructor and
 * read-only.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AnnotationToolTipDrawEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        /// <summary>
        /// Rectangle is a struct, so Bounds hands out a copy.
        /// </summary>
        private Rectangle bounds;

        /// <summary>
        /// Graphics and Font are stored as the references passed in, so drawing or disposing
        /// through them acts on the caller's objects.
        /// </summary>
        private System.Drawing.Graphics graphics;

        private Font font;

        private string toolTipText;

        internal AnnotationToolTipDrawEventArgs(PDFAnnotation annotation, Rectangle bounds, System.Drawing.Graphics g, Font font, string text)
        {
            this.annotation = annotation;
            this.bounds = bounds;
            this.graphics = g;
            this.font = font;
            this.toolTipText = text;
        }

        public PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
        }

        public System.Drawing.Graphics Graphics
        {
            get
            {
                return this.graphics;
            }
        }

        public Font Font
        {
            get
            {
                return this.font;
            }
        }

        public string ToolTipText
        {
            get
            {
                return this.toolTipText;
            }
        }
    }
}
