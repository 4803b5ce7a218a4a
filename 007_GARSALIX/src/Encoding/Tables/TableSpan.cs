/*
 * One enum whose four members carry the values 0, 2, 4 and 8.
 */
namespace Encoding.Tables
{
	internal enum TableSpan
	{
		Span0 = 0,
		Span2 = 2,
		Span4 = 4,
		Span8 = 8,
	}
}
