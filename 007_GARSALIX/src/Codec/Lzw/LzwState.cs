/*
 * Holds everything one LzwDecoder shares between Initialize and Decode: the code table, the
 * reusable string buffer, the end flag, the EarlyChange value and the starting code values. It
 * only stores values and runs no checks of its own.
 */
namespace Codec.Lzw
{
  /// <summary>
  /// Holds the state of an LZW decoding run.
  /// </summary>
  internal class LzwState
  {
    private bool endOfStream;
    /// <summary>
    /// Subtracted from the width limit in Decode.
    /// </summary>
    private int earlyChange;
    private int initialCodeSize;
    private int currentCode;
    private int previousCode;
    private int nextCode;
    private LzwTableEntry[] table;
    private byte[] outputBuffer;
    /// <summary>
    /// outputPosition and outputLength mark the part of outputBuffer that is still to be copied to
    /// the output.
    /// </summary>
    private int outputPosition;
    private int outputLength;

    internal LzwState()
    {
      // 4096 entries, as many as 12-bit codes can name; each entry is created once here and reused
      // on every Initialize.
      table = new LzwTableEntry[4096];
      for (int idx = 0; idx < table.Length; idx++)
        table[idx] = new LzwTableEntry();
      // Decode stops on any string longer than this buffer.
      outputBuffer = new byte[4097];
    }

    internal bool GetEndOfStream()
    {
      return endOfStream;
    }

    internal void SetEndOfStream(bool value)
    {
      endOfStream = value;
    }

    internal int GetEarlyChange()
    {
      return earlyChange;
    }

    internal void SetEarlyChange(int value)
    {
      earlyChange = value;
    }

    internal int GetInitialCodeSize()
    {
      return initialCodeSize;
    }

    internal void SetInitialCodeSize(int value)
    {
      initialCodeSize = value;
    }

    internal int GetCurrentCode()
    {
      return currentCode;
    }

    internal void SetCurrentCode(int value)
    {
      currentCode = value;
    }

    internal int GetPreviousCode()
    {
      return previousCode;
    }

    internal void SetPreviousCode(int value)
    {
      previousCode = value;
    }

    internal int GetNextCode()
    {
      return nextCode;
    }

    internal void SetNextCode(int value)
    {
      nextCode = value;
    }

    internal LzwTableEntry[] GetTable()
    {
      return table;
    }

    internal byte[] GetOutputBuffer()
    {
      return outputBuffer;
    }

    internal int GetOutputPosition()
    {
      return outputPosition;
    }

    internal void SetOutputPosition(int value)
    {
      outputPosition = value;
    }

    internal int GetOutputLength()
    {
      return outputLength;
    }

    internal void SetOutputLength(int value)
    {
      outputLength = value;
    }
  }
}
