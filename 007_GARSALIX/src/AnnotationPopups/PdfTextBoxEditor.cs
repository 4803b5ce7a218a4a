/*
 * Edits a PDF text box form field in place. The characters live in textBuffer. SplitLines breaks
 * them into lines, wrapped by the form font when the field is multiline, and Render paints the
 * visible lines as glyph outlines through an off-screen bitmap. Drawing is also what fills
 * lineBaselines and glyphPositions, which mouse hit-testing and caret placement then read, so
 * after an edit the code first renders into a throwaway 1×1 bitmap to refresh those tables, then
 * places the caret, then renders to the screen. The key handlers keep caretIndex and a signed
 * selection in step with the buffer and write the text back to the field. OnFieldWidgetChanged
 * loads font, size, colors, border and rotation from the widget's dictionary and assigns the text
 * last, so the first wrap already sees those settings.
 */
namespace AnnotationPopups
{
    using ViewerRendering;
    using GARSALIX.Components.PDFEngine;
    using GARSALIX.Components.PDFEngine.PDFObjects;
    using GARSALIX.Components.PDFView4NET;
    using GARSALIX.Components.PDFView4NET.Forms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Every size, angle, font and color used below comes from FormFieldControl members such as
    /// Dimensions (in points), Scale, Spacing, SweepAngle, FormFont and the border properties.
    /// Pixel and point values are converted with the factor Scale × Spacing / 72.
    /// </summary>
    internal class PdfTextBoxEditor : FormFieldControl, IPdfFieldControl
    {
        // Fields
        private double lineSpacing;
        /// <summary>
        /// Index of the first line that is drawn. Lines above it are scrolled out and get a -1
        /// entry in lineBaselines, and glyphPositions is indexed relative to this value.
        /// </summary>
        private int firstVisibleLine;
        /// <summary>
        /// Raised on focus loss outside a Tab validation, and after a Tab that passed validation.
        /// The first PointerStateEventArgs flag is true only in the Tab case, and the second
        /// carries whether Tab went backward.
        /// </summary>
        private EventHandler<PointerStateEventArgs> editCommitted;
        /// <summary>
        /// Caret position as a character offset into textBuffer. Line and column are derived from
        /// it by summing line lengths in GetCaretLineColumn.
        /// </summary>
        private int caretIndex;
        /// <summary>
        /// Anchor of the selection, paired with a signed selectionLength. A negative length means
        /// the selected characters run leftward from the anchor, so start 5 with length -2 covers
        /// offsets 3 and 4. Handlers turn it into a positive length before cutting text.
        /// </summary>
        private int selectionStart;
        /// <summary>
        /// Zero means no selection. Whenever a selection is cleared, this value and selectionStart
        /// are zeroed together.
        /// </summary>
        private int selectionLength;
        /// <summary>
        /// Horizontal shift per line in control pixels. ResetLineOffsets sets every entry from the
        /// border width, and EnsureCaretVisible moves them all by the same amount to scroll
        /// sideways. DrawLines shifts the text by the first entry only, while GetCaretLocation adds
        /// the caret line's own entry.
        /// </summary>
        private double[] lineOffsets;
        private double bottomMargin;
        /// <summary>
        /// The text split into lines. Their lengths are treated as consecutive spans of textBuffer,
        /// so the sum of the lengths before a line is that line's start offset. A wrapped line may
        /// keep its trailing '\r', which End, Up and Down allow for.
        /// </summary>
        private List<string> lines;
        /// <summary>
        /// One list per drawn line, in points, holding the x boundary before each character plus
        /// one after the last. A click between entries j and j+1 therefore falls on character j.
        /// The lists are rebuilt by every render.
        /// </summary>
        private List<List<double>> glyphPositions;
        /// <summary>
        /// Baseline band position in points, measured up from the control's bottom, with one entry
        /// for each line up to the last drawn one. -1 marks lines scrolled above firstVisibleLine.
        /// The entries are rebuilt by every render.
        /// </summary>
        private List<double> lineBaselines;
        /// <summary>
        /// Selects font wrapping in SplitLines and enables Up, Down, Enter and vertical scrolling.
        /// </summary>
        private bool multiline;
        /// <summary>
        /// The edited text. When it is set through Text, each line break is stored as a single
        /// '\r'.
        /// </summary>
        private StringBuilder textBuffer;

