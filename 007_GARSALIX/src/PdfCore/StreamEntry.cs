/*
 * Pairs a stream with a number and a PDF flag, all given at construction. ObjectNumber returns the
 * number passed as nc, and DataStream returns the stream itself.
 */
namespace PdfCore
{
    internal class StreamEntry
    {
        int m_numberOfComponents;
        System.IO.Stream m_memoryStream;
        bool m_isPDFDocument;

        internal StreamEntry(int nc, System.IO.Stream ms, bool isPDF)
        {
            m_numberOfComponents = nc;
            m_memoryStream = ms;
            m_isPDFDocument = isPDF;
        }

        internal int ObjectNumber()
        {
            return m_numberOfComponents;
        }

        internal System.IO.Stream DataStream()
        {
            return m_memoryStream;
        }
    }
}
