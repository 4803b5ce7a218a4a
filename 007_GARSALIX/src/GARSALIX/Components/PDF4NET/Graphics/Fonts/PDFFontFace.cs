namespace GARSALIX.Components.PDF4NET.Graphics.Fonts
{
	/// <summary>
	/// The standard Type 1 font families.
	/// </summary>
	public enum PDFFontFace
	{
		Helvetica = 0,
		TimesRoman = 1,
		Courier = 2,
		Symbol = 3,
		ZapfDingbats = 4
	}
}
