/*
 * Holds a width, height, stride, offset, depth byte and table state.
 */
namespace ColorSpaceModels
{
	internal class ContextInfo
	{
		internal int Width;
		internal int Height;
		internal int Stride;
		internal int Offset;
		internal Buffers.TableState State;
		internal byte Depth;
	}
}
