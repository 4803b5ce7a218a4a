/*
 * Declares two enums and an interface that maps one byte array to another. CipherState sets Unset
 * to -1, before Zero through Six.
 */
namespace BarcodeInternals
{
	internal enum TextMode
	{
		AlphabeticCode = 0,
		LowerCaseCode = 1,
		MixedNumericCode = 2,
		PunctualCode = 3,
		InvalidCode = 4,
	}

	internal enum CipherState
	{
		Unset = -1,
		Zero = 0,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
		Five = 5,
		Six = 6,
	}

	internal interface BarcodeDataEncoder
	{
		byte[] Transform(byte[] data);
	}
}
