/*
 * An empty internal class whose parameterless constructor does nothing.
 */
namespace App.Util
{
	internal class SharedDefaults
	{
		internal SharedDefaults()
		{
		}
	}
}
