using System;

namespace Fonts
{
	/// <summary>
	/// A font's encoding. CIDFontType2 and IdentityV are second names of the two-byte Identity-H
	/// and Identity-V encodings: a TrueType CID font's codes under Identity-H are glyph ids.
	/// </summary>
	internal enum FontType
	{
		Standard = 0,
		Winansi = 1,
		MacRoman = 2,
		AnsiExpert = 3,
		Symbol = 4,
		ZapfDingbats = 5,
		Custom = 6,
		Unicode = 7,
		ShiftJIS = 8,
		Font_1ByteIdentityH = 9,
		Font_1ByteIdentityV = 10,
		Font_2ByteIdentityH = 11,
		Font_2ByteIdentityV = 12,
		Font_DLIdent_H = 13,
		CIDFontType1 = 14,
		TrueType = 15,
		Type3 = 16,
		CIDFontType2 = Font_2ByteIdentityH,
		IdentityV = Font_2ByteIdentityV,
	}

	[Flags]
	internal enum FontSourceKind
	{
		None = 0,
		Flag1 = 1,
		Flag2 = 2,
	}
}
