namespace GARSALIX.Components.PDF4NET.Graphics.Shapes
{
	/// <summary>
	/// CCITT fax encodings of an image; the values are the TIFF compression codes.
	/// </summary>
	public enum PDFCcittFaxCompression
	{
		ModifiedHuffman = 2,
		Group3 = 3,
		Group4 = 4
	}
}
