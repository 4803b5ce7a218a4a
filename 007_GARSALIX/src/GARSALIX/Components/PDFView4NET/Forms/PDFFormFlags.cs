namespace GARSALIX.Components.PDFView4NET.Forms
{
	/// <summary>
	/// The field flags (/Ff) of the PDF specification.
	/// </summary>
	[System.Flags]
	public enum PDFFormFlags
	{
		Multiline = 1 << 12,
		Password = 1 << 13,
		Radio = 1 << 15,
		PushButton = 1 << 16,
		Combo = 1 << 17,
		Sort = 1 << 19,
		FileSelect = 1 << 20,
		DontSpellCheck = 1 << 22,
		DontScroll = 1 << 23,
		Comb = 1 << 24,
		CommitOnSelChange = 1 << 26
	}
}
