/*
 * Represents a font from a fixed set of fourteen styles (Helvetica, Times and Courier in four
 * styles each, plus Symbol and ZapfDingbats) through a face and bold/italic flags.
 * GetIndexIntoFontNamesAndCharMetrics maps face and style to one row index, which is used for
 * every PdfFilterHelper table this class reads: names, widths, heights and bounding boxes. When
 * the face, bold or italic actually changes, CreateFontDictionaryObject builds a new font
 * dictionary, and through GetAFMFontMetrics it also refreshes fontMetrics, so the dictionary and
 * the metrics follow the same row. A font loaded from a document parses its /BaseFont name once
 * and keeps the loaded dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using CharacterSets;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{

    public class PDFFont : PDFFontBase
    {
        private PDFFontFace fontFace;

        #region Constructors

        /// <summary>
        /// The loaded dictionary must have a /BaseFont entry, because fontName is used without a
        /// null check. The face tests are independent prefix checks, and the style tests search
        /// anywhere in the name. For example, "/Helvetica-BoldOblique" gives Helvetica with Bold
        /// and Italic set. If no prefix matches, fontFace keeps its default value, and
        /// GetAFMFontMetrics then fails on index -1.
        /// </summary>
        internal PDFFont(PDFCosObject fontDictionaryObject)
        {
            this.FontDictionaryObject = fontDictionaryObject;

            string fontName = fontDictionaryObject.Dictionary.GetText("/BaseFont", (string)null);
            if (fontName.StartsWith("/Helvetica"))
                this.fontFace = PDFFontFace.Helvetica;
            if (fontName.StartsWith("/Times"))
                this.fontFace = PDFFontFace.TimesRoman;
            if (fontName.StartsWith("/Courier"))
                this.fontFace = PDFFontFace.Courier;
            if (fontName.StartsWith("/ZapfDingbats"))
                this.fontFace = PDFFontFace.ZapfDingbats;
            if (fontName.StartsWith("/Symbol"))
                this.fontFace = PDFFontFace.Symbol;

            // Bold and Italic are set on base directly so that the overriding setters don't run.
            // This keeps the loaded dictionary instead of replacing it with a generated one.
            if (fontName.IndexOf("Bold") != -1)
                base.Bold = true;
            if (fontName.IndexOf("Oblique") != -1 || fontName.IndexOf("Italic") != -1)
                base.Italic = true;

            // Automatically get font metrics for standard AFM fonts
            GetAFMFontMetrics();
        }

        /// <summary>
        /// The default font is Helvetica at size 10.
        /// </summary>
        public PDFFont()
            : this(PDFFontFace.Helvetica, 10)
        {

        }

        public PDFFont(PDFFontFace fontFace, double size)
        {
            this.Size = size;
            this.fontFace = fontFace;

            // Set the defaults 
            this.Italic = false;
            // Each of these setters may rebuild the dictionary if its value changes. The explicit
            // call at the end makes sure the final dictionary reflects all the settled values.
            this.Bold = false;
            this.Underline = false;
            this.Strikethrough = false;
            this.Overline = false;

            // Create a new font dictionary object initialized with the font
            // parameters
            this.FontDictionaryObject = CreateFontDictionaryObject();
        }

        /// <summary>
        /// The copy takes only the face, size and style flags from the source and builds its own
        /// dictionary. It does not share the source's dictionary object.
        /// </summary>
        public PDFFont(PDFFont font)
        {
            this.Size = font.Size;
            this.fontFace = font.FontFace;

            this.Italic = font.Italic;
            this.Bold = font.Bold;
            this.Underline = font.Underline;
            this.Strikethrough = font.Strikethrough;
            this.Overline = font.Overline;

            // Create a new font dictionary object initialized with the font
            // parameters
            this.FontDictionaryObject = CreateFontDictionaryObject();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the font face of the font
        /// </summary>
        public PDFFontFace FontFace
        {
            get { return this.fontFace; }
            // The dictionary is rebuilt only when the value differs, so assigning the same face
            // costs nothing and keeps the existing dictionary.
            set
            {
                if (this.fontFace != value)
                {
                    this.fontFace = value;

                    // Create a new font dictionary object initialized with the font
                    // parameters
                    this.FontDictionaryObject = CreateFontDictionaryObject();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the font face is bold or not
        /// </summary>
        public override bool Bold
        {
            get
            {
                return base.Bold;
            }
            // Style changes select a different table row, for example Courier goes from 8 to 9
            // when made bold. For that reason the dictionary and the metrics are regenerated on
            // each real change.
            set
            {
                if (value != base.Bold)
                {
                    base.Bold = value;

                    // Create a new font dictionary object initialized with the font
                    // parameters
                    this.FontDictionaryObject = CreateFontDictionaryObject();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the font face is italic or not
        /// </summary>
        public override bool Italic
        {
            get
            {
                return base.Italic;
            }
            set
            {
                if (value != base.Italic)
                {
                    base.Italic = value;

                    // Create a new font dictionary object initialized with the font
                    // parameters
                    this.FontDictionaryObject = CreateFontDictionaryObject();
                }
            }
        }
        #endregion

        #region Override Public methods

        /// <summary>
        /// The character is converted to its single Windows-1252 byte, and that byte is used as the
        /// column in the font's width row. For example, 'A' becomes byte 65, so the result is
        /// CharWidths[index][65].
        /// </summary>
        public override double GetCharWidth(char charCode)
        {
            int indexIntoFontNames = GetIndexIntoFontNamesAndCharMetrics();
            System.Text.Encoding encoding1252 = System.Text.Encoding.GetEncoding(1252);
            byte[] b = encoding1252.GetBytes(new char[] { charCode });
            return PdfFilterHelper.CharWidths[indexIntoFontNames][(int)b[0]];
        }


        /// <summary>
        /// Gets the absolute height of this font
        /// </summary>
        internal override double AbsoluteHeight
        {
            get
            {
                int index = GetIndexIntoFontNamesAndCharMetrics();
                // The cap-height value from the table is scaled by Size and divided by 1000. For
                // example, Size 10 with a table value of 700 gives 7.
                return (this.Size * PdfFilterHelper.CapHeights[index]) / 1000;
            }
        }

        /// <summary>
        /// Gets the height of this font
        /// </summary>
        internal override double Height
        {
            get
            {
                return this.Size;
            }
        }


        /// <summary>
        /// Whether word spacing is supported or not
        /// </summary>
        internal override bool IsWordSpacingSupported
        {
            get { return true; }
        }


        #endregion

        #region Private helper methods

        /// <summary>
        /// Each text family takes four consecutive rows in the order regular, bold, italic,
        /// bold-italic: Helvetica uses 0–3, Times 4–7 and Courier 8–11. For example, Times bold
        /// italic gives 7. Symbol and ZapfDingbats ignore the style flags. Any other face returns
        /// -1, which is not a valid index into the tables.
        /// </summary>
        private int GetIndexIntoFontNamesAndCharMetrics()
        {
            int index = -1;
            if (this.fontFace == PDFFontFace.Helvetica)
                if (this.Bold && this.Italic)
                    index = 3;
                else if (this.Bold)
                    index = 1;
                else if (this.Italic)
                    index = 2;
                else
                    index = 0;

            if (this.fontFace == PDFFontFace.TimesRoman)
                if (this.Bold && this.Italic)
                    index = 7;
                else if (this.Bold)
                    index = 5;
                else if (this.Italic)
                    index = 6;
                else
                    index = 4;


            if (this.fontFace == PDFFontFace.Courier)
                if (this.Bold && this.Italic)
                    index = 11;
                else if (this.Bold)
                    index = 9;
                else if (this.Italic)
                    index = 10;
                else
                    index = 8;

            if (this.fontFace == PDFFontFace.Symbol)
                index = 12;

            if (this.fontFace == PDFFontFace.ZapfDingbats)
                index = 13;

            return index;
        }

        private PDFCosObject CreateFontDictionaryObject()
        {
            int index = GetIndexIntoFontNamesAndCharMetrics();

            PDFCosObject fontObject = new PDFCosObject();

            fontObject.Dictionary.SetName("/Type", "/Font");
            fontObject.Dictionary.SetName("/Subtype", "/Type1");
            // Only rows below 12, the three text families, get /WinAnsiEncoding. The Symbol and
            // ZapfDingbats rows are written without an /Encoding entry.
            if (index < 12)
                fontObject.Dictionary.SetName("/Encoding", "/WinAnsiEncoding");
            fontObject.Dictionary.SetName("/BaseFont", PdfFilterHelper.FontNames[index]);
            fontObject.Dictionary.SetName("/ResName", PdfFilterHelper.FontNames[index]);

            // The metrics are recomputed here so that fontMetrics always matches the dictionary
            // that was just built.
            GetAFMFontMetrics();

            return fontObject;
        }

        void GetAFMFontMetrics()
        {
            int index = GetIndexIntoFontNamesAndCharMetrics();

            // Substring(1) strips the leading slash from the PDF name, so the metrics store the
            // bare font name.
            string fontName = PdfFilterHelper.FontNames[index].Substring(1);

            string bBox = PdfFilterHelper.BBoxes[index];

            double ascent = PdfFilterHelper.Ascents[index];

            double descent = PdfFilterHelper.Descents[index];

            // Leading, stemV, stemH and maxWidth are fixed at zero. Only ascent, descent, cap
            // height, x-height, average width and bounding box come from the tables.
            double leading = 0;

            double capHeight = PdfFilterHelper.CapHeights[index];

            double xHeight = PdfFilterHelper.XHeights[index];

            double stemV = 0;

            double stemH = 0;

            double avgWidth = PdfFilterHelper.StringWidths[index];

            double maxWidth = 0;		// Need not be set for our predefined standard 14 fonts

            this.fontMetrics = new PDFFontMetrics(fontName, ascent, descent, leading, capHeight, xHeight, stemV, stemH, avgWidth, maxWidth, bBox);
        }

        #endregion

        #region Internal helper functions

        /// <summary>
        /// The escaped text is wrapped in parentheses to form a PDF literal string, and the whole
        /// string, brackets included, is encoded as Windows-1252. This matches the byte lookup used
        /// by GetCharWidth.
        /// </summary>
        internal override byte[] GetEncodedBytes(string text)
        {
            text = "(" + EscapeString(text) + ")";
            System.Text.Encoding encoding1252 = System.Text.Encoding.GetEncoding(1252);
            return encoding1252.GetBytes(text);
        }
        #endregion
    }
}
