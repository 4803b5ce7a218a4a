/*
 * Holds text layout settings: line spacing, word breaking, clipping, orientation, alignment,
 * first-line indent and whitespace keeping. Defaults are glyph clipping, orientation 0, line
 * spacing 0, top-left alignment and whitespace not kept. breakLongWords and firstLineIndent keep
 * their field defaults of false and 0.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
    public class PDFTextFormatOptions
    {
        /// <summary>
        /// These two fields are protected, so subclasses can read or set them without going through
        /// the properties.
        /// </summary>
        protected double lineSpacing;
        protected bool breakLongWords;
        private PDFClipText clipText;
        private double orientation;
        private PDFTextAlign align;
        private double firstLineIndent;
        private bool keepWhiteSpaces;

        public PDFTextFormatOptions()
        {
            clipText = PDFClipText.ClipGlyphs;
            orientation = 0;
            lineSpacing = 0;
            align = PDFTextAlign.TopLeft;
            keepWhiteSpaces = false;
        }

        public double LineSpacing
        {
            get { return lineSpacing; }
            set { lineSpacing = value; }
        }

        public bool BreakLongWords
        {
            get { return breakLongWords; }
            set { breakLongWords = value; }
        }

        public PDFClipText ClipText
        {
            get { return clipText; }
            set { clipText = value; }
        }

        public double Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        public PDFTextAlign Align
        {
            get { return align; }
            set { align = value; }
        }

        public double FirstLineIndent
        {
            get { return firstLineIndent; }
            set { firstLineIndent = value; }
        }

        public bool KeepWhiteSpaces
        {
            get { return keepWhiteSpaces; }
            set { keepWhiteSpaces = value; }
        }
    }
}
