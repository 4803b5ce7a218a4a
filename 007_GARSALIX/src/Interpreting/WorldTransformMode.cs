namespace Interpreting
{
	/// <summary>
	/// The GDI ModifyWorldTransform modes, as stored in EMR_MODIFYWORLDTRANSFORM records.
	/// </summary>
	internal enum WorldTransformMode
	{
		MWT_IDENTITY = 1,
		MWT_LEFTMULTIPLY = 2,
		MWT_RIGHTMULTIPLY = 3
	}
}
