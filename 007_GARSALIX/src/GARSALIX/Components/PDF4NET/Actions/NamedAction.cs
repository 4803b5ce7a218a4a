namespace GARSALIX.Components.PDF4NET.Actions
{
	/// <summary>
	/// Named actions (/N); the names are the PDF names without the slash.
	/// </summary>
	public enum NamedAction
	{
		NextPage = 0,
		PrevPage = 1,
		FirstPage = 2,
		LastPage = 3
	}
}
