namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// ISBN barcode.
	/// </summary>
	/// <remarks>
	/// This barcode is a subset of EAN 13.
	/// </remarks>
	public class PDFISBNBarcode : PDFEANBarcode
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFISBNBarcode():base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFISBNBarcode(
			string data, 
			double left, 
			double top):base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFISBNBarcode(
			string data):this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// The prefix supplies the first three digits, so nine data digits plus the prefix and
			// a check digit make thirteen.
			this.separateCheckDigit = false;
			this.splitData = true;
			this.requiredLength = new int[]{9};
			this.groupEncodeCount = 6;
			this.groupDisplayCount = 6;
		}

		/// <summary>
		/// Gets the data prefix.
		/// </summary>
		/// <returns>Returns the data prefix specific for the ISBN barcode</returns>
		protected override string GetDataPrefix()
		{
			// This prefix is added in front of the data before encoding and before the check digit
			// is computed.
			return "978";
		}
	}
}
