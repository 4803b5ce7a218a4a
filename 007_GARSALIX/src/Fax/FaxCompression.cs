namespace Fax
{
	/// <summary>
	/// TWODIMENSIONAL is -1 (K &lt; 0, group 4), and the default value is ONEDIMENSIONAL.
	/// </summary>
	internal enum FaxCompression
	{
		ONEDIMENSIONAL = 0,
		MIXEDDIMENSIONAL = 1,
		TWODIMENSIONAL = -1,
	}
}
