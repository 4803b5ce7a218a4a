/*
 * Draws a translucent selection box with eight square handles over a PDF page view and lets it be
 * dragged to move or resize it. A left press calls BeginResize, which captures the mouse, records
 * the press point in screen coordinates and picks the edges to track from the handle under the
 * cursor. Each mouse move applies the screen delta since the previous move to Left, Top, Width or
 * Height, and mouse up releases capture and reports the edges through OnResizeEnd. OnResize keeps
 * the handle rectangles in step with the size, and painting and hit testing both read those
 * rectangles.
 */
using System.Drawing;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Forms;

namespace AnnotationPopups
{
    /// <summary>
    /// The IPdfFieldControl members at the end return no widget and no description; only
    /// SetReadOnly has an effect, by disabling the control.
    /// </summary>
    internal class ResizeOverlay : Control, IPdfFieldControl
    {
        /// <summary>
        /// Side length in pixels of each square handle; OnResize subtracts it so the right and
        /// bottom handles lie fully inside the control.
        /// </summary>
        private int markerWidth = 5;
        private int markerHeight = 5;
        /// <summary>
        /// Set by BeginResize and cleared on mouse up; while it is set, mouse moves change the
        /// bounds instead of updating the cursor.
        /// </summary>
        private bool dragging;
        /// <summary>
        /// Flags of the edges being dragged; zero means no handle was hit and the whole overlay
        /// moves. The flags can flip mid-drag when an edge crosses its opposite.
        /// </summary>
        private ResizeEdge trackingMarkers;
        /// <summary>
        /// Kept in screen coordinates because Left and Top change during the drag, so client
        /// coordinates of the same mouse position would drift with the control.
        /// </summary>
        private Point lastClickPoint;
        private Rectangle bottomLeft;
        private Rectangle bottomMiddle;
        private Rectangle bottomRight;
        private Rectangle middleRight;
        private Rectangle topLeft;
        private Rectangle topMiddle;
        private Rectangle topRight;
        private Rectangle middleLeft;
        private bool changeInProgress;

        internal ResizeOverlay()
        {
            // SupportsTransparentBackColor only works together with UserPaint, which lets the
            // Transparent back color below take effect; ResizeRedraw repaints the handles after
            // each size change, and the double-buffer flags reduce flicker while dragging.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
            BackColor = Color.Transparent;

            // Every handle starts at the origin; OnResize moves all but the top-left one into
            // place once the control gets a size.
            this.topLeft = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.topMiddle = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.topRight = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.middleLeft = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.middleRight = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.bottomLeft = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.bottomMiddle = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.bottomRight = new Rectangle(0, 0, this.markerWidth, this.markerHeight);
            this.trackingMarkers = 0;
        }

        public void SetSelected(bool selected)
        {
            this.changeInProgress = selected;
        }

        /// <summary>
        /// Middle handles are centred with (size - marker) / 2 and far handles sit at size -
        /// marker. For a 100 by 60 control, topMiddle.X is 47, topRight.X is 95, middleLeft.Y is 27
        /// and bottomRight lands at (95, 55).
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            this.topMiddle.X = (this.Width - this.markerWidth) / 2;

            this.topRight.X = this.Width - this.markerWidth;

            this.middleLeft.Y = (this.Height - this.markerHeight) / 2;

            this.middleRight.X = this.Width - this.markerWidth;
            this.middleRight.Y = (this.Height - this.markerHeight) / 2;

            this.bottomLeft.Y = this.Height - this.markerHeight;

            this.bottomMiddle.X = (this.Width - this.markerWidth) / 2;
            this.bottomMiddle.Y = this.Height - this.markerHeight;

            this.bottomRight.X = this.Width - this.markerWidth;
            this.bottomRight.Y = this.Height - this.markerHeight;

