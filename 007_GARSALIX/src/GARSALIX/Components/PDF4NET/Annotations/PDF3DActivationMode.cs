/*
 * When a 3D annotation becomes active; three choices numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DActivationMode
	{
		ExplicitActivation = 0,
		PageOpen = 1,
		PageVisible = 2
	}
}
