/*
 * Holds a double ratio alongside four unsigned 16-bit indices.
 */
namespace CosInternal
{
    internal class SampleRecord
    {
        public double Ratio;
        public ushort FirstIndex;
        public ushort SecondIndex;
        public ushort ThirdIndex;
        public ushort FourthIndex;

    }
}
