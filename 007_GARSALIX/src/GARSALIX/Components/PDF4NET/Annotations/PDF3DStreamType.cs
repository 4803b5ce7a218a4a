/*
 * Format of a 3D stream's data, with zero kept for Unknown.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDF3DStreamType
	{
		Unknown = 0,
		U3D = 1,
		PRC = 2
	}
}
