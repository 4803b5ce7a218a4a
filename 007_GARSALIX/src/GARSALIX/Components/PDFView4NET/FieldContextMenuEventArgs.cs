/*
 * Event data for a context menu on a form field widget, holding the widget and the mouse position;
 * Field and Page are read from the widget each time.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class FieldContextMenuEventArgs : EventArgs
    {
        private GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget;

        private Point mousePosition;

        internal FieldContextMenuEventArgs(GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget, Point mousePosition)
        {
            this.fieldWidget = fieldWidget;
            this.mousePosition = mousePosition;
        }

        public GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget FieldWidget
        {
            get
            {
                return this.fieldWidget;
            }
        }

        /// <summary>
        /// With a null widget these two getters throw NullReferenceException; FieldWidget and
        /// MousePosition still work.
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

        public Point MousePosition
        {
            get
            {
                return this.mousePosition;
            }
        }
    }
}
