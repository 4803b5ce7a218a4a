using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

using GARSALIX.Components.PDFView4NET.Graphics;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
	/// <summary>
	/// This class derives from PDFEANBarcode class and represent the EAN8 barcode.
	/// </summary>
	/// <remarks>
	/// Notice that the check sum is mandatory for EAN8 barcodes so the CheckSum property will automatically be set to true for instances of this barcode class.
	/// </remarks>
	public class PDFEAN8Barcode : PDFEANBarcode
	{
		#region Costructor.
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFEAN8Barcode()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinates of the barcode.</param>
		/// <param name="top">The top coordinates of the barcode.</param>
		public PDFEAN8Barcode(string data, double left, double top) : base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFEAN8Barcode(string data) : this(data, 0, 0)
		{
		}

		#endregion

		protected override void Initialize()
		{
			// Seven data digits plus the check digit give two displayed groups of four, with no
			// leading digit outside the bars.
			base.Initialize();
			separateCheckDigit = false;
			splitData = true;
			requiredLength = new int[1] { 7 };
			groupEncodeCount = 4;
			groupDisplayCount = 4;
		}

		/// <summary>
		/// EAN8 draws no digit in the left margin, so the embedded layout reserves no width for
		/// one.
		/// </summary>
		protected override string GetFirstDigit()
		{
			return "";
		}

		/// <summary>
		/// Unlike EAN13 there is no parity row: the left four digits become control-range
		/// characters by subtracting '0', and the right four digits stay as they are.
		/// </summary>
		protected override string GetDataToEncode(string originalData)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			for (int i = 0; i < 4; i++)
			{
				int num = originalData[i] - 48;
				stringBuilder.Append((char)num);
			}
			stringBuilder.Append(middleSymbol);
			stringBuilder.Append(originalData.Substring(4));
			return stringBuilder.ToString();
		}
	}
}
