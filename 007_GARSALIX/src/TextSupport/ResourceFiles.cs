/*
 * Holds the embedded resource names of the glyph list and two font data files as static strings.
 */
namespace TextSupport
{
	internal class ResourceFiles
	{
		public static string GlyphListFile = "GARSALIX.Components.PDFView4NET.GARSALIX.PDFRender4NET.Fonts.GlyphList.dat";
		public static string ZFontFile = "GARSALIX.Components.PDFView4NET.GARSALIX.PDFRender4NET.Fonts.Z.dat";
		public static string SFontFile = "GARSALIX.Components.PDFView4NET.GARSALIX.PDFRender4NET.Fonts.S.dat";
	}
}
