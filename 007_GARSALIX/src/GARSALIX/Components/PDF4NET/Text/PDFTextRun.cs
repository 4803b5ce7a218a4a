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
        /// The run's bounds reach from the first glyph's origin to the end of the last glyph, as the
        /// glyph boxes do along the text direction (null when no glyph has bounds).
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
            PDFRectangle first = null, last = null;
            double height = 0;
            foreach (PDFGlyph glyph in glyphs)
            {
                PDFRectangle b = glyph.PDFBounds;
                if (b == null)
                    continue;
                first = first ?? b;
                last = b;
                height = Math.Max(height, b.URY - b.LLY);
            }
            if (first != null)
            {
                double length = Math.Sqrt((last.LLX - first.LLX) * (last.LLX - first.LLX) + (last.LLY - first.LLY) * (last.LLY - first.LLY)) + last.URX - last.LLX;
                pdfBounds = new PDFRectangle(first.LLX, first.LLY, first.LLX + length, first.LLY + height);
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
