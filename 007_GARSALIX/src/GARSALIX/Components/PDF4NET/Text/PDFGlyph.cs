namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// One glyph of a text run and the place it takes on the page.
    /// </summary>
    public class PDFGlyph
    {
        private string text;
        private PDFRectangle pdfBounds;
        private DisplayRectangle displayBounds;

        internal PDFGlyph(string text, PDFRectangle pdfBounds)
        {
            this.text = text;
            this.pdfBounds = pdfBounds;
        }

        /// <summary>
        /// Gets the text the glyph stands for.
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        internal PDFRectangle PDFBounds
        {
            get { return pdfBounds; }
        }

        /// <summary>
        /// Gets the bounds of the glyph in page display space.
        /// </summary>
        public DisplayRectangle DisplayBounds
        {
            get { return displayBounds; }
            internal set { displayBounds = value; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
