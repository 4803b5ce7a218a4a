using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;

namespace ErrorCorrection
{
    internal partial class FontMetricsData
    {
        /// <summary>
        /// The font as the viewer engine reads it: encodings, ToUnicode maps and widths.
        /// </summary>
        private Fonts.PdfFont engineFont;

        /// <summary>
        /// Reads a font dictionary of a page with the viewer engine's font loader; null when the
        /// font cannot be read.
        /// </summary>
        internal static FontMetricsData CreateFont(PDFDictionary fontDictionary)
        {
            GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary = (GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary)Content.CosObjectConverter.ToEngineObject(
                fontDictionary, new Dictionary<PDFObject, GARSALIX.Components.PDFEngine.PDFObjects.PdfObject>());
            Fonts.PdfFont font = Fonts.PdfFont.Load(dictionary, false);
            if (font == null)
                return null;
            FontMetricsData data = new FontMetricsData();
            data.engineFont = font;
            data.fontName = font.BaseName ?? font.FontName;
            data.encodingScheme = fontDictionary.GetText("/Encoding", "");
            data.ascent = font.Ascent > 0 ? font.Ascent : (font.CapHeight > 0 ? font.CapHeight : 750);
            return data;
        }

        internal string FontName
        {
            get { return fontName; }
        }

        internal string EncodingScheme
        {
            get { return encodingScheme; }
        }

        /// <summary>
        /// The height of the glyphs above the baseline in thousandths of the font size.
        /// </summary>
        internal double Ascent
        {
            get { return ascent; }
        }

        /// <summary>
        /// Composite fonts take two bytes a character code, simple fonts one.
        /// </summary>
        internal int CodeLength
        {
            get { return engineFont.IsCid ? 2 : 1; }
        }

        /// <summary>
        /// The text of a string or TJ array operand (a tokenizer token); extraSpaces receives the
        /// positions of the spaces that the decoder adds for wide TJ gaps.
        /// </summary>
        internal string DecodeText(byte[] token, List<int> extraSpaces)
        {
            return engineFont.DecodeText(token, extraSpaces);
        }

        /// <summary>
        /// The advance of a character code as a fraction of the font size.
        /// </summary>
        internal double GetCharWidth(int code)
        {
            double width;
            if (!engineFont.IsCid)
                width = code < engineFont.Widths.Length ? engineFont.Widths[code] : 0;
            else if (engineFont.CidWidths != null && engineFont.CidWidths["CID:" + code.ToString(System.Globalization.CultureInfo.InvariantCulture)] != null)
                width = (double)engineFont.CidWidths["CID:" + code.ToString(System.Globalization.CultureInfo.InvariantCulture)];
            else
                width = engineFont.DefaultWidth;
            // Type 3 glyph widths are in glyph space, which the font matrix maps to text space.
            return engineFont.FontMatrix != null ? width * engineFont.FontMatrix[0] : width / 1000;
        }
    }
}
