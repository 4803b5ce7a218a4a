/*
 * A device-gray color holding one level, scaled as 0 to 1, that converts to a GDI+ color with
 * equal red, green and blue.
 */
namespace ViewerRendering
{
    using System;
    using System.Globalization;
    using System.Drawing;

    internal class PdfGrayColor : PdfColor
    {
        private double gray;

        public PdfGrayColor() : this(0)
        {
        }

        public PdfGrayColor(double gray)
        {
            this.gray = gray;
        }

        public override string ToString()
        {
            // Uses the invariant culture and at most six decimals, so the text is the same on any
            // locale.
            return string.Format(CultureInfo.InvariantCulture, "{0:0.######}", new object[]
            {
                gray
            });
        }

        public override Color ToGdiColor(double alpha)
        {
            // Each channel is 255 times the level rounded by Math.Round, which rounds halves to
            // even: gray 0.5 gives 127.5, rounded to 128, so the result is (128, 128, 128), and an
            // alpha of 1 gives 255.
            byte r = (byte)Math.Round(255.0 * gray);
            byte g = (byte)Math.Round(255.0 * gray);
            byte b = (byte)Math.Round(255.0 * gray);
            byte a = (byte)Math.Round(255.0 * alpha);
            return Color.FromArgb(a, r, g, b);
        }

        internal override PdfColor Clone()
        {
            return new PdfGrayColor(gray);
        }
    }
}
