/*
 * Three layer kinds numbered 1 to 3, with no zero member.
 */
namespace Content
{
	internal enum LayerKind
	{
		Layer1 = 1,
		Layer2 = 2,
		Layer3 = 3,
	}
}
