namespace Fonts
{
	/// <summary>
	/// How a font's character codes map to text: single-byte encodings (standard, custom,
	/// /Differences) or CID fonts with Identity or UCS-2 CMaps.
	/// </summary>
	internal enum FontKind
	{
		FontStandard,
		FontSingle,
		FontCustom,
		FontDifference,
		FontIdentity,
		FontCid0Identity,
		FontCid0UCS2,
		FontCid7Identity,
		FontCid7UCS2,
		Tibetan_Machine_Uni,
	}
}
