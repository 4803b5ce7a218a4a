namespace OptionalContentModel
{
	internal enum OcgViewState
	{
		On = 0,
		Off = 1,
		Unchanged = 2,
	}

	/// <summary>
	/// Three values. All, the intent a group read from a file starts with, is On: a group that the
	/// default configuration's /OFF array does not name stays visible (base state ON). View, the
	/// intent of a new group, is Pending until a configuration sets it.
	/// </summary>
	internal enum OcgIntent
	{
		Off = 0,
		On = 1,
		Pending = 2,
		View = Pending,
		All = On,
	}
}
