/*
 * Holds one level of graphics and text state for the interpreter. It covers stroke and fill colour
 * spaces, components and colours, line width, cap, dash and miter settings, blend and soft-mask
 * settings, alpha, transfer functions, and the text parameters with the text and text line
 * matrices. The parameterless constructor sets the defaults: DeviceGray black for stroke and fill,
 * line width 1, horizontal scaling 100, identity matrices, alpha 1 and /Normal blending. The copy
 * constructor copies matrices, component arrays, colours and the dash array. It shares colour
 * spaces, the font and the transfer function objects with the source. Dispose only releases the
 * brush.
 */
using GARSALIX.Components.PDFRender4NET;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFRender4NET.Exceptions;

namespace App.Buffering
{
    partial class ContentInterpreterGraphicsState : IDisposable
    {
        bool initialized;
        int nestingLevel;
        /// <summary>
        /// Each state gets its own list, but the function objects in it are shared between copies.
        /// </summary>
        List<Annotations.FunctionBase> transferFunctions;

        double overprintMode;
        double strokeAlpha;
        double fillAlpha;

        ColorSpaces.PdfMatrix transform;
        ColorSpaces.PdfMatrix clipTransform;

        Annotations.ColorSpace strokeColorSpace;
        Annotations.ColorSpace fillColorSpace;

        /// <summary>
        /// One entry per component of strokeColorSpace. The default gray space has one entry, set
        /// to 0.
        /// </summary>
        double[] strokeComponents;
        App.Utilities.ColorValue strokeColor;

        /// <summary>
        /// Both constructors set this and fillColorSet to true.
        /// </summary>
        bool strokeColorSet;

        double[] fillComponents;
        App.Utilities.ColorValue fillColor;

        double lineWidth;
        bool fillColorSet;
        double miterLimit;
        /// <summary>
        /// The default constructor does not set flatness, so it starts at 0.
        /// </summary>
        double flatness;
        double penScale;
        ColorSpaceModels.LineCapStyle lineCap;
        global::Buffers.BlendModeValue blendModeValue;
        /// <summary>
        /// Null means no dash pattern. The copy constructor leaves it null when the source has
        /// none.
        /// </summary>
        double[] dashArray;
        double dashPhase;

        ViewerRendering.TextRenderMode textRenderingMode;

        double characterSpacing;
        double wordSpacing;
        double textRise;
        double textLeading;

        App.Digest.FontResource font;

        double fontSize;
        string fontName;

        /// <summary>
        /// Stored exactly as the interpreter passes it; the default is 100.
        /// </summary>
        double horizontalScaling;

        ColorSpaces.PdfMatrix textMatrix;
        ColorSpaces.PdfMatrix textLineMatrix;
        string blendModeName;
        string softMaskName;
        ColorSpaces.PdfMatrix softMaskMatrix;
        bool disposed;
        GraphicsState savedGraphicsState;
        /// <summary>
        /// The only field that Dispose releases.
        /// </summary>
        System.Drawing.Brush brush;

        /// <summary>
        /// Sets up a fresh state for the bottom of the stack.
        /// </summary>
        internal ContentInterpreterGraphicsState()
	    {
            this.strokeColorSpace = new ColorSpaces.DeviceGrayColorSpace("/DeviceGray");
            double[] array = new double[1];

            this.strokeComponents = array;
            this.strokeColor = new App.Util.ScalarColorValue(0);
            this.fillColorSpace = new ColorSpaces.DeviceGrayColorSpace("/DeviceGray");

            double[] array2 = new double[1];
            this.fillComponents = array2;

            this.fillColor = new App.Util.ScalarColorValue(0);

            this.strokeColorSet = true;
            this.lineWidth = 1;
            // A miter limit of 10 is used here as the starting value.
            this.miterLimit = 10;
            this.fillColorSet = true;
            this.penScale = 1;
            this.lineCap = ColorSpaceModels.LineCapStyle.Butt;
            this.blendModeValue = global::Buffers.BlendModeValue.Normal;
            this.dashPhase = 0.0;
            this.dashArray = null;
            this.savedGraphicsState = null;
            this.textRenderingMode = ViewerRendering.TextRenderMode.Fill;
            this.font = null;
            this.fontSize = 0.0;
            this.fontName = "";
            this.horizontalScaling = 100;

            this.transform = new ColorSpaces.PdfMatrix(1, 0, 0, 1, 0, 0);
            this.clipTransform = new ColorSpaces.PdfMatrix(1, 0, 0, 1, 0, 0);
            this.textLineMatrix = new ColorSpaces.PdfMatrix(1, 0, 0, 1, 0, 0);
            this.textMatrix = new ColorSpaces.PdfMatrix(1, 0, 0, 1, 0, 0);

            this.characterSpacing = 0;
            this.wordSpacing = 0;
            this.textRise = 0;
            this.textLeading = 0;

            this.blendModeName = "/Normal";
            this.softMaskName = "";
            this.softMaskMatrix = new ColorSpaces.PdfMatrix(1, 0, 0, 1, 0, 0);

            this.overprintMode = 0;
            this.strokeAlpha = this.fillAlpha = 1;

            this.nestingLevel = 0;
            this.transferFunctions = new List<Annotations.FunctionBase>();

            this.initialized = true;
        }

