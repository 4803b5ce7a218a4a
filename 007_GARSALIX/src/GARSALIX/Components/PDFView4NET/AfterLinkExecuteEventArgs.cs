/*
 * Event data carrying the link annotation passed to its internal constructor; Link returns that
 * same reference to handlers.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterLinkExecuteEventArgs : EventArgs
    {
        private PDFLinkAnnotation link;

        internal AfterLinkExecuteEventArgs(PDFLinkAnnotation link)
        {
            this.link = link;
        }

        public PDFLinkAnnotation Link
        {
            get
            {
                return this.link;
            }
        }
    }
}
