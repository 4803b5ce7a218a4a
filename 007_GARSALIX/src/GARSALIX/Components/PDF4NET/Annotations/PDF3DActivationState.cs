/*
 * The two states of an activated 3D annotation, Live being zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DActivationState
	{
		Live = 0,
		Invisible = 1
	}
}
