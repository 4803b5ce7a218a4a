/*
 * Wraps a Type0 PDF font object whose details live in the first entry of its /DescendantFonts
 * array. Text is written as two-byte hex codes, one per character. Widths are looked up by
 * treating each character value as the CID in the descendant's /W array, falling back to /DW. Cap
 * height comes from the descendant's font descriptor, scaled by the font size.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
    /// <summary>
    /// Represents the PDF Type0 Font.
    /// </summary>
    public class Type0Font : PDFFontBase
    {
        #region Constructors

        internal Type0Font(PdfStreamObject indirectObject)
        {
            // Initialize FontBase data
            this.SetFontObject(indirectObject);

            // Get the font family
            this.ReadFontDescriptor();
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Needs /DescendantFonts with a first entry that has a /FontDescriptor and checks neither
        /// for null. The value falls back from /CapHeight to /Ascent to 750 and is scaled per 1000
        /// units, so CapHeight 700 at Size 12 gives 8.4.
        /// </summary>
        internal override double GetCapHeight()
        {
            double retVal = 750;
            PdfDictionary fontDescriptor = null;

            PdfArray descFonts = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null);
            PdfStreamObject fontIndirectObject = descFonts.GetReference(0);

            fontDescriptor = fontIndirectObject.GetDictionary().GetSubDictionary("/FontDescriptor", null);
            retVal = fontDescriptor.GetNumber("/CapHeight", -1);
            if (retVal < 0)
            {
                retVal = fontDescriptor.GetNumber("/Ascent", -1);
                if (retVal < 0)
                    retVal = 750;
            }

            return Size * retVal / 1000;
        }

        /// <summary>
        /// False because EncodeText writes two bytes per character.
        /// </summary>
        internal override bool UsesSingleByte()
        {
            return false;
        }

        #endregion

        #region Private methods

        private void ReadFontDescriptor()
        {
            PdfDictionary fontDescriptor = null;

            // Each link of /DescendantFonts, its first entry and /FontDescriptor is checked, so a
            // font lacking any of them leaves nothing to read.
            PdfArray descFonts = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null);
            if (descFonts != null)
            {
                PdfDictionary descFont = descFonts.GetDictionary(0);
                if (descFont != null)
                    fontDescriptor = descFont.GetSubDictionary("/FontDescriptor", null);
            }

            if (fontDescriptor != null)
            {
                // Substring(1) drops the name's leading slash; the default "/" gives an empty
                // name.
                StreamDecoder.DecodeName(fontDescriptor.GetObjectText("/FontName", "/").Substring(1));
                fontDescriptor.GetObjectText("/FontBBox", "[0 0 0 0]");
                fontDescriptor.GetNumber("/Ascent", 0);
                fontDescriptor.GetNumber("/Descent", 0);
                fontDescriptor.GetNumber("/Leading", 0);
                fontDescriptor.GetNumber("/CapHeight", 0);
                fontDescriptor.GetNumber("/XHeight", 0);
                fontDescriptor.GetNumber("/StemV", 0);
                fontDescriptor.GetNumber("/StemH", 0);
                fontDescriptor.GetNumber("/AvgWidth", 0);
                fontDescriptor.GetNumber("/MaxWidth", 0);
            }
        }

        #endregion

        #region Overriden methods

        internal override byte[] EncodeText(string text)
        {
            byte[] bytes = null;
            // The text is written as a PDF hex string with one two-byte code per character.
            System.Text.StringBuilder hex = new System.Text.StringBuilder("<");
            // Each char becomes four uppercase hex digits, so AB is written as <00410042>.
            foreach (char c in text)
                hex.Append(((int)c).ToString("X4"));
            hex.Append(">");
            bytes = System.Text.Encoding.ASCII.GetBytes(hex.ToString());

            return bytes;
        }

        /// <summary>
        /// Gets the width of a character.
        /// </summary>
        /// <param name="charCode">The character.</param>
        public override double GetCharWidth(char charCode)
        {
            // The character is the CID (EncodeText writes it as the code). Its width is taken
            // from the descendant font's /W, whose entries are "first [w1 w2 ...]" or
            // "first last w"; a CID not listed there has the /DW width, 1000 when absent.
            PdfDictionary descendant = this.GetFontObject().GetDictionary().GetArray("/DescendantFonts", null).GetDictionary(0);
            PdfArray w = descendant.GetArray("/W", null);
            // k moves 2 past a start followed by an array, and 3 past a start, end, width triple.
            // With /W [1 [500 600] 10 20 700], character 2 gives 600, character 15 gives 700, and
            // character 30 reaches the /DW fallback.
            for (int k = 0; w != null && k + 1 < w.Length; k += 2)
            {
                PdfArray widths = w.GetArray(k + 1);
                // The array form covers the codes from the start up to the start plus the array
                // length minus 1, indexed from the start.
                if (widths != null && charCode >= w.GetNumber(k) && charCode < w.GetNumber(k) + widths.Length)
                    return widths.GetNumber(charCode - (int)w.GetNumber(k));
                if (widths == null && charCode >= w.GetNumber(k) && charCode <= w.GetNumber(k + 1))
                    return w.GetNumber(k + 2);
                if (widths == null)
                    k++;
            }

            return descendant.GetNumber("/DW", 1000);
        }

        #endregion
    }
}
