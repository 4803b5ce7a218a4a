using System;
using System.Text;

namespace ByteGrids
{
	/// <summary>
	/// Represents a 2D grid of bits. Actually uses a byte per bit so that we can write to it more
	/// easily.
	/// </summary>
	internal sealed class ByteGrid
	{
		private sbyte[][] bytes;
		private int width;
		private int height;

		internal ByteGrid(int width, int height)
		{
			// Rows are stored as separate arrays indexed by y, then x.
			bytes = new sbyte[height][];
			for (int y = 0; y < height; y++)
			{
				bytes[y] = new sbyte[width];
			}
			this.width = width;
			this.height = height;
		}

		public override System.String ToString()
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(2 * width * height + 2);
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					// Values other than 0 or 1 print as blank, so an unset marker shows as a gap.
					switch (bytes[y][x])
					{
						case 0: 
							result.Append(" 0");
							continue;
						
						case 1: 
							result.Append(" 1");
							continue;
						
						default: 
							result.Append("  ");
							continue;
						
					}
				}
				result.Append('\n');
			}
			return result.ToString();
		}
	}
}
