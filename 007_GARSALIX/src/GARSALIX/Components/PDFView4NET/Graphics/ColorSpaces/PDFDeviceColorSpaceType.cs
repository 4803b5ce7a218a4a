/*
 * Internal enum of three device color spaces numbered from 1, so the default 0 names none of them.
 */
namespace GARSALIX.Components.PDFView4NET.Graphics.ColorSpaces
{
	internal enum PDFDeviceColorSpaceType
	{
		DeviceRGB = 1,
		DeviceCMYK = 2,
		DeviceGray = 3
	}
}
