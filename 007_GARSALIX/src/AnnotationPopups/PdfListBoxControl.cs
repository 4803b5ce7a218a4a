/*
 * Draws and edits a PDF list-box form field by hand instead of using a standard list control.
 * OnFieldWidgetChanged reads the widget's size, rotation, colors, border, default-appearance font
 * size and color, and the stored top row (/TI). Painting runs from DrawControl through DrawItems
 * and DrawText to AddGlyph, filling outlines from the field's font program into an off-screen
 * bitmap. Clicks, arrow keys and a scroll bar that exists only while focused change SelectedIndex
 * and topIndex, and topIndex is written back to /TI. Losing focus and pressing Tab raise the
 * committed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Forms;
using ViewerRendering;

namespace AnnotationPopups;

internal class PdfListBoxControl : FormFieldControl, IPdfFieldControl
{
    /// <summary>
    /// First item index drawn at the top. It is loaded from the field's /TI entry and written back
    /// there whenever scrolling changes it.
    /// </summary>
    private int topIndex;
    private event EventHandler<PointerStateEventArgs> committed;

    public void AddCommitted(EventHandler<PointerStateEventArgs> handler)
    {
        committed += handler;
    }

    public void RemoveCommitted(EventHandler<PointerStateEventArgs> handler)
    {
        committed -= handler;
    }

    /// <summary>
    /// The `as` cast yields null when the widget belongs to a field that is not a list field.
    /// </summary>
    public PDFListField Field => (FieldWidget.Field as PDFListField)!;

    public int SelectedIndex
    {
        get => Field.SelectedIndex;
        // Writes to the field and repaints only on a real change, so setting the current index
        // does nothing.
        set
        {
            if (SelectedIndex != value)
            {
                Field.SelectedIndex = value;
                Refresh();
            }
        }
    }

    /// <summary>
    /// Truncates to whole rows. With Height 50 and FontSize 10, RowHeight is 11 and 50 / 11 = 4.54
    /// gives 4 rows.
    /// </summary>
    public int VisibleRowCount() => (int)(Dimensions.Height / RowHeight());

    public double RowHeight() => FontSize * 1.100000023841858;

    /// <summary>
    /// Reporting arrow keys as input keys delivers them to OnKeyUp instead of letting them move
    /// focus.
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

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        // A scroll bar is added only when the items overflow. With 10 items and 4 rows the range
        // is 0 to 6, and a LargeChange of 1 lets the thumb reach 6, which shows items 6 to 9.
        // OnLostFocus removes the bar again.
        if (Field.Items.Count <= VisibleRowCount())
        {
            return;
        }
        ScrollBar scrollBar = new VScrollBar();
        scrollBar.Dock = DockStyle.Right;
        base.Controls.Add(scrollBar);
        scrollBar.Minimum = 0;
        scrollBar.Maximum = Field.Items.Count - VisibleRowCount();
        scrollBar.SmallChange = 1;
        scrollBar.LargeChange = 1;
        scrollBar.Scroll += OnScroll;
    }

    /// <summary>
    /// Takes the thumb position as the new top row and stores it in /TI. The clamp keeps the last
    /// page full: 10 items and 4 rows cap topIndex at 6.
    /// </summary>
    private void OnScroll(object? sender, ScrollEventArgs e)
    {
        topIndex = e.NewValue;
        Field.GetPdfObject().GetDictionary().SetInt("/TI", topIndex);
        if (topIndex + VisibleRowCount() > Field.Items.Count)
        {
            topIndex = Field.Items.Count - VisibleRowCount();
        }
        Refresh();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        // OnTabPressed holds IsHighlighted true while it validates. A focus change during that
        // time therefore keeps the scroll bar and raises no commit.
        if (!IsHighlighted)
        {
            if (base.Controls.Count > 0 && base.Controls[0] is ScrollBar scrollBar)
            {
                scrollBar.Scroll -= OnScroll;
                base.Controls.Remove(scrollBar);
                scrollBar.Dispose();
            }
            if (committed != null)
            {
                // Raises committed with false arguments to mark a commit by focus loss rather than
                // by Tab.
                committed(this, new PointerStateEventArgs(false, false, default(Point)));
            }
        }
        base.OnLostFocus(e);
    }

    protected override void OnTabPressed(bool shift)
    {
        IsHighlighted = true;
        // The commit is raised only when ValidateFieldWidget returns true. Its first argument is
        // true and its second carries the Shift state.
        bool moved = PageView.ValidateFieldWidget(FieldWidget);
        IsHighlighted = false;
        if (moved && committed != null)
        {
            committed(this, new PointerStateEventArgs(true, shift, default(Point)));
        }
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        // GetIndexAt turns the click position into an item index, counting from topIndex.
        int selectedIndex = GetIndexAt(e.X, e.Y);
        if (selectedIndex != SelectedIndex)
        {
            SelectedIndex = selectedIndex;
            Refresh();
        }
        base.OnMouseClick(e);
    }

    /// <summary>
    /// Up and Down scroll by one row whenever the selection leaves the visible rows, and keep the
    /// scroll bar and /TI in step. Home and End change only the selection, not topIndex. The
    /// control is redrawn at once through CreateGraphics.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Up:
                if (SelectedIndex > 0)
                {
                    SelectedIndex--;
                    if (SelectedIndex < topIndex)
                    {
                        topIndex = SelectedIndex;
                        (base.Controls[0] as ScrollBar).Value = topIndex;
                        Field.GetPdfObject().GetDictionary().SetInt("/TI", topIndex);
                    }
                }
                break;
            case Keys.Down:
                if (SelectedIndex < Field.Items.Count - 1)
                {
                    SelectedIndex++;
                    if (SelectedIndex >= topIndex + VisibleRowCount())
                    {
                        topIndex++;
                        (base.Controls[0] as ScrollBar).Value = topIndex;
                        Field.GetPdfObject().GetDictionary().SetInt("/TI", topIndex);
                    }
                }
                break;
            case Keys.Home:
                SelectedIndex = 0;
                break;
            case Keys.End:
                SelectedIndex = Field.Items.Count - 1;
                break;
        }
        Graphics graphics = CreateGraphics();
        DrawControl(graphics);
        graphics.Dispose();
        base.OnKeyUp(e);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        DrawControl(e.Graphics);
    }

    /// <summary>
    /// Renders into a 24-bit off-screen bitmap whose DPI is the target's DPI times Scale. With
    /// PageUnit set to points, the drawing uses the widget's PDF dimensions in points.
    /// </summary>
    private void DrawControl(Graphics target)
    {
        Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
        bitmap.SetResolution(target.DpiX * (float)Scale, target.DpiY * (float)Scale);
        Graphics graphics = Graphics.FromImage(bitmap);
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        graphics.PageUnit = GraphicsUnit.Point;
        PageGeometry.ApplyPageRotation(0.0, 0.0, Dimensions.Width, Dimensions.Height, SweepAngle, graphics);
        graphics.Clear(BackColor);
        // The border is drawn only when a color is set and the width is positive. It is inset by
        // half the pen width so the stroke stays inside: width 2 on a 100 by 50 widget draws the
        // rectangle at (1, 1), size 98 by 48.
        if (!BorderColor.Equals(Color.Empty) && BorderWidth > 0.0)
        {
            Pen pen = new Pen(BorderColor, (float)BorderWidth);
            graphics.DrawRectangle(pen, (float)BorderWidth / 2f, (float)BorderWidth / 2f, Dimensions.Width - (float)BorderWidth, Dimensions.Height - (float)BorderWidth);
            pen.Dispose();
        }
        DrawItems(graphics);
        // Stretches the bitmap to the control's pixel Width and Height.
        target.DrawImage(bitmap, 0, 0, Width, Height);
        graphics.Dispose();
        bitmap.Dispose();
    }

    /// <summary>
    /// The first row's origin is at Dimensions.Height minus one RowHeight, indented by BorderWidth
    /// plus 2. Each row then shifts the origin by minus RowHeight.
    /// </summary>
    private void DrawItems(Graphics graphics)
    {
        SizeF dimensions = Dimensions;
        double top = dimensions.Height - RowHeight();
        graphics.TranslateTransform((float)BorderWidth + 2f, (float)top, MatrixOrder.Prepend);
        // When fewer than a page of items remain from topIndex, drawing restarts at item 0. With
        // 10 items, 4 rows and topIndex 7, only 3 remain, so topIndex becomes 0.
        if (Field.Items.Count - topIndex < VisibleRowCount())
        {
            topIndex = 0;
        }
        // The end index is clamped to the item count, so a list shorter than a page draws only its
        // own items.
        int endIndex = topIndex + VisibleRowCount();
        if (endIndex > Field.Items.Count)
        {
            endIndex = Field.Items.Count;
        }
        for (int i = topIndex; i < endIndex; i++)
        {
            if (i == SelectedIndex)
            {
                // The highlight is one row tall and starts a tenth of a row height off the row's
                // origin.
                graphics.FillRectangle(SystemBrushes.Highlight, 0f, (0f - (float)RowHeight()) * 0.1f, Dimensions.Width, (float)RowHeight());
            }
            DrawText(graphics, Field.Items[i].Name);
            graphics.TranslateTransform(0f, (float)(0.0 - RowHeight()), MatrixOrder.Prepend);
        }
    }

    private void DrawText(Graphics graphics, string text)
    {
        GraphicsPath textPath = new GraphicsPath();
        // offset accumulates glyph advances in font-program units divided by the program's Scale,
        // and glyph outlines are taken as-is from the program.
        double offset = 0.0;
        double advance = 0.0;
        double unitsPerEm = 1000.0;
        for (int i = 0; i < text.Length; i++)
        {
            // When the program reports a zero width, the width is read from the font's Widths
            // table, but only if the character code falls inside that table.
            advance = FormFont.Program.GetCharWidth(text[i]) / FormFont.Program.Scale;
            int code = text[i];
            if (advance == 0.0 && code < FormFont.Widths.Length)
            {
                advance = FormFont.Widths[code] / FormFont.Program.Scale;
            }
            // Characters below a space still advance the pen but add no outline.
            if (text[i] >= ' ')
            {
                GraphicsPath glyphPath = FormFont.Program.GetCharPath(text[i]);
                // offset is divided by LineSpacing because the whole path is later scaled
                // horizontally by FontSize / 1000 × LineSpacing, so the net x position is offset ×
                // FontSize / 1000. For example, offset 500 at FontSize 10 lands at 5 points.
                AddGlyph(textPath, glyphPath, offset / FormFont.Program.LineSpacing);
            }
            offset += advance;
        }
        double scaleX = FontSize / unitsPerEm * (double)FormFont.Program.LineSpacing;
        double scaleY = FontSize / unitsPerEm * (double)FormFont.Program.Height;
        Matrix scaling = new Matrix((float)scaleX, 0f, 0f, (float)scaleY, 0f, 0f);
        textPath.Transform(scaling);
        textPath.FillMode = FillMode.Winding;
        SolidBrush solidBrush = new SolidBrush(ForeColor);
        graphics.FillPath(solidBrush, textPath);
        textPath.Dispose();
        solidBrush.Dispose();
    }

    /// <summary>
    /// Null or empty glyphs are skipped. Otherwise the glyph is shifted by offset, copied into the
    /// target, and shifted back, so the path passed in ends with its original coordinates.
    /// </summary>
    private void AddGlyph(GraphicsPath target, GraphicsPath glyph, double offset)
    {
        if (glyph != null && glyph.PointCount != 0)
        {
            Matrix matrix = new Matrix(1f, 0f, 0f, 1f, (float)offset, 0f);
            glyph.Transform(matrix);
            target.AddPath(glyph, connect: false);
            matrix = new Matrix(1f, 0f, 0f, 1f, (float)(0.0 - offset), 0f);
            glyph.Transform(matrix);
        }
    }

    protected override void OnFieldWidgetChanged()
    {
        // Reloads all display state from the widget. The top row comes from /TI, defaulting to 0.
        topIndex = Field.GetPdfObject().GetDictionary().GetInt("/TI", 0);
        Dimensions = new SizeF(FieldWidget.GetRectangleF().Width, FieldWidget.GetRectangleF().Height);
        StartAngle = (int)FieldWidget.Rotation;
        EndAngle = (int)FieldWidget.Page.Rotation;
        // Rotations of 0 and ±180 keep width by height. Any other rotation swaps them, so a widget
        // 100 wide and 20 high at 90 degrees gets Dimensions 20 by 100.
        if (StartAngle == 0 || StartAngle == 180 || StartAngle == -180)
        {
            Dimensions = new SizeF(FieldWidget.GetRectangleF().Width, FieldWidget.GetRectangleF().Height);
        }
        else
        {
            Dimensions = new SizeF(FieldWidget.GetRectangleF().Height, FieldWidget.GetRectangleF().Width);
        }
        PdfStreamObject appearance = FieldWidget.GetAppearanceStream();
        if (appearance != null)
        {
            // A six-number /Matrix in the appearance stream becomes RotationMatrix. Without an
            // appearance stream, one is built from the widget dictionary.
            if (appearance.GetDictionary()["/Matrix"] != null)
            {
                double[] array = (appearance.GetDictionary()["/Matrix"] as PdfArray)!.ToDoubleArray();
                RotationMatrix = new Matrix((float)array[0], (float)array[1], (float)array[2], (float)array[3], (float)array[4], (float)array[5]);
            }
        }
        else
        {
            appearance = AppearanceBuilder.BuildAppearance(FieldWidget.GetDictionary(), null, null);
        }
        FormFont = ResolveFont(FieldWidget.GetPdfObject());
        BackColor = Color.White;
        BorderColor = Color.Empty;
        // /MK colors use 1 component for gray, 3 for RGB and 4 for CMYK. Any other length keeps
        // the white background and the empty border color set just above.
        if (FieldWidget.GetDictionary().GetSubDictionary("/MK", null) is PdfDictionary characteristics)
        {
            if (characteristics["/BG"] is PdfArray backgroundArray)
            {
                PdfColor backgroundColor = null;
                double[] components = backgroundArray.ToDoubleArray();
                if (components.Length == 1)
                {
                    backgroundColor = new PdfGrayColor(components[0]);
                }
                if (components.Length == 3)
                {
                    backgroundColor = new RgbColor(components[0], components[1], components[2]);
                }
                if (components.Length == 4)
                {
                    backgroundColor = new CmykColor(components[0], components[1], components[2], components[3]);
                }
                if (backgroundColor != null)
                {
                    BackColor = backgroundColor.ToGdiColor();
                }
            }
            if (characteristics["/BC"] is PdfArray borderArray)
            {
                PdfColor borderColor = null;
                double[] borderComponents = borderArray.ToDoubleArray();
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
                    BorderColor = borderColor.ToGdiColor();
                }
            }
        }
        BorderWidth = 1.0;
        // The border width defaults to 1 and is taken from /BS /W when that dictionary exists.
        if (FieldWidget.GetDictionary().GetSubDictionary("/BS", null) is PdfDictionary borderStyle)
        {
            BorderWidth = borderStyle.GetSingle("/W", 1.0);
        }
        // The default appearance (/DA) is inherited: the /Parent chain is walked upward, and the
        // first non-empty /DA wins.
        string text = FieldWidget.GetDictionary().GetObjectText("/DA", "");
        if (text.Length == 0)
        {
            PdfDictionary parent = FieldWidget.GetDictionary().GetSubDictionary("/Parent", null);
            while (parent != null)
            {
                text = parent.GetObjectText("/DA", "");
                if (text.Length > 0)
                {
                    break;
                }
                parent = parent.GetSubDictionary("/Parent", null);
            }
        }
        // With no /DA anywhere, the method returns here, so FontSize and ForeColor keep their
        // earlier values.
        if (text.Length <= 0)
        {
            return;
        }
        // "/DA" is read as a postfix content stream: each operator takes the operands just before
        // it, as in "0 0 1 rg". Empty tokens from doubled spaces are dropped.
        string[] tokens = text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Later operators override earlier ones, so "0 g 1 0 0 rg" ends with red text. A Tf size
        // of 0 becomes 10.
        for (int i = 0; i < tokens.Length; i++)
        {
            if (tokens[i] == "Tf")
            {
                FontSize = double.Parse(tokens[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                if (FontSize == 0.0)
                {
                    FontSize = 10.0;
                }
            }
            if (tokens[i] == "g")
            {
                double gray = double.Parse(tokens[i - 1], NumberStyles.Float, CultureInfo.InvariantCulture);
                PdfGrayColor grayColor = new PdfGrayColor(gray);
                ForeColor = grayColor.ToGdiColor();
            }
            if (tokens[i] == "rg")
            {
                double red = double.Parse(tokens[i - 3], NumberStyles.Float, CultureInfo.InvariantCulture);
                double green = double.Parse(tokens[i - 2], NumberStyles.Float, CultureInfo.InvariantCulture);
                double blue = double.Parse(tokens[i - 1], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                RgbColor rgbColor = new RgbColor(red, green, blue);
                ForeColor = rgbColor.ToGdiColor();
            }
            if (tokens[i] == "k")
            {
                double cyan = double.Parse(tokens[i - 4], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                double magenta = double.Parse(tokens[i - 3], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                double yellow = double.Parse(tokens[i - 2], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                double black = double.Parse(tokens[i - 1], NumberStyles.Float, NumberFormatInfo.InvariantInfo);
                CmykColor cmykColor = new CmykColor(cyan, magenta, yellow, black);
                ForeColor = cmykColor.ToGdiColor();
            }
        }
    }

    /// <summary>
    /// Chooses the axis that runs along the rows for the current SweepAngle. For example, at 90
    /// degrees the distance is measured from the right edge (Width − x).
    /// </summary>
    private int GetIndexAt(int x, int y)
    {
        int position = y;
        switch (SweepAngle)
        {
            case 90:
                position = Width - x;
                break;
            case 180:
                position = Height - y;
                break;
            case 270:
                position = x;
                break;
        }
        // Converts one row from points to pixels, rounded. With RowHeight 11, Scale 1 and Spacing
        // 96, this gives 11 × 96 / 72 + 0.5 = 15.17, so 15. A click at y = 40 then lands on row
        // topIndex + 2.
        int rowPixels = (int)(RowHeight() * Scale * Spacing / 72.0 + 0.5);
        int index = topIndex + position / rowPixels;
        // Clicks below the last item select the last item.
        if (index >= Field.Items.Count)
        {
            index = Field.Items.Count - 1;
        }
        return index;
    }

    public string GetSelectedValue()
    {
        // Returns null when no item is selected.
        return Field.SelectedItem?.Value;
    }
}
