/*
 * PDF versions; Unknown is 0, then Version10 to Version17 run 1 to 8.
 */
namespace GARSALIX.Components.PDF4NET
{
	public enum PDFVersion
	{
		Unknown = 0,
		Version10 = 1,
		Version11 = 2,
		Version12 = 3,
		Version13 = 4,
		Version14 = 5,
		Version15 = 6,
		Version16 = 7,
		Version17 = 8
	}
}
