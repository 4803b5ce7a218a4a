/*
 * Two enums: key sizes 40, 128 and 256, and three numbered encryption methods.
 */
namespace Cryptography
{
	internal enum KeyBits
	{
		Bits40 = 40,
		Bits128 = 128,
		Bits256 = 256,
	}

	internal enum EncryptionMethod
	{
		RC4 = 0,
		AES128 = 1,
		AES256 = 2,
	}
}
