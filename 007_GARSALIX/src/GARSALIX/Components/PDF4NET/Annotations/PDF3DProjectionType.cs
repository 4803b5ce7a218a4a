/*
 * The two kinds of 3D projection, with Orthographic as zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DProjectionType
	{
		Orthographic = 0,
		Perspective = 1
	}
}
