/*
 * Image compression choice; Default, 0, is its only member.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	public enum PDFImageCompression
	{
		Default = 0
	}
}
