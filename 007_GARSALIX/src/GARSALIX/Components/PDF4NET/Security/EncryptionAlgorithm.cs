/*
 * Encryption algorithms; RC4 is 0, so an unset value means RC4.
 */
namespace GARSALIX.Components.PDF4NET.Security
{
	public enum EncryptionAlgorithm
	{
		RC4 = 0,
		AES = 1,
		AesEnhanced = 2
	}
}
