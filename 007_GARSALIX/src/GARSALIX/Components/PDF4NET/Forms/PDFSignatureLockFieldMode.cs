namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Field lock actions (/Action of /Lock); the names are the PDF names without the slash.
	/// </summary>
	public enum PDFSignatureLockFieldMode
	{
		All = 0,
		Include = 1,
		Exclude = 2
	}
}
