/*
 * Mirroring flags; NoMirroring is 0, and both axes combined give 3.
 */
namespace GARSALIX.Components.PDF4NET.Graphics
{
	[System.Flags]
	public enum PDFContentMirroring
	{
		NoMirroring = 0,
		XAxisMirroring = 1,
		YAxisMirroring = 2
	}
}
