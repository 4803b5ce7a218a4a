/*
 * Seventeen consecutive values, numbered 0 to 16, each name giving its own integer.
 */
namespace App.Forms
{
	internal enum GraphicsMatrix
	{
		Option0 = 0,
		Option1 = 1,
		Option2 = 2,
		Option3 = 3,
		Option4 = 4,
		Option5 = 5,
		Option6 = 6,
		Option7 = 7,
		Option8 = 8,
		Option9 = 9,
		Option10 = 10,
		Option11 = 11,
		Option12 = 12,
		Option13 = 13,
		Option14 = 14,
		Option15 = 15,
		Option16 = 16,
	}
}
