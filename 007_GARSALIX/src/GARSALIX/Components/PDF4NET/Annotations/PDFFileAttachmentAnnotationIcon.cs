/*
 * Icons of a file attachment annotation; Custom, last, is numbered four.
 */
namespace GARSALIX.Components.PDF4NET.Annotations
{
	public enum PDFFileAttachmentAnnotationIcon
	{
		Graph = 0,
		Paperclip = 1,
		PushPin = 2,
		Tag = 3,
		Custom = 4
	}
}