        /// <summary>
        /// Copies the state's values into a new state object.
        /// </summary>
        internal ContentInterpreterGraphicsState(ContentInterpreterGraphicsState source)
        {
            this.transform = new ColorSpaces.PdfMatrix(source.GetTransform());
            this.clipTransform = new ColorSpaces.PdfMatrix(source.GetClipTransform());

            this.strokeComponents = new double[source.GetStrokeComponents().Length];
            Array.Copy(source.GetStrokeComponents(), this.strokeComponents, this.strokeComponents.Length);

            // The stroke colour is cloned without a null check, so the source must have a stroke
            // colour. The fill colour may be null and stays null in the copy.
            this.strokeColor = source.GetStrokeColor().Clone();

            this.fillComponents = new double[source.GetFillComponents().Length];
            Array.Copy(source.GetFillComponents(), this.fillComponents, this.fillComponents.Length);

            if (source.GetFillColor() != null)
                this.fillColor = source.GetFillColor().Clone();
            else
                this.fillColor = null;

            // All remaining fields are copied by extracted.
            this.extracted(source);
        }

        private void extracted(ContentInterpreterGraphicsState source)
        {
            // Both colour-set flags become true whatever the source holds.
            this.strokeColorSet = true;
            this.lineWidth = source.GetLineWidth();
            this.miterLimit = source.GetMiterLimit();
            this.fillColorSet = true;
            this.flatness = source.GetFlatness();
            this.penScale = source.GetPenScale();
            this.lineCap = source.GetLineCap();
            this.blendModeValue = source.GetBlendModeValue();
            this.dashPhase = source.GetDashPhase();
            if (source.GetDashArray() != null)
            {
                this.dashArray = new double[source.GetDashArray().Length];
                Array.Copy(source.GetDashArray(), 0, this.dashArray, 0, this.dashArray.Length);
            }

            // Colour spaces and the font are shared by reference with the source.
            this.strokeColorSpace = source.GetStrokeColorSpace();
            this.fillColorSpace = source.GetFillColorSpace();
            this.textRenderingMode = source.GetTextRenderingMode();
            this.font = source.GetFont();
            this.fontSize = source.GetFontSize();
            this.fontName = source.GetFontName();

            this.characterSpacing = source.GetCharacterSpacing();
            this.wordSpacing = source.GetWordSpacing();
            this.horizontalScaling = source.GetHorizontalScaling();
            this.textRise = source.GetTextRise();
            this.textLeading = source.GetTextLeading();
            // Matrices are copied, so a later Translate on one state's text matrix does not move
            // the other's.
            this.textLineMatrix = new ColorSpaces.PdfMatrix(source.GetTextLineMatrix());
            this.textMatrix = new ColorSpaces.PdfMatrix(source.GetTextMatrix());
            this.blendModeName = source.GetBlendModeName();
            this.softMaskName = source.GetSoftMaskName();
            this.softMaskMatrix = new ColorSpaces.PdfMatrix(source.GetSoftMaskMatrix());

            this.overprintMode = source.GetOverprintMode();
            this.strokeAlpha = source.GetStrokeAlpha();
            this.fillAlpha = source.GetFillAlpha();

            this.transferFunctions = new List<Annotations.FunctionBase>();
            for (int i = 0; i < source.GetTransferFunctions().Count; i++)
                this.transferFunctions.Add(source.GetTransferFunctions()[i]);

            this.initialized = true;
        }

        /// <summary>
        /// The brush is disposed on every call; matrices, colours and lists are left to the garbage
        /// collector.
        /// </summary>
        public void Dispose()
        {
            if (this.brush != null)
                this.brush.Dispose();
        }
    }
}
