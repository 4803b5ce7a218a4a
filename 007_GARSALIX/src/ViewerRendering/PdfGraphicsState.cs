/*
 * Holds the drawing parameters of one PDF graphics state and turns them into GDI+ drawing objects.
 * These parameters are the transform matrices, fill and stroke colors and alpha, line and dash
 * settings, text parameters, blend mode, pattern and a function list. A new state starts from
 * fixed defaults, and another state is derived with the copy constructor, which duplicates
 * component arrays and colors but takes color spaces, font and function objects by reference.
 * CreatePen builds a fresh pen from the stroke settings on each call. GetFillBrush keeps one solid
 * brush and rebuilds it only after the fill color or fill alpha changed, and Dispose releases that
 * cached brush.
 */
namespace ViewerRendering
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Disposal is needed because the state owns the cached fill brush; pens returned by CreatePen
    /// are not tracked here and belong to the caller.
    /// </summary>
    internal class PdfGraphicsState : IDisposable
    {
        /// <summary>
        /// Read only in CreatePen and GetFillBrush, where a false value combined with the
        /// "/Multiply" blend mode forces the alpha to zero.
        /// </summary>
        private bool overprintEnabled;
        private int level;
        private List<PdfFunctions.PdfFunction> functions;
        /// <summary>
        /// Added to lineWidth to give the GDI+ pen width in CreatePen.
        /// </summary>
        private double lineWidthOffset;
        private double widthScale;
        private double heightScale;
        private GraphicsState savedGraphicsState;
        private GARSALIX.Components.PDFView4NET.PDFMatrix ctm;
        private GARSALIX.Components.PDFView4NET.PDFMatrix pathMatrix;
        private ColorSpace fillColorSpace;
        private ColorSpace strokeColorSpace;
        private double[] strokeColorComponents;
        private PdfColor strokeColor;
        /// <summary>
        /// Set when the fill color is replaced by a different one; together with fillAlphaChanged
        /// it tells GetFillBrush to rebuild the cached brush, which then clears both flags.
        /// </summary>
        private bool fillColorChanged;
        private double[] fillColorComponents;
        private PdfColor fillColor;
        private double strokeAlpha;
        private bool fillAlphaChanged;
        private double fillAlpha;
        private double flatness;
        private double lineWidth;
        private LineCap lineCap;
        private LineJoin lineJoin;
        private double[] dashPattern;
        private double dashPhase;
        private TextRenderMode textRenderingMode;
        private double charSpacing;
        private double wordSpacing;
        private double textRise;
        private double leading;
        private Fonts.PdfFont font;
        private double fontSize;
        private string fontResourceName;
        /// <summary>
        /// Kept as a percentage, so the default 100.0 means unscaled text.
        /// </summary>
        private double horizontalScaling;
        private GARSALIX.Components.PDFView4NET.PDFMatrix textLineMatrix;
        private GARSALIX.Components.PDFView4NET.PDFMatrix textMatrix;
        private string blendMode;
        /// <summary>
        /// An empty name means a plain color fill; any other value makes GetFillBrush return null.
        /// </summary>
        private string patternName;
        private GARSALIX.Components.PDFView4NET.PDFMatrix patternMatrix;
        /// <summary>
        /// Cached solid brush owned by this state: GetFillBrush disposes and replaces it, Dispose
        /// releases it, and the copy constructor never copies it.
        /// </summary>
        private System.Drawing.Brush fillBrush;

        internal PdfGraphicsState()
        {
            // Defaults: gray color spaces with a single component, opaque black fill and stroke,
            // identity matrices and a one-unit line. Both change flags start true so the first
            // GetFillBrush call creates the brush.
            fillColorSpace = new DeviceColorSpace("/DeviceGray");
            strokeColorComponents = new double[1];
            strokeColor = new RgbColor(0.0, 0.0, 0.0);
            strokeColorSpace = new DeviceColorSpace("/DeviceGray");
            fillColorComponents = new double[1];
            fillColor = new RgbColor(0.0, 0.0, 0.0);
            fillColorChanged = true;
            strokeAlpha = 1.0;
            fillAlpha = 1.0;
            fillAlphaChanged = true;
            lineWidth = 1.0;
            lineCap = LineCap.Flat;
            lineJoin = LineJoin.Miter;
            savedGraphicsState = null;
            dashPhase = 0.0;
            dashPattern = null;
            textRenderingMode = TextRenderMode.Fill;
            font = null;
            fontSize = 0.0;
            fontResourceName = "";
            horizontalScaling = 100.0;
            ctm = new GARSALIX.Components.PDFView4NET.PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            pathMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            textMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            textLineMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            charSpacing = 0.0;
            wordSpacing = 0.0;
            textRise = 0.0;
            leading = 0.0;
            blendMode = "/Normal";
            patternName = "";
            patternMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            lineWidthOffset = 0.0;
            widthScale = heightScale = 1.0;
            level = 0;
            functions = new List<PdfFunctions.PdfFunction>();
        }

        internal PdfGraphicsState(PdfGraphicsState other)
        {
            // Component arrays get new arrays filled by Array.Copy, colors are cloned and matrices
            // are passed to new PDFMatrix objects, while color spaces, font and the function
            // objects themselves are taken by reference.
            ctm = new GARSALIX.Components.PDFView4NET.PDFMatrix(other.GetCtm());
            pathMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(other.GetPathMatrix());
            strokeColorComponents = new double[other.GetStrokeColorComponents().Length];
            Array.Copy(other.GetStrokeColorComponents(), strokeColorComponents, strokeColorComponents.Length);
            strokeColor = other.GetStrokeColor().Clone();
            fillColorComponents = new double[other.GetFillColorComponents().Length];
            Array.Copy(other.GetFillColorComponents(), fillColorComponents, fillColorComponents.Length);
            fillColor = other.GetFillColor().Clone();
            // Forcing both flags true makes the copy build its own brush on first use, since
            // fillBrush is not copied and starts null here.
            fillColorChanged = true;
            strokeAlpha = other.GetStrokeAlpha();
            fillAlpha = other.GetFillAlpha();
            fillAlphaChanged = true;
            overprintEnabled = other.overprintEnabled;
            flatness = other.GetFlatness();
            lineWidth = other.LineWidth;
            lineCap = other.GetLineCap();
            lineJoin = other.GetLineJoin();
            dashPhase = other.GetDashPhase();
            // A null dash pattern stays null in the copy, which CreatePen treats as a solid line.
            if (other.GetDashPattern() != null)
            {
                dashPattern = new double[other.GetDashPattern().Length];
                Array.Copy(other.GetDashPattern(), 0, dashPattern, 0, dashPattern.Length);
            }
            fillColorSpace = other.GetFillColorSpace();
            strokeColorSpace = other.GetStrokeColorSpace();
            textRenderingMode = other.GetTextRenderingMode();
            font = other.GetFont();
            fontSize = other.FontSize;
            fontResourceName = other.GetFontResourceName();
            charSpacing = other.GetCharSpacing();
            wordSpacing = other.GetWordSpacing();
            horizontalScaling = other.GetHorizontalScaling();
            textRise = other.GetTextRise();
            leading = other.GetLeading();
            textMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(other.TextMatrix);
            textLineMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(other.GetTextLineMatrix());
            blendMode = other.GetBlendMode();
            patternName = other.GetPatternName();
            patternMatrix = new GARSALIX.Components.PDFView4NET.PDFMatrix(other.GetPatternMatrix());
            lineWidthOffset = other.GetLineWidthOffset();
            widthScale = other.GetWidthScale();
            heightScale = other.GetHeightScale();
            // A new list holding the same function objects, so adding or removing functions on one
            // state leaves the other's list unchanged.
            functions = new List<PdfFunctions.PdfFunction>();
            for (int i = 0; i < other.GetFunctions().Count; i++)
                functions.Add(other.GetFunctions()[i]);
        }

        internal void SetOverprintEnabled(bool value)
        {
            overprintEnabled = value;
        }

        internal List<PdfFunctions.PdfFunction> GetFunctions()
        {
            return functions;
        }

        internal double GetLineWidthOffset()
        {
            return lineWidthOffset;
        }

        internal void SetLineWidthOffset(double value)
        {
            lineWidthOffset = value;
        }

        internal double GetWidthScale()
        {
            return widthScale;
        }

        internal double GetHeightScale()
        {
            return heightScale;
        }

        internal GraphicsState GetSavedGraphicsState()
        {
            return savedGraphicsState;
        }

        internal void SetSavedGraphicsState(GraphicsState value)
        {
            savedGraphicsState = value;
        }

        internal GARSALIX.Components.PDFView4NET.PDFMatrix GetCtm()
        {
            return ctm;
        }

        internal void SetCtm(GARSALIX.Components.PDFView4NET.PDFMatrix value)
        {
            ctm = value;
        }

        internal GARSALIX.Components.PDFView4NET.PDFMatrix GetPathMatrix()
        {
            return pathMatrix;
        }

        internal ColorSpace GetFillColorSpace()
        {
            return fillColorSpace;
        }

        internal void SetFillColorSpace(ColorSpace value)
        {
            fillColorSpace = value;
        }

        internal ColorSpace GetStrokeColorSpace()
        {
            return strokeColorSpace;
        }

        internal void SetStrokeColorSpace(ColorSpace value)
        {
            strokeColorSpace = value;
        }

        /// <summary>
        /// Returns the array itself, so writes through it change this state's components.
        /// </summary>
        internal double[] GetStrokeColorComponents()
        {
            return strokeColorComponents;
        }

        /// <summary>
        /// Stores the caller's array by reference; later changes the caller makes to it show up in
        /// this state.
        /// </summary>
        internal void SetStrokeColorComponents(double[] value)
        {
            strokeColorComponents = value;
        }

        internal PdfColor GetStrokeColor()
        {
            return strokeColor;
        }

        internal void SetStrokeColor(PdfColor value)
        {
            strokeColor = value;
        }

        internal double[] GetFillColorComponents()
        {
            return fillColorComponents;
        }

        internal void SetFillColorComponents(double[] value)
        {
            fillColorComponents = value;
        }

        internal PdfColor GetFillColor()
        {
            return fillColor;
        }

        internal void SetFillColor(PdfColor value)
        {
            // A replacement equal to the current color leaves the flag alone, so the cached brush
            // is kept.
            if (fillColor != null)
            {
                if (fillColor.Equals(value))
                    return;

                fillColor = value;
                fillColorChanged = true;
                return;
            }

            // With no current color, a null value is ignored and the flag stays as it was.
            if (value == null)
                return;

            fillColor = value;
            fillColorChanged = true;
        }

        internal double GetStrokeAlpha()
        {
            return strokeAlpha;
        }

        internal void SetStrokeAlpha(double value)
        {
            strokeAlpha = value;
        }

        internal double GetFillAlpha()
        {
            return fillAlpha;
        }

        internal void SetFillAlpha(double value)
        {
            // Only a different value marks the brush for rebuilding; setting the same alpha again
            // keeps the cached brush.
            if (fillAlpha != value)
            {
                fillAlpha = value;
                fillAlphaChanged = true;
            }
        }

        internal double GetFlatness()
        {
            return flatness;
        }

        internal void SetFlatness(double value)
        {
            flatness = value;
        }

        internal double LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        internal LineCap GetLineCap()
        {
            return lineCap;
        }

        internal void SetLineCap(LineCap value)
        {
            lineCap = value;
        }

        internal LineJoin GetLineJoin()
        {
            return lineJoin;
        }

        internal void SetLineJoin(LineJoin value)
        {
            lineJoin = value;
        }

        internal double[] GetDashPattern()
        {
            return dashPattern;
        }

        /// <summary>
        /// A null or empty array gives a solid line in CreatePen.
        /// </summary>
        internal void SetDashPattern(double[] value)
        {
            dashPattern = value;
        }

        internal double GetDashPhase()
        {
            return dashPhase;
        }

        internal void SetDashPhase(double value)
        {
            dashPhase = value;
        }

        internal TextRenderMode GetTextRenderingMode()
        {
            return textRenderingMode;
        }

        internal void SetTextRenderingMode(TextRenderMode value)
        {
            textRenderingMode = value;
        }

        internal double GetCharSpacing()
        {
            return charSpacing;
        }

        internal void SetCharSpacing(double value)
        {
            charSpacing = value;
        }

        internal double GetWordSpacing()
        {
            return wordSpacing;
        }

        internal void SetWordSpacing(double value)
        {
            wordSpacing = value;
        }

        internal double GetTextRise()
        {
            return textRise;
        }

        internal void SetTextRise(double value)
        {
            textRise = value;
        }

        internal double GetLeading()
        {
            return leading;
        }

        internal void SetLeading(double value)
        {
            leading = value;
        }

        internal Fonts.PdfFont GetFont()
        {
            return font;
        }

        internal void SetFont(Fonts.PdfFont value)
        {
            font = value;
        }

        /// <summary>
        /// Read-only; the size is changed through SetFontSize.
        /// </summary>
        internal double FontSize
        {
            get { return fontSize; }
        }

        internal void SetFontSize(double value)
        {
            fontSize = value;
        }

        internal string GetFontResourceName()
        {
            return fontResourceName;
        }

        internal void SetFontResourceName(string value)
        {
            fontResourceName = value;
        }

        internal double GetHorizontalScaling()
        {
            return horizontalScaling;
        }

        internal void SetHorizontalScaling(double value)
        {
            horizontalScaling = value;
        }

        internal GARSALIX.Components.PDFView4NET.PDFMatrix GetTextLineMatrix()
        {
            return textLineMatrix;
        }

        internal void SetTextLineMatrix(GARSALIX.Components.PDFView4NET.PDFMatrix value)
        {
            textLineMatrix = value;
        }

        /// <summary>
        /// Read-only; the matrix is replaced through SetTextMatrix.
        /// </summary>
        internal GARSALIX.Components.PDFView4NET.PDFMatrix TextMatrix
        {
            get { return textMatrix; }
        }

        internal void SetTextMatrix(GARSALIX.Components.PDFView4NET.PDFMatrix value)
        {
            textMatrix = value;
        }

        internal string GetBlendMode()
        {
            return blendMode;
        }

        internal void SetBlendMode(string value)
        {
            blendMode = value;
        }

        internal string GetPatternName()
        {
            return patternName;
        }

        internal void SetPatternName(string value)
        {
            patternName = value;
        }

        internal GARSALIX.Components.PDFView4NET.PDFMatrix GetPatternMatrix()
        {
            return patternMatrix;
        }

        internal void SetPatternMatrix(GARSALIX.Components.PDFView4NET.PDFMatrix value)
        {
            patternMatrix = value;
        }

        internal System.Drawing.Pen CreatePen()
        {
            // With overprint off and the "/Multiply" blend mode, the stroke color gets alpha zero
            // and draws fully transparent.
            double alpha = strokeAlpha;

            if (!overprintEnabled && blendMode == "/Multiply")
                alpha = 0.0;

            System.Drawing.Color color = strokeColor.ToGdiColor(alpha);
            // The pen is new on each call, so the caller must dispose it; its width is the line
            // width plus the offset, e.g. 2.0 + 0.5 gives 2.5.
            System.Drawing.Pen pen = new System.Drawing.Pen(color, (float)(lineWidth + lineWidthOffset));
            pen.LineJoin = lineJoin;
            pen.StartCap = lineCap;
            pen.EndCap = lineCap;
            // The state holds no miter limit, so the pen takes PDF's default of 10.
            pen.MiterLimit = 10.0f;
            if (dashPattern != null && dashPattern.Length > 0)
            {
                // GDI+ measures dash offset and dash lengths in multiples of the pen width, so PDF
                // values are divided by the width: a phase of 4 at width 2 gives an offset of 2. A
                // zero or negative phase leaves the offset at its default.
                if (dashPhase > 0.0)
                    pen.DashOffset = (float)dashPhase / pen.Width;

                float[] dashes = new float[dashPattern.Length];
                for (int index = 0; index < dashPattern.Length; ++index)
                {
                    double dash = dashPattern[index];
                    // A zero-length entry becomes one pen width rather than zero.
                    if (dash == 0.0)
                        dashes[index] = 1f;
                    else
                    {
                        // For example, a pattern of [6, 3] at width 2 becomes [3, 1.5]; negative
                        // entries lose their sign through Math.Abs.
                        dash = Math.Abs(dash / pen.Width);
                        dashes[index] = (float)dash;

                        // Entries under a hundredth of the pen width are scaled up a hundredfold:
                        // at width 2 a dash of 0.01 becomes 0.005, the ratio 2 / 0.005 = 400
                        // exceeds 100, and the entry becomes 0.5.
                        if ((pen.Width / dashes[index]) > 100f)
                            dashes[index] = dashes[index] * 100f;
                    }
                }
                pen.DashPattern = dashes;
            }

            return pen;
        }

        internal System.Drawing.Brush GetFillBrush()
        {
            // When a pattern name is set the method returns null, leaving pattern fills to the
            // caller.
            if (patternName == "")
            {
                if (fillColorChanged || fillAlphaChanged)
                {
                    // The previous brush is disposed before being replaced, so callers must
                    // neither dispose the returned brush nor keep it past the next fill change.
                    if (fillBrush != null)
                        fillBrush.Dispose();

                    double alpha = fillAlpha;
                    if (!overprintEnabled && blendMode == "/Multiply")
                        alpha = 0.0;

                    System.Drawing.Color color = fillColor.ToGdiColor(alpha);
                    fillBrush = new SolidBrush(color);
                    fillColorChanged = false;
                    fillAlphaChanged = false;
                }

                // Repeated calls with no change in between return the same cached instance.
                return fillBrush;
            }

            return null;
        }

        internal double[] ApplyFunctions(double[] input)
        {
            double[] result = null;
            // With no functions the input array itself is returned, not a copy.
            if (functions.Count > 0)
            {
                result = new double[input.Length];

                for (int index = 0; index < input.Length; ++index)
                {
                    double[] value = new double[1];
                    value[0] = input[index];

                    // When the component count equals the function count, component i goes through
                    // function i; otherwise every component goes through the first function. Three
                    // components with three functions each use their own, while three components
                    // with one function all use function 0. Only the first output value of each
                    // evaluation is kept.
                    int functionIndex = input.Length == functions.Count ? index : 0;
                    value = functions[functionIndex].Evaluate(value);
                    result[index] = value[0];
                }
            }
            else
                result = input;

            return result;
        }

        public void Dispose()
        {
            // Only the cached fill brush is released; colors, fonts and pens are left alone.
            if (fillBrush != null)
                fillBrush.Dispose();
        }
    }
}
