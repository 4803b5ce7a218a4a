/*
 * Represents a 2D affine transform as the six PDF numbers a b c d e f, stored as m11, m12, m21,
 * m22, offsetX and offsetY. It can be built as the identity, from six values, from an array, by
 * copying another PdfMatrix, or from a GDI+ Matrix, and toMatrix converts it back. The copy is
 * independent, so translating one copy leaves the other unchanged. Translate changes only the
 * offsets, mapping the step through the linear part: for [2 0 0 3 10 20], Translate(1,1) gives
 * offsets 12 and 23.
 */
using App.Digest;
using ColorSpaces;
using Annotations;
using System.Drawing.Drawing2D;

namespace ColorSpaces
{
    partial class PdfMatrix
    {
        private double m11;
        private double m12;
        private double m21;
        private double m22;
        private double offsetX;
        private double offsetY;

        public PdfMatrix()
        {
            this.m11 = 1;
            this.m12 = 0;
            this.m21 = 0;
            this.m22 = 1;
            this.offsetX = 0;
            this.offsetY = 0;
        }

        public PdfMatrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY)
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m21 = m21;
            this.m22 = m22;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
        }

        /// <summary>
        /// The array needs at least six entries; any entries after the sixth are ignored.
        /// </summary>
        internal PdfMatrix(double[] elements)
        {
            this.m11 = elements[0];
            this.m12 = elements[1];
            this.m21 = elements[2];
            this.m22 = elements[3];
            this.offsetX = elements[4];
            this.offsetY = elements[5];
        }

        internal PdfMatrix(PdfMatrix other)
        {
            this.m11 = other.GetM11();
            this.m12 = other.GetM12();
            this.m21 = other.GetM21();
            this.m22 = other.GetM22();
            this.offsetX = other.GetOffsetX();
            this.offsetY = other.GetOffsetY();
        }

        /// <summary>
        /// The GDI+ elements are floats, so the values carry only float precision.
        /// </summary>
        internal PdfMatrix(Matrix matrix)
        {
            this.m11 = matrix.Elements[0];
            this.m12 = matrix.Elements[1];
            this.m21 = matrix.Elements[2];
            this.m22 = matrix.Elements[3];
            this.offsetX = matrix.Elements[4];
            this.offsetY = matrix.Elements[5];
        }

        internal double GetM11() { return this.m11; }
        internal double GetM12() { return this.m12; }
        internal double GetM21() { return this.m21; }
        internal double GetM22() { return this.m22; }
        internal double GetOffsetX() { return this.offsetX; }
        internal double GetOffsetY() { return this.offsetY; }

        /// <summary>
        /// The six elements as PDF writes a matrix: "a b c d e f".
        /// </summary>
        internal string FormatElements()
        {
            // Invariant culture keeps '.' as the decimal separator, so 0.5 prints as "0.5"
            // whatever the thread culture is.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5}", this.m11, this.m12, this.m21, this.m22, this.offsetX, this.offsetY);
        }

        public override string ToString()
        {
            return "[" + this.FormatElements() + "]";
        }

        /// <summary>
        /// Prepends a translation, as the Td operator does: the origin moves by (tx, ty) in the
        /// space of this matrix.
        /// </summary>
        internal void Translate(double tx, double ty)
        {
            this.offsetX += tx * this.m11 + ty * this.m21;
            this.offsetY += tx * this.m12 + ty * this.m22;
        }

        /// <summary>
        /// A GDI+ matrix of the same six elements.
        /// </summary>
        internal Matrix toMatrix()
        {
            // Each element is narrowed to float, so values that need double precision are rounded.
            return new Matrix((float)this.m11, (float)this.m12, (float)this.m21, (float)this.m22, (float)this.offsetX, (float)this.offsetY);
        }
    }
}
