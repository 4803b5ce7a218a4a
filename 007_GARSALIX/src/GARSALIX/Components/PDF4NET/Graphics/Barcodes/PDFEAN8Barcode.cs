using System;
using System.Text;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Represents an EAN-8 bar code.  You can control its behavior 
	/// using various properties.
	/// </summary>
	/// <remarks>
	/// EAN-8 bar codes are comprised of the numbers 0-9.
	/// An optional 2- or 5-digit may be added as a supplement.
	/// <para>If you attempt to add or set data with EAN8 other than 7 digits, the data will be padded 
	/// with 0's to the left or truncated on the right. </para>
	/// </remarks>
	public class PDFEAN8Barcode : PDFEANBarcode
	{
		#region Constructors	
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN8Barcode"/> class.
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
		public PDFEAN8Barcode()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN8Barcode"/> class.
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
		public PDFEAN8Barcode(string data, double left, double top)
			: base(data, left, top)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="PDFEAN8Barcode"/> class.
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
		public PDFEAN8Barcode(string data)
			: this(data, 0, 0)
		{
		}
		
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Initializes the various lists based on EAN-8 specs.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize ();
			separateCheckDigit = false;
			splitData = true;
			// EAN-8 takes 7 data digits plus a check digit, shown as two groups of four.
			requiredLength = new int[] {7};
			this.groupEncodeCount = 4;
			this.groupDisplayCount = 4;
		}
		
		/// <summary>
		/// Retrieves an empty value for the first digit of the barcode.
		/// </summary>
		/// <returns>A <see cref="System.String">String</see> value containing 
		/// the first digit of the barcode.</returns>
		protected override string GetFirstDigit()
		{
			// EAN-8 has no implied first digit, so no digit is drawn to the left and no width is
			// reserved for it.
			return "";
		}
		
		/// <summary>
		/// Returns the data used to generate the barcode, not necessarily the original data.
		/// </summary>
		/// <param name="originalData">A <see cref="System.String">String</see> value containing 
		/// the original data.</param>
		/// <returns>The data used to generate the barcode.</returns>
		protected override string GetDataToEncode(string originalData)
		{
			StringBuilder barcode = new StringBuilder();
			// Unlike EAN-13, all four left-half digits are encoded directly as their values 0 to
			// 9, with no parity offset. The first digit stays part of the bars.
			for (int start = 0; start < 4; start++)
			{
				int c = originalData[start] - '0';
				barcode.Append((char)c);
			}
			barcode.Append(middleSymbol);
			// Characters from index 4 onward (the remaining three digits and the check digit)
			// follow the middle symbol as digit characters.
			barcode.Append(originalData.Substring(4));
			return barcode.ToString();
		}
		
		#endregion		
	}
}
