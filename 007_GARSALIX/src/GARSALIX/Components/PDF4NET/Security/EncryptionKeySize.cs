/*
 * Key sizes whose values are the key lengths in bits, 40, 128 or 256.
 */
namespace GARSALIX.Components.PDF4NET.Security
{
	public enum EncryptionKeySize
	{
		Use40BitKey = 40,
		Use128BitKey = 128,
		Use256BitKey = 256
	}
}
