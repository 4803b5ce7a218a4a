using GARSALIX.Components.PDFEngine.PDFObjects;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Summary description for PDFDestination.
	/// </summary>
	public abstract class PDFDestination
	{
		private PdfArray destinationArray;
		/// <summary>
		/// Initializes a new instance of PDFDestination class
		/// </summary>
		public PDFDestination()
		{
			destinationArray = new PdfArray();
			destinationArray.Add(new PdfNull());
			destinationArray.Add(new PdfName("/XYZ"));
		}

		internal PdfArray GetDestinationArray()
		{
			return destinationArray;
		}

		internal void SetDestinationArray(PdfArray value)
		{
			destinationArray = value;
		}
	}
}
