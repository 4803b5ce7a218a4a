/*
 * Whether the near and far clipping planes are given or computed.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DProjectionClipStyle
	{
		ExplicitNearFar = 0,
		AutomaticNearFar = 1
	}
}
