/*
 * Device color spaces only; DeviceRGB, DeviceCMYK and DeviceGray keep PDFColorSpaceType's values 1
 * to 3.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public enum PDFDeviceColorSpaceType
	{
		DeviceRGB = 1,
		DeviceCMYK = 2,
		DeviceGray = 3
	}
}
