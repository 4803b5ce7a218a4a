namespace GARSALIX.Components.PDF4NET.Security
{
	public enum EncryptionKeySize
	{
		Use40BitKey = 0,
		Use128BitKey = 1,
		Use256BitKey = 2
	}
}
