namespace Code16KSymbols
{
	/// <summary>Represents a Code 16K barcode symbol.</summary>
	internal class Code16KSymbol : BarcodeInternals.BarcodeSymbol
	{
		/// <summary>
		/// No state is set here; the base class holds everything.
		/// </summary>
		internal Code16KSymbol()
		{
		}
	}
}
