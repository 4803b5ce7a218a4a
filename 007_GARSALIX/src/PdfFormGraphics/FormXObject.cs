/*
 * Builds PDF form XObject streams and keeps their dictionary in step with a ContentWriter that
 * writes their content. Width and Height are read from the /BBox array, and their setters update
 * that array before passing it to the writer. TextOptions holds default text layout values, and
 * TextLayoutHelper.WrapTextLines reads its line spacing.
 */
namespace PdfFormGraphics;

using System;

using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;

using PdfContent;

/// <summary>
/// Represents a PDF form XObject.
/// </summary>
internal class FormXObject : PDFGraphicsContainer
{
    /// <summary>
    /// Created in both constructors and bound to this form's stream; the Width and Height setters
    /// send it each new bounding box.
    /// </summary>
    private ContentWriter appearance;

    /// <summary>
    /// Initializes a new instance of the FormXObject class.
    /// </summary>
    public FormXObject() : base(new GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject())
    {
        var guid = System.Guid.NewGuid();
        // The "N" format gives 32 hex digits with no hyphens, which become the /Form_ suffix, so
        // each instance gets its own name.
        string formName = guid.ToString("N").ToUpper(); ;
        GetPdfObject().GetDictionary().SetName("/Type", "/XObject");
        GetPdfObject().GetDictionary().SetName("/Subtype", "/Form");
        GetPdfObject().GetDictionary().SetName("/Name", "/Form_" + formName);
        // A unit box [0 0 1 1] to start with; the Width and Height setters move only the
        // upper-right corner, so the lower-left stays at 0,0.
        GARSALIX.Components.PDFEngine.PDFObjects.PdfArray bboxRF = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray(new double[4] { 0.0, 0.0, 1.0, 1.0 });
        GetPdfObject().GetDictionary().SetArray("/BBox", bboxRF);

        GARSALIX.Components.PDFEngine.PDFObjects.PdfArray procSetRF = new GARSALIX.Components.PDFEngine.PDFObjects.PdfArray();
        procSetRF.Add(new GARSALIX.Components.PDFEngine.PDFObjects.PdfName("/PDF"));
        procSetRF.Add(new GARSALIX.Components.PDFEngine.PDFObjects.PdfName("/Text"));
        procSetRF.Add(new GARSALIX.Components.PDFEngine.PDFObjects.PdfName("/ImageB"));
        procSetRF.Add(new GARSALIX.Components.PDFEngine.PDFObjects.PdfName("/ImageC"));
        GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary resourceRJ = new GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary();
        resourceRJ["/ProcSet"] = procSetRF;
        GetPdfObject().GetDictionary()["/Resources"] = resourceRJ;

        // Name reads the /Name entry, so this call has to come after /Name is set above.
        this.SetSource("XO:" + Name);
        this.appearance = new ContentWriter(this);
        this.appearance.SetContent(GetPdfObject());
        // A new form gets an empty in-memory buffer for its content; the wrapping constructor
        // keeps the buffer of the stream it is given.
        this.appearance.GetContent().SetStreamBuffer(new System.IO.MemoryStream());
    }

    /// <summary>
    /// Initializes a new instance of the FormXObject class.
    /// </summary>
    /// <param name="streamObject">PDF content stream object.</param>
    internal FormXObject(GARSALIX.Components.PDFEngine.PDFObjects.PdfStreamObject streamObject) : base(streamObject)
    {
        var guid = System.Guid.NewGuid();
        string formName = guid.ToString("N").ToUpper(); ;

        // /Type is left as the given stream has it, while /Subtype and any existing /Name are
        // overwritten.
        GetPdfObject().GetDictionary().SetName("/Subtype", "/Form");
        GetPdfObject().GetDictionary().SetName("/Name", "/Form_" + formName);

        this.SetSource("XO:" + Name);

        //Check bbox array
        PdfArray bboxRF = GetPdfObject().GetDictionary().GetObject("/BBox") as PdfArray;
        if (bboxRF != null)
        {
            double y1 = bboxRF.GetNumber(1);
            double y2 = bboxRF.GetNumber(3);
            double height = y2 - y1;
            // A box stored upside down is flipped: [0 100 50 20] has height -80, so 20 and 100
            // swap places to give [0 20 50 100]. Only the y values are checked.
            if (height < 0.0)
            {
                bboxRF[1] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber(y2);
                bboxRF[3] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber(y1);
            }
        }
        else
        {
            // Without this default, the Width and Height getters would have no array to read.
            GetPdfObject().GetDictionary()["/BBox"] = new PdfArray(new double[4] { 0.0, 0.0, 1.0, 1.0 });
        }

        this.appearance = new ContentWriter(this);
        this.appearance.SetContent(GetPdfObject());
    }

