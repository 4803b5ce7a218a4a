/*
 * Event data that hands handlers the annotation passed at construction. The field is read-only
 * from outside, and only this assembly can create instances.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterAnnotationMoveEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        internal AfterAnnotationMoveEventArgs(PDFAnnotation annotation)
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
