/*
 * How an orthographic projection's scale is measured; five modes from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DProjectionOrthoScaleMode
	{
		Width = 0,
		Height = 1,
		Min = 2,
		Max = 3,
		Absolute = 4
	}
}
