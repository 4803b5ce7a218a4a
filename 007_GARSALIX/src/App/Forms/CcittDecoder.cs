/*
 * Sets up a CCITT fax decoder over an encoded byte array. It stores the parameters and clamps the
 * column count, then sizes the reference and coding line arrays from that count. It seeds the
 * first coding line with 0 and the column count, and finally calls InitializeState for the rest.
 */
namespace App.Forms
{
    partial class CcittDecoder
    {
        private Content.CcittReader reader;
        private byte[] data;
        private int position;
        private int encoding;
        private bool endOfLine;
        private bool byteAlign;
        private int columns;
        private int rows;
        private bool endOfBlock;
        private bool black;
        private bool eof;
        private bool nextLine2D;
        private int row;
        private int inputBuffer;
        private int inputBits;
        private short[] referenceLine;
        private int referenceIndex;
        private short[] codingLine;
        private int a0Index;
        private int outputBits;
        private int buffer;
        internal CcittDecoder(byte[] ccittData, int encodingA, bool endOfLineA, bool byteAlignA, int columnsA, int rowsA, bool endOfBlockA, bool blackA)
        {
            data = ccittData;
            encoding = encodingA;
            endOfLine = endOfLineA;
            byteAlign = byteAlignA;
            columns = columnsA;
            if (columns < 1) columns = 1;
            // This is reached only on overflow. After the clamp above, columns + 4 is negative
            // only for values above int.MaxValue - 4, and the array sizes below would wrap for
            // those values too.
            if (columns + 4 <= 0) columns = 4;
            rows = rowsA;
            endOfBlock = endOfBlockA;
            black = blackA;

            referenceLine = new short[columns + 3];
            codingLine = new short[columns + 2];
            eof = false;
            row = 0;
            // A negative encoding makes the first line a 2D line.
            nextLine2D = encoding < 0;
            inputBits = 0;
            codingLine[0] = 0;
            codingLine[1] = referenceLine[2] = (short)columns;
            a0Index = 1;
            buffer = -1;
            reader = new Content.CcittReader();
            position = 0;
            InitializeState();
        }
    }
}
