/*
 * Declares an empty internal type with no members or behaviour.
 */
namespace Code16KSymbols
{
	internal class EncoderBase
	{
	}
}
