/*
 * Represents a device color space whose PDF object is a name built from the enum member, such as
 * "/DeviceRGB". Equals compares only the device type.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics.ColorSpaces;

namespace ColorSpaceResources
{
    internal class DeviceColorSpaceResource: ColorSpaceResource
    {
        private PDFDeviceColorSpaceType deviceColorSpaceType;

        public DeviceColorSpaceResource(PDFDeviceColorSpaceType type): base(new PdfName("/"+type.ToString()))
        {
            deviceColorSpaceType=type;
            // The cast maps by numeric value, so each device type must share its number with the
            // matching ColorSpaceKind member.
            resourceKind = (ColorSpaceKind)type;
        }

        public PDFDeviceColorSpaceType GetDeviceColorSpaceType()
        {
            return deviceColorSpaceType;
        }

        public override bool Equals(object obj)
        {
            DeviceColorSpaceResource cs = obj as DeviceColorSpaceResource;
            if (cs == null)
                return false;
            return this.GetDeviceColorSpaceType() == cs.GetDeviceColorSpaceType();
        }

        internal override string Name
        {
            get
            {
                // Rebuilt from the device type each time, so neither the base's GUID name nor a
                // value set through the inherited setter is returned.
                return "/" + deviceColorSpaceType.ToString();
            }
        }
    }
}
