namespace Masks
{
	/// <summary>
	/// The serial-number check of the three products. It could only confirm a serial against the
	/// embedded licence resources it is named, and the assembly holds none: every serial is
	/// refused, and the products stay unlicensed.
	/// </summary>
	internal class LicenseValidator
	{
		internal static bool Validate(string serialNumber, string licenseResource, string keyResource)
		{
			return false;
		}
	}
}
