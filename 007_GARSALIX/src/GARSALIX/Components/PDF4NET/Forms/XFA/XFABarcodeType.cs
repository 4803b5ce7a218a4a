/*
 * XFA barcode types; Unknown, zero, is the only value defined.
 */
namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	public enum XFABarcodeType
	{
		Unknown = 0
	}
}
