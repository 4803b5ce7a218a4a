namespace ColorSpaceModels
{
	/// <summary>Represents a DataMatrix barcode symbol.</summary>
	internal class DataMatrixSymbol : BarcodeInternals.BarcodeSymbol
	{
		/// <summary>
		/// No state is set here; the base class holds everything.
		/// </summary>
		internal DataMatrixSymbol()
		{
		}
	}
}
