namespace Jpeg2000Specs
{
	/// <summary>
	/// The decoding specifications the component transform reads: the transform of each tile
	/// (ComponentTransforms) and the reversibility of each filter (ReversibleFilters).
	/// </summary>
	internal class DecoderSpecs
	{
		internal ComponentTransformSpec ComponentTransforms = new ComponentTransformSpec();
		internal FilterReversibilitySpec ReversibleFilters = new FilterReversibilitySpec();
	}
}
