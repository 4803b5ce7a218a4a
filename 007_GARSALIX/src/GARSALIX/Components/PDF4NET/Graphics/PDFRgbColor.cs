/*
 * Holds an RGB color in the device RGB color space as three bytes. ToString and GetComponents
 * scale each byte to 0..1 by dividing by 255. For example, r = 128 prints as 0.50196078, with at
 * most eight decimals and the invariant culture, so the decimal separator is always a dot.
 */
using System.Globalization;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
    public class PDFRgbColor : PDFDeviceColor
    {
        private byte r;
        private byte g;
        private byte b;

        public PDFRgbColor()
            : base(new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB))
        {
        }

        public PDFRgbColor(byte r, byte g, byte b)
            : this()
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public PDFRgbColor(System.Drawing.Color color)
            : this()
        {
            r = color.R;
            g = color.G;
            b = color.B;
        }

        public byte R
        {
            get { return r; }
            set { r = value; }
        }

        public byte G
        {
            get { return g; }
            set { g = value; }
        }

        public byte B
        {
            get { return b; }
            set { b = value; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "{0:0.########} {1:0.########} {2:0.########}",
                r / 255d, g / 255d, b / 255d);
        }

        /// <summary>
        /// Any PDFRgbColor, including a subclass, is equal when all three bytes match; any other
        /// type, or null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            PDFRgbColor other = obj as PDFRgbColor;
            if (other == null)
            {
                return false;
            }
            return other.R == r && other.G == g && other.B == b;
        }

        public override int GetHashCode()
        {
            // The bytes are packed into 24 bits, so (1, 2, 3) gives 0x010203, which is 66051, and
            // equal colors get equal hashes.
            return ((r << 16) + (g << 8) + b).GetHashCode();
        }

        public override object Clone()
        {
            // Builds a new color from the same bytes.
            return new PDFRgbColor(R, G, B);
        }

        internal override double[] GetComponents()
        {
            return new double[] { r / 255d, g / 255d, b / 255d };
        }

        internal override PDFRgbColor GetClosestColor()
        {
            // The color is already RGB, so the same instance is returned, not a copy.
            return this;
        }
    }
}
