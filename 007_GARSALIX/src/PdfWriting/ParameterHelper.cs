/*
 * Holds no state, and its only member is an empty public constructor.
 */
namespace PdfWriting
{
	internal class ParameterHelper
	{
		public ParameterHelper()
		{
		}
	}
}
