using System.Collections.Generic;

namespace App.Buffering
{
    partial class ContentInterpreterGraphicsState
    {
        internal ColorSpaces.PdfMatrix GetTransform() { return this.transform; }
        internal ColorSpaces.PdfMatrix GetClipTransform() { return this.clipTransform; }
        internal double[] GetStrokeComponents() { return this.strokeComponents; }
        internal App.Utilities.ColorValue GetStrokeColor() { return this.strokeColor; }
        internal double[] GetFillComponents() { return this.fillComponents; }
        internal App.Utilities.ColorValue GetFillColor() { return this.fillColor; }
        internal double GetLineWidth() { return this.lineWidth; }
        internal double GetMiterLimit() { return this.miterLimit; }
        internal double GetFlatness() { return this.flatness; }
        internal double GetPenScale() { return this.penScale; }
        internal ColorSpaceModels.LineCapStyle GetLineCap() { return this.lineCap; }
        internal global::Buffers.BlendModeValue GetBlendModeValue() { return this.blendModeValue; }
        internal double GetDashPhase() { return this.dashPhase; }
        internal double[] GetDashArray() { return this.dashArray; }
        internal Annotations.ColorSpace GetStrokeColorSpace() { return this.strokeColorSpace; }
        internal Annotations.ColorSpace GetFillColorSpace() { return this.fillColorSpace; }
        internal ViewerRendering.TextRenderMode GetTextRenderingMode() { return this.textRenderingMode; }
        internal void SetTextRenderingMode(ViewerRendering.TextRenderMode value) { this.textRenderingMode = value; }
        internal App.Digest.FontResource GetFont() { return this.font; }
        internal void SetFont(App.Digest.FontResource value) { this.font = value; }
        internal double GetFontSize() { return this.fontSize; }
        internal void SetFontSize(double value) { this.fontSize = value; }
        internal string GetFontName() { return this.fontName; }
        internal void SetFontName(string value) { this.fontName = value; }
        internal double GetCharacterSpacing() { return this.characterSpacing; }
        internal void SetCharacterSpacing(double value) { this.characterSpacing = value; }
        internal double GetWordSpacing() { return this.wordSpacing; }
        internal void SetWordSpacing(double value) { this.wordSpacing = value; }
        internal double GetHorizontalScaling() { return this.horizontalScaling; }
        internal void SetHorizontalScaling(double value) { this.horizontalScaling = value; }
        internal double GetTextRise() { return this.textRise; }
        internal void SetTextRise(double value) { this.textRise = value; }
        internal double GetTextLeading() { return this.textLeading; }
        internal void SetTextLeading(double value) { this.textLeading = value; }
        internal ColorSpaces.PdfMatrix GetTextLineMatrix() { return this.textLineMatrix; }
        internal ColorSpaces.PdfMatrix GetTextMatrix() { return this.textMatrix; }

        /// <summary>
        /// BT, Tm, Td, TD and T* all start a new line, so the line matrix takes a copy of the new
        /// text matrix.
        /// </summary>
        internal void SetTextMatrix(ColorSpaces.PdfMatrix value)
        {
            this.textMatrix = value;
            this.textLineMatrix = new ColorSpaces.PdfMatrix(value);
        }

        internal string GetBlendModeName() { return this.blendModeName; }
        internal string GetSoftMaskName() { return this.softMaskName; }
        internal ColorSpaces.PdfMatrix GetSoftMaskMatrix() { return this.softMaskMatrix; }
        internal double GetOverprintMode() { return this.overprintMode; }
        internal double GetStrokeAlpha() { return this.strokeAlpha; }
        internal double GetFillAlpha() { return this.fillAlpha; }
        internal List<Annotations.FunctionBase> GetTransferFunctions() { return this.transferFunctions; }
    }
}
