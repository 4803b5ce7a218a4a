/*
 * Holds one symbol of a one-dimensional bar code (its character, its numeric value and a byte
 * array of element widths) and measures how wide the symbol is. The base class sums the widths
 * when the ratio is 1. For any other ratio it counts each narrow element as 1 and each wide
 * element as the ratio. The height-bar subclass ignores the stored widths and counts each element
 * as one unit, plus one unit for each gap between elements.
 */
namespace BarcodeInternals
{
    internal class BarcodeSymbol
    {
        protected char Character;
        protected int Value;
        protected byte[] Widths;

        public BarcodeSymbol()
        {

        }

        public BarcodeSymbol(char blockCount, int dataCodewords, byte[] data)
        {
            this.Character = blockCount;
            this.Value = dataCodewords;
            this.Widths = data;
        }

        // --------------------------------------------------
        // Property members
        [System.Runtime.CompilerServices.SpecialName]
        public char GetCharacter()
        {
            return Character;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetValue()
        {
            return Value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public byte[] GetWidths()
        {
            return Widths; 
        }

        public virtual double CalculateWidth(double dotRatio)
        {
            double result = 0.0;
            double mediumBarWidth = 1;
            if (Widths != null)
            {
                // With a ratio of 1 the stored widths are summed as given, so widths {1,3,1} give
                // 5.
                if (dotRatio == 1.0)
                {
                    for (int i = 0; i < Widths.Length; i++)
                    {
                        result += Widths[i];
                    }
                }
                else
                {
                    // For any other ratio, a width above 1 counts as dotRatio and any other width
                    // as 1, so {1,3,1} with ratio 2.5 gives 4.5.
                    for (int i = 0; i < Widths.Length; i++)
                    {
                        if (Widths[i] > 1)
                        {
                            result += dotRatio * mediumBarWidth;
                        }
                        else
                        {
                            result += mediumBarWidth;
                        }
                    }
                }
            }

            return result;
        }
    }

    internal class HeightBarSymbol : BarcodeSymbol
    {
        public HeightBarSymbol()
        {

        }

        public HeightBarSymbol(char count, int dataCodewords, byte[] data)
            : base(count, dataCodewords, data)
        {
        }

        public override double CalculateWidth(double dotRatio)
        {
            double result = 0.0;
            if (Widths != null)
            {
                // Each element takes one unit and each gap between two neighbours one more, so
                // five elements give 9.
                result = 2 * Widths.Length - 1;
            }

            return result;
        }
    }
}
