namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes
{
	/// <summary>
	/// Where the human-readable text of a barcode is drawn. Default draws none, like None.
	/// </summary>
	public enum BarcodeTextLocation
	{
		None = 0,
		Above = 1,
		AboveEmbedded = 2,
		Below = 3,
		BelowEmbedded = 4,
		Default = None
	}
}
