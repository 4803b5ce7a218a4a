/*
 * One LZW table slot. The decoder links strings through prefix, which is the index of the code
 * this one extends or -1 for a single byte, and stores the string's length, its last byte in Value
 * and its first byte in suffix.
 */
namespace Codec.Lzw
{
  /// <summary>
  /// One entry of the LZW code table.
  /// </summary>
  internal class LzwTableEntry
  {
    private int prefix;
    private ushort length;
    private byte value;
    private byte suffix;

    internal LzwTableEntry()
    {
    }

    internal int GetPrefix()
    {
      return prefix;
    }

    internal void SetPrefix(int prefix)
    {
      this.prefix = prefix;
    }

    internal ushort Length
    {
      get { return length; }
    }

    internal void SetLength(ushort length)
    {
      this.length = length;
    }

    internal byte Value
    {
      get { return value; }
      set { this.value = value; }
    }

    internal byte GetSuffix()
    {
      return suffix;
    }

    internal void SetSuffix(byte suffix)
    {
      this.suffix = suffix;
    }
  }
}
