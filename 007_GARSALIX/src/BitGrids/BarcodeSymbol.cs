namespace BitGrids
{
	/// <summary>
	/// One symbol of a linear barcode: its character, check value and alternating bar and space
	/// widths.
	/// </summary>
	internal class BarcodeSymbol
	{
		protected internal char Symbol;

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

		/// <summary>
		/// The width in modules: with a ratio of 1 the bar and space widths are summed; otherwise a
		/// wide element (wider than 1) counts as the ratio and a narrow one as 1.
		/// </summary>
		internal double GetWidth(double wideToNarrowRatio)
		{
			return new BarcodeInternals.BarcodeSymbol(Symbol, CheckValue, Bars).CalculateWidth(wideToNarrowRatio);
		}
	}
}
