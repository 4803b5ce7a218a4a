namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// The rule that decides which areas of a path are filled (PDF f and f* operators).
	/// </summary>
	public enum PDFFillMode
	{
		NonZeroWinding = 0,
		EvenOdd = 1
	}
}