            base.OnResize(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The highlight is filled first so the border and handles are drawn on top of it.
            this.DrawHighlight(e.Graphics);
            this.DrawHandles(e.Graphics);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button starts a drag; other buttons just reach the base handler.
            if (e.Button == MouseButtons.Left)
                this.BeginResize(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.dragging)
            {
                // Converted to screen coordinates to match lastClickPoint, so the delta is the
                // movement since the previous move, not since the press.
                Point currentMousePosition = this.PointToScreen(e.Location);
                int deltaX = currentMousePosition.X - this.lastClickPoint.X;
                int deltaY = currentMousePosition.Y - this.lastClickPoint.Y;

                // With no edge flags the whole overlay moves. A move right or down goes ahead only
                // if the far edge stays inside the parent page view's client area, while moves
                // left or up are not limited. With Left 500, Width 100 and a client width of 610,
                // a delta of +20 gives 620, which is not below 610, so Left stays put.
                if (this.trackingMarkers == 0) // move
                {
                    PDFPageView pageView = this.Parent as PDFPageView;
                    if ((this.Left + this.Width + deltaX < pageView.ClientRectangle.Width) || (deltaX < 0))
                        this.Left += deltaX;
                    if ((this.Top + this.Height + deltaY < pageView.ClientRectangle.Height) || (deltaY < 0))
                        this.Top += deltaY;
                }

                // Dragging the left edge moves Left and shrinks Width by the same delta so the
                // right side holds still. If the width falls below 1 while moving right, Width
                // becomes its absolute value, or 1 when it is exactly 0, and tracking switches
                // from Left to Right. For example, Width 10 with deltaX 15 gives -5, so Width is
                // set to 5 and the right edge is tracked from then on.
                if ((this.trackingMarkers & ResizeEdge.Left) == ResizeEdge.Left)
                {
                    this.Left += deltaX;
                    int width = this.Width - deltaX;
                    if ((width < 1) && (deltaX > 0))
                    {
                        if (width == 0)
                            width = 1;
                        else if (width < 0)
                            width = -width;

                        this.trackingMarkers &= ~ResizeEdge.Left;
                        this.trackingMarkers |= ResizeEdge.Right;
                    }
                    this.Width = width;
                }

                // Vertical counterpart of the left edge: Top moves with the delta, Height shrinks
                // by it, and a height below 1 while moving down flips tracking from Top to Bottom.
                if ((this.trackingMarkers & ResizeEdge.Top) == ResizeEdge.Top)
                {
                    this.Top += deltaY;
                    int height = this.Height - deltaY;
                    if ((height < 1) && (deltaY > 0))
                    {
                        if (height == 0)
                            height = 1;
                        else if (height < 0)
                            height = -height;

                        this.trackingMarkers &= ~ResizeEdge.Top;
                        this.trackingMarkers |= ResizeEdge.Bottom;
                    }
                    this.Height = height;
                }

                // The right edge changes only Width; a width below 1 while moving left is made
                // positive (or 1) and tracking flips to Left. Width 4 with deltaX -6 gives -2,
                // stored as 2.
                if ((this.trackingMarkers & ResizeEdge.Right) == ResizeEdge.Right)
                {
                    int width = this.Width + deltaX;
                    if ((width < 1) && (deltaX < 0))
                    {
                        if (width == 0)
                            width = 1;
                        else if (width < 0)
                            width = -width;

                        this.trackingMarkers &= ~ResizeEdge.Right;
                        this.trackingMarkers |= ResizeEdge.Left;
                    }
                    this.Width = width;
                }

                // Vertical counterpart of the right edge, flipping to Top when the height falls
                // below 1 while moving up.
                if ((this.trackingMarkers & ResizeEdge.Bottom) == ResizeEdge.Bottom)
                {
                    int height = this.Height + deltaY;
                    if ((height < 1) && (deltaY < 0))
                    {
                        if (height == 0)
                            height = 1;
                        else if (height < 0)
                            height = -height;

                        this.trackingMarkers &= ~ResizeEdge.Bottom;
                        this.trackingMarkers |= ResizeEdge.Top;
                    }
                    this.Height = height;
                }

                // Updated on every move so the next move yields only its own increment.
                this.lastClickPoint = currentMousePosition;
            }
            else
            {
                // When not dragging, the cursor shows which handle a press would grab.
                this.Cursor = this.GetCursor(e.Location);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (this.dragging)
            {
                this.dragging = false;
                // Releases the capture taken in BeginResize; OnResizeEnd receives the edge flags
                // as they stand after any flips, and they are cleared only afterwards.
                this.Capture = false;
                this.OnResizeEnd(this.trackingMarkers);
                this.trackingMarkers = 0;
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Overridable hooks with empty bodies here, called with the edge flags at the start and
        /// end of each drag.
        /// </summary>
        protected virtual void OnResizeStart(ResizeEdge trackingMarkers)
        {
        }

        protected virtual void OnResizeEnd(ResizeEdge trackingMarkers)
        {
        }

        protected virtual void DrawHighlight(System.Drawing.Graphics graphics)
        {
            // Yellow at alpha 64 of 255, so the page stays visible through the box.
            Color shapeColor = Color.FromArgb(64, Color.Yellow);
            SolidBrush brush = new SolidBrush(shapeColor);
            graphics.FillRectangle(brush, ClientRectangle);
            brush.Dispose();
        }

        protected virtual void DrawHandles(System.Drawing.Graphics graphics)
        {
            // Width - 1 and Height - 1 because a one-pixel pen draws its right and bottom lines on
            // those coordinates, keeping the border inside the client area.
            graphics.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.topLeft);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.topMiddle);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.topRight);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.middleLeft);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.middleRight);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.bottomLeft);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.bottomMiddle);
            graphics.FillRectangle(System.Drawing.Brushes.Black, this.bottomRight);
        }

        /// <summary>
        /// The checks run from corners to middles with no early exit, so the last matching handle
        /// wins. On a control 5 pixels wide and tall enough to keep the middle handles apart,
        /// topLeft, topMiddle and topRight all sit at X 0, and the cursor is SizeNS. A point on no
        /// handle gets SizeAll.
        /// </summary>
        private Cursor GetCursor(System.Drawing.Point currentPosition)
        {
            Cursor currentCursor = Cursors.SizeAll;
            if (this.topLeft.Contains(currentPosition) || this.bottomRight.Contains(currentPosition))
                currentCursor = Cursors.SizeNWSE;

            if (this.topRight.Contains(currentPosition) || this.bottomLeft.Contains(currentPosition))
                currentCursor = Cursors.SizeNESW;

            if (this.topMiddle.Contains(currentPosition) || this.bottomMiddle.Contains(currentPosition))
                currentCursor = Cursors.SizeNS;

            if (this.middleLeft.Contains(currentPosition) || this.middleRight.Contains(currentPosition))
                currentCursor = Cursors.SizeWE;

            return currentCursor;
        }

        /// <summary>
        /// Same last-match-wins order as GetCursor; on a 5-pixel-wide control the top handles
        /// coincide and topRight, checked last of them, yields Top and Right. A point on no handle
        /// returns zero, which OnMouseMove treats as a move.
        /// </summary>
        private ResizeEdge GetTrackingMarkers(System.Drawing.Point currentPosition)
        {
            ResizeEdge result = 0;

            if (this.topLeft.Contains(currentPosition)) // resize top left diagonal
                result = ResizeEdge.Top | ResizeEdge.Left;

            if (this.topMiddle.Contains(currentPosition))// resize top
                result = ResizeEdge.Top;

            if (this.topRight.Contains(currentPosition))// resize top right diagonal
                result = ResizeEdge.Top | ResizeEdge.Right;

            if (this.middleLeft.Contains(currentPosition)) // resize left
                result = ResizeEdge.Left;

            if (this.middleRight.Contains(currentPosition)) // resize right
                result = ResizeEdge.Right;

            if (this.bottomLeft.Contains(currentPosition)) // resize bottom left diagonal
                result = ResizeEdge.Bottom | ResizeEdge.Left;

            if (this.bottomMiddle.Contains(currentPosition)) // resize bottom
                result = ResizeEdge.Bottom;

            if (this.bottomRight.Contains(currentPosition)) // resize bottom right diagonal
                result = ResizeEdge.Bottom | ResizeEdge.Right;

            return result;
        }

        /// <summary>
        /// Reachable from other classes in the assembly as well as from OnMouseDown. lastClickPoint
        /// must be set before a captured mouse move arrives, and OnResizeStart sees the edges
        /// already chosen.
        /// </summary>
        internal void BeginResize(System.Drawing.Point point)
        {
            this.dragging = true;
            this.Cursor = this.GetCursor(point);
            this.Capture = true;
            // lastClickPoint is used to store last position of the mouse cursor
            this.lastClickPoint = this.PointToScreen(point);
            // trackingMarkers stores the marker that is being tracked
            this.trackingMarkers = this.GetTrackingMarkers(point);
            // notify that the resize has started
            this.OnResizeStart(this.trackingMarkers);
        }


        public PDFFieldWidget FieldWidget
        {
            get { return null; }
        }

        public string GetDescription()
        {
            return "";
        }

        /// <summary>
        /// A disabled WinForms control receives no mouse input, so a read-only overlay cannot be
        /// dragged.
        /// </summary>
        public void SetReadOnly(bool value)
        {
            Enabled = !value;
        }

        public string GetValue()
        {
            return GetDescription();
        }
    }
}
