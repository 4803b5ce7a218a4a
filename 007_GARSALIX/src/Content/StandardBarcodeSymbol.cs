/*
 * Subclasses BarcodeSymbol without adding members and passes symbol, check value and bars straight
 * to the base.
 */
using BitGrids;

namespace Content
{
    internal class StandardBarcodeSymbol : BarcodeSymbol
    {
        public StandardBarcodeSymbol()
        {
        }

        public StandardBarcodeSymbol(char symbol, int checkValue, byte[] bars) : base(symbol, checkValue, bars)
        {
        }
    }
}
