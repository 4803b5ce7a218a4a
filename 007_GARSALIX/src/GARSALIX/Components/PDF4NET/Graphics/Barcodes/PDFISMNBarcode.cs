namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// ISMN barcode. 
	/// </summary>
	/// <remarks>
	/// This barcode is a subset of EAN 13.
	/// </remarks>
	public class PDFISMNBarcode : PDFEANBarcode
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public PDFISMNBarcode():base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFISMNBarcode(
			string data, 
			double left, 
			double top):base(data, left, top)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">The data to encode.</param>
		public PDFISMNBarcode(
			string data):this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// Nine data digits after the three-digit prefix, plus the check digit, make up the
			// thirteen digits.
			this.separateCheckDigit = false;
			this.splitData = true;
			this.requiredLength = new int[]{9};
			this.groupEncodeCount = 6;
			this.groupDisplayCount = 6;
		}

		/// <summary>
		/// Gets the data prefix.
		/// </summary>
		/// <returns>Returns the data prefix specific for the ISMN barcode</returns>
		protected override string GetDataPrefix()
		{
			// The prefix is put in front of the data, so it is part of the encoded number and of
			// the check digit.
			return "979";
		}
	}
}
