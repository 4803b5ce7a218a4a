using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// A piece of text that a page's content shows with one font, size, matrix and colours.
    /// </summary>
    public class PDFTextRun
    {
        private string text;
        private string fontName;
        private string fontEncoding;
        private double fontSize;
        private double scaledFontSize;
        private PDFMatrix textMatrix;
        private PDFColor strokeColor;
        private PDFColor fillColor;
        private List<PDFGlyph> glyphs;
        private PDFRectangle pdfBounds;
        private double orientation;
        private DisplayRectangle displayBounds;

        /// <summary>
        /// The run's bounds are the union of the glyph bounds (null when no glyph has bounds).
        /// </summary>
        internal PDFTextRun(string text, string fontName, string fontEncoding, double fontSize, double scaledFontSize,
            PDFMatrix textMatrix, PDFColor strokeColor, PDFColor fillColor, List<PDFGlyph> glyphs)
        {
            this.text = text;
            this.fontName = fontName;
            this.fontEncoding = fontEncoding;
            this.fontSize = fontSize;
            this.scaledFontSize = scaledFontSize;
            this.textMatrix = textMatrix;
            this.strokeColor = strokeColor;
            this.fillColor = fillColor;
            this.glyphs = glyphs;
            foreach (PDFGlyph glyph in glyphs)
            {
                PDFRectangle b = glyph.PDFBounds;
                if (b == null)
                    continue;
                pdfBounds = pdfBounds == null ? new PDFRectangle(b.LLX, b.LLY, b.URX, b.URY) :
                    new PDFRectangle(Math.Min(pdfBounds.LLX, b.LLX), Math.Min(pdfBounds.LLY, b.LLY), Math.Max(pdfBounds.URX, b.URX), Math.Max(pdfBounds.URY, b.URY));
            }
        }

        /// <summary>
        /// Returns the part of the run from startIndex on, at most length characters long, or null when
        /// startIndex lies outside the text. Without one glyph a character, the part keeps the run's bounds.
        /// </summary>
        internal PDFTextRun ExtractRun(int startIndex, int length)
        {
            if (startIndex < 0 || startIndex >= text.Length || length <= 0)
                return null;
            int count = Math.Min(length, text.Length - startIndex);
            bool glyphPerChar = glyphs.Count == text.Length;
            PDFTextRun run = new PDFTextRun(text.Substring(startIndex, count), fontName, fontEncoding, fontSize, scaledFontSize,
                textMatrix, strokeColor, fillColor, glyphPerChar ? glyphs.GetRange(startIndex, count) : new List<PDFGlyph>());
            if (!glyphPerChar)
                run.pdfBounds = pdfBounds;
            return run;
        }

        public string Text
        {
            get { return text; }
        }

        public string FontName
        {
            get { return fontName; }
        }

        public string FontEncoding
        {
            get { return fontEncoding; }
        }

        public double FontSize
        {
            get { return fontSize; }
        }

        public double ScaledFontSize
        {
            get { return scaledFontSize; }
        }

        internal PDFMatrix PDFTextMatrix
        {
            get { return textMatrix; }
        }

        public PDFColor StrokeColor
        {
            get { return strokeColor; }
        }

        public PDFColor FillColor
        {
            get { return fillColor; }
        }

        /// <summary>
        /// Gets the text direction in degrees, counter-clockwise from the page's horizontal.
        /// </summary>
        public double Orientation
        {
            get { return orientation; }
            internal set { orientation = value; }
        }

        internal PDFRectangle PDFBounds
        {
            get { return pdfBounds; }
        }

        /// <summary>
        /// Gets the bounds of the run in page display space.
        /// </summary>
        public DisplayRectangle DisplayBounds
        {
            get { return displayBounds; }
            internal set { displayBounds = value; }
        }

        public PDFGlyphCollection Glyphs
        {
            get { return new PDFGlyphCollection(glyphs); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
