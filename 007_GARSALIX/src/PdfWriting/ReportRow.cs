/*
 * Holds weight, scale, column and row counts, a checksum and labels.
 */
namespace PdfWriting
{
    internal class ReportRow
    {
        public double Weight;
        public double Scale;
        public int Columns;
        public int Rows;
        public uint Checksum;
        public string[] Labels;
    }
}
