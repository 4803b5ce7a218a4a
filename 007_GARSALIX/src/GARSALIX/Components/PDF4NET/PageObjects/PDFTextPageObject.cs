using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Text;

namespace GARSALIX.Components.PDF4NET.PageObjects
{
    /// <summary>
    /// Represents a text page object.
    /// </summary>
    public class PDFTextPageObject : PDFPageObject
    {
        /// <summary>
        /// Every property below reads through to this run, so it must not be null when they are
        /// used.
        /// </summary>
        private PDFTextRun textRun;
        /// <summary>
        /// Initializes a new instance of the PDFTextPageObject.
        /// </summary>
        /// <param name="textRun">PDF text run.</param>
        internal PDFTextPageObject(PDFTextRun textRun)
        {
            this.textRun = textRun;
            objectType = PDFPageObjectType.Text;
        }

        /// <summary>
        /// Gets the text run.
        /// </summary>
        internal PDFTextRun TextRun
        {
            get { return textRun; }
            set { textRun = value; }
        }

        /// <summary>
        /// Gets the name of the font for this text.
        /// </summary>
        public string FontName
        {
            get { return textRun.FontName; }
        }

        /// <summary>
        /// Gets the font size (nominal value of character height given in text space 
        /// units) as specified by PDF.
        /// </summary>
        /// <remarks>To apply transformations (rotation, etc) use ScaledFontSize property.
        /// </remarks>
        public double FontSize
        {
            get { return textRun.FontSize; }
        }

        /// <summary>
        /// Gets the encoding used for the displayed text.
        /// </summary>
        public string FontEncoding
        {
            get { return textRun.FontEncoding; }
        }

        /// <summary>
        /// Gets the font size in default user space units after applying any transformations.
        /// </summary>
        public double ScaledFontSize
        {
            get { return textRun.ScaledFontSize; }
        }

        /// <summary>
        /// Gets the transformation matrix for the text (PDF coordinates). 
        /// </summary>
        /// <remarks>
        /// This is the actual transformation matrix for the text and will likely not match 
        /// the values reported in FontSize or Orientation are the matrix can include 
        /// transformations such as sheer or angles that are not 90 degree orthogonal rotations. 
        /// Most consumers should not need to use this property under most circumstances.
        /// </remarks>
        public PDFMatrix TextMatrix
        {
            get { return textRun.PDFTextMatrix; }
        }

        /// <summary>
        /// Gets the orientation in degrees. This orientation is post page rotation.
        /// </summary>
        public double Orientation
        {
            get { return textRun.Orientation; }
        }

        /// <summary>
        /// Gets the location and size of this run on the page. This is in display space taking 
        /// cropping and rotation into account.
        /// </summary>
        public DisplayRectangle DisplayBounds
        {
            get { return textRun.DisplayBounds; }
        }

        /// <summary>
        /// Gets the glyphs used to display the text.
        /// </summary>
        public PDFGlyphCollection Glyphs
        {
            get { return textRun.Glyphs; }
        }

        /// <summary>
        /// Gets the stroke color.
        /// </summary>
        public PDFColor StrokeColor
        {
            get { return textRun.StrokeColor; }
        }

        /// <summary>
        /// Gets the fill color.
        /// </summary>
        public PDFColor FillColor
        {
            get { return textRun.FillColor; }
        }

        /// <summary>
        /// Gets the text content.
        /// </summary>
        public string Text
        {
            get { return textRun.Text; }
        }

        /// <summary>
        /// Returns the text within this text run.
        /// </summary>
        /// <returns>Text within this text run.</returns>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
