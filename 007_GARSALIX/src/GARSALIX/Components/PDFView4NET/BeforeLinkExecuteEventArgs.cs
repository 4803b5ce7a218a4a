/*
 * Event data for a link annotation with a Cancel flag. Cancel starts false, and since it is a
 * plain field, the last handler to write it decides its value.
 */
using System;
using GARSALIX.Components.PDFView4NET.Annotations;

namespace GARSALIX.Components.PDFView4NET
{
    public class BeforeLinkExecuteEventArgs : EventArgs
    {
        private PDFLinkAnnotation link;

        private bool cancel;

        internal BeforeLinkExecuteEventArgs(PDFLinkAnnotation link)
        {
            this.link = link;
            this.cancel = false;
        }

        public PDFLinkAnnotation Link
        {
            get
            {
                return this.link;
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
    }
}
