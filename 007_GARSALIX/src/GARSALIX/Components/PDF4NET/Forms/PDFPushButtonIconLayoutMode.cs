namespace GARSALIX.Components.PDF4NET.Forms
{
	/// <summary>
	/// Caption and icon layout (/TP of /MK): the value is the /TP number.
	/// </summary>
	public enum PDFPushButtonIconLayoutMode
	{
		NoIcon = 0,
		IconOnly = 1,
		IconTop = 2,
		IconBottom = 3,
		IconLeft = 4,
		IconRight = 5,
		IconOverlay = 6
	}
}