    /// <summary>
    /// Sets the tag of this form.
    /// </summary>
    /// <param name="tag">The tag of this form.</param>
    internal void SetSource(string tag)
    {
        GetPdfObject().GetDictionary().SetString("/Src", tag);
    }

    /// <summary>
    /// Gets the name of the inner form.
    /// </summary>
    internal string Name { get { return GetPdfObject().GetDictionary().GetObjectText("/Name", ""); } }

    /// <summary>
    /// Gets the width of the inner form.
    /// </summary>
    public double Width
    {
        get
        {
            PdfArray bboxRF = GetPdfObject().GetDictionary().GetObject("/BBox") as PdfArray;
            double x1 = bboxRF.GetNumber(0);
            double x2 = bboxRF.GetNumber(2);
            // For /BBox [10 0 110 50] this gives 110 - 10 = 100.
            return x2 - x1;
        }
        set
        {
            // Zero is rejected as well as negative values.
            if (value <= 0)
                throw new System.ArgumentOutOfRangeException("Width", "Width cannt be less than zero.");

            PdfArray bboxRF = GetPdfObject().GetDictionary().GetObject("/BBox") as PdfArray;
            double x1 = bboxRF.GetNumber(0);
            // The left edge stays put: x1 = 10 with a value of 40 sets x2 to 50.
            bboxRF[2] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber(x1 + value);
            this.appearance.SetBoundingBox(bboxRF.ToDoubleArray());
        }
    }

    /// <summary>
    /// Gets the height of the inner form.
    /// </summary>
    public double Height
    {
        get
        {
            PdfArray bboxRF = GetPdfObject().GetDictionary().GetObject("/BBox") as PdfArray;
            double y1 = bboxRF.GetNumber(1);
            double y2 = bboxRF.GetNumber(3);
            return y2 - y1;
        }
        set
        {
            if (value <= 0)
                throw new System.ArgumentOutOfRangeException("Height", "Height cannot be less than zero.");

            PdfArray bboxRF = GetPdfObject().GetDictionary().GetObject("/BBox") as PdfArray;
            double y1 = bboxRF.GetNumber(1);
            // The bottom edge stays put and only y2 moves, the same way the Width setter moves
            // only x2.
            bboxRF[3] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfNumber(y1 + value);
            this.appearance.SetBoundingBox(bboxRF.ToDoubleArray());
        }
    }

    public ContentWriter GetContentWriter() { return this.appearance; }
}

/// <summary>
/// Provides basic text layout parameters.
/// </summary>
internal class TextOptions
{
    protected double Offset;
    private LayoutMode layoutMode;
    private double angle;
    private TextAlignment alignment;
    private double lineSpacing;
    private bool wordWrap;

    /// <summary>
    /// Initializes a new instance of the TextOptions class.
    /// </summary>
    public TextOptions()
    {
        // lineSpacing is not assigned here, so it keeps its default of 0.0.
        this.layoutMode = LayoutMode.Center;
        this.angle = 0.0;
        this.Offset = 0.0;
        this.alignment = TextAlignment.Top | TextAlignment.Left;
        this.wordWrap = false;
    }

    /// <summary>
    /// WrapTextLines subtracts this from the wrap width of the first line of each paragraph.
    /// </summary>
    public double GetLineSpacing() { return lineSpacing; }
}
