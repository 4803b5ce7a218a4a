namespace BarcodeInternals
{
	/// <summary>
	/// An encoded QR code: the module grid the encoder fills (1 dark, 0 light), which the writer
	/// scales and pads (GetMatrix gives the grid).
	/// </summary>
	internal sealed class BitVector
	{
		internal CellMatrix Matrix;

		internal CellMatrix GetMatrix()
		{
			return Matrix;
		}
	}
}
