/*
 * Mutable fields only: three 4-slot arrays, starting false or zero, plus five integer scalars.
 */
using System; 
namespace Compression 
{ 
internal class BlockState 
{ 
internal bool[] ActiveFlags = new bool[4]; 
internal int Mode; 
internal int[] Codes = new int[4]; 
internal int[] Values = new int[4]; 
internal int Remaining; 
internal int Offset; 
internal int Size; 
internal int Index; 
} 
} 
