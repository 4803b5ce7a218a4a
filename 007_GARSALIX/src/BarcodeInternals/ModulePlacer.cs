/*
 * Builds the placement map for a rows-by-cols mapping area. Each cell gets codeword number times
 * ten plus bit index 1..8, and zero marks a free cell. BuildModuleMatrix sets _rows, _cols and a
 * new _sizeCol, which set and the pattern helpers write into. It sweeps diagonals alternately
 * up-right and down-left, placing eight-module shapes and four corner patterns at fixed sweep
 * points.
 */
using System;

namespace BarcodeInternals
{
	/// <summary>
	/// Computes the Data Matrix codeword placement in the module matrix.
	/// </summary>
	internal class ModulePlacer
	{
		int _cols;
		int _rows;
		
		int[] _sizeCol;

		public ModulePlacer()
		{
		}

		void set(int row,int col,int bit,int val)
		{
			// Off-edge coordinates wrap to the opposite edge and shift the other coordinate by
			// 4-(n+4)%8. For example, with 10 rows, row -1 becomes 9 and col moves by 4-14%8 = -2.
			if(row<0)
			{
				row+=_rows;
				col = col + 4 - (_rows + 4) % 8;
			}
			if(col<0)
			{
				col+=_cols;
				row = row + 4 -(_cols + 4) % 8;
			}

			// For example, codeword 3, bit 5 stores 35.
			_sizeCol[row *_cols + col] = bit * 10 + val ;
		}

		void corners(int row,int col,int bit)
		{
			set(row-2,col-2,bit,1);
			set(row-2,col-1,bit,2);
			set(row-1,col-2,bit,3);
			set(row-1,col-1,bit,4);
			set(row-1,col,bit,5);
			set(row,col-2,bit,6);
			set(row,col-1,bit,7);
			set(row,col,bit,8);
		}

		void ulSnombre(int bit)
		{
			set(_rows-1,0,bit,1);
			set(_rows-1,1,bit,2);
			set(_rows-1,2,bit,3);
			set(0,_cols-2,bit,4);
			set(0,_cols-1,bit,5);
			set(1,_cols-1,bit,6);
			set(2,_cols-1,bit,7);
			set(3,_cols-1,bit,8);
		}

		void ulSfourxtwo(int bit)
		{
			set(_rows-3,0,bit,1);
			set(_rows-2,0,bit,2);
			set(_rows-1,0,bit,3);
			set(0,_cols-4,bit,4);
			set(0,_cols-3,bit,5);
			set(0,_cols-2,bit,6);
			set(0,_cols-1,bit,7);
			set(1,_cols-1,bit,8);
		}

		void ulSsixxtwo(int bit)
		{
			set(_rows-3,0,bit,1);
			set(_rows-2,0,bit,2);
			set(_rows-1,0,bit,3);
			set(0,_cols-2,bit,4);
			set(0,_cols-1,bit,5);
			set(1,_cols-1,bit,6);
			set(2,_cols-1,bit,7);
			set(3,_cols-1,bit,8);
		}

		void ulSgeneral(int bit)
		{
			set(_rows-1,0,bit,1);
			set(_rows-1,_cols-1,bit,2);
			set(0,_cols-3,bit,3);
			set(0,_cols-2,bit,4);
			set(0,_cols-1,bit,5);
			set(1,_cols-3,bit,6);
			set(1,_cols-2,bit,7);
			set(1,_cols-1,bit,8);
		}
		
		// Calculates the Data Matrix codeword placement
		public int[] BuildModuleMatrix(int rows,int cols)
		{
			_rows = rows;
			_cols = cols;
			int i;

			_sizeCol = new Int32[rows*cols];

			// clear sizecol array
			for(int r=0;r<rows;r++)
			{
				for(int c=0;c<cols;c++)
				{
					_sizeCol[r*cols+c] = 0;
				}
			}

			int bitPosition = 1;			

			i=4;
			int j=0;
			do{
				if(i==rows && j==0)
					ulSnombre(bitPosition++);
				if(i==rows-2 && j==0 && cols%4 != 0)
					ulSfourxtwo(bitPosition++);
				if(i==rows-2 && j==0 && cols%8==4)
					ulSsixxtwo(bitPosition++);
				if(i==rows+4 && j==2 && cols%8==0)
					ulSgeneral(bitPosition++);
				do{
					// A shape is placed only on a cell that is inside the area and still zero, so
					// cells taken by corner patterns are never overwritten.
					if(i<rows && j>=0 && _sizeCol[i*cols+j]==0)
						corners(i,j,bitPosition++);
					i-=2;
					j+=2;
				}while(i>=0 && j<cols);

				i++;
				j+=3;

				do{
					if(i>=0 && j<cols && _sizeCol[i*cols+j]==0)
						corners(i,j,bitPosition++);
					i+=2;
					j-=2;
				}while(i<rows && j>=0);

				i+=3;
				j+=1;

			}while(i<rows || j<cols);

			// fill the corners

			if (_sizeCol[rows*cols-1]==0) 
			{
				// If the sweep leaves the bottom-right cell empty, it and the cell at row rows-2,
				// col cols-2 get 1. No codeword entry uses 1, since entries start at 11.
				_sizeCol[rows * cols-1] = 1;
				_sizeCol[rows * cols - cols - 2] = 1;
			}			

			return _sizeCol;
		}
	}
}
