/*
 * Event data for a page click, fixed at construction: the page number, the mouse button, a
 * PDFPoint and a control Point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GARSALIX.Components.PDFView4NET
{
    public class PageClickEventArgs : EventArgs
    {
        private int pageNumber;

        private MouseButtons mouseButton;

        private PDFPoint pdfPoint;

        /// <summary>
        /// Both points are kept as given; this class does no conversion between PDF and control
        /// coordinates.
        /// </summary>
        private Point controlPoint;

        internal PageClickEventArgs(int pageNumber, MouseButtons button, PDFPoint pdfPoint, Point controlPoint)
        {
            this.pageNumber = pageNumber;
            this.mouseButton = button;
            this.pdfPoint = pdfPoint;
            this.controlPoint = controlPoint;
        }

        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
        }

        public MouseButtons MouseButton
        {
            get
            {
                return this.mouseButton;
            }
        }

        public PDFPoint PDFPoint
        {
            get
            {
                return this.pdfPoint;
            }
        }

        public Point ControlPoint
        {
            get
            {
                return this.controlPoint;
            }
        }
    }
}
