namespace GARSALIX.Components.PDFView4NET.Actions
{
	/// <summary>
	/// The names are written as the /N entry of a named action.
	/// </summary>
	public enum NamedAction
	{
		NextPage,
		PrevPage,
		FirstPage,
		LastPage
	}
}
