/*
 * Conditions for deactivating rich media, three values numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations.RichMedia
{
	public enum PDFRichMediaDeactivationCondition
	{
		ExplicitDeactivation = 0,
		PageClose = 1,
		PageInvisible = 2
	}
}
