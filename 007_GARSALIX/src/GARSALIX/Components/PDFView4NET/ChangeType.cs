/*
 * Kinds of change, implicitly numbered 0 to 7 in declaration order, Add first.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum ChangeType
	{
		Add,
		AddLast,
		Insert,
		Remove,
		Replace,
		Move,
		Clear,
		ItemUpdate
	}
}
