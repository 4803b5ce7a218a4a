namespace Fax
{
	/// <summary>
	/// Point with short coordinates.
	/// </summary>
	internal class ShortPoint
	{
		/// <summary>
		/// The fields are public and can be changed after construction.
		/// </summary>
		public short X;
		public short Y;
		internal ShortPoint(short x, short y)
		{
			X = x;
			Y = y;
		}
	}
}
