namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// The values are the key lengths in bits.
	/// </summary>
	public enum EncryptionKeySize
	{
		Use40BitKey = 40,
		Use128BitKey = 128,
		Use256BitKey = 256
	}
}