        // Methods
        [DllImport("user32.dll")]
        public static extern int CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);
        [DllImport("user32.dll")]
        public static extern int ShowCaret(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern int SetCaretPos(int X, int Y);
        [DllImport("user32.dll")]
        public static extern int DestroyCaret();
        [DllImport("user32.dll")]
        public static extern short GetKeyState(short KeyCode);
        // The caret calls above exist only in Windows' user32; Mono's Windows Forms has no caret API.
        private static readonly bool systemCaret = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Starts with an empty single-line layout. multiline is still false here, so SplitLines
        /// adds just one empty line, and glyphPositions gets one list holding a 0.0 boundary so
        /// GetCaretLocation and hit-testing have an entry before the first render.
        /// </summary>
        public PdfTextBoxEditor()
        {
            // Render already paints through its own off-screen image; under Mono the framework's
            // double buffer leaves that image off the screen.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            this.textBuffer = new StringBuilder();
            this.lines = new List<string>();
            this.selectionStart = 0;
            this.selectionLength = 0;
            // Line pitch is the font size times this factor, so 12 pt text gets 14.4 pt lines.
            this.lineSpacing = 1.200000047683716;
            this.SplitLines();
            // One left offset of 2 until ResetLineOffsets sizes the array to the line count.
            this.lineOffsets = new double[] { 2.0 };
            this.glyphPositions = new List<List<double>>();
            this.glyphPositions.Add(new List<double>());
            this.glyphPositions[0].Add(0.0);
            this.lineBaselines = new List<double>();
            this.Cursor = Cursors.IBeam;
            this.ImeMode = ImeMode.Inherit;
        }

        public void AddEditCommitted(EventHandler<PointerStateEventArgs> handler)
        {
            this.editCommitted += handler;
        }

        public void RemoveEditCommitted(EventHandler<PointerStateEventArgs> handler)
        {
            this.editCommitted -= handler;
        }

        /// <summary>
        /// Yields null when the widget's field is some other kind of field.
        /// </summary>
        public PDFTextBoxField Field => (this.FieldWidget.Field as PDFTextBoxField);

        /// <summary>
        /// Set-only. Setting it does not re-split the text; the next SplitLines call applies it,
        /// which is why OnFieldWidgetChanged sets it before assigning Text.
        /// </summary>
        public bool Multiline { set => this.multiline = value; }
        /// <summary>
        /// Whole lines that fit in the height, never fewer than 1. Example: a height of 30 pt with
        /// a 12 pt font gives 30 / 14.4 = 2.08, so 2.
        /// </summary>
        public int GetVisibleLineCount()
        {
            var dimensions = this.Dimensions;
            int count = (int)Math.Floor(dimensions.Height / this.GetLineHeight());
            return ((count > 0) ? count : 1);
        }

        public override string Text
        {
            get => this.textBuffer.ToString();
            // CRLF is replaced before LF, so a CRLF pair becomes one '\r' rather than two. The
            // caret and selection are left as they were; OnKeyPress clamps the caret before it
            // inserts.
            set
            {
                string str = value.Replace("\t", "    ");
                str = str.Replace("\r\n", "\r");
                str = str.Replace("\n", "\r");
                // Clears and refills the same StringBuilder, so the instance returned by
                // GetTextBuffer stays current.
                this.textBuffer.Remove(0, this.textBuffer.Length);
                this.textBuffer.Append(str);
                this.SplitLines();
                base.Refresh();
            }
        }

        public StringBuilder GetTextBuffer() => this.textBuffer;
        /// <summary>
        /// Returns the first line's baseline position in points, measured up from the bottom.
        /// Multiline text starts one line height plus 2 below the top. Single-line text is centered
        /// on the font ascent, given in thousandths of an em, and cap height is used when the
        /// ascent is below 100. Example: height 20, ascent 800, size 12 gives 9.6, so (20 − 9.6) /
        /// 2 = 5.2. A negative result becomes 1.
        /// </summary>
        public double GetTextTopOffset()
        {
            double offset = 0.0;
            if (this.multiline)
            {
                offset = (((this.Dimensions.Height - 2f) - this.GetLineHeight()));
            }
            else
            {
                double ascent = this.FormFont.Ascent;
                if (ascent < 100.0)
                    ascent = this.FormFont.CapHeight;
                offset = ((this.Dimensions.Height - ((ascent * this.FontSize) / 1000.0)) / 2.0);
            }
            if (offset < 0.0)
                offset = 1.0;
            return offset;
        }

        public double GetLineHeight() => (this.FontSize * this.lineSpacing);

        /// <summary>
        /// Line height converted from points to control pixels and rounded to the nearest pixel.
        /// Example: 14.4 pt with Scale 1 and Spacing 96 gives 19.2, so 19.
        /// </summary>
        public int GetLineHeightPixels() => (int)((((this.GetLineHeight() * this.Scale) * this.Spacing) / 72.0) + 0.5);

        /// <summary>
        /// The caret is one pixel wide and one line tall, or one line wide and one pixel tall when
        /// the text runs at 90 or 270 degrees. After the offsets are reset, a synthetic Left key
        /// goes through OnKeyDown to reuse its caret placement and repaint. When the caret is past
        /// offset 0, this also steps it one character left and drops any selection.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            int angle = this.SweepAngle;
            int caretWidth = 1;
            int nHeight = this.GetLineHeightPixels();
            if ((angle == 90) || (angle == 270))
            {
                caretWidth = this.GetLineHeightPixels();
                nHeight = 1;
            }
            if (systemCaret) CreateCaret(this.Handle, IntPtr.Zero, caretWidth, nHeight);
            if (systemCaret) ShowCaret(this.Handle);
            this.ResetLineOffsets();
            KeyEventArgs args = new KeyEventArgs(Keys.Left);
            this.OnKeyDown(args);
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Commits the buffer to the field value and raises editCommitted with a false first flag,
        /// but only when IsHighlighted is clear. OnTabPressed sets IsHighlighted during validation,
        /// so a focus change inside ValidateFieldWidget skips this path.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (systemCaret) DestroyCaret();
            if (!this.IsHighlighted)
            {
                this.Field.Value = this.textBuffer.ToString();
                if (this.editCommitted != null)
                {
                    this.editCommitted(this, new PointerStateEventArgs(false, false, new Point(0, 0)));
                }
            }
            base.OnLostFocus(e);

        }
        /// <summary>
        /// Selects the whole text; the caret offset is not moved.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            this.SelectAll();
            base.OnMouseDoubleClick(e);
        }
        /// <summary>
        /// Maps a click to a caret offset using the tables left by the last render. Pixel
        /// coordinates become points, with y flipped to count up from the bottom like
        /// lineBaselines. Example: Height 100 px, e.Y 20 and Scale × Spacing of 72 give y = 80. A
        /// line is hit when y lies in [baseline, baseline + line height), and scrolled-out lines
        /// marked -1 are skipped.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            double x = (e.X / ((this.Scale * this.Spacing))) * 72.0;
            double y = ((this.Height - e.Y) / ((this.Scale * this.Spacing))) * 72.0;
            int line = -1;
            for (int i = 0; i < this.lineBaselines.Count; i++)
            {
                if ((this.lineBaselines[i] != -1.0) && (y >= this.lineBaselines[i]) && (y < (this.lineBaselines[i] + this.GetLineHeight())))
                {
                    line = i;
                    break;
                }
            }
            // A click outside every line goes to the last line when that line's baseline lies
            // above the point, and otherwise to the first visible line.
            if (line == -1)
            {
                if (this.lineBaselines[this.lineBaselines.Count - 1] > y)
                {
                    line = this.lineBaselines.Count - 1;
                }
                else
                {
                    line = this.firstVisibleLine;
                }
            }
            int column = -1;
            // glyphPositions holds only the drawn lines, so the absolute line index is shifted by
            // firstVisibleLine.
            List<double> list = this.glyphPositions[line - this.firstVisibleLine];
            // The column is the character slot whose left and right boundaries enclose x.
            for (int j = 0; j < (list.Count - 1); j++)
            {
                if ((x >= list[j]) && (x < list[j + 1]))
                {
                    column = j;
                    break;
                }
            }
            if (column == -1)
            {
                if (list[list.Count - 1] < x)
                {
                    column = list.Count - 1;
                    // On a line that is not the last, a click past its end steps back one
                    // character. GetCaretLineColumn would show an offset equal to the line's end
                    // at the start of the next line, so the step keeps the caret on the clicked
                    // line.
                    if ((line < (this.lines.Count - 1)) && (column > 0))
                    {
                        column--;
                    }
                }
                else
                {
                    column = 0;
                }
            }
            this.caretIndex = 0;
            for (int k = 0; k < line; k++)
            {
                this.caretIndex += this.lines[k].Length;
            }
            this.caretIndex += column;
            Point point = this.GetCaretLocation();
            if (systemCaret) SetCaretPos(point.X, point.Y);
            base.OnMouseDown(e);
        }
        /// <summary>
        /// Validates the widget before leaving it. If validation fails, the method returns and the
        /// editor keeps its caret and focus state. If it passes, the caret is destroyed and
        /// editCommitted gets true plus the Tab direction. The text itself is not written here,
        /// because OnKeyPress and OnKeyDown already write it on each key.
        /// </summary>
        protected override void OnTabPressed(bool backward)
        {
            this.IsHighlighted = true;
            bool moved = this.PageView.ValidateFieldWidget(this.FieldWidget);
            this.IsHighlighted = false;
            if (!moved)
            {
                return;
            }
            if (systemCaret) DestroyCaret();
            if (this.editCommitted != null)
            {
                this.editCommitted(this, new PointerStateEventArgs(true, backward, new Point(0, 0)));
            }
        }
        /// <summary>
        /// Without this, Windows Forms uses the arrow keys for focus navigation and OnKeyDown never
        /// sees them.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Every character reaches OnKeyPress, which does all the filtering.
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        /// <summary>
        /// Inserts one typed character at the caret. A selection is removed first unless Ctrl is
        /// held, so the control characters that Ctrl chords produce leave it intact for OnKeyDown's
        /// clipboard handling. The removal happens even when the character is then refused.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The Ctrl state is packed into the high bit 0x8000 and tested on the next line; no
            // other modifier matters here.
            short keyState = (short)((Control.ModifierKeys & Keys.Control) != 0 ? 0x8000 : 0);
            bool controlDown = (keyState & 0x8000) == 0x8000;
            if ((this.selectionLength != 0) && !controlDown)
            {
                if (this.selectionLength < 0)
                {
                    this.selectionStart += this.selectionLength;
                    this.selectionLength = -this.selectionLength;
                }
                this.GetTextBuffer().Remove(this.selectionStart, this.selectionLength);
                this.caretIndex = this.selectionStart;
                this.selectionStart = 0;
                this.selectionLength = 0;
            }
            // Printable characters are accepted, and so are CR and LF in multiline fields. A
            // MaxLength of 0 or less means no limit. With MaxLength 5 and five characters already
            // held, the key is refused.
            bool accept = (e.KeyChar >= ' ') || (this.multiline && ((e.KeyChar == '\r') || (e.KeyChar == '\n')));
            accept = accept && ((this.Field.MaxLength <= 0) || ((this.Field.MaxLength > 0) && (this.GetTextBuffer().Length < this.Field.MaxLength)));
            // For single-line fields that do not scroll, the current text plus the new character
            // is measured against the width less 2, and a character that would not fit is refused.
            // The new character is measured at the end of the text, not at the caret.
            if (!this.Field.Multiline && (!this.Field.ScrollLongText))
            {
                string str = this.textBuffer.ToString() + e.KeyChar;
                if (this.FieldWidget.Font.MeasureString(str) > (this.Dimensions.Width - 2f))
                {
                    accept = false;
                }
            }
            if (accept)
            {
                // Text can replace the buffer without moving the caret, so the caret is pulled
                // back to the buffer end before inserting.
                if (this.caretIndex > this.textBuffer.Length)
                {
                    this.caretIndex = this.textBuffer.Length;
                }
                this.GetTextBuffer().Insert(this.caretIndex, e.KeyChar);
                this.caretIndex++;
                int count = this.lines.Count;
                this.SplitLines();
                int newCount = this.lines.Count;
                // When the insertion added a wrapped line and the caret now sits on the first line
                // below the visible window, the view scrolls down by one line.
                if (this.multiline && (count != newCount))
                {
                    Point position = this.GetCaretLineColumn();
                    if ((this.firstVisibleLine + this.GetVisibleLineCount()) == position.Y)
                    {
                        this.firstVisibleLine++;
                    }
                }
                // A render into a 1×1 bitmap shows nothing but rebuilds lineBaselines and
                // glyphPositions. Without it, GetCaretLocation would read the layout from before
                // the insertion.
                Bitmap image = new Bitmap(1, 1, PixelFormat.Format24bppRgb);
                Graphics graphics = Graphics.FromImage(image);
                this.Render(graphics);
                graphics.Dispose();
                image.Dispose();
                Point point = this.GetCaretLocation();
                // Scrolls sideways if the caret has left the control, so the on-screen render that
                // follows uses the shifted offsets.
                this.EnsureCaretVisible(ref point);
                Graphics graphics2 = base.CreateGraphics();
                this.Render(graphics2);
                graphics2.Dispose();
                // The key counts as handled only when the page view does not enable repeated keys.
                e.Handled = !this.PageView.EnableRepeatedKeys;
            }
            // The field value is written on every key press, whether or not the character was
            // accepted.
            this.Field.Value = this.GetTextBuffer().ToString();
            base.OnKeyPress(e);
        }
        /// <summary>
        /// Handles navigation, deletion and clipboard keys. Any other key returns at once, marked
        /// handled, without writing the value or repainting. Inside the switch, each key only
        /// updates caretIndex, the selection and the buffer and sets three flags. The shared tail
        /// then writes /V, re-splits and scrolls when the layout changed, and repaints and moves
        /// the caret.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if ((((((e.KeyCode != Keys.Left) && (e.KeyCode != Keys.Right)) && ((e.KeyCode != Keys.Up) && (e.KeyCode != Keys.Down))
                && ((e.KeyCode != Keys.Home) && (e.KeyCode != Keys.End))) && (((e.KeyCode != Keys.Delete)
                && (e.KeyCode != Keys.Back)) && (e.KeyCode != Keys.C))) && ((e.KeyCode != Keys.V) && (e.KeyCode != Keys.X))))
            {
                e.Handled = true;
                base.OnKeyDown(e);
                return;
            }

            bool layoutChanged = false;
            bool selectionChanged = false;
            bool updateCaret = true;
            bool shiftDown = e.Shift;
            switch (e.KeyCode)
            {
                case Keys.End:
                    {
                        int previousIndex = this.caretIndex;
                        // When Shift starts a selection, the anchor is the caret before the move,
                        // and the signed length then grows by the distance moved. Example: from
                        // offset 4, Shift+End to 10 adds 6, while Shift+Home to 0 subtracts 4.
                        if (shiftDown && (this.selectionLength == 0))
                        {
                            this.selectionStart = this.caretIndex;
                        }
                        // In multiline mode the caret goes just past the caret line. If that line
                        // ends in '\r', the caret stops before the break so it stays on the line.
                        if (this.multiline)
                        {
                            Point position = this.GetCaretLineColumn();
                            int index = 0;
                            for (int m = 0; m <= position.Y; m++)
                            {
                                index += this.lines[m].Length;
                            }
                            this.caretIndex = index;
                            if (this.lines[position.Y].EndsWith("\r"))
                            {
                                this.caretIndex--;
                            }
                        }
                        else
                        {
                            this.caretIndex = this.GetTextBuffer().Length;
                        }
                        if (shiftDown)
                        {
                            int moved = this.caretIndex - previousIndex;
                            this.selectionLength += moved;
                            selectionChanged = true;
                        }
                        else if (this.selectionLength != 0)
                        {
                            this.selectionLength = 0;
                            this.selectionStart = 0;
                            selectionChanged = true;
                        }
                        break;
                    }
                case Keys.Home:
                    {
                        int previousIndex = this.caretIndex;
                        if (shiftDown && (this.selectionLength == 0))
                        {
                            this.selectionStart = this.caretIndex;
                        }
                        // In multiline mode the target is the caret line's start offset, the sum
                        // of the earlier line lengths; in single-line mode it is 0.
                        if (this.multiline)
                        {
                            Point position = this.GetCaretLineColumn();
                            int index = 0;
                            for (int n = 0; n < position.Y; n++)
                            {
                                index += this.lines[n].Length;
                            }
                            this.caretIndex = index;
                        }
                        else
                        {
                            this.caretIndex = 0;
                        }
                        if (shiftDown)
                        {
                            int moved = previousIndex - this.caretIndex;
                            this.selectionLength -= moved;
                            selectionChanged = true;
                        }
                        else if (this.selectionLength != 0)
                        {
                            this.selectionLength = 0;
                            this.selectionStart = 0;
                            selectionChanged = true;
                        }
                        break;
                    }
                // Without Shift, any selection is dropped and the caret still moves one left.
                // Crossing to another line sets layoutChanged, so the tail recomputes
                // firstVisibleLine.
                case Keys.Left:
                    {
                        if (this.caretIndex > 0)
                        {
                            Point before = this.GetCaretLineColumn();
                            if (shiftDown)
                            {
                                if (this.selectionLength == 0)
                                {
                                    this.selectionStart = this.caretIndex;
                                }
                                this.selectionLength--;
                                selectionChanged = true;
                            }
                            else if (this.selectionLength != 0)
                            {
                                this.selectionLength = 0;
                                this.selectionStart = 0;
                                selectionChanged = true;
                            }
                            this.caretIndex--;
                            Point after = this.GetCaretLineColumn();
                            if (after.Y != before.Y)
                            {
                                layoutChanged = true;
                            }
                        }
                        break;
                    }
                // Works only in multiline mode. The column is kept on the line above, but when
                // that line is no longer than the column the caret lands on its last character,
                // before any break. Example: from column 7 to a 5-character line, the caret goes
                // to that line's start + 4.
                case Keys.Up:
                    {
                        if (this.multiline)
                        {
                            Point position = this.GetCaretLineColumn();
                            if (position.Y > 0)
                            {
                                int previousIndex = this.caretIndex;
                                if (shiftDown && (this.selectionLength == 0))
                                {
                                    this.selectionStart = this.caretIndex;
                                }
                                int index = 0;
                                for (int i = 0; i < (position.Y - 1); i++)
                                {
                                    index += this.lines[i].Length;
                                }
                                if (position.X >= this.lines[position.Y - 1].Length)
                                {
                                    index = ((index + this.lines[position.Y - 1].Length) - 1);
                                }
                                else
                                {
                                    index += position.X;
                                }
                                this.caretIndex = index;
                                // The caret line was the first visible one, so the view scrolls up
                                // by one line.
                                if (position.Y <= this.firstVisibleLine)
                                {
                                    this.firstVisibleLine--;
                                    layoutChanged = true;
                                }
                                if (shiftDown)
                                {
                                    int moved = previousIndex - this.caretIndex;
                                    this.selectionLength -= moved;
                                    selectionChanged = true;
                                }
                                else if (this.selectionLength != 0)
                                {
                                    this.selectionLength = 0;
                                    this.selectionStart = 0;
                                    selectionChanged = true;
                                }
                            }
                            else
                            {
                                // On the first line nothing moves, and with no other flag set the
                                // tail skips the repaint.
                                updateCaret = false;
                            }
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        if (this.caretIndex < this.GetTextBuffer().Length)
                        {
                            Point before = this.GetCaretLineColumn();
                            if (shiftDown)
                            {
                                if (this.selectionLength == 0)
                                {
                                    this.selectionStart = this.caretIndex;
                                }
                                this.selectionLength++;
                                selectionChanged = true;
                            }
                            else if (this.selectionLength != 0)
                            {
                                this.selectionLength = 0;
                                this.selectionStart = 0;
                                selectionChanged = true;
                            }
                            this.caretIndex++;
                            Point after = this.GetCaretLineColumn();
                            if (after.Y != before.Y)
                            {
                                layoutChanged = true;
                            }
                        }
                        break;
                    }
                // Mirrors Up: the column is kept on the next line and clamped to that line's last
                // character.
                case Keys.Down:
                    {
                        if (this.multiline)
                        {
                            Point position = this.GetCaretLineColumn();
                            if (position.Y < (this.lines.Count - 1))
                            {
                                int previousIndex = this.caretIndex;
                                if (shiftDown && (this.selectionLength == 0))
                                {
                                    this.selectionStart = this.caretIndex;
                                }
                                int index = 0;
                                for (int j = 0; j <= position.Y; j++)
                                {
                                    index += this.lines[j].Length;
                                }
                                if (position.X >= this.lines[position.Y + 1].Length)
                                {
                                    index = ((index + this.lines[position.Y + 1].Length) - 1);
                                }
                                else
                                {
                                    index += position.X;
                                }
                                this.caretIndex = index;
                                if ((this.firstVisibleLine + this.GetVisibleLineCount()) == (position.Y + 1))
                                {
                                    this.firstVisibleLine++;
                                    layoutChanged = true;
                                }
                                if (shiftDown)
                                {
                                    int moved = this.caretIndex - previousIndex;
                                    this.selectionLength += moved;
                                    selectionChanged = true;
                                }
                                else if (this.selectionLength != 0)
                                {
                                    this.selectionLength = 0;
                                    this.selectionStart = 0;
                                    selectionChanged = true;
                                }
                            }
                            else
                            {
                                updateCaret = false;
                            }
                        }
                        break;
                    }
                // Forward delete. It removes the character at the caret, or the whole selection
                // when there is one; at the end of the text nothing is removed.
                case Keys.Delete:
                    {
                        if (this.selectionLength == 0)
                        {
                            if (this.caretIndex < this.GetTextBuffer().Length)
                            {
                                this.GetTextBuffer().Remove(this.caretIndex, 1);
                                layoutChanged = true;
                            }
                            break;
                        }
                        if (this.selectionLength < 0)
                        {
                            this.selectionStart += this.selectionLength;
                            this.selectionLength = -this.selectionLength;
                        }
                        this.GetTextBuffer().Remove(this.selectionStart, this.selectionLength);
                        this.caretIndex = this.selectionStart;
                        layoutChanged = true;
                        this.selectionStart = 0;
                        this.selectionLength = 0;
                        break;
                    }
                // Ctrl+C copies the selection as Unicode text. The selection stays, only rewritten
                // in its positive form, which covers the same characters.
                case Keys.C:
                    {
                        if (!e.Control || (this.selectionLength == 0))
                        {
                            break;
                        }
                        if (this.selectionLength < 0)
                        {
                            this.selectionStart += this.selectionLength;
                            this.selectionLength = -this.selectionLength;
                        }
                        Clipboard.SetText(this.GetTextBuffer().ToString().Substring(this.selectionStart, this.selectionLength), TextDataFormat.UnicodeText);
                        break;
                    }
                // Ctrl+V first removes any selection, then inserts the clipboard text at the
                // caret. The pasted text is inserted as it is, without the tab and line-break
                // conversion that the Text setter applies.
                case Keys.V:
                    {
                        if (e.Control)
                        {
                            if (this.selectionLength != 0)
                            {
                                if (this.selectionLength < 0)
                                {
                                    this.selectionStart += this.selectionLength;
                                    this.selectionLength = -this.selectionLength;
                                }
                                this.GetTextBuffer().Remove(this.selectionStart, this.selectionLength);
                                this.caretIndex = this.selectionStart;
                            }
                            string text = Clipboard.GetText();
                            if ((text != null) && (text.Length > 0))
                            {
                                int length = text.Length;
                                // With a MaxLength set, the paste is cut to the room left. If the
                                // buffer is already over the limit, nothing is inserted.
                                if (this.Field.MaxLength > 0)
                                {
                                    length = Math.Max(0, Math.Min(this.Field.MaxLength - this.GetTextBuffer().Length, text.Length));
                                }
                                this.GetTextBuffer().Insert(this.caretIndex, text.Substring(0, length));
                                this.caretIndex += length;
                            }
                            layoutChanged = true;
                            this.selectionStart = 0;
                            this.selectionLength = 0;
                        }
                        break;
                    }
                // Ctrl+X copies the selection to the clipboard as Unicode text, then removes it,
                // like Ctrl+C followed by Delete.
                case Keys.X:
                    {
                        if (!e.Control || (this.selectionLength == 0))
                        {
                            break;
                        }
                        if (this.selectionLength < 0)
                        {
                            this.selectionStart += this.selectionLength;
                            this.selectionLength = -this.selectionLength;
                        }
                        Clipboard.SetText(this.GetTextBuffer().ToString().Substring(this.selectionStart, this.selectionLength), TextDataFormat.UnicodeText);
                        this.GetTextBuffer().Remove(this.selectionStart, this.selectionLength);
                        this.caretIndex = this.selectionStart;
                        layoutChanged = true;
                        this.selectionStart = 0;
                        this.selectionLength = 0;
                        break;
                    }
                // Removes the character before the caret. With a selection it behaves like Delete.
                case Keys.Back:
                    {
                        if (this.selectionLength == 0)
                        {
                            if (this.caretIndex > 0)
                            {
                                this.GetTextBuffer().Remove(this.caretIndex - 1, 1);
                                this.caretIndex--;
                                layoutChanged = true;
                            }
                            break;
                        }
                        if (this.selectionLength < 0)
                        {
                            this.selectionStart += this.selectionLength;
                            this.selectionLength = -this.selectionLength;
                        }
                        this.GetTextBuffer().Remove(this.selectionStart, this.selectionLength);
                        this.caretIndex = this.selectionStart;
                        layoutChanged = true;
                        this.selectionStart = 0;
                        this.selectionLength = 0;
                        break;
                    }
            }
            // After every handled key, plain caret moves included, the text is written straight
            // into the field dictionary's /V entry.
            this.Field.GetPdfObject().GetDictionary().SetString("/V", this.GetTextBuffer().ToString());
            if (layoutChanged)
            {
                this.SplitLines();
                int lineCount = this.lines.Count;
                Point position = this.GetCaretLineColumn();
                this.firstVisibleLine = Math.Max(0, Math.Min((position.Y - this.GetVisibleLineCount()) + 1, lineCount - this.GetVisibleLineCount()));
                // Throwaway render, so the caret location below reads the new layout.
                Bitmap bitmap = new Bitmap(1, 1, PixelFormat.Format24bppRgb);
                Graphics graphics = Graphics.FromImage(bitmap);
                this.Render(graphics);
                graphics.Dispose();
                bitmap.Dispose();
            }
            Point caret = this.GetCaretLocation();
            if (layoutChanged)
            {
                // After a relayout the sideways scroll returns to the border offsets, and
                // EnsureCaretVisible shifts them again if the caret falls outside.
                this.ResetLineOffsets();
            }
            // Skips the repaint only for Up or Down at an edge that changed nothing.
            if ((updateCaret || layoutChanged) || selectionChanged)
            {
                this.EnsureCaretVisible(ref caret);
                Graphics graphics2 = base.CreateGraphics();
                this.Render(graphics2);
                graphics2.Dispose();
            }
            base.OnKeyDown(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.Render(e.Graphics);
        }

        /// <summary>
        /// Draws into an off-screen bitmap at the control's pixel size and copies it to the target
        /// with one DrawImage. Zero width or height returns early, since a Bitmap can't have a zero
        /// dimension. The bitmap's resolution is the target's DPI times Scale, so once PageUnit is
        /// points, everything drawn in points is enlarged by Scale.
        /// </summary>
        private void Render(Graphics target)
        {
            if ((this.Width == 0) || (this.Height == 0))
            {
                return;
            }
            Bitmap image = new Bitmap(this.Width, this.Height, PixelFormat.Format24bppRgb);
            image.SetResolution(target.DpiX * ((float)this.Scale), target.DpiY * ((float)this.Scale));
            Graphics graphics = Graphics.FromImage(image);
            graphics.Clear(this.BackColor);
            // FreeText annotations get a one-pixel frame, drawn before the unit switches to
            // points.
            if (this.FieldWidget.GetDictionary().GetObjectText("/Subtype", "") == "/FreeText")
            {
                graphics.DrawRectangle(SystemPens.WindowText, 0, 0, this.ClientSize.Width - 1, this.ClientSize.Height - 1);
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.PageUnit = GraphicsUnit.Point;
            PageGeometry.ApplyPageRotation(0.0, 0.0, this.Dimensions.Width, this.Dimensions.Height, this.SweepAngle, graphics);
            Color color = this.BorderColor;
            double borderWidth = this.BorderWidth;
            // The stroke is centered on a rectangle inset by half the border width, so it stays
            // inside Dimensions. Example: width 2 gives a rectangle at (1, 1) sized W − 2 by H −
            // 2.
            if (!color.Equals(Color.Empty) && (borderWidth > 0.0))
            {
                Pen pen = new Pen(color, ((float)borderWidth));
                graphics.DrawRectangle(pen, (((float)borderWidth) / 2f), (((float)borderWidth) / 2f), (this.Dimensions.Width - ((float)borderWidth)), (this.Dimensions.Height - ((float)borderWidth)));
                pen.Dispose();
            }
            // Besides painting, this rebuilds the hit-testing tables, which is why the handlers
            // render into 1×1 bitmaps.
            this.DrawLines(graphics);
            target.DrawImage(image, 0, 0, this.Width, this.Height);
            graphics.Dispose();
            image.Dispose();
        }

        private void DrawLines(Graphics graphics)
        {
            this.lineBaselines.Clear();
            this.glyphPositions.Clear();
            double top = this.GetTextTopOffset();
            // Converts the first offset from pixels back to points for the translation.
            double left = (this.lineOffsets[0] / ((this.Scale * this.Spacing))) * 72.0;
            graphics.TranslateTransform(((float)left), ((float)top), MatrixOrder.Prepend);
            // Draws at most the visible count of lines starting at firstVisibleLine, and never
            // past the last line.
            int end = this.firstVisibleLine + this.GetVisibleLineCount();
            if (end > this.lines.Count)
            {
                end = this.lines.Count;
            }
            int textOffset = 0;
            for (int i = 0; i < end; i++)
            {
                if (i >= this.firstVisibleLine)
                {
                    this.lineBaselines.Add(top);
                    this.glyphPositions.Add(new List<double>());
                    this.DrawLine(graphics, i - this.firstVisibleLine, this.lines[i], textOffset);
                    if ((i + 1) < this.lineOffsets.Length)
                    {
                        left -= (this.lineOffsets[i + 1] / ((this.Scale * this.Spacing))) * 72.0;
                        graphics.TranslateTransform(0f, (float)(-this.GetLineHeight()), MatrixOrder.Prepend);
                        top -= this.GetLineHeight();
                    }
                }
                else
                {
                    this.lineBaselines.Add(-1.0);
                }
                textOffset += this.lines[i].Length;
            }
        }

        /// <summary>
        /// Builds up to three paths per line: characters before the selection, the selected run,
        /// and characters after it, so the run can take highlight colors. Outlines are placed in
        /// font units by the accumulated advance, and the paths are scaled to points at the end.
        /// Along the way the line's boundary list in glyphPositions is filled.
        /// </summary>
        private void DrawLine(Graphics graphics, int lineIndex, string line, int textOffset)
        {
            GraphicsPath normalPath = null;
            GraphicsPath selectedPath = null;
            GraphicsPath trailingPath = null;
            GraphicsPath currentPath = null;
            double normalWidth = 0.0;
            double selectedWidth = 0.0;
            double advance = 0.0;
            double glyphWidth = 0.0;
            double unitsPerEm = 1000.0;
            List<double> list = this.glyphPositions[lineIndex];
            for (int i = 0; i < line.Length; i++)
            {
                // Width comes from the font program. When that is zero, it falls back to the
                // Widths table, provided the character code is inside it.
                glyphWidth = this.FormFont.Program.GetCharWidth(line[i]) / this.FormFont.Program.Scale;
                int code = line[i];
                if ((glyphWidth == 0.0) && (code < this.FormFont.Widths.Length))
                {
                    glyphWidth = this.FormFont.Widths[code] / this.FormFont.Program.Scale;
                }
                if (line[i] >= ' ')
                {
                    GraphicsPath addedPath = this.FormFont.Program.GetCharPath(line[i]);
                    // The first selected glyph freezes normalWidth, and the first glyph after the
                    // selection freezes selectedWidth. Adding them to the current path's width
                    // gives a right edge that carries across path changes.
                    if (this.IsSelected(i + textOffset))
                    {
                        if ((normalPath != null) && (normalWidth == 0.0))
                        {
                            normalWidth = normalPath.GetBounds().Width;
                        }
                        if (selectedPath == null)
                        {
                            selectedPath = new GraphicsPath();
                        }
                        AppendGlyphPath(selectedPath, addedPath, advance / this.FormFont.Program.LineSpacing);
                        currentPath = selectedPath;
                    }
                    else if (selectedPath == null)
                    {
                        if (normalPath == null)
                        {
                            normalPath = new GraphicsPath();
                        }
                        AppendGlyphPath(normalPath, addedPath, advance / this.FormFont.Program.LineSpacing);
                        currentPath = normalPath;
                    }
                    else
                    {
                        if (selectedWidth == 0.0)
                        {
                            selectedWidth = selectedPath.GetBounds().Width;
                        }
                        if (trailingPath == null)
                        {
                            trailingPath = new GraphicsPath();
                        }
                        AppendGlyphPath(trailingPath, addedPath, advance / this.FormFont.Program.LineSpacing);
                        currentPath = trailingPath;
                    }
                    RectangleF bounds = currentPath.GetBounds();
                    // The first boundary is the left edge of the first glyph's outline.
                    if (i == 0)
                    {
                        list.Add(((double)bounds.X));
                    }
                    // The boundary after a glyph is the right edge of everything drawn so far. A
                    // glyph without an outline instead moves the previous boundary by its advance
                    // width.
                    if (addedPath != null)
                    {
                        list.Add((normalWidth + selectedWidth) + ((double)bounds.Width));
                    }
                    else
                    {
                        list.Add(list[list.Count - 1] + ((glyphWidth / this.FormFont.Program.LineSpacing)));
                    }
                }
                else
                {
                    // Characters below space, such as a stored '\r', add a boundary derived from
                    // the previous one and take no advance.
                    double previous = 0.0;
                    if (list.Count > 0)
                    {
                        previous = list[list.Count - 1];
                    }
                    list.Add(previous / this.FormFont.Program.LineSpacing);
                    glyphWidth = 0.0;
                }
                advance += glyphWidth;
            }
            // Converts font units to points, a thousandth of the font size per unit times the font
            // program's horizontal and vertical factors. Example: at size 12, scaleX is 0.012
            // times the horizontal factor.
            double scaleX = (this.FontSize / unitsPerEm) * this.FormFont.Program.LineSpacing;
            double scaleY = (this.FontSize / unitsPerEm) * this.FormFont.Program.Height;
            Matrix matrix = new Matrix(((float)scaleX), 0f, 0f, ((float)scaleY), 0f, 0f);
            if (normalPath != null)
            {
                normalPath.Transform(matrix);
                normalPath.FillMode = FillMode.Winding;
            }
            if (selectedPath != null)
            {
                selectedPath.Transform(matrix);
                selectedPath.FillMode = FillMode.Winding;
            }
            if (trailingPath != null)
            {
                trailingPath.Transform(matrix);
                trailingPath.FillMode = FillMode.Winding;
            }
            // Boundaries are scaled along with the paths. An empty line gets a single 0.0
            // boundary, so column 0 still has a position.
            if (list.Count > 0)
            {
                for (int j = 0; j < list.Count; j++)
                {
                    list[j] *= scaleX;
                }
            }
            else
            {
                list.Add(0.0);
            }
            SolidBrush brush = new SolidBrush(this.ForeColor);
            if (normalPath != null)
            {
                graphics.FillPath(brush, normalPath);
                normalPath.Dispose();
            }
            // A highlight rectangle is filled over the selected run's outline bounds, and the run
            // is then drawn in HighlightText.
            if (selectedPath != null)
            {
                graphics.FillRectangle(SystemBrushes.Highlight, selectedPath.GetBounds());
                graphics.FillPath(SystemBrushes.HighlightText, selectedPath);
                selectedPath.Dispose();
            }
            if (trailingPath != null)
            {
                graphics.FillPath(brush, trailingPath);
                trailingPath.Dispose();
            }
            brush.Dispose();
        }

        /// <summary>
        /// Shifts the glyph by offset, copies it into target, and shifts it back, so the caller's
        /// glyph path is left as it came. A null or empty glyph adds nothing.
        /// </summary>
        private void AppendGlyphPath(GraphicsPath target, GraphicsPath glyph, double offset)
        {
            if ((glyph != null) && (glyph.PointCount != 0))
            {
                Matrix matrix = new Matrix(1f, 0f, 0f, 1f, ((float)offset), 0f);
                glyph.Transform(matrix);
                target.AddPath(glyph, false);
                matrix = new Matrix(1f, 0f, 0f, 1f, ((float)-offset), 0f);
                glyph.Transform(matrix);
            }
        }

        /// <summary>
        /// Multiline text is wrapped to the width less 2 and less a border width on each side, at
        /// the current font size. Offsets are reset only when the line count changes, so a sideways
        /// scroll otherwise survives. Single-line text stays whole as one line, any '\r' included.
        /// </summary>
        private void SplitLines()
        {
            int count = this.lines.Count;
            this.lines.Clear();
            if (this.multiline)
            {
                this.lines = this.FormFont.WrapText(this.GetTextBuffer().ToString(), (((this.Dimensions.Width - 2f) - (2.0 * this.BorderWidth))), this.FontSize);
                if (count != this.lines.Count)
                {
                    this.ResetLineOffsets();
                }
            }
            else
            {
                this.lines.Add(this.GetTextBuffer().ToString());
            }
        }

        /// <summary>
        /// Gives every line the same offset, the border inset scaled by 72 / (Scale × Spacing) and
        /// rounded. The inset is 2 without a border and 1 plus the border width otherwise. Example:
        /// border width 1 gives 2, and with Scale 1 and Spacing 72 the offset is 2. bottomMargin
        /// becomes Height minus the top of the first line's band, in pixels.
        /// </summary>
        private void ResetLineOffsets()
        {
            this.lineOffsets = new double[this.lines.Count];
            double border = (this.BorderWidth == 0.0) ? 2.0 : (1.0 + this.BorderWidth);
            for (int i = 0; i < this.lineOffsets.Length; i++)
            {
                this.lineOffsets[i] = (int)(((72.0 * border) / ((this.Scale * this.Spacing))) + 0.5);
            }
            SizeF ef = this.Dimensions;
            double bottom = ef.Height - (this.GetTextTopOffset() + this.GetLineHeight());
            this.bottomMargin = (int)((((bottom * this.Scale) * this.Spacing) / 72.0) + 0.5);
        }

        /// <summary>
        /// Returns the column in X and the line in Y. It finds the first line whose end reaches the
        /// caret, and an offset exactly at the end of a line that is not the last belongs to the
        /// start of the next line. Example: with lines "ab " and "cd", offset 2 gives (2, 0), 3
        /// gives (0, 1) and 5 gives (2, 1).
        /// </summary>
        private Point GetCaretLineColumn()
        {
            int lineStart = 0;
            int y = 0;
            for (int i = 0; i < this.lines.Count; i++)
            {
                if ((lineStart + this.lines[i].Length) >= this.caretIndex)
                {
                    y = i;
                    if (((lineStart + this.lines[i].Length) == this.caretIndex) && (y < (this.lines.Count - 1)))
                    {
                        y++;
                        lineStart += this.lines[i].Length;
                    }
                    break;
                }
                lineStart += this.lines[i].Length;
            }
            int x = this.caretIndex - lineStart;
            return new Point(x, y);
        }

        /// <summary>
        /// Returns the caret's top-left corner in control pixels. The caret line's baseline, in
        /// points from the bottom, becomes a pixel row from the top, and the caret spans one line
        /// height above it. Example: Height 100, baseline 80 pt and a factor of 1 give bottom 20
        /// and, with 14 px lines, top 6. Lines with no recorded baseline yet use the top offset.
        /// </summary>
        private Point GetCaretLocation()
        {
            Point point = this.GetCaretLineColumn();
            int top = 0;
            double baseline = this.GetTextTopOffset();
            if (point.Y < this.lineBaselines.Count)
            {
                baseline = this.lineBaselines[point.Y];
            }
            int bottom = this.Height - ((int)(((baseline * this.Scale) * this.Spacing) / 72.0 + 0.5));
            top = bottom - this.GetLineHeightPixels();
            // A caret line past the drawn ones takes the last drawn line's boundaries.
            if ((point.Y - this.firstVisibleLine) >= this.glyphPositions.Count)
            {
                point.Y = (this.glyphPositions.Count + this.firstVisibleLine) - 1;
            }
            List<double> list = this.glyphPositions[point.Y - this.firstVisibleLine];
            int left = 0;
            // x is the column's boundary plus the first boundary, converted to pixels, plus the
            // line's offset. A column beyond the list leaves x at 0.
            if (point.X < list.Count)
            {
                left = ((int)((((list[point.X] + list[0]) * this.Scale) * this.Spacing) / 72.0 + 0.5)) + ((int)this.lineOffsets[point.Y]);
            }
            // For rotated text the point is turned within the control: 90 swaps the axes measuring
            // from the right, 180 mirrors both, and 270 swaps them measuring from the bottom.
            int angle = this.SweepAngle;
            if (angle == 90)
            {
                int previousLeft = left;
                left = (this.Width - top) - this.GetLineHeightPixels();
                top = previousLeft;
            }
            if (angle == 180)
            {
                left = this.Width - left;
                top = (this.Height - top) - this.GetLineHeightPixels();
            }
            if (angle == 270)
            {
                int previousLeft = left;
                left = top;
                top = this.Height - previousLeft;
            }
            return new Point(left, top);
        }

        /// <summary>
        /// Scrolls only along the text direction: X at 0 and 180 degrees, Y at 90 and 270. It
        /// shifts every line offset by the overshoot, pins the caret inside [0, size − 1] and moves
        /// the system caret there. Example at 0 degrees: width 100 and caret.X 130 shift the
        /// offsets by 99 − 130 = −31 and set caret.X to 99. At 180 and 270 the sign of the shift is
        /// reversed. Returns whether anything shifted.
        /// </summary>
        private bool EnsureCaretVisible(ref Point caret)
        {
            bool scrolled = false;
            int angle = this.SweepAngle;
            if (angle == 0)
            {
                if (caret.X >= (this.Width - 1))
                {
                    for (int j = 0; j < this.lineOffsets.Length; j++)
                    {
                        this.lineOffsets[j] = (this.lineOffsets[j] + (this.Width - 1)) - caret.X;
                    }
                    caret.X = this.Width - 1;
                    scrolled = true;
                }
                if (caret.X < 0)
                {
                    for (int k = 0; k < this.lineOffsets.Length; k++)
                    {
                        this.lineOffsets[k] -= caret.X;
                    }
                    caret.X = 0;
                    scrolled = true;
                }
            }
            if (angle == 90)
            {
                if (caret.Y >= (this.Height - 1))
                {
                    for (int m = 0; m < this.lineOffsets.Length; m++)
                    {
                        this.lineOffsets[m] = (this.lineOffsets[m] + (this.Height - 1)) - caret.Y;
                    }
                    caret.Y = this.Height - 1;
                    scrolled = true;
                }
                if (caret.Y < 0)
                {
                    for (int n = 0; n < this.lineOffsets.Length; n++)
                    {
                        this.lineOffsets[n] -= caret.Y;
                    }
                    caret.Y = 0;
                    scrolled = true;
                }
            }
            if (angle == 180)
            {
                if (caret.X < 0)
                {
                    for (int i = 0; i < this.lineOffsets.Length; i++)
                    {
                        this.lineOffsets[i] += caret.X;
                    }
                    caret.X = 0;
                    scrolled = true;
                }
                if (caret.X >= (this.Width - 1))
                {
                    for (int i = 0; i < this.lineOffsets.Length; i++)
                    {
                        this.lineOffsets[i] -= (this.Width - 1) - caret.X;
                    }
                    caret.X = this.Width - 1;
                    scrolled = true;
                }
            }
            if (angle == 270)
            {
                if (caret.Y < 0)
                {
                    for (int i = 0; i < this.lineOffsets.Length; i++)
                    {
                        this.lineOffsets[i] += caret.Y;
                    }
                    caret.Y = 0;
                    scrolled = true;
                }
                if (caret.Y >= (this.Height - 1))
                {
                    for (int i = 0; i < this.lineOffsets.Length; i++)
                    {
                        this.lineOffsets[i] -= (this.Height - 1) - caret.Y;
                    }
                    caret.Y = this.Height - 1;
                    scrolled = true;
                }
            }
            if (systemCaret) SetCaretPos(caret.X, caret.Y);
            return scrolled;
        }

        /// <summary>
        /// Loads the editor's display settings from the widget. Colors take 1, 3 or 4 components as
        /// gray, RGB or CMYK: /C sets the background, /MK /BG overrides it, and /MK /BC sets the
        /// border color. Text is assigned last, so its split sees the final multiline flag, font,
        /// size and border.
        /// </summary>
        protected override void OnFieldWidgetChanged()
        {
            this.Multiline = (this.FieldWidget.Field as PDFTextBoxField).Multiline;
            this.StartAngle = (int)this.FieldWidget.Rotation;
            this.EndAngle = (int)this.FieldWidget.Page.Rotation;
            // A widget rotation of 0 or ±180 keeps width and height. Any other angle swaps them,
            // so the layout runs along the text.
            if (((this.StartAngle == 0) || (this.StartAngle == 180)) || (this.StartAngle == -180))
            {
                this.Dimensions = new SizeF(this.FieldWidget.GetRectangleF().Width, this.FieldWidget.GetRectangleF().Height);
            }
            else
            {
                this.Dimensions = new SizeF(this.FieldWidget.GetRectangleF().Height, this.FieldWidget.GetRectangleF().Width);
            }
            // An appearance stream's /Matrix becomes RotationMatrix.
            PdfStreamObject appearance = this.FieldWidget.GetAppearanceStream();
            if (appearance != null)
            {
                if (appearance.GetDictionary()["/Matrix"] != null)
                {
                    double[] matrixValues = (appearance.GetDictionary()["/Matrix"] as PdfArray).ToDoubleArray();
                    this.RotationMatrix = new Matrix(((float)matrixValues[0]), ((float)matrixValues[1]), ((float)matrixValues[2]), ((float)matrixValues[3]), ((float)matrixValues[4]), ((float)matrixValues[5]));
                }
            }
            else
            {
                appearance = AppearanceBuilder.BuildAppearance(this.FieldWidget.GetDictionary(), null, null);
            }
            this.FormFont = this.ResolveFont(this.FieldWidget.GetPdfObject());
            base.BackColor = System.Drawing.Color.White;
            this.BorderColor = System.Drawing.Color.Empty;
            PdfArray colorArray = this.FieldWidget.GetDictionary()["/C"] as PdfArray;
            if ((colorArray != null) && (colorArray.Length > 0))
            {
                PdfColor color = null;
                double[] components = colorArray.ToDoubleArray();
                if (components.Length == 1)
                {
                    color = new PdfGrayColor(components[0]);
                }
                if (components.Length == 3)
                {
                    color = new RgbColor(components[0], components[1], components[2]);
                }
                if (components.Length == 4)
                {
                    color = new CmykColor(components[0], components[1], components[2], components[3]);
                }
                base.BackColor = color.ToGdiColor();
            }
            PdfDictionary characteristics = this.FieldWidget.GetDictionary().GetSubDictionary("/MK", null);
            if (characteristics != null)
            {
                PdfArray background = characteristics["/BG"] as PdfArray;
                if (background != null)
                {
                    PdfColor backgroundColor = null;
                    double[] backgroundComponents = background.ToDoubleArray();
                    if (backgroundComponents.Length == 1)
                    {
                        backgroundColor = new PdfGrayColor(backgroundComponents[0]);
                    }
                    if (backgroundComponents.Length == 3)
                    {
                        backgroundColor = new RgbColor(backgroundComponents[0], backgroundComponents[1], backgroundComponents[2]);
                    }
                    if (backgroundComponents.Length == 4)
                    {
                        backgroundColor = new CmykColor(backgroundComponents[0], backgroundComponents[1], backgroundComponents[2], backgroundComponents[3]);
                    }
                    if (backgroundColor != null)
                    {
                        base.BackColor = backgroundColor.ToGdiColor();
                    }
                }
                PdfArray border = characteristics["/BC"] as PdfArray;
                if (border != null)
                {
                    PdfColor borderColor = null;
                    double[] borderComponents = border.ToDoubleArray();
                    if (borderComponents.Length == 1)
                    {
                        borderColor = new PdfGrayColor(borderComponents[0]);
                    }
                    if (borderComponents.Length == 3)
                    {
                        borderColor = new RgbColor(borderComponents[0], borderComponents[1], borderComponents[2]);
                    }
                    if (borderComponents.Length == 4)
                    {
                        borderColor = new CmykColor(borderComponents[0], borderComponents[1], borderComponents[2], borderComponents[3]);
                    }
                    if (borderColor != null)
                    {
                        this.BorderColor = borderColor.ToGdiColor();
                    }
                }
            }
            // The border width is 1 unless /BS /W gives one. It drops to 0 further down when no
            // border color was found.
            this.BorderWidth = 1.0;
            PdfDictionary borderStyle = this.FieldWidget.GetDictionary().GetSubDictionary("/BS", null);
            if (borderStyle != null)
            {
                this.BorderWidth = borderStyle.GetSingle("/W", 1.0);
            }
            // The /DA default appearance string comes from the widget or, failing that, from the
            // nearest ancestor on the /Parent chain that has a non-empty one.
            string text = this.FieldWidget.GetDictionary().GetObjectText("/DA", "");
            if (text.Length == 0)
            {
                for (PdfDictionary parent = this.FieldWidget.GetDictionary().GetSubDictionary("/Parent", null); parent != null; parent = parent.GetSubDictionary("/Parent", null))
                {
                    text = parent.GetObjectText("/DA", "");
                    if (text.Length > 0)
                    {
                        break;
                    }
                }
            }
            this.FontSize = 12.0;
            if (text.Length > 0)
            {
                // The tokens are scanned for operators whose operands are the tokens just before
                // them. "Tf" gives the size, with 0 replaced by 10. "g", "rg" and "k" give a gray,
                // RGB or CMYK text color. Example: "/Helv 0 Tf 0 g" sets size 10 and gray level 0.
                string[] strArray = text.Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i] == "Tf")
                    {
                        this.FontSize = double.Parse(strArray[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                        if (this.FontSize == 0.0)
                        {
                            this.FontSize = 10.0;
                        }
                    }
                    if (strArray[i] == "g")
                    {
                        double grayLevel = double.Parse(strArray[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                        PdfGrayColor gray = new PdfGrayColor(grayLevel);
                        base.ForeColor = gray.ToGdiColor();
                    }
                    if (strArray[i] == "rg")
                    {
                        double red = double.Parse(strArray[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                        double green = double.Parse(strArray[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                        double blue = double.Parse(strArray[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                        RgbColor rgb = new RgbColor(red, green, blue);
                        base.ForeColor = rgb.ToGdiColor();
                        // For FreeText annotations, an RGB text color also becomes the border
                        // color.
                        if (this.FieldWidget.GetDictionary().GetObjectText("/Subtype", "") == "/FreeText")
                        {
                            this.BorderColor = base.ForeColor;
                        }
                    }
                    if (strArray[i] == "k")
                    {
                        double cyan = double.Parse(strArray[i - 4], NumberStyles.Float, CultureInfo.InvariantCulture);
                        double magenta = double.Parse(strArray[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                        double yellow = double.Parse(strArray[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                        double black = double.Parse(strArray[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                        CmykColor cmyk = new CmykColor(cyan, magenta, yellow, black);
                        base.ForeColor = cmyk.ToGdiColor();
                    }
                }
            }
            // Without a border color no border is drawn, and ResetLineOffsets falls back to the
            // 2-unit inset.
            if (this.BorderColor.Equals(Color.Empty))
            {
                this.BorderWidth = 0.0;
            }
            this.Text = (this.FieldWidget.Field.Value != null) ? this.FieldWidget.Field.Value.ToString() : "";
        }

        /// <summary>
        /// Normalizes a negative length locally, without changing the fields: start 5 with length
        /// −2 selects offsets 3 and 4.
        /// </summary>
        private bool IsSelected(int index)
        {
            bool selected = false;
            if (this.selectionLength != 0)
            {
                int start = this.selectionStart;
                int length = this.selectionLength;
                if (length < 0)
                {
                    length = -length;
                    start -= length;
                }
                selected = (index >= start) && (index < (start + length));
            }
            return selected;
        }

        public string GetText() => this.Text;
        /// <summary>
        /// Selects from 0 through the whole text and leaves the caret offset where it was; Refresh
        /// repaints with the highlight.
        /// </summary>
        internal void SelectAll()
        {
            this.selectionStart = 0;
            this.selectionLength = this.Text.Length;
            base.Refresh();
        }
    }
}
