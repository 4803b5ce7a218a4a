/*
 * A color in an indexed color space, stored only as an index and resolved through the color space
 * when converted to GDI+. SetColorIndex checks the index against the color space's high value,
 * whereas the two-argument constructor stores it unchecked.
 */
namespace ViewerRendering
{
    using System;
    using System.Globalization;
    using System.Drawing;

    internal class PdfIndexedColor : PdfColor
    {
        private IndexedColorSpace colorSpace;
        private int colorIndex;

        public PdfIndexedColor(IndexedColorSpace colorSpace)
        {
            this.colorSpace = colorSpace;
        }

        public PdfIndexedColor(int colorIndex, IndexedColorSpace colorSpace) : this(colorSpace)
        {
            this.colorIndex = colorIndex;
        }

        public void SetColorIndex(int value)
        {
            // The new index must lie between 0 and the colour space's high value.
            if (value < 0 || value > colorSpace.GetHighValue())
            {
                throw new ArgumentOutOfRangeException("ColorIndex", value, "ColorIndex cannot be less than zero or greater than the number of samples in the base colorspace.");
            }
            colorIndex = value;
        }

        public override string ToString()
        {
            // An integer formatted with this pattern prints as a plain whole number, e.g. 7.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.######}", new object[]
            {
                colorIndex
            });
        }

        public override Color ToGdiColor(double alpha)
        {
            double[] components = new double[1];
            components[0] = colorIndex;
            // The index is passed as the single component to the color space, which returns the
            // matching base color; that color's own conversion then applies the alpha.
            return colorSpace.ToColor(components).ToGdiColor(alpha);
        }

        internal override PdfColor Clone()
        {
            // Copies through SetColorIndex, so the copied index is range-checked.
            var indexedColor = new PdfIndexedColor(colorSpace);
            // An index above the high value, stored unchecked by the two-argument constructor,
            // therefore makes Clone throw.
            indexedColor.SetColorIndex(colorIndex);
            return indexedColor;
        }
    }
}
