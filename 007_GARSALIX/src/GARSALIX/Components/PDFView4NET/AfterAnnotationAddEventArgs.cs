/*
 * Event data holding the annotation given to the internal constructor; handlers read it through
 * Annotation and cannot replace it.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterAnnotationAddEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        internal AfterAnnotationAddEventArgs(PDFAnnotation annotation)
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
