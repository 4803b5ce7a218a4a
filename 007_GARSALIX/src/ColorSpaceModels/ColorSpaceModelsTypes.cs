using System.Collections.Generic;

namespace ColorSpaceModels
{
	internal enum CacheKind
	{
		Primary = 0,
		Secondary = 1,
	}

	/// <summary>
	/// LineCapStyle is also declared in PdfRendering and PdfContent. A file that imports more than
	/// one of these namespaces must qualify the name.
	/// </summary>
	internal enum LineCapStyle
	{
		Butt = 0,
		Round = 1,
		Square = 2,
	}

	/// <summary>
	/// The fields have no initializer and the class has no constructor, so each stays null until it
	/// is assigned elsewhere.
	/// </summary>
	internal class CacheTables
	{
		internal static Dictionary<string, int> NameIndexA;
		internal static Dictionary<string, int> NameIndexB;
		internal static Dictionary<string, int> NameIndexC;
		internal static Dictionary<string, int> NameIndexD;
		internal static Dictionary<string, int> NameIndexE;
	}

	internal enum ModelFlag
	{
		None = 0,
		/// <summary>
		/// 65536 is bit 16 (1 &lt;&lt; 16).
		/// </summary>
		Flag65536 = 65536,
	}
}
