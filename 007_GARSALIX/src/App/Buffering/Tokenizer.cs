/*
 * Declares lookup fields: offset and startId start at -1, modifier empty, and the constructor sets
 * table to null.
 */
namespace App.Buffering
{
	internal class Tokenizer
		{
			private byte[] table;
			private int offset = -1;
			private int startId = -1;
			private string modifier = "";
			private int[] offsets;

			public Tokenizer()
			{
				table = null;
			}
		}
}
