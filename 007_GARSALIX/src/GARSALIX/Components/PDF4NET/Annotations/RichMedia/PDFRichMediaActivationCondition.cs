/*
 * Conditions for activating rich media, three values numbered from zero.
 */
namespace GARSALIX.Components.PDF4NET.Annotations.RichMedia
{
	public enum PDFRichMediaActivationCondition
	{
		ExplicitActivation = 0,
		PageOpen = 1,
		PageVisible = 2
	}
}
