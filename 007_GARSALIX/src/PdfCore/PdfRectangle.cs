/*
 * Holds a rectangle as its lower-left and upper-right corners, in the order llx, lly, urx, ury. It
 * is built from four numbers or an array in that order, and ToArray and ToString give them back
 * the same way. Width and Height are differences of the corners, so they go negative if the
 * corners are swapped, since nothing normalizes them.
 */
using System;

namespace PdfCore
{
    internal class PdfRectangle
    {
        double m_llx;
        double m_lly;
        double m_urx;
        double m_ury;

        internal PdfRectangle(double llx, double lly, double urx, double ury)
        {
            m_llx = llx;
            m_lly = lly;
            m_urx = urx;
            m_ury = ury;
        }

        /// <summary>
        /// Reads only the first four entries, so a shorter array throws IndexOutOfRangeException.
        /// </summary>
        internal PdfRectangle(double[] arr)
        {
            m_llx = arr[0];
            m_lly = arr[1];
            m_urx = arr[2];
            m_ury = arr[3];
        }

        internal double LLX
        {
            get { return m_llx; }
            set { m_llx = value; }
        }
        internal double LLY
        {
            get { return m_lly; }
            set { m_lly = value; }
        }
        internal double URX
        {
            get { return m_urx; }
            set { m_urx = value; }
        }
        internal double URY
        {
            get { return m_ury; }
            set { m_ury = value; }
        }

        internal double Width
        {
            get { return m_urx - m_llx; }
        }

        internal double Height
        {
            get { return m_ury - m_lly; }
        }

        /// <summary>
        /// Returns only the two stored corners, lower-left then upper-right, not all four.
        /// </summary>
        internal GARSALIX.Components.PDFView4NET.PDFPoint[] CornerPoints()
        {
            GARSALIX.Components.PDFView4NET.PDFPoint[] arr = new GARSALIX.Components.PDFView4NET.PDFPoint[2];
            arr[0] = new GARSALIX.Components.PDFView4NET.PDFPoint(m_llx, m_lly);
            arr[1] = new GARSALIX.Components.PDFView4NET.PDFPoint(m_urx, m_ury);
            return arr;
        }

        internal double[] ToArray()
        {
            double[] arr = new double[4];
            arr[0] = m_llx;
            arr[1] = m_lly;
            arr[2] = m_urx;
            arr[3] = m_ury;
            return arr;
        }

        public override string ToString()
        {
            // Invariant culture keeps the decimal point a dot. Each value has at most five
            // decimals, with trailing zeros dropped, so (0, 0, 612.5, 792) prints as [0 0 612.5
            // 792].
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0:0.#####} {1:0.#####} {2:0.#####} {3:0.#####}]", m_llx, m_lly, m_urx, m_ury);
        }
    }
}
