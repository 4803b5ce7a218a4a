using System;
using System.Text;

namespace BitGrids
{
	/// <summary>
	/// Represents a 2D matrix of bits. In function arguments below, x is the column position,
	/// and y is the row position. The ordering is always x, y.
	/// 
	/// Internally the bits are represented in a 1-D array of 32-bit ints. However, each row begins
	/// with a new int.
	/// </summary>
	/// <remarks>.Net framework classes used: System.Text.StringBuilder</remarks>
	internal sealed partial class BitGrid
	{
		internal int height;
		internal int stride;
		internal int[] cells;
		internal int width;

		internal BitGrid(int dimension) : this(dimension, dimension)
		{
		}
		
		internal BitGrid(int width, int height)
		{
			if (width < 1 || height < 1)
			{
				// Widths or heights of zero are rejected as well as negatives.
				throw new System.ArgumentException("Width and Height cannot be less than zero.");
			}
			this.width = width;
			this.height = height;
			// Each row takes whole 32-bit ints; a width of 33 needs 2 ints per row, so one row
			// never shares an int with the next.
			int _rowSize = width >> 5;
			if ((width & 31) != 0)
			{
				_rowSize++;
			}
			this.stride = _rowSize;
			cells = new int[_rowSize * height];
		}

		/// <summary>Whether the bit at column x and row y is set.</summary>
		internal bool Get(int x, int y)
		{
			return ((cells[y * stride + (x >> 5)] >> (x & 31)) & 1) != 0;
		}
		
		public  override System.String ToString()
		{
			// Capacity is only a hint; each cell writes two characters, so the text grows past it.
			System.Text.StringBuilder result = new System.Text.StringBuilder(height * (width + 1));
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					result.Append(Get(x, y) ? "X " : "  ");
				}
				result.Append('\n');
			}
			return result.ToString();
		}
	}
}
