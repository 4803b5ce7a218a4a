/*
 * Edits a PDF text form field through a hosted WinForms TextBox. OnFieldWidgetChanged reads the
 * widget's multiline flag, rotation, colors, border and default-appearance font size and color,
 * then loads the field value through the Text setter. The TextBox's focus events drive committing:
 * losing focus writes the text back to the field and raises committed, while Tab goes through
 * OnTabPressed, which validates the widget before raising committed.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Forms;
using ViewerRendering;

namespace AnnotationPopups;

internal class PdfTextBoxControl : FormFieldControl, IPdfFieldControl
{
    /// <summary>
    /// The TextBox holding the edited text. Its text is copied into the field's value each time it
    /// loses focus.
    /// </summary>
    private TextBox textBox;

    private event EventHandler<PointerStateEventArgs> committed;

    public void AddCommitted(EventHandler<PointerStateEventArgs> handler)
    {
        committed += handler;
    }

    public void RemoveCommitted(EventHandler<PointerStateEventArgs> handler)
    {
        committed -= handler;
    }

    internal PDFTextBoxField Field => (FieldWidget.Field as PDFTextBoxField)!;

    /// <summary>
    /// Write-only; it forwards straight to the inner TextBox.
    /// </summary>
    internal int MaxLength
    {
        set
        {
            textBox.MaxLength = value;
        }
    }

    public override string? Text
    {
        get
        {
            return textBox.Text;
        }
        // Turns tabs into four spaces and every line break into CRLF, so "a\rb\nc\r\nd" becomes
        // "a\r\nb\r\nc\r\nd". Existing CRLF pairs are parked under a temporary marker so the
        // LF-to-CRLF step does not double them.
        set
        {
            string text = value!.Replace("\t", "    ");
            text = text.Replace("\r\n", "@#$111$#@");
            text = text.Replace("\r", "\n");
            text = text.Replace("\n", "\r\n");
            text = text.Replace("@#$111$#@", "\r\n");
            textBox.Text = text;
        }
    }

    /// <summary>
    /// The initial font is created here and disposed in Dispose or replaced in
    /// OnFieldWidgetChanged.
    /// </summary>
    internal PdfTextBoxControl()
    {
        textBox = new TextBox();
        textBox.Font = new Font("Arial", 10f);
        textBox.Visible = true;
        textBox.PreviewKeyDown += OnTextBoxPreviewKeyDown;
        textBox.GotFocus += OnTextBoxGotFocus;
        textBox.LostFocus += OnTextBoxLostFocus;
        base.Controls.Add(textBox);
    }

    /// <summary>
    /// Clears Controls before disposing, so the TextBox is detached from this control before it is
    /// destroyed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            base.Controls.Clear();
            textBox.PreviewKeyDown -= OnTextBoxPreviewKeyDown;
            textBox.Font.Dispose();
            textBox.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Tab runs OnTabPressed with the Shift state. Marking Tab as an input key keeps it from also
    /// being handled as dialog navigation.
    /// </summary>
    private void OnTextBoxPreviewKeyDown(object? sender, PreviewKeyDownEventArgs e)
    {
        if (e.KeyCode == Keys.Tab)
        {
            OnTabPressed(e.Shift);
            e.IsInputKey = true;
        }
    }

    protected override void OnFieldWidgetChanged()
    {
        // A multiline field gets a vertical scroll bar, while a single-line field keeps the
        // existing ScrollBars setting.
        textBox.Multiline = (FieldWidget.Field as PDFTextBoxField).Multiline;
        if (textBox.Multiline)
        {
            textBox.ScrollBars = ScrollBars.Vertical;
        }
        StartAngle = (int)FieldWidget.Rotation;
        EndAngle = (int)FieldWidget.Page.Rotation;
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
        // Background precedence: white by default, then /C, then /MK /BG, with the last color
        // found winning.
        if (FieldWidget.GetDictionary()["/C"] is PdfArray colorArray && colorArray.Length > 0)
        {
            PdfColor color = null;
            double[] colorComponents = colorArray.ToDoubleArray();
            if (colorComponents.Length == 1)
            {
                color = new PdfGrayColor(colorComponents[0]);
            }
            if (colorComponents.Length == 3)
            {
                color = new RgbColor(colorComponents[0], colorComponents[1], colorComponents[2]);
            }
            if (colorComponents.Length == 4)
            {
                color = new CmykColor(colorComponents[0], colorComponents[1], colorComponents[2], colorComponents[3]);
            }
            BackColor = color.ToGdiColor();
        }
        if (FieldWidget.GetDictionary().GetSubDictionary("/MK", null) is PdfDictionary dictionary)
        {
            if (dictionary["/BG"] is PdfArray backgroundArray)
            {
                PdfColor backgroundColor = null;
                double[] backgroundComponents = backgroundArray.ToDoubleArray();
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
                    BackColor = backgroundColor.ToGdiColor();
                }
            }
            if (dictionary["/BC"] is PdfArray borderArray)
            {
                PdfColor space = null;
                double[] borderComponents = borderArray.ToDoubleArray();
                if (borderComponents.Length == 1)
                {
                    space = new PdfGrayColor(borderComponents[0]);
                }
                if (borderComponents.Length == 3)
                {
                    space = new RgbColor(borderComponents[0], borderComponents[1], borderComponents[2]);
                }
                if (borderComponents.Length == 4)
                {
                    space = new CmykColor(borderComponents[0], borderComponents[1], borderComponents[2], borderComponents[3]);
                }
                if (space != null)
                {
                    BorderColor = space.ToGdiColor();
                }
            }
        }
        BorderWidth = 1.0;
        if (FieldWidget.GetDictionary().GetSubDictionary("/BS", null) is PdfDictionary borderStyle)
        {
            BorderWidth = borderStyle.GetSingle("/W", 1.0);
        }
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
        // FontSize is reset to 10 before parsing, so a widget without /DA or without Tf gets 10.
        FontSize = 10.0;
        if (text.Length > 0)
        {
            // Also splits on CR and LF, since /DA text may span lines.
            string[] tokens = text.Split(new char[3] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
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
                    // For a FreeText widget, an rg color sets both the text color and the border
                    // color.
                    if (FieldWidget.GetDictionary().GetObjectText("/Subtype", "") == "/FreeText")
                    {
                        BorderColor = ForeColor;
                    }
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
        // Below full scale the TextBox font shrinks to 8.5 × Scale points; Scale 0.8 gives 6.8 pt.
        // The old font is disposed first.
        if (Scale < 1.0)
        {
            textBox.Font.Dispose();
            textBox.Font = new Font("Arial", (float)(8.5 * Scale));
        }
        // With no border color, the border width is forced to 0 whatever /BS said.
        if (BorderColor.Equals(Color.Empty))
        {
            BorderWidth = 0.0;
        }
        // A null field value loads as empty text. Other values pass through the Text setter's
        // line-break normalization.
        Text = ((FieldWidget.Field.Value != null) ? FieldWidget.Field.Value!.ToString() : "");
    }

    /// <summary>
    /// Places the TextBox at the origin and makes it fill the given size. Setting MinimumSize keeps
    /// it from being shrunk below that size.
    /// </summary>
    internal void ApplyBounds(Point location, Size size)
    {
        Location = location;
        base.Size = size;
        textBox.Location = new Point(0, 0);
        textBox.MinimumSize = size;
        textBox.Size = size;
    }

    public string? GetText()
    {
        return textBox.Text;
    }

    internal void SelectAllText()
    {
        textBox.SelectAll();
    }

    /// <summary>
    /// Passes focus straight on to the inner TextBox, where the editing happens.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        textBox.Focus();
    }

    private void OnTextBoxGotFocus(object? sender, EventArgs? e)
    {
    }

    /// <summary>
    /// The field value is written on every focus loss, even during Tab validation. Only the
    /// committed event is skipped while IsHighlighted is true.
    /// </summary>
    private void OnTextBoxLostFocus(object? sender, EventArgs? e)
    {
        Field.Value = textBox.Text;
        if (!IsHighlighted && committed != null)
        {
            committed(this, new PointerStateEventArgs(false, false, default(Point)));
        }
    }

    /// <summary>
    /// Holds IsHighlighted true during validation so OnTextBoxLostFocus raises no commit. It raises
    /// committed with true and the Shift state only when ValidateFieldWidget returns true.
    /// </summary>
    protected override void OnTabPressed(bool shift)
    {
        IsHighlighted = true;
        bool moved = PageView.ValidateFieldWidget(FieldWidget);
        IsHighlighted = false;
        if (moved && committed != null)
        {
            committed(this, new PointerStateEventArgs(true, shift, default(Point)));
        }
    }
}
