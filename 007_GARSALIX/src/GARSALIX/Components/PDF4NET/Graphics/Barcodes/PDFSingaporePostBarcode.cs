namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Singapore Post barcode.
	/// </summary>
	/// <remarks>
	/// This barcode uses the RM4SCC symbology.
	/// </remarks>
	public class PDFSingaporePostBarcode : PDFRM4SCCBarcode
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFSingaporePostBarcode():
			base()
		{
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFSingaporePostBarcode(
			string data, 
			double left, 
			double top):
			base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFSingaporePostBarcode(
			string data):
			this(data, 0, 0)
		{
		}
	}
}
