/*
 * Event data for editing a form field widget; AllowEdit starts true and stays so unless a handler
 * sets it false.
 */
using System;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class FieldEditEventArgs : EventArgs
    {
        private GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget;

        private bool allowEdit;

        internal FieldEditEventArgs(GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget)
        {
            this.fieldWidget = fieldWidget;
            this.allowEdit = true;
        }

        public bool AllowEdit
        {
            get
            {
                return this.allowEdit;
            }
            set
            {
                this.allowEdit = value;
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
        /// Field and Page are fetched from the widget on each read rather than stored, so they
        /// follow the widget's current values.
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
