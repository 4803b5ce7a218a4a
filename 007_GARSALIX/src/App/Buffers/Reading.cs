/*
 * Pairs a double magnitude with an unsigned sample count.
 */
namespace App.Buffers
{
    internal class Reading
    {
        public double Magnitude;
        public uint SampleCount;
    }
}
