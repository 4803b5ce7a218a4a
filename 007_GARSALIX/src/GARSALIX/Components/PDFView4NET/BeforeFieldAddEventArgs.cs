/*
 * Event data holding the form field passed to the internal constructor and a Cancel flag that
 * starts false and stays settable by every handler in turn.
 */
using System;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class BeforeFieldAddEventArgs : EventArgs
    {
        private PDFField field;

        private bool cancel;

        internal BeforeFieldAddEventArgs(GARSALIX.Components.PDFView4NET.Forms.PDFField field)
        {
            this.field = field;
            this.cancel = false;
        }

        public PDFField Field
        {
            get
            {
                return this.field;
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
