namespace Cloning
{
	/// <summary>
	/// Base of the image components (ColorSpaceModels.NullComponent). No caller uses a member of
	/// it; a component is only created.
	/// </summary>
	internal abstract class ComponentBase
	{
	}
}
