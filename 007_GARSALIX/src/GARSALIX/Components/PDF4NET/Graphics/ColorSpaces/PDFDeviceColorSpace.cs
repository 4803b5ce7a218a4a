using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Color space for DeviceRGB, DeviceCMYK and DeviceGray, identified by its PDF name.
    /// </summary>
    public class PDFDeviceColorSpace : PDFColorSpace
    {
        #region Private data members

        PDFDeviceColorSpaceType deviceType;

        #endregion


        #region Constructors

        /// <summary>
        /// Initialize through a raw cos object representing Color Space
        /// </summary>
        internal PDFDeviceColorSpace(PDFName rawColorSpace)
			: base(rawColorSpace)
        {
            // An unknown name matches no case, so deviceType keeps its default enum value.
            switch (rawColorSpace.Value)
            {
                case "/DeviceRGB":
                    deviceType = PDFDeviceColorSpaceType.DeviceRGB;
                    break;
                case "/DeviceCMYK":
                    deviceType = PDFDeviceColorSpaceType.DeviceCMYK;
                    break;
                case "/DeviceGray":
                    deviceType = PDFDeviceColorSpaceType.DeviceGray;
                    break;
            }
            // The cast assumes the device enum values line up with the matching PDFColorSpaceType
            // values.
            this.type = (PDFColorSpaceType)deviceType;
        }

        /// <summary>
        /// Initialize through a DeviceColorSpaceType enum
        /// </summary>
        public PDFDeviceColorSpace(PDFDeviceColorSpaceType deviceType)
            : base(new PDFName("/" + deviceType.ToString()))
        {
            this.deviceType = deviceType;
            this.type = (PDFColorSpaceType)deviceType;
        }

        #endregion

        /// <summary>
        /// Gets the type of Device ColorSpace
        /// </summary>
        public PDFDeviceColorSpaceType DeviceType
        {
            get
            {
                return this.deviceType;
            }
        }

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            PDFDeviceColorSpace obj1 = obj as PDFDeviceColorSpace;
            if (obj1 == null)
                return false;

            // Equality depends only on the device type. GetHashCode is not overridden to match, so
            // these objects do not work well as hash keys.
            return (this.DeviceType == obj1.DeviceType);
        }

        #region Internal properties

        /// <summary>
        /// Gets the name of the colorspace as raw string
        /// </summary>
        internal override string Name
        {
            get
            {
                return "/" + deviceType.ToString();
            }
        }

        #endregion

        #region Internal functions

        /// <summary>
        /// The last three, four or one components are used, so extra leading values are ignored.
        /// With too few components the result is black.
        /// </summary>
        internal override PDFRgbColor ConvertToRgb(double[] colorComponents)
        {
            PDFColor color = null;
            int nComponents = colorComponents.Length;

            if (this.type == PDFColorSpaceType.DeviceRGB && nComponents >= 3)
                color = new PDFRgbColor((byte)(255 * colorComponents[nComponents - 3] + 0.5), (byte)(255 * colorComponents[nComponents - 2] + 0.5), (byte)(255 * colorComponents[nComponents - 1] + 0.5));
            if (this.type == PDFColorSpaceType.DeviceCMYK && nComponents >= 4)
                color = new PDFCmykColor(colorComponents[nComponents - 4], colorComponents[nComponents - 3], colorComponents[nComponents - 2], colorComponents[nComponents - 1]);
            if (this.type == PDFColorSpaceType.DeviceGray && nComponents >= 1)
                color = new PDFGrayColor(colorComponents[nComponents - 1]);

            if (color == null)
                color = new PDFRgbColor((byte)0x00, (byte)0x00, (byte)0x00);

            return color.GetClosestColor();
        }

        /// <summary>
        /// Creates a system independent <see cref="PDFColor"/> object
        /// </summary>
        /// <param name="colorComponents">components of the color</param>
        /// <returns>A <see cref="PDFColor"/> object</returns>
        /// <remarks>If the color space does not support creating simple colors (RGB, CMYK etc. it returns null)</remarks>
        internal override PDFColor CreateColor(double[] colorComponents)
        {
            // Reads from index 0 and does no length check, so too few components throw. An unknown
            // type returns null.
            PDFColor color = null;
            switch (deviceType)
            {
                case PDFDeviceColorSpaceType.DeviceRGB:
                    color = new PDFRgbColor((byte)(255 * colorComponents[0] + 0.5), (byte)(255 * colorComponents[1] + 0.5), (byte)(255 * colorComponents[2] + 0.5));
                    break;
                case PDFDeviceColorSpaceType.DeviceCMYK:
                    color = new PDFCmykColor(colorComponents[0], colorComponents[1], colorComponents[2], colorComponents[3]);
                    break;
                case PDFDeviceColorSpaceType.DeviceGray:
                    color = new PDFGrayColor(colorComponents[0]);
                    break;
            }

            return color;
        }

        #endregion
    }
}
