/*
 * Event data pairing the clicked annotation with the mouse button, both fixed at construction and
 * read-only to handlers.
 */
using GARSALIX.Components.PDFView4NET.Annotations;
using System;
using System.Windows.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class AnnotationClickEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        /// <summary>
        /// The button value is kept as passed in; MouseButtons is a flags enum, so it can combine
        /// several buttons.
        /// </summary>
        private MouseButtons mouseButton;

        internal AnnotationClickEventArgs(PDFAnnotation annotation, MouseButtons button)
        {
            this.annotation = annotation;
            this.mouseButton = button;
        }

        public PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
            }
        }

        public MouseButtons MouseButton
        {
            get
            {
                return this.mouseButton;
            }
        }
    }
}
