/*
 * Holds one snapshot of the renderer's graphics and text state: stroking and filling colour spaces
 * and colour values, line style, opacity, blend mode, text spacing and matrices, and the current
 * point and path. The parameterless constructor builds the starting state. The copy constructor
 * builds a snapshot from an existing state, so a pushed copy keeps its arrays and path list apart
 * from later edits to the live state. Dispose releases only the saved brush, and only when one was
 * set.
 */
namespace Annotations
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using ColorSpaces;
    #endregion

    #region forms
    internal partial class ContentRendererGraphicsState : System.IDisposable
    {
        #region Object Fields
        private bool clipPath;
        private int clipRule;
        /// <summary>
        /// Path elements collected so far; a copied state gets its own list, but the element
        /// objects in it are shared with the source.
        /// </summary>
        private List<FunctionBase> currentPath;
        private double currentX;
        private double currentY;
        private double deltaStep;
        /// <summary>
        /// GDI+ graphics state handle; it starts null and the copy constructor does not carry it
        /// over.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsState gs;
        private PdfMatrix gsCTM;

        private PdfMatrix gsFontMatrix;

        private ColorSpace gsNonStrokingColorSpace;

        private ColorSpace gsStrokingColorSpace;

        private double[] gsNonStrokingColor;
        private App.Utilities.ColorValue gsNonStrokingPattern;

        private bool gsStrokingpAlphaIsShape;

        private double[] gsStrokingColor;

        private App.Utilities.ColorValue gsStrokingPattern;

        private double gsStrokingOpacity;

        private bool gsLineOpacityIsShape;
        private double gsLineWidth;
        private double gsLineHeight;
        private double gsLineOpacity;

        private LineCap gsLineCapStyle;
        private LineJoin gsLineJoinStyle;
        private double[] gsLineDash;
        private double gsLineDashOffset;
        private App.Digest.BlendMode blendMode;
        private double gsWordSpacing;
        private double gsCharSpacing;
        private double leading;
        private double textRise;
        private App.Digest.FontResource gsSoftMask;

        private double gsFontSize;
        private string gsFontName;
        private double hscaling;
        private PdfMatrix gsCTM1;
        private PdfMatrix gsFontMatrix1;
        private string gsBlendMode;
        private string OID;
        private PdfMatrix gsTextMatrix;
        /// <summary>
        /// The copy constructor leaves this null in the copy, so disposing a copy never frees the
        /// source state's brush.
        /// </summary>
        private Brush save_brush;
        #endregion

        #region Object Constructors
        /// <summary>
        /// Every array, pattern value, matrix and path set here is non-null, and the copy
        /// constructor depends on that because it reads their Length, Clone and Count.
        /// </summary>
        internal ContentRendererGraphicsState()
         : base()
        {
            this.gsNonStrokingColorSpace = new DeviceGrayColorSpace("/DeviceGray");
            this.gsNonStrokingColor = new double[] { 0 };
            this.gsNonStrokingPattern = new App.CharTables.RgbColorValue(0, 0, 0);

            this.gsStrokingColorSpace = new DeviceGrayColorSpace("/DeviceGray");
            this.gsStrokingColor = new double[] { 0 };
            this.gsStrokingPattern = new App.CharTables.RgbColorValue(0, 0, 0);
            this.gsStrokingpAlphaIsShape = true;
            this.gsStrokingOpacity = 1;
            this.gsLineWidth = 1.0;
            this.gsLineOpacityIsShape = true;
            this.gsLineOpacity = 1;
            this.gsLineCapStyle = System.Drawing.Drawing2D.LineCap.Flat;
            this.gsLineJoinStyle = System.Drawing.Drawing2D.LineJoin.Miter;
            this.gs = null;
            this.gsLineDashOffset = 0;
            // A null dash array stays null when the state is copied, because the copy constructor
            // copies it only when present.
            this.gsLineDash = null;
            this.blendMode = App.Digest.BlendMode.Normal;
            this.gsSoftMask = null;
            this.gsFontSize = 0;
            this.gsFontName = "";
            this.hscaling = 100;
            this.gsCTM = new PdfMatrix(1, 0, 0, 1, 0, 0);
            this.gsFontMatrix = new PdfMatrix(1, 0, 0, 1, 0, 0);
            this.gsFontMatrix1 = new PdfMatrix(1, 0, 0, 1, 0, 0);
            this.gsCTM1 = new PdfMatrix(1, 0, 0, 1, 0, 0);
            this.gsWordSpacing = 0.0;
            this.gsCharSpacing = 0.0;
            this.leading = 0.0;
            this.textRise = 0.0;
            this.gsBlendMode = "/Normal";
            this.OID = "";
            this.gsTextMatrix = new PdfMatrix(1, 0, 0, 1, 0, 0);
            this.currentX = 0.0;
            // Chained assignment: currentY and deltaStep both start at 1.0, while currentX starts
            // at 0.
            this.currentY = this.deltaStep = 1.0;
            this.clipRule = 0;
            this.currentPath = new List<FunctionBase>();
        }

        /// <summary>
        /// param must be non-null, and so must its colour arrays, pattern values and path, or this
        /// throws. Colour and dash arrays get fresh copies, so changing a component in one state
        /// leaves the other alone. The colour spaces and the soft mask are the same objects as in
        /// param. Clipping fields, gs and save_brush keep their defaults in the new state.
        /// </summary>
        internal ContentRendererGraphicsState(ContentRendererGraphicsState param)
            : base()
        {
            this.gsCTM = new PdfMatrix(param.gsCTM);
            this.gsFontMatrix = new PdfMatrix(param.gsFontMatrix);
            this.gsNonStrokingColor = new double[param.gsNonStrokingColor.Length];
            System.Array.Copy(param.gsNonStrokingColor, this.gsNonStrokingColor, this.gsNonStrokingColor.Length);
            // ColorValue.Clone defaults to a member-wise copy, so the snapshot gets its own
            // pattern value object instead of sharing param's.
            this.gsNonStrokingPattern = param.gsNonStrokingPattern.Clone();
            this.gsStrokingColor = new double[param.gsStrokingColor.Length];
            System.Array.Copy(param.gsStrokingColor, this.gsStrokingColor, this.gsStrokingColor.Length);
            this.gsStrokingPattern = param.gsStrokingPattern.Clone();
            // Both alpha-is-shape flags are set to true here instead of being taken from param.
            this.gsStrokingpAlphaIsShape = true;
            this.gsStrokingOpacity = param.gsStrokingOpacity;
            this.gsLineWidth = param.gsLineWidth;
            this.gsLineOpacityIsShape = true;
            this.gsLineHeight = param.gsLineHeight;
            this.gsLineOpacity = param.gsLineOpacity;

            this.gsLineCapStyle = param.gsLineCapStyle;
            this.gsLineJoinStyle = param.gsLineJoinStyle;
            this.gsLineDashOffset = param.gsLineDashOffset;
            // param.gsLineDash may be null, and then this state's dash array also stays null.
            if (param.gsLineDash != null)
            {
                this.gsLineDash = new double[param.gsLineDash.Length];
                System.Array.Copy(param.gsLineDash, 0, this.gsLineDash, 0, this.gsLineDash.Length);
            }

            this.gsNonStrokingColorSpace = param.gsNonStrokingColorSpace;
            this.gsStrokingColorSpace = param.gsStrokingColorSpace;
            this.blendMode = param.blendMode;
            this.gsSoftMask = param.gsSoftMask;

            // text state
            this.gsFontSize = param.gsFontSize;
            this.gsFontName = param.gsFontName;
            this.gsWordSpacing = param.gsWordSpacing;
            this.gsCharSpacing = param.gsCharSpacing;
            this.hscaling = param.hscaling;

            this.leading = param.leading;
            this.textRise = param.textRise;
            this.gsFontMatrix1 = new PdfMatrix(param.gsFontMatrix1);
            this.gsCTM1 = new PdfMatrix(param.gsCTM1);
            this.gsBlendMode = param.gsBlendMode;
            this.OID = param.OID;
            this.gsTextMatrix = new PdfMatrix(param.gsTextMatrix);
            this.currentX = param.currentX;
            this.currentY = param.currentY;
            this.deltaStep = param.deltaStep;

            // A new list filled with the same elements, so adding or removing path elements in one
            // state leaves the other's list untouched.
            this.currentPath = new List<FunctionBase>();
            for (int n = 0; n < param.currentPath.Count; n = n + 1)
                currentPath.Add(param.currentPath[n]);
        }
        #endregion

        #region Object Methods

        /// <summary>
        /// Does nothing when no brush was set, so calling it on a fresh or copied state has no
        /// effect.
        /// </summary>
        public void Dispose()
        {
            if (save_brush != null)
                save_brush.Dispose();
        }
        #endregion
    }
    #endregion
}
