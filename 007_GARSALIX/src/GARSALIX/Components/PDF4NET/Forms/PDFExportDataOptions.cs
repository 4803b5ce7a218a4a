/*
 * Flags for exporting data; FormData, one, is the only flag defined.
 */
namespace GARSALIX.Components.PDF4NET.Forms
{
	[System.Flags]
	public enum PDFExportDataOptions
	{
		FormData = 1
	}
}
