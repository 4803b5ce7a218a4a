/*
 * Public static fields naming the embedded resources for the glyph list and the ZapfDingbats and
 * Symbol data. The fields are shared and mutable.
 */
namespace BitGrids
{
    class ResourceNames
    {
        public ResourceNames() { 
        }
        public static string GlyphListResource = "GARSALIX.Components.PDFRender4NET.GARSALIX.PDFRender4NET.Fonts.GlyphList.dat";
        public static string ZapfDingbatsResource = "GARSALIX.Components.PDFRender4NET.GARSALIX.PDFRender4NET.Fonts.Z.dat";
        public static string SymbolResource = "GARSALIX.Components.PDFRender4NET.GARSALIX.PDFRender4NET.Fonts.S.dat";
    }
}
