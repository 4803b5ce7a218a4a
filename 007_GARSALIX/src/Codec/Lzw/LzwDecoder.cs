/*
 * Expands LZW-coded bytes, with 256 as the clear code and 257 as the end code. Initialize seeds
 * the 4096-entry table held in an LzwState and reads /EarlyChange. Decode reads codes through a
 * BitReader, adds one table entry per code after the first one following a reset, and writes each
 * code's bytes to a new MemoryStream. The end flag stays set after Decode stops, so Initialize
 * must run again before another Decode can produce output.
 */
using System.IO;
using Codec.BitReading;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace Codec.Lzw
{
  /// <summary>
  /// Decodes LZW compressed data.
  /// </summary>
  internal class LzwDecoder
  {
    private LzwState state;

    internal LzwDecoder(PdfDictionary parameters)
    {
      Initialize(parameters);
    }

    internal void Initialize(PdfDictionary parameters)
    {
      if (state == null)
        state = new LzwState();
      state.SetEndOfStream(false);
      // Without a parameter dictionary EarlyChange is 1; the value decides how early Decode widens
      // its codes.
      state.SetEarlyChange(parameters != null ? parameters.GetInt("/EarlyChange", 1) : 1);

      LzwTableEntry[] table = state.GetTable();
      // Codes 0 to 255 each stand for their own single byte; the decoder keeps an entry's first
      // byte in suffix and its last byte in Value.
      for (int idx = 0; idx < 256; idx++)
      {
        table[idx].Value = (byte)idx;
        table[idx].SetSuffix((byte)idx);
        table[idx].SetLength(1);
        table[idx].SetPrefix(-1);
      }
      // Entries from 256 up are cleared to length 0, which Decode treats as undefined.
      for (int idx = 256; idx < 4096; idx++)
      {
        table[idx].Value = 0;
        table[idx].SetSuffix(0);
        table[idx].SetLength(0);
        table[idx].SetPrefix(-1);
      }

      state.SetInitialCodeSize(9);
      state.SetCurrentCode(-1);
      // 258 is the first free code, after the clear code 256 and the end code 257.
      state.SetNextCode(258);
      state.SetPreviousCode(-1);
    }

    internal MemoryStream Decode(MemoryStream input)
    {
      MemoryStream output = new MemoryStream();
      int length = 0;
      int codeSize = state.GetInitialCodeSize();
      int code = state.GetCurrentCode();
      int previousCode = state.GetPreviousCode();
      int nextCode = state.GetNextCode();
      BitReader reader = new BitReader(input);
      LzwTableEntry[] table = state.GetTable();
      byte[] buffer = state.GetOutputBuffer();

      while (!state.GetEndOfStream())
      {
        code = reader.ReadBits(codeSize);
        // A code read after the input is used up, while the reader holds no real bits, is dropped
        // rather than emitted.
        if (input.Length == input.Position && reader.AtEnd())
        {
          state.SetEndOfStream(true);
          break;
        }
        if (code == 257)
        {
          state.SetEndOfStream(true);
          break;
        }
        // The clear code resets the width to 9 and the next code to 258; old entries stay in the
        // table and are overwritten as new ones are added.
        if (code == 256)
        {
          codeSize = 9;
          nextCode = 258;
          previousCode = -1;
          continue;
        }

        // A code may be at most the entry about to be defined, and the first code after a reset
        // must already be defined; any other code ends decoding.
        if (code > nextCode || (previousCode == -1 && code >= nextCode))
        {
          state.SetEndOfStream(true);
          break;
        }

        // The first code after a reset only becomes previousCode; no entry is added for it.
        if (previousCode == -1)
        {
          previousCode = code;
        }
        else
        {
          // Once all 4096 entries exist, no more are added and existing codes keep their meanings.
          if (nextCode < table.Length)
          {
            // entry refers to the table slot itself, so the setters below change the table.
            LzwTableEntry entry = table[nextCode];
            entry.SetPrefix(previousCode);
            entry.SetSuffix(table[previousCode].GetSuffix());
            entry.SetLength((ushort)(table[previousCode].Length + 1));
            // The new entry is the previous string plus one byte: the first byte of the current
            // code's string, or, when the code is the entry being defined, the previous string's
            // own first byte.
            if (code < nextCode)
              entry.Value = table[code].GetSuffix();
            else if (code == nextCode)
              entry.Value = entry.GetSuffix();
            nextCode++;
            // The width grows when nextCode passes 2^codeSize - EarlyChange - 1. Example: with
            // 9-bit codes and EarlyChange 1 the limit is 510, so adding entry 510 makes nextCode
            // 511 and later codes are read with 10 bits. With EarlyChange 0 the switch waits until
            // nextCode reaches 512, and the width stops at 12.
            if (nextCode > (1 << codeSize) - state.GetEarlyChange() - 1)
            {
              codeSize++;
              if (codeSize > 12)
                codeSize = 12;
            }
          }
          previousCode = code;
        }

        // An undefined code, or a string longer than the shared buffer, ends decoding.
        if (code > 255 && (table[code].Length == 0 || table[code].Length > buffer.Length))
        {
          state.SetEndOfStream(true);
          break;
        }

        if (code > 255)
        {
          length = table[code].Length;
          state.SetOutputPosition(0);
          state.SetOutputLength(length);
          int index = state.GetOutputLength();
          // Walks the prefix chain from the code back to its first byte, filling the buffer from
          // the end so the string comes out in order.
          do
          {
            buffer[--index] = table[code].Value;
            code = table[code].GetPrefix();
          }
          while (code >= 0 && index > 0);
        }
        else
        {
          buffer[0] = (byte)code;
          state.SetOutputPosition(0);
          state.SetOutputLength(1);
        }

        while (state.GetOutputPosition() < state.GetOutputLength())
        {
          output.WriteByte(buffer[state.GetOutputPosition()]);
          state.SetOutputPosition(state.GetOutputPosition() + 1);
        }
      }

      // The stream is rewound so the caller reads from the start.
      output.Position = 0L;
      return output;
    }
  }
}
