namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Kix barcodes are the Royal TPG Post mailing barcode method. 
	/// Although based on RM4SCC Barcodes barcode symbols, Royal TPG Post Kix does not use checksums 
	/// nor start and stop symbols.
	/// </summary>
	public class PDFKixBarcode : PDFRM4SCCBarcode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFKixBarcode():
			base()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">The data to encode.</param>
		/// <param name="left">The left coordinate for the barcode box in parent object space.</param>
		/// <param name="top">The top coordinate for the barcode box in parent object space.</param>
		public PDFKixBarcode(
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
		public PDFKixBarcode(
			string data):
			this(data, 0, 0)
		{
		}

		/// <summary>
		/// Initializes the barcode.
		/// </summary>
		protected override void Initialize()
		{
			// The base symbols are kept; only the start and stop characters are cleared.
			base.Initialize();
			// No start/stop symbols
			this.startSymbol = '\0';
			// A null character is taken to mean there is no start or stop symbol, so none is added
			// to the output.
			this.stopSymbol = '\0';
		}

		/// <summary>
		/// Returns check sum symbols. 
		/// </summary>
		/// <returns>Null (KIX barcode uses no checksum</returns>
		internal protected override char[] GetCheckSumSymbols()
		{
			// This always returns null, even when enableCheckSum is set.
			return null;
		}
	}
}
