using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Text
{
    /// <summary>
    /// Represents the glyphs of a text run.
    /// </summary>
    public class PDFGlyphCollection : System.Collections.ObjectModel.ReadOnlyCollection<PDFGlyph>
    {
        internal PDFGlyphCollection(IList<PDFGlyph> glyphs)
            : base(glyphs)
        {
        }
    }
}
