/*
 * Event data exposing the annotation passed to its internal constructor through a get-only
 * Annotation property, so handlers can inspect it but not swap it.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterAnnotationResizeEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        internal AfterAnnotationResizeEventArgs(PDFAnnotation annotation)
        {
            this.annotation = annotation;
        }

        public PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
            }
        }
    }
}
