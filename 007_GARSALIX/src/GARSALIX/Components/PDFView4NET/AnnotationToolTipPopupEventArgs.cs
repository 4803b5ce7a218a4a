/*
 * Event data for showing an annotation tooltip. The annotation is read-only, while Cancel and
 * ToolTipSize start at the values passed to the constructor and handlers can change them.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AnnotationToolTipPopupEventArgs : EventArgs
    {
        private PDFAnnotation annotation;

        private bool cancel;

        /// <summary>
        /// Size is a struct, so a handler must assign a whole new Size; editing the returned copy
        /// changes nothing.
        /// </summary>
        private Size toolTipSize;

        internal AnnotationToolTipPopupEventArgs(PDFAnnotation annotation, bool cancel, Size toolTipSize)
        {
            this.annotation = annotation;
            this.cancel = cancel;
            this.toolTipSize = toolTipSize;
        }

        public PDFAnnotation Annotation
        {
            get
            {
                return this.annotation;
            }
        }

        public bool Cancel
        {
            get
            {
                return this.cancel;
            }
            set
            {
                this.cancel = value;
            }
        }

        public Size ToolTipSize
        {
            get
            {
                return this.toolTipSize;
            }
            set
            {
                this.toolTipSize = value;
            }
        }
    }
}
