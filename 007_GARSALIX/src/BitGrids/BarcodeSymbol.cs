namespace BitGrids
{
	/// <summary>
	/// One symbol of a linear barcode: its character, check value and alternating bar and space
	/// widths.
	/// </summary>
	internal class BarcodeSymbol
	{
		protected char Symbol;

		protected internal int CheckValue;

		protected internal byte[] Bars;

		public BarcodeSymbol()
		{
		}

		public BarcodeSymbol(char symbol, int checkValue, byte[] bars)
		{
			Symbol = symbol;
			CheckValue = checkValue;
			Bars = bars;
		}
	}
}
