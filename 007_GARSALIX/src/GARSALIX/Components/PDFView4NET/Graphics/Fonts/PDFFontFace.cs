/*
 * Public enum of five font faces numbered 0 to 4, so an unset value is Helvetica.
 */
namespace GARSALIX.Components.PDFView4NET.Graphics.Fonts
{
	public enum PDFFontFace
	{
		Helvetica = 0,
		TimesRoman = 1,
		Courier = 2,
		Symbol = 3,
		ZapfDingbats = 4
	}
}
