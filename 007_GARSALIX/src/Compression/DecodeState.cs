/*
 * Five mutable integer fields, starting at zero, with no behavior of their own.
 */
namespace Compression 
{ 
internal class DecodeState 
{ 
internal int BitBuffer; 
internal int BitCount; 
internal int InputPosition; 
internal int OutputPosition; 
internal int Checksum; 
} 
} 
