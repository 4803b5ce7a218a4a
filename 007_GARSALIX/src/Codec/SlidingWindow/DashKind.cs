namespace Codec.SlidingWindow
{
	internal enum DashKind
	{
		Dash0 = 0,
		Dash1 = 1,
		Dash2 = 2,
	}
}
