namespace GARSALIX.Components.PDF4NET.Functions
{
	/// <summary>
	/// Sample interpolation of a sampled function: the value is its /Order (1 linear, 3 cubic spline).
	/// </summary>
	public enum InterpolationMode
	{
		Linear = 1,
		Cubic = 3
	}
}
