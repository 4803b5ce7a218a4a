/*
 * Keeps a stream reference with position and length counters, which the constructor leaves at
 * zero.
 */
using System.IO;

namespace BitGrids
{
	internal class InputBuffer
	{
		Stream baseStream;
		int position;
		int length;


		internal InputBuffer(Stream Stream)
		{
			baseStream = Stream;
		}
	}
}
