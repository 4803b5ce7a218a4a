namespace GARSALIX.Components.PDF4NET.Portfolios
{
	/// <summary>
	/// From S on, the value is the index of the /Subtype name in PDFPortfolioSchemaField; Unknown is a name outside that list, NoType a missing /Subtype.
	/// </summary>
	public enum PDFPortfolioSchemaFieldType
	{
		NoType = -2,
		Unknown = -1,
		S = 0,
		D = 1,
		N = 2,
		F = 3,
		Desc = 4,
		ModDate = 5,
		CreationDate = 6,
		Size = 7
	}
}
