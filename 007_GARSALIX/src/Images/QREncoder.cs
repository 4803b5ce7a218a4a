/*
 * Declares only a private int constant, QuietZoneSize, written as a char literal.
 */
namespace Images
{
	internal sealed class QREncoder
	{
		private const int QuietZoneSize = '\x04';
	}
}
