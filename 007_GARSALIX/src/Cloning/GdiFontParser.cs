namespace Cloning
{
	/// <summary>
	/// A FontParser over an installed font, whose tables GDI gives.
	/// </summary>
	internal class GdiFontParser : FontParser
	{
		internal GdiFontParser(System.Drawing.Font font)
		{
			Program = new FontFileParsers.GdiFontTableReader(font);
		}
	}
}
