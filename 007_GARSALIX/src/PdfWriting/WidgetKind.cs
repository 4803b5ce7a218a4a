/*
 * Seventeen widget kinds numbered 0 to 16, each name matching its value.
 */
namespace PdfWriting
{
	internal enum WidgetKind
	{
		Widget0 = 0,
		Widget1 = 1,
		Widget2 = 2,
		Widget3 = 3,
		Widget4 = 4,
		Widget5 = 5,
		Widget6 = 6,
		Widget7 = 7,
		Widget8 = 8,
		Widget9 = 9,
		Widget10 = 10,
		Widget11 = 11,
		Widget12 = 12,
		Widget13 = 13,
		Widget14 = 14,
		Widget15 = 15,
		Widget16 = 16,
	}
}
