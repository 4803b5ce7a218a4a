/*
 * Three 17-slot arrays, indexable 0 to 16, and one 256-slot int array, all starting zeroed.
 */
namespace Compression 
{ 
internal class HuffmanTable 
{ 
internal int[] CountByLength = new int[17]; 
internal short[] FirstCode = new short[17]; 
internal short[] FirstSymbol = new short[17]; 
internal int[] SymbolByCode = new int[256]; 
} 
} 
