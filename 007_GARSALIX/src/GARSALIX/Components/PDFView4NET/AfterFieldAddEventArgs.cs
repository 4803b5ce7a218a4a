/*
 * Event data carrying the form field passed to its internal constructor, exposed read-only through
 * Field.
 */
using System;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterFieldAddEventArgs : EventArgs
    {
        private PDFField field;

        internal AfterFieldAddEventArgs(PDFField field)
        {
            this.field = field;
        }

        public PDFField Field
        {
            get
            {
                return this.field;
            }
        }
    }
}
