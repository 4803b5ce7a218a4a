/*
 * Seven action kinds; Unknown is zero, the value of an unset field.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum PDFActionType
	{
		Unknown = 0,
		GoTo = 1,
		RemoteGoTo = 2,
		Launch = 3,
		Uri = 4,
		Named = 5,
		Hide = 6
	}
}
