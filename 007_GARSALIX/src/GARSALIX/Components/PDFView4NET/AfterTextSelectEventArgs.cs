/*
 * Event data carrying the PDFTextSelection passed to its internal constructor, returned unchanged
 * by TextSelection, including null if null was passed.
 */
using System;
using GARSALIX.Components.PDFView4NET.Text;

namespace GARSALIX.Components.PDFView4NET
{
    public class AfterTextSelectEventArgs : EventArgs
    {
        private PDFTextSelection textSelection;

        internal AfterTextSelectEventArgs(PDFTextSelection textSelection)
        {
            this.textSelection = textSelection;
        }

        public PDFTextSelection TextSelection
        {
            get
            {
                return this.textSelection;
            }
        }
    }
}
