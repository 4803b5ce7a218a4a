/*
 * Reads codes from a stream most significant bit first, keeping one partly used byte between
 * calls; the LZW decoder takes each code through ReadBits and uses AtEnd to see when the input is
 * exhausted.
 */
using System.IO;

namespace Codec.BitReading
{
  /// <summary>
  /// Reads bit fields of variable width from a stream, most significant bit first.
  /// </summary>
  internal class BitReader
  {
    private Stream stream;
    /// <summary>
    /// bitsLeft counts the unread low bits of currentByte, and currentByte is -1 once ReadByte has
    /// reached the end of the stream.
    /// </summary>
    private int bitsLeft;
    private int currentByte;

    internal BitReader(Stream stream)
    {
      this.stream = stream;
    }

    /// <summary>
    /// Returns true when no bits remain, or when bits remain but the last byte read was the end
    /// marker -1.
    /// </summary>
    internal bool AtEnd()
    {
      if (bitsLeft != 0)
        return currentByte == -1;
      return true;
    }

    /// <summary>
    /// A request that crosses a byte boundary is built in three steps: first the leftover low bits,
    /// then whole bytes while more than 8 bits are still wanted, then the last 1 to 8 bits from the
    /// top of a fresh byte. Example: with bitsLeft 3, currentByte 0xB5 and count 9, the leftover
    /// bits give 5, and a next byte of 0xC3 leaves bitsLeft 2 and gives
    /// (5&lt;&lt;6)|(0xC3&gt;&gt;2) = 368.
    /// </summary>
    internal int ReadBits(int count)
    {
      int result;
      if (count <= bitsLeft)
      {
        bitsLeft -= count;
        result = (currentByte >> bitsLeft) & ((1 << count) - 1);
      }
      else
      {
        result = currentByte & ((1 << bitsLeft) - 1);
        count -= bitsLeft;
        bitsLeft = 0;
        for (; count > 8; count -= 8)
          result = (result << 8) | (byte)stream.ReadByte();
        if (count > 0)
        {
          currentByte = stream.ReadByte();
          bitsLeft = 8 - count;
          result = (result << count) | (currentByte >> bitsLeft);
        }
      }
      return result;
    }
  }
}
