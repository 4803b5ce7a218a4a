/*
 * Subclass of Cloning.ComponentBase that adds only an empty public constructor.
 */
namespace ColorSpaceModels
{
	internal class NullComponent : Cloning.ComponentBase
	{
		#region Constructor

		public NullComponent()
		{
		}

		#endregion
	}
}
