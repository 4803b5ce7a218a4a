using System.Text;
using BarcodeInternals;

namespace GARSALIX.Components.PDFView4NET.Graphics.Barcodes
{
    /// <summary>
    /// Code 128 restricted to set C: the digits are encoded in pairs, one symbol each, and FNC1
    /// ('ð') may stand between them.
    /// </summary>
    public class PDFCode128CBarcode : PDFCode128Barcode
    {
        public PDFCode128CBarcode()
        {
            isMixedBarcode = false;
        }

        public PDFCode128CBarcode(string data, double left, double top) : base(data, left, top)
        {
            isMixedBarcode = false;
        }

        public PDFCode128CBarcode(string data) : this(data, 0, 0) { }

        protected override void Initialize()
        {
            base.Initialize();
            byte[][] patterns = GetPatternsByValue();
            // A pair of digits is keyed by the character whose code is its value: "42" is (char)42.
            for (int value = 0; value < 100; value++)
                this.barcodeSymbols[(char)value] = new BarcodeSymbol((char)value, value, patterns[value]);
            // Code B, code A, FNC1 and the start C symbol.
            this.barcodeSymbols['û'] = new BarcodeSymbol('û', 100, patterns[100]);
            this.barcodeSymbols['ú'] = new BarcodeSymbol('ú', 101, patterns[101]);
            this.barcodeSymbols['ð'] = new BarcodeSymbol('ð', 102, patterns[102]);
            this.barcodeSymbols['þ'] = new BarcodeSymbol('þ', 105, patterns[105]);
            this.barcodeSymbols['ÿ'] = new PDFCode128ABarcode().BarcodeSymbols['ÿ'];
            this.startSymbol = 'þ';
            this.allowedSymbols = "0123456789ð";
        }

        /// <summary>
        /// The start value plus each encoded symbol's value times its position, modulo 103.
        /// </summary>
        protected internal override char[] GetCheckSumSymbols()
        {
            if (!this.enableCheckSum)
                return null;
            string encoded = this.GetDataToEncode(this.GetDataForChecksum());
            int checkSum = ((BarcodeSymbol)this.barcodeSymbols[this.startSymbol]).GetValue();
            for (int i = 0; i < encoded.Length; i++)
                checkSum += ((BarcodeSymbol)this.barcodeSymbols[encoded[i]]).GetValue() * (i + 1);
            return new char[] { this.GetSymbolByValue(checkSum % 103) };
        }

        /// <summary>
        /// The data that the check symbol is computed from.
        /// </summary>
        protected internal virtual string GetDataForChecksum()
        {
            return this.data;
        }

        /// <summary>
        /// Each run of digits between FNC1 symbols is split into pairs; a run of odd length gets a
        /// leading zero, so "123" becomes 01 23.
        /// </summary>
        protected override string GetDataToEncode(string originalData)
        {
            StringBuilder encoded = new StringBuilder();
            foreach (string run in originalData.Split('ð'))
            {
                string digits = run.Length % 2 == 1 ? "0" + run : run;
                for (int i = 0; i < digits.Length; i += 2)
                    encoded.Append((char)((digits[i] - '0') * 10 + (digits[i + 1] - '0')));
                encoded.Append('ð');
            }
            // Each run but the last is followed by an FNC1.
            encoded.Length--;
            return encoded.ToString();
        }
    }
}
