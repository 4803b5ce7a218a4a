/*
 * Event data with the annotation and the mouse position, both set once by the internal constructor
 * and exposed read-only.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AnnotationContextMenuEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        /// <summary>
        /// Point is a struct, so the getter returns a copy and handlers cannot move the stored
        /// position.
        /// </summary>
        private Point mousePosition;

        internal AnnotationContextMenuEventArgs(PDFAnnotation annotation, Point mousePosition)
        {
            this.annotation = annotation;
            this.mousePosition = mousePosition;
        }

        public PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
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
