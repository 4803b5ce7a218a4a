namespace App.Buffers
{
	internal enum ZoneKind
	{
		Zone0 = 0,
		Zone1 = 1,
	}
}
