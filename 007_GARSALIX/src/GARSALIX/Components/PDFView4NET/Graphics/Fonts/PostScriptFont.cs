using System;
using GARSALIX.Components.PDFEngine.PDFObjects;
using StreamFilters;

namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
    /// <summary>
    /// Represents PDF Postscript Type1 Font.
    /// </summary>
    public sealed class PostScriptFont : PDFFontBase
    {
        #region Private Members

        private double[] charWidths;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new PDF Postscript Type1 font from font metrics and compressed binary font files.
        /// </summary>
        /// <param name="metricsFile">Font metrics file (*.afm, *.pfm) with extension.</param>
        /// <param name="fontDataFile">Compressed font binary data (*.pfb) with extension.</param>
        /// <param name="size">Font size.</param>
        /// <param name="embed">Embed the font in the document.</param>
        public PostScriptFont(string metricsFile, string fontDataFile, double size, bool embed)
        {
            this.Size = size;

            FontFileParsers.AfmFontMetrics metrics;

            if (metricsFile.ToLower().EndsWith(".afm"))
            {
                metrics = FontFileParsers.AfmFileParser.Parse(metricsFile);
            }
            else if (metricsFile.ToLower().EndsWith(".pfm"))
            {
                FontFileParsers.PfmFileParser pfmParser = new FontFileParsers.PfmFileParser(metricsFile);
                metrics = pfmParser.Parse();
            }
            else throw new Exception("File \"" + metricsFile + "\" is not valid Type1 metrics file.");
            
            // When embed is false, no /FontFile is written and only the metrics describe the font.
            this.SetFontObject(CreateFontObject(metrics, embed ? fontDataFile : null));

            this.ReadFontDescriptor();
        }

        /// <summary>
        /// Constructs a new PDF Postscript Type1 font for a specified size.
        /// </summary>
        /// <param name="font">Specifies the current font in which a new font will have the same font parameters as.</param>
        /// <param name="size">The size of a new font.</param>
        public PostScriptFont(PostScriptFont font, double size)
        {
            this.Size = size;

            this.Bold = font.Bold;
            this.Italic = font.Italic;
            this.Underline = font.Underline;
            this.Strikethrough = font.Strikethrough;
            this.Overline = font.Overline;

            // The font dictionary object is shared with the source font, not copied, so changes to
            // it affect both fonts; the character widths are shared with the source font as well.
            this.SetFontObject(font.GetFontObject());
            this.charWidths = font.charWidths;
        }

        internal PostScriptFont(PdfStreamObject indirectObject)
        {
            this.SetFontObject(indirectObject);

            PdfArray widthsArray = indirectObject.GetDictionary().GetArray("/Widths", null);

            if (widthsArray != null)
            {
                double[] widths = widthsArray.ToDoubleArray();
                int firstChar = indirectObject.GetDictionary().GetInt("/FirstChar", 0);
                int lastChar = indirectObject.GetDictionary().GetInt("/LastChar", 255);

                this.charWidths = new double[256];
                // Only codes 0 to 255 that fall inside /FirstChar to /LastChar and within the
                // /Widths length are filled; all other codes stay 0.
                int start = Math.Max(firstChar, 0);
                int end = Math.Min(lastChar, this.charWidths.Length - 1);
                for (int i = start; i <= end; i++)
                {
                    long index = (long)i - firstChar;
                    if (index >= widths.Length)
                        break;
                    this.charWidths[i] = widths[index];
                }
            }
            
            this.ReadFontDescriptor();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a bold style for a font.
        /// </summary>
        public override bool Bold
        {
            get { return base.Bold; }
            set { base.Bold = value; }
        }

        /// <summary>
        /// Gets or sets an italic style for a font.
        /// </summary>
        public override bool Italic
        {
            get { return base.Italic; }
            set { base.Italic = value; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Constructs a font dictionary form a specifies font metrics.
        /// </summary>
        /// <param name="metrics">The font metrics.</param>
        /// <param name="fontDataFile">The font binary data file to embed, or null.</param>
        /// <returns>The font object.</returns>
        private PdfStreamObject CreateFontObject(FontFileParsers.AfmFontMetrics metrics, string fontDataFile)
        {
            // The widths always cover the full 0 to 255 range, matching the /FirstChar 0 and
            // /LastChar 255 written below; gaps take the missing width.
            charWidths = new double[256];
            int i;
            for (i = 0; i < 256; i++)
                if (metrics.GetCharWidths().ContainsKey(i))
                    charWidths[i] = metrics.GetCharWidths()[i];
                else charWidths[i] = metrics.GetMissingWidth();

            PdfStreamObject fd = new PdfStreamObject();
            fd.GetDictionary().SetName("/Type", "/FontDescriptor");
            fd.GetDictionary().SetName("/FontName", "/" + StreamDecoder.EncodeName(metrics.get_FontName()));
            fd.GetDictionary().SetNumber("/CapHeight", metrics.GetCapHeight());
            fd.GetDictionary().SetNumber("/Ascent", metrics.GetAscender());
            fd.GetDictionary().SetNumber("/Descent", metrics.GetDescender());

            fd.GetDictionary().SetArray("/FontBBox", new PdfArray(metrics.GetFontBBox()));
            fd.GetDictionary().SetInt("/Flags", metrics.get_Flags());

            if (fontDataFile != null)
            {
                int[] sectionLenghts;

                System.IO.MemoryStream stream = FontFileParsers.PfbFileParser.Parse(fontDataFile, out sectionLenghts);

                PdfStreamObject ff = new PdfStreamObject();
                ff.SetRawStream(ByteGrids.CharacterMap.EncodeStream(stream.ToArray()));
                stream.Close();

                ff.GetDictionary().SetName("/Filter", "/FlateDecode");
                // /Length1 through /Length3 are the sizes of the three PFB segments before
                // compression, as a Type 1 /FontFile stream requires.
                ff.GetDictionary().SetInt("/Length1", sectionLenghts[0]);
                ff.GetDictionary().SetInt("/Length2", sectionLenghts[1]);
                ff.GetDictionary().SetInt("/Length3", sectionLenghts[2]);

                fd.GetDictionary().SetStreamObject("/FontFile", ff);
            }

            PdfStreamObject type1 = new PdfStreamObject();

            type1.GetDictionary().SetName("/Type", "/Font");
            type1.GetDictionary().SetName("/Subtype", "/Type1");
            type1.GetDictionary().SetName("/BaseFont", "/" + StreamDecoder.EncodeName(metrics.get_FontName()));
            type1.GetDictionary().SetName("/Name", this.label + StreamDecoder.EncodeName(metrics.get_FontName()));
            // WinAnsiEncoding matches the code page 1252 bytes produced by EncodeText and
            // GetCharWidth.
            type1.GetDictionary().SetName("/Encoding", "/WinAnsiEncoding");

            type1.GetDictionary().SetInt("/FirstChar", 0);
            type1.GetDictionary().SetInt("/LastChar", 255);
            PdfArray widths = new PdfArray(charWidths);

            type1.GetDictionary().SetArray("/Widths", widths);

            type1.GetDictionary().SetStreamObject("/FontDescriptor", fd);

            return type1;
        }

        private void ReadFontDescriptor()
        {
            PdfDictionary fontDescriptor = this.GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);
            if (fontDescriptor != null)
            {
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

        internal override double GetCapHeight()
        {
            double retVal = 750;

            // Falls back to the default when the font has no /FontDescriptor, which only the
            // first constructor guarantees.
            PdfDictionary fontDescriptor = this.GetFontObject().GetDictionary().GetSubDictionary("/FontDescriptor", null);
            if (fontDescriptor == null)
                return this.Size * retVal / 1000;

            retVal = fontDescriptor.GetNumber("/CapHeight", -1);
            if (retVal < 0)
            {
                retVal = fontDescriptor.GetNumber("/Ascent", -1);
                if (retVal < 0)
                    retVal = 750;
            }

            return this.Size * retVal / 1000;
        }

        internal override bool UsesSingleByte()
        {
            return true;
        }

        internal override byte[] EncodeText(string text)
        {
            text = "(" + this.EscapeText(text) + ")";
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
            byte[] bytes = encoding.GetBytes(text);

            return bytes;
        }

        /// <summary>
        /// Gets the width of a character.
        /// </summary>
        /// <param name="charCode">Character ANSI code.</param>
        /// <returns>The width in point units of a character.</returns>
        public override double GetCharWidth(char charCode)
        {
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);
            // The character is mapped to its code page 1252 byte, so Unicode characters like the
            // euro sign find their WinAnsi width; a character outside the code page maps to '?'.
            byte[] bytes = encoding.GetBytes(new Char[] { charCode });

            double retval = 0;
            if (this.charWidths != null && bytes[0] < this.charWidths.Length)
                retval = this.charWidths[bytes[0]];

            return retval;
        }

        #endregion
    }
}
