namespace ColorSpaceResources
{
	internal enum ColorSpaceKind
	{
		DeviceGray = 0,
		DeviceRgb = 1,
		DeviceCmyk = 2,
		Pivot3 = 3,
	}
}
