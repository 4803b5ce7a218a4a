/*
 * Event data for a click on a form field widget. It stores the widget, mouse button and mouse
 * position, and derives Field and Page from the widget on every read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class FieldClickEventArgs : EventArgs
    {
        private GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget;

        private MouseButtons mouseButton;

        private Point mousePosition;

        internal FieldClickEventArgs(GARSALIX.Components.PDFView4NET.Forms.PDFFieldWidget fieldWidget, MouseButtons button, Point mousePosition)
        {
            this.fieldWidget = fieldWidget;
            this.mouseButton = button;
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
        /// Field and Page are not stored; each read goes through fieldWidget. With a null widget
        /// these getters throw NullReferenceException, while FieldWidget just returns null.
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

        public MouseButtons MouseButton
        {
            get
            {
                return this.mouseButton;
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
