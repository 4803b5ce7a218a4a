/*
 * Wraps a composite (Type0) font loaded from a document and reads everything it needs from the
 * first entry of /DescendantFonts. Metrics come from that entry's /FontDescriptor and are read
 * once, at construction. Text is written as a hex string of four-digit codes, one per char.
 * GetCharWidth looks up each code in the descendant's /W array, falling back to /DW.
 */
using System.Collections.Generic;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;
using ByteGrids;

namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
    public class Type0Font : PDFFontBase
    {
        internal Type0Font(PDFCosObject fontDictionaryObject)
        {
            this.FontDictionaryObject = fontDictionaryObject;

            // Automatically get font metrics from the font descriptor dictionary
            GetFontMetrics();			
        }


        #region Override Public methods

        /// <summary>
        /// Gets the absolute height of this font
        /// </summary>
        internal override double AbsoluteHeight
        {
            get
            {
                // Unlike GetFontMetrics, this getter assumes that /DescendantFonts and its
                // /FontDescriptor are present.
                double height = 750;

                PDFDictionary descFonts = null ; 
                 
                // Get the Decendant fonts array
                PDFArray decendants = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", (PDFArray)null);

                PDFCosObject obj = decendants.GetCosObject(0);

                descFonts = obj.Dictionary.GetDictionary("/FontDescriptor", (PDFDictionary)null);

                // The -1 defaults mark a missing value, so a negative stored value is also treated
                // as missing. The fallback order is /CapHeight, then /Ascent, then 750, while a
                // stored 0 is kept as it is. For example, Size 12 with /CapHeight 700 gives 8.4.
                height = descFonts.GetDouble("/CapHeight", -1d);
                if (height < 0)
                {
                    height = descFonts.GetDouble("/Ascent", -1d);
                    if (height < 0)
                    {
                        height = 750;
                    }
                }

                return (this.Size * height) / 1000;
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
            // Each char is written as a two-byte code, and PDF word spacing applies only to the
            // single-byte code 32, so spacing is reported as unsupported.
            get { return false; }
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// If the descendant or its descriptor is missing, fontMetrics is left untouched. Otherwise
        /// every numeric key that is absent becomes 0, /FontBBox becomes "[0 0 0 0]", and a missing
        /// /FontName becomes an empty string after its slash is removed.
        /// </summary>
        void GetFontMetrics()
        {
            PDFDictionary descFont = null;

            PDFArray decendants = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", (PDFArray)null);
            if (decendants != null)
            {
                PDFDictionary font = decendants.GetDictionary(0);
                if(font != null)
                    descFont = font.GetDictionary("/FontDescriptor", (PDFDictionary)null);
            }

            if (descFont != null)
            {
                string fontName = StreamFilters.StreamDecoder.DecodeName(descFont.GetText("/FontName", "/").Substring(1));
                
                string bBox = descFont.GetText("/FontBBox", "[0 0 0 0]");
                
                double ascent = descFont.GetDouble("/Ascent", 0d);
                
                double descent = descFont.GetDouble("/Descent", 0d);
                
                double leading = descFont.GetDouble("/Leading", 0d);
                
                double capHeight = descFont.GetDouble("/CapHeight", 0d);
                
                double xHeight = descFont.GetDouble("/XHeight", 0d);
                
                double stemV = descFont.GetDouble("/StemV", 0d);
                
                double stemH = descFont.GetDouble("/StemH", 0d);
                
                double avgWidth = descFont.GetDouble("/AvgWidth", 0d);
                
                double maxWidth = descFont.GetDouble("/MaxWidth", 0d);

                this.fontMetrics = new PDFFontMetrics(fontName, ascent, descent, leading, capHeight, xHeight, stemV, stemH, avgWidth, maxWidth, bBox);
            }
        }

        #endregion

        #region Override Helper functions

        /// <summary>
        /// Writes the text as a hex string with one two-byte code per character.
        /// </summary>
        internal override byte[] GetEncodedBytes(string text)
        {
            byte[] rawText = null;

            StringBuilder hexText = new StringBuilder("<");
            // Each UTF-16 char becomes exactly four uppercase hex digits, so "Aé" is written as
            // "<004100E9>". A surrogate pair produces two separate codes.
            foreach (char c in text)
                hexText.Append(((int)c).ToString("X4"));
            hexText.Append(">");
            rawText = System.Text.Encoding.ASCII.GetBytes(hexText.ToString());

            return rawText;
        }

        public override double GetCharWidth(char charCode)
        {
            // The char value is the CID (GetEncodedBytes writes it as the two-byte code). Its width
            // is in the descendant font's /W, as "first [w1 w2 ...]" or "first last w" entries,
            // else /DW, which is 1000 when absent.
            PDFDictionary descFont = FontDictionaryObject.Dictionary.GetArray("/DescendantFonts", (PDFArray)null).GetDictionary(0);
            double width = descFont.GetDouble("/DW", 1000);
            PDFArray widthArray = descFont.GetArray("/W", null);
            // The loop steps two entries at a time. A range entry "first last w" takes three
            // entries, so it adds one more step. For example, with /W [1 [500 600] 10 20 300],
            // code 2 gives 600, code 15 gives 300, and code 30 gives /DW.
            for (int i = 0; widthArray != null && i + 1 < widthArray.Length; i += 2)
            {
                int first = widthArray.GetInt(i);
                PDFArray widths = widthArray.GetArray(i + 1);
                if (widths == null)
                {
                    if (first <= charCode && charCode <= widthArray.GetDouble(i + 1))
                        return widthArray.GetDouble(i + 2);
                    i++;
                }
                else if (first <= charCode && charCode < first + widths.Length)
                    return widths.GetDouble(charCode - first);
            }

            return width;
        }

        #endregion
    }
}
