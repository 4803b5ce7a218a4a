/*
 * Gives CharLookupTable a public parameterless constructor with an empty body.
 */
namespace Images 
{
	internal partial class CharLookupTable
	{
		public CharLookupTable()
		{
		}

		
	}
}
