namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Japanese Article Number 13 ("JAN-13") barcode. 
	/// </summary>
	/// <remarks>
	/// This barcode is a subset of EAN 13. It's widely used in Japan.
	/// </remarks>
	public class PDFJAN13Barcode : PDFEANBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFJAN13Barcode():base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFJAN13Barcode(
			string data, 
			double left, 
			double top):base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFJAN13Barcode(
			string data):this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.separateCheckDigit = false;
			this.splitData = true;
			// The prefix here has two digits, so ten data digits are needed to reach twelve digits
			// before the check digit.
			this.requiredLength = new int[]{10};
			this.groupEncodeCount = 6;
			this.groupDisplayCount = 6;
		}

		/// <summary>
		/// Gets the data prefix.
		/// </summary>
		/// <returns>Returns the data prefix specific for the JAN 13 barcode</returns>
		protected override string GetDataPrefix()
		{
			// This two-digit prefix is placed in front of the data, so it is encoded and included
			// in the check digit.
			return "49";
		}
	}
}
