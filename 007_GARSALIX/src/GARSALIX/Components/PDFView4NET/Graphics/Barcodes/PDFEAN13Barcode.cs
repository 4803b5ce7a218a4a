using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// This class derives from PDFEANBarcode class and represent the EAN13 barcode.
	/// </summary>
	/// <remarks>
	/// Notice that the check sum is mandatory for EAN13 barcodes so the CheckSum property will automatically be set to true for instances of this barcode class.
	/// </remarks>
	public class PDFEAN13Barcode : PDFEANBarcode
	{
		#region Costructor.
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFEAN13Barcode()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinates of the barcode.</param>
		/// <param name="top">The top coordinates of the barcode.</param>
		public PDFEAN13Barcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFEAN13Barcode(string data) : this(data, 0, 0)
		{
		}

		#endregion

		protected override void Initialize()
		{
			base.Initialize();
			// EAN13 draws its check digit with the right-hand group, not as a separate character
			// beside the bars.
			separateCheckDigit = false;
			splitData = true;
			// Twelve data digits; the check digit makes thirteen, with the first digit used only
			// as the parity selector in the base encoding.
			requiredLength = new int[1] { 12 };
			groupEncodeCount = 6;
			groupDisplayCount = 6;
		}
	}
}
