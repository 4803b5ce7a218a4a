/*
 * Plain data holder pairing a double Scale with uint Flags.
 */
namespace FontFileParsers
{
	internal class SizeRecord
	{
		public double Scale;
		public uint Flags;
	}
}
