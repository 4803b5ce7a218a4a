namespace App.Util
{
	/// <summary>Represents a MaxiCode barcode symbol.</summary>
	internal class MaxiCodeSymbol : BarcodeInternals.BarcodeSymbol
	{
		/// <summary>
		/// No state is set here; the base class holds everything.
		/// </summary>
		internal MaxiCodeSymbol()
		{
		}
	}
}
