namespace ErrorCorrection
{
	/// <summary>
	/// The bytes of a font program that a StreamCache reads glyphs from.
	/// </summary>
	internal class DataSource
	{
		internal byte[] Data;

		internal DataSource(byte[] data)
		{
			Data = data;
		}
	}
}
