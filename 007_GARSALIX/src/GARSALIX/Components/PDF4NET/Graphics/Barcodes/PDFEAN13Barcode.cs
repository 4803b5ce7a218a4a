namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Represents an EAN-13 bar code.  You can control its behavior 
	/// using various properties.
	/// </summary>
	/// <remarks>
	/// EAN-13 bar codes are comprised of the numbers 0-9, and always 13-digit encoded.
	/// An optional 2- or 5-digit may be added as a supplement.
	/// <para>If you attempt to add or set data with EAN13 other than 12 digits, the data will be padded 
	/// with 0's to the left or truncated on the right. </para>
	/// </remarks>
	public class PDFEAN13Barcode : PDFEANBarcode
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN13Barcode"/> class.
		/// </summary>
		/// <remarks>
		/// Use this form of the constructor to create a bar code and set its properties
		/// as needed later. You can later set the <see cref="PDFUnidimensionalBarcode.DisplayText"/> 
		/// property to define the data of the bar code. To display the bar code on a Web page 
		/// or in a PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>		
		public PDFEAN13Barcode()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN13Barcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <param name="left">The position of the left edge of the bar code.</param>
		/// <param name="top">The position of the top edge of the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to directly set the data and coordinates of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>					
		public PDFEAN13Barcode(string data, double left, double top)
			: base(data, left, top)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN13Barcode"/> class.
		/// </summary>
		/// <param name="data">The data to be encoded in the bar code.</param>
		/// <remarks>
		/// Use this form of the constructor to specify the data of the 
		/// bar code in a single statement. You can then change other properties of the 
		/// bar code as needed later. To display the bar code on a Web page or in a 
		/// PDF file, call one of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument.DrawBarcode(PDFUnidimensionalBarcode)">Draw</see> 
		/// methods of the 
		/// <see cref="GARSALIX.Components.PDF4NET.PDFDocument">PDFDocument</see> object.
		/// </remarks>					
		public PDFEAN13Barcode(string data)
			: this(data, 0, 0)
		{
		}
		
		#endregion

		#region Methods
		
		/// <summary>
		/// Initializes the various lists based on EAN-13 specifications.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize ();
			// EAN-13 shows its check digit inline, and splits 12 digits into two groups of six,
			// each of which is both encoded and displayed.
			separateCheckDigit = false;
			splitData = true;
			// requiredLength gives the number of data digits expected before the check digit, so
			// 12 digits plus the check digit make 13.
			requiredLength = new int[] {12};
			this.groupEncodeCount = 6;
			this.groupDisplayCount = 6;
		}
		
		#endregion		
	}
}
