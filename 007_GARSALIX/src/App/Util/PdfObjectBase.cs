/*
 * Empty subclass of PDFObject; every shown PDF object type except PDFCosObject derives from it.
 */
namespace App.Util
{
	internal class PdfObjectBase : GARSALIX.Components.PDFEngine.PDFObjects.PDFObject
	{
		public PdfObjectBase()
		{
		}
	}
}
