/*
 * Only two algorithms here: RC4 is 0 and Aes is 1.
 */
namespace GARSALIX.Components.PDFView4NET
{
	public enum EncryptionAlgorithm
	{
		RC4 = 0,
		Aes = 1
	}
}
