namespace Buffers
{
	/// <summary>
	/// A child node of a ShapeData tree; nothing reads it yet.
	/// </summary>
	internal class ShapeNode
	{
	}
}
