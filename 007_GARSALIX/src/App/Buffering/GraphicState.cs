/*
 * Holds one snapshot of the graphics and text parameters that the content interpreter reads and
 * changes while it walks a page's operators. These cover colors and color spaces, line width and
 * dash settings, the current transformation in GdiMatrix, the text matrices, spacing, leading,
 * scaling and font. The parameterless constructor supplies starting values. The copy constructor
 * builds each matrix as a new object and shares every other reference field with the source. The
 * interpreter changes TextMatrix in place, so those separate matrix objects keep such changes out
 * of the source state.
 */
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.PageObjects;

namespace App.Buffering
{
    internal partial class GraphicState
    {
        #region PDFGraphicState
        /// <summary>
        /// Stored as the truncated integer of the parsed Tr operand; no range is enforced here.
        /// </summary>
        private int textRenderingMode;

        private double lineWidth;
        private double dashPhase;
        /// <summary>
        /// Left null by the default constructor; path objects receive whatever array is held here,
        /// null included.
        /// </summary>
        private double[] dashArray;

        /// <summary>
        /// Color components, read together with strokeColorSpace; the interpreter builds a stroke
        /// color only when both are non-null.
        /// </summary>
        private double[] strokeColor;
        private double[] fillColor;
        private PDFColorSpace strokeColorSpace;
        private PDFColorSpace fillColorSpace;
        #endregion

        #region PDFTextState 
        private double lastTextX;
        private double lastTextY;
        /// <summary>
        /// Path points pass through this matrix before they become page objects, and BT, ET and Tm
        /// start the text matrices from it.
        /// </summary>
        private PDFMatrix gdiMatrix;
        #endregion 

        #region PDFTextObject 
        private double charSpacing; //Tc char spacing
        private double wordSpacing; //Tw word spacing
        private double textRise; //Ts text rise

        private double textLeading; //TL text leading 

        private ErrorCorrection.FontMetricsData fontData; //Tf text font and size
        private double fontSize;
        private string fontLabel; //Tf operand

        private double textScaling; //Tz horizonatal scaling

        /// <summary>
        /// Rebuilt from textMatrix after every Tm, Td, T* and TD, and reset along with it at BT and
        /// ET.
        /// </summary>
        private PDFMatrix textDrawMatrix; //GlyphDrawUserSpace
        private PDFMatrix textMatrix; //textMatrix;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        internal GraphicState()
        {
            fontData = null;
            fontSize = 0.0;
            fontLabel = "";

            // Tz gives a percentage, so 100 means glyphs keep their normal width.
            textScaling = 100;

            // Identity matrices (a=1, b=0, c=0, d=1, e=0, f=0) leave points unchanged until an
            // operator sets something else.
            gdiMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            textMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
            textDrawMatrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);

            charSpacing = 0.0;
            wordSpacing = 0.0;
            textRise = 0.0;
            textLeading = 0.0;
            lineWidth = 1.0;
            dashPhase = 0.0;
            textRenderingMode = 0;
            // One component for DeviceGray: 0.0 is black, for both stroke and fill.
            strokeColor = new double[] { 0.0 };
            strokeColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray);
            fillColor = new double[] { 0.0 };
            fillColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceGray);
        }

        /// <summary>
        /// Copy constructor. 
        /// </summary>
        /// <param name="source">Source text state.</param>
        internal GraphicState(GraphicState source)
        {
            // Matrices are built as new objects so that Translate or Multiply called on this
            // state's text matrix leaves the source's matrix object untouched.
            this.gdiMatrix = new PDFMatrix(source.GdiMatrix);
            this.fontData = source.FontData;
            this.fontSize = source.FontSize;
            this.fontLabel = source.FontLabel;

            this.charSpacing = source.CharSpacing;
            this.wordSpacing = source.WordSpacing;
            this.textScaling = source.TextScaling;
            this.textRise = source.TextRise;
            this.textLeading = source.TextLeading;
            this.textMatrix = new PDFMatrix(source.TextMatrix);
            this.textDrawMatrix = new PDFMatrix(source.TextDrawMatrix);

            // Color arrays, color spaces, dash array and font data are shared by reference:
            // assigning a new value on either state is independent, but changing an array element
            // shows in both.
            this.strokeColor = source.StrokeColor;
            this.fillColor = source.FillColor;
            this.strokeColorSpace = source.StrokeColorSpace;
            this.fillColorSpace = source.FillColorSpace;
            this.lineWidth = source.LineWidth;
            this.dashPhase = source.DashPhase;
            this.dashArray = source.DashArray;
            this.textRenderingMode = source.TextRenderingMode;
        }

        internal int TextRenderingMode
        {
            get { return textRenderingMode; }
            set { textRenderingMode = value; }
        }

        internal double LineWidth
        {
            get { return lineWidth; }
            set { lineWidth = value; }
        }

        internal double DashPhase
        {
            get { return dashPhase; }
            set { dashPhase = value; }
        }

        internal double[] DashArray
        {
            get { return dashArray; }
            set { dashArray = value; }
        }

        internal double[] StrokeColor
        {
            get { return strokeColor; }
            set { strokeColor = value; }
        }

        internal double[] FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        internal PDFColorSpace StrokeColorSpace
        {
            get { return strokeColorSpace; }
            set { strokeColorSpace = value; }
        }

        internal PDFColorSpace FillColorSpace
        {
            get { return fillColorSpace; }
            set { fillColorSpace = value; }
        }

        internal PDFMatrix GdiMatrix
        {
            get { return gdiMatrix; }
            set { gdiMatrix = value; }
        }

        internal double CharSpacing
        {
            get { return charSpacing; }
            set { charSpacing = value; }
        }

        internal double WordSpacing
        {
            get { return wordSpacing; }
            set { wordSpacing = value; }
        }

        internal double TextRise
        {
            get { return textRise; }
            set { textRise = value; }
        }

        internal double TextLeading
        {
            get { return textLeading; }
            set { textLeading = value; }
        }

        internal ErrorCorrection.FontMetricsData FontData
        {
            get { return fontData; }
            set { fontData = value; }
        }

        internal double FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        internal string FontLabel
        {
            get { return fontLabel; }
            set { fontLabel = value; }
        }

        internal double TextScaling
        {
            get { return textScaling; }
            set { textScaling = value; }
        }

        internal PDFMatrix TextDrawMatrix
        {
            get { return textDrawMatrix; }
            set { textDrawMatrix = value; }
        }

        /// <summary>
        /// Callers can fetch this object and call Translate or Multiply on it directly, which
        /// changes the stored matrix without going through the setter.
        /// </summary>
        internal PDFMatrix TextMatrix
        {
            get { return textMatrix; }
            set { textMatrix = value; }
        }
    }
}
