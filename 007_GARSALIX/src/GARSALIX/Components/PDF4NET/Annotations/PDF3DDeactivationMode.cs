/*
 * When a 3D annotation is deactivated; three choices numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DDeactivationMode
	{
		ExplicitDeactivation = 0,
		PageClose = 1,
		PageInvisible = 2
	}
}
