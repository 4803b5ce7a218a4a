/*
 * Event data for validating a form field widget. IsValid starts true and changes only when a
 * handler writes it, so with no handler it stays true.
 */
using System;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class FieldValidateEventArgs : EventArgs
    {
        private GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget;

        private bool isValid;

        internal FieldValidateEventArgs(GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget)
        {
            this.fieldWidget = fieldWidget;
            this.isValid = true;
        }

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
            set
            {
                this.isValid = value;
            }
        }

        public GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget FieldWidget
        {
            get
            {
                return this.fieldWidget;
            }
        }

        /// <summary>
        /// Field and Page are read through the widget each time; a null widget makes them throw
        /// NullReferenceException.
        /// </summary>
        public PDFField Field
        {
            get
            {
                return this.fieldWidget.Field;
            }
        }

        public PDFPage Page
        {
            get
            {
                return this.fieldWidget.Page;
            }
        }
    }
}
