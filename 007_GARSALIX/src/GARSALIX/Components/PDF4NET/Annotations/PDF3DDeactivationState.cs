/*
 * State a 3D annotation is put into on deactivation, numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DDeactivationState
	{
		Uninstantiated = 0,
		Instantiated = 1,
		Live = 2
	}
}
