/*
 * Reads a binary container and decodes image samples. The container is a byte array that starts
 * with a fixed big-endian stream header, followed by an entry count and 12-byte records, and each
 * record is turned into a typed box stored in a hashtable. Pipeline stages receive a DataBlock
 * that describes a rectangle of one component. Each stage asks its IBookmarkSource for the
 * samples, then converts between int and double samples or undoes the JPEG 2000 colour transform,
 * and returns the filled block. ColorTransform keeps a cached rectangle and three output arrays
 * between calls, and SelectTileMode chooses the transform used for the tile that follows.
 */
using System;
using System.Collections;
using System.Text;

namespace Boxes {
    /// <summary>
    /// Hashtable of boxes keyed by each box's Signature, filled once from a byte array in the
    /// constructor.
    /// </summary>
    internal class BoxTable : Hashtable {
        /// <summary>
        /// Position of the big-endian entry count, just past the stream header:
        /// StreamHeader.TableOffset works out to 128, so the count sits at bytes 128..131.
        /// </summary>
        private static readonly int CountOffset;
        /// <summary>
        /// Entry records begin right after the 4-byte count, at byte 132.
        /// </summary>
        private static readonly int EntriesOffset;
        private readonly int entryCount;
        static BoxTable() {
            CountOffset = Headers.StreamHeader.TableOffset;
            EntriesOffset = CountOffset + 4;
        }

        /// <summary>
        /// Holds the raw records in file order, so that every box is built only after the whole
        /// record list has been read.
        /// </summary>
        private readonly ArrayList entries = ArrayList.Synchronized(new ArrayList(10));
        /// <summary>
        /// Rejects a negative count, and any count whose records would not fit in the array. For
        /// example, a 168-byte array leaves 36 bytes after byte 132, so at most 36 / 12 = 3 entries
        /// are accepted.
        /// </summary>
        protected internal BoxTable(byte[] data) {
            entryCount = ByteOrder.BigEndian.ReadInt(data, CountOffset);
            if (entryCount < 0 || entryCount > (data.Length - EntriesOffset) / BoxEntry.RecordSize) {
                throw new ArgumentException("Invalid tag count");
            }
            int position = EntriesOffset;
            int index;
            int type;
            int offset;
            int length;
            for (index = 0; index < entryCount; index++) {
                // Each record holds three big-endian ints in a row: type, offset and length.
                type = ByteOrder.BigEndian.ReadInt(data, position);
                offset = ByteOrder.BigEndian.ReadInt(data, position + 4);
                length = ByteOrder.BigEndian.ReadInt(data, position + 8);
                entries.Add(new BoxEntry(type, offset, length));
                // Steps one record forward, the same 12 bytes as BoxEntry.RecordSize.
                position += 12;
            }
            
            // Boxes are built only after the whole table has been read. The indexer replaces an
            // existing key, so a later box with the same Signature wins over an earlier one.
            var enumerator = entries.GetEnumerator();
            BoxEntry entry;
            TaggedBox box;
            while(enumerator.MoveNext()) {
                entry = (BoxEntry)enumerator.Current;
                box = TaggedBox.Create(entry.Type, data, entry.Offset, entry.Length);
                this[box.Signature] = box;
            }
        }
        
        /// <summary>
        /// Factory that just runs the parsing constructor; parsing errors come out as the
        /// constructor's ArgumentException.
        /// </summary>
        internal static BoxTable Create(byte[] data) {
            return new BoxTable(data);
        }
        
        /// <summary>
        /// One 12-byte table record as read from the array, kept only until its box is created.
        /// </summary>
        private class BoxEntry {
            internal static readonly int RecordSize;
            internal readonly int Length;
            internal readonly int Offset;
            internal readonly int Type;
            static BoxEntry() {
                RecordSize = 12;
            }
            internal BoxEntry(int type, int offset, int length) {
                Type = type;
                Offset = offset;
                Length = length;
            }
        }
    }

    /// <summary>
    /// Box laid out as three big-endian ints (Code, Flags, Length) followed by Length - 1 payload
    /// bytes, which are copied into a new array.
    /// </summary>
    internal class DataBox : TaggedBox {
        internal byte[] Payload;
        internal int Flags;
        internal int Length;
        internal int Code;
        protected internal DataBox(int type, byte[] data, int offset, int length) : base(type, data, offset, length) {
            Code = ByteOrder.BigEndian.ReadInt(data, offset);
            offset = offset + 4;
            Flags = ByteOrder.BigEndian.ReadInt(data, offset);
            offset = offset + 4;
            Length = ByteOrder.BigEndian.ReadInt(data, offset);
            offset = offset + 4;
            // Length must be at least 1, and the Length - 1 payload bytes must fit in what is left
            // of the array. For example, Length 5 copies 4 bytes, and Length 1 gives an empty
            // payload.
            if (Length < 1 || Length - 1 > data.Length - offset) {
                throw new ArgumentException("Invalid data length");
            }
            Payload = new byte[(Length - 1)];
            Array.Copy(data, offset, Payload, 0, (Length - 1));
        }
    }

    /// <summary>
    /// Box with Code and Flags ints, followed by a zero-terminated byte string; Name holds the
    /// bytes before the zero, without the terminator.
    /// </summary>
    internal class StringBox : TaggedBox {
        internal byte[] Name;
        internal int Flags;
        internal int Code;
        protected internal StringBox(int type, byte[] data, int offset, int length) : base(type, data, offset, length) {
            Code = ByteOrder.BigEndian.ReadInt(data, offset);
            offset = offset + 4;
            Flags = ByteOrder.BigEndian.ReadInt(data, offset);
            offset = offset + 4;
            int nameLength = 0;
            // Counts bytes up to the first zero. If no zero byte follows, the index runs past the
            // end of the array and indexing throws IndexOutOfRangeException.
            while (data[offset + nameLength] != 0) {
                nameLength++;
            }
            Name = new byte[nameLength];
            
            Array.Copy(data, offset, Name, 0, nameLength);
        }
    }

    /// <summary>
    /// Box of fixed-position big-endian fields: Id is the first word, Offset the next, and Primary
    /// and Secondary are three-int groups read at offset+4 and offset+12. The base constructor
    /// receives offset+8 as its length argument.
    /// </summary>
    internal class DescriptorBox : TaggedBox {
        internal Headers.IntTriple Primary;
        internal Headers.IntTriple Secondary;
        internal int Flags;
        internal int Offset;
        internal int Id;
        protected internal DescriptorBox(int type, byte[] data, int offset) : base(type, data, offset, offset + 8) {
            Id = ByteOrder.BigEndian.ReadInt(data, offset);
            Offset = ByteOrder.BigEndian.ReadInt(data, offset + 4);
            Primary = ByteOrder.BigEndian.ReadIntTriple(data, offset + 4);
            Secondary = ByteOrder.BigEndian.ReadIntTriple(data, offset + 12);
            Flags = ByteOrder.BigEndian.ReadInt(data, offset + 12);
        }
    }

    /// <summary>
    /// Box holding three 32-bit values read at offset+8, +12 and +16 and widened to long; the first
    /// 8 bytes after offset are not read here.
    /// </summary>
    internal class FixedPointBox : TaggedBox {
        internal long Horizontal;
        internal long Vertical;
        internal long Scale;
        protected internal FixedPointBox(int type, byte[] data, int offset, int length) : base(type, data, offset, length) {
            Horizontal = ByteOrder.BigEndian.ReadInt(data, offset + 8);
            Vertical = ByteOrder.BigEndian.ReadInt(data, offset + 12);
            Scale = ByteOrder.BigEndian.ReadInt(data, offset + 16);
        }

        /// <summary>
        /// Treats the value as 16.16 fixed point: for example, 98304 (0x00018000) gives 1.5, and
        /// -32768 gives -0.5.
        /// </summary>
        internal static double ToDouble(long value) {
            return value / 65536.0;
        }
    }

    /// <summary>
    /// Adds Minimum, Maximum and Mean, read from the words at offset+8, +12 and +16 after the base
    /// constructor has run.
    /// </summary>
    internal class ExtendedFixedPointBox : FixedPointBox {
        internal long Mean;
        internal long Maximum;
        internal long Minimum;
        protected internal ExtendedFixedPointBox(int type, byte[] data, int offset, int length) : base(type, data, offset, length) {
            Minimum = ByteOrder.BigEndian.ReadInt(data, offset + 8);
            Maximum = ByteOrder.BigEndian.ReadInt(data, offset + 12);
            Mean = ByteOrder.BigEndian.ReadInt(data, offset + 16);
        }
    }
}

namespace Headers {
    /// <summary>
    /// Six 16-bit values. RecordSize is 12 bytes, six shorts of 2 bytes each, and StreamHeader uses
    /// it to step past this group.
    /// </summary>
    internal class ShortHeader {
        internal static readonly int RecordSize;
        internal short ThirdValue;
        internal short FourthValue;
        internal short FifthValue;
        internal short SecondValue;
        internal short SixthValue;
        internal short FirstValue;
        static ShortHeader() {
            RecordSize = 12;
        }
        internal ShortHeader(short first, short second, short third, short fourth, short fifth, short sixth) {
            FirstValue = first;
            SecondValue = second;
            ThirdValue = third;
            FourthValue = fourth;
            FifthValue = fifth;
            SixthValue = sixth;
        }
    }

    /// <summary>
    /// Fixed-layout big-endian header at the start of the array. Every field offset is chained from
    /// the one before it, and the entry table of BoxTable starts where this layout ends.
    /// </summary>
    internal class StreamHeader {
        /// <summary>
        /// Still 0 when the static offsets below are initialised, so the chain starts at byte 0.
        /// </summary>
        private static int LengthOffset;
        internal ShortHeader Info = null;
        internal int Flags = 0;
        internal int Width = 0;
        internal int Depth = 0;
        internal int Precision = 0;
        internal int Quality = 0;
        internal int Mode = 0;
        internal int Origin = 0;
        internal int Stride = 0;
        internal int Rows = 0;
        internal int Tiles = 0;
        internal int Height = 0;
        internal int Columns = 0;
        internal int Length = 0;
        internal int Bands = 0;
        internal IntTriple Extent = null;
        internal ByteTuple Markers = null;
        internal byte[] Reserved = new byte[44];
        internal StreamHeader() {
        }

        /// <summary>
        /// Offsets follow in declaration order, each adding the size of the field before it: Length
        /// 0, Width 4, Markers 8, Height 12, Depth 16, Rows 20, Info 24, Columns 36, Tiles 40,
        /// Flags 44, Origin 48, Stride 52, Quality 56, Mode 60, Bands 64, Extent 68, Precision 80
        /// and Reserved 84.
        /// </summary>
        private static readonly int WidthOffset = LengthOffset + 4;
        private static readonly int MarkersOffset = WidthOffset + 4;
        private static readonly int HeightOffset = MarkersOffset + ByteTuple.Size;
        private static readonly int DepthOffset = HeightOffset + 4;
        private static readonly int RowsOffset = DepthOffset + 4;
        private static readonly int InfoOffset = RowsOffset + 4;
        private static readonly int ColumnsOffset = InfoOffset + ShortHeader.RecordSize;
        private static readonly int TilesOffset = ColumnsOffset + 4;
        private static readonly int FlagsOffset = TilesOffset + 4;
        private static readonly int OriginOffset = FlagsOffset + 4;
        private static readonly int StrideOffset = OriginOffset + 4;
        private static readonly int QualityOffset = StrideOffset + 4;
        private static readonly int ModeOffset = QualityOffset + 4;
        private static readonly int BandsOffset = ModeOffset + 4;
        private static readonly int ExtentOffset = BandsOffset + 4;
        private static readonly int PrecisionOffset = ExtentOffset + IntTriple.Size;
        private static readonly int ReservedOffset = PrecisionOffset + 4;
        /// <summary>
        /// The four ASCII bytes of the literal read as one big-endian int.
        /// </summary>
        internal static int Signature = ByteOrder.BigEndian.ReadInt(System.Text.Encoding.ASCII.GetBytes("psca"), 0);

        /// <summary>
        /// Needs at least 128 bytes, which is Reserved at 84 plus its 44 bytes. With a shorter
        /// array, the Reserved copy loop indexes past the end and throws.
        /// </summary>
        internal StreamHeader(byte[] data) {
            // Setting this to 0 here does not move the other offsets, because they were fixed
            // during static initialisation.
            LengthOffset = 0;
            Length = ByteOrder.BigEndian.ReadInt(data, LengthOffset);
            Width = ByteOrder.BigEndian.ReadInt(data, WidthOffset);
            Height = ByteOrder.BigEndian.ReadInt(data, HeightOffset);
            Depth = ByteOrder.BigEndian.ReadInt(data, DepthOffset);
            Rows = ByteOrder.BigEndian.ReadInt(data, RowsOffset);
            Columns = ByteOrder.BigEndian.ReadInt(data, ColumnsOffset);
            Tiles = ByteOrder.BigEndian.ReadInt(data, TilesOffset);
            Flags = ByteOrder.BigEndian.ReadInt(data, FlagsOffset);
            Origin = ByteOrder.BigEndian.ReadInt(data, OriginOffset);
            Stride = ByteOrder.BigEndian.ReadInt(data, StrideOffset);
            Quality = ByteOrder.BigEndian.ReadInt(data, QualityOffset);
            Mode = ByteOrder.BigEndian.ReadInt(data, ModeOffset);
            Bands = ByteOrder.BigEndian.ReadInt(data, BandsOffset);
            Precision = ByteOrder.BigEndian.ReadInt(data, PrecisionOffset);
            Markers = ByteOrder.BigEndian.ReadByteTuple(data, MarkersOffset);
            Info = ByteOrder.BigEndian.ReadShortHeader(data, InfoOffset);
            Extent = ByteOrder.BigEndian.ReadIntTriple(data, ExtentOffset);
            int index;
            for (index = 0; index < Reserved.Length; index++) {
                Reserved[index] = data[ReservedOffset + index];
            }
        }

        /// <summary>
        /// End of the header: 84 + 44 = 128. BoxTable reads its entry count from this byte.
        /// </summary>
        internal static int TableOffset = ReservedOffset + 44;
    }

    /// <summary>
    /// Four bytes read as one group; Size 4 is the step that StreamHeader uses to move past
    /// Markers.
    /// </summary>
    internal class ByteTuple {
        internal static readonly int Size;
        private readonly byte third;
        private readonly byte fourth;
        internal byte First;
        internal byte Second;

        static ByteTuple() {
            Size = 4;
        }

        internal ByteTuple(byte first, byte second, byte third, byte fourth) {
            First = first;
            Second = second;
            this.third = third;
            this.fourth = fourth;
        }
    }

    /// <summary>
    /// Three ints (12 bytes); Size is the step used to move past Extent.
    /// </summary>
    internal class IntTriple {
        internal static readonly int Size;
        internal int Start;
        internal int End;
        internal int Total;
        static IntTriple() {
            Size = 12;
        }
        internal IntTriple(int start, int end, int total) {
            Start = start;
            End = end;
            Total = total;
        }
    }
}

namespace Bookmarks {
    /// <summary>
    /// Two ints filled by the constructor in the order (major, minor).
    /// </summary>
    internal class IntPair {
        internal int Major;
        internal int Minor;
        internal IntPair() {
        }

        internal IntPair(int major, int minor) {
            Major = major;
            Minor = minor;
        }
    }

    /// <summary>
    /// A rectangle of samples at (X, Y) with the given Width and Height. The sample at row r,
    /// column c lies at Offset + r * Stride + c in the Data array, so a block can be a window into
    /// a larger buffer.
    /// </summary>
    internal abstract class DataBlock {
        internal int Height;
        internal int Width;
        internal int Offset;
        internal bool Flagged;
        internal int Stride;
        internal int X;
        internal int Y;
        /// <summary>
        /// Sample type code: 3 for int samples and 4 for double samples. The stages below compare
        /// these codes to decide whether a conversion is needed.
        /// </summary>
        internal abstract int GetKind();
        /// <summary>
        /// Untyped access to the sample array. The setters cast, so storing an array of the other
        /// element type throws InvalidCastException.
        /// </summary>
        internal abstract object Data { get; set; }
    }

    /// <summary>
    /// Double-sample block, kind 4.
    /// </summary>
    internal class DoubleDataBlock : DataBlock {
        private double[] samples;
        internal override int GetKind() {
            return 4;
        }

        internal override object Data {
            get { return samples; }
            set { samples = (double[]) value; }
        }
        internal DoubleDataBlock() {
        }

        /// <summary>
        /// Allocates a packed buffer with Offset 0 and Stride equal to width, so the rows follow
        /// one another without gaps.
        /// </summary>
        internal DoubleDataBlock(int x, int y, int width, int height) {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Offset = 0;
            Stride = width;
            samples = new double[(width * height)];
        }

        internal virtual double[] GetSamples() {
            return samples;
        }
    }

    /// <summary>
    /// Int-sample block, kind 3.
    /// </summary>
    internal class IntDataBlock : DataBlock {
        internal int[] samples;
        internal override int GetKind() {
            return 3;
        }

        internal override object Data {
            get { return samples; }
            set { samples = (int[]) value; }
        }
        internal virtual int[] GetSamples() {
            return samples;
        }

        internal IntDataBlock() {
        }

        internal IntDataBlock(int x, int y, int width, int height) {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Offset = 0;
            Stride = width;
            samples = new int[width * height];
        }
    }

    /// <summary>
    /// Plain holder for per-code-block values; the constructor leaves every field at its default.
    /// </summary>
    internal class CodeBlockInfo {
        internal byte[] Buffer;
        internal int Length;
        internal int Position;
        internal int Capacity;
        internal int Start;
        internal int End;
        internal int Count;
        internal int Index;
        internal int Limit;
        internal bool Done;
        internal int[] Lengths;
        internal int Passes;
        internal int Bits;
        internal int Truncation;
        internal CodeBlockInfo() {
        }
    }

    /// <summary>
    /// Stage that hands back samples in the type the caller's block asks for. It fetches from its
    /// source and, when the source returns the other type, converts int to double or double to int,
    /// scaling by a power of two.
    /// </summary>
    internal class InverseQuantizer : ComponentStage {
        /// <summary>
        /// Power-of-two exponent used for scaling. The int-to-double path overwrites it with
        /// source.GetOpen(component), and the double-to-int path then uses whatever value it last
        /// held.
        /// </summary>
        private int shift = 0;
        private readonly IBookmarkSource source;
        /// <summary>
        /// Reused request block, and afterwards the block that the source returned last time. Its
        /// kind decides whether the next request can be passed straight through.
        /// </summary>
        private DataBlock converted = new IntDataBlock();
        internal InverseQuantizer(IBookmarkSource source, int shift) : base(source) {
            this.source = source;
            this.shift = shift;
        }

        internal override int GetShift(int component) {
            return shift;
        }

        internal override DataBlock Inverse(DataBlock block, int component) {
            return GetData(block, component, false);
        }

        internal override DataBlock Forward(DataBlock block, int component) {
            return GetData(block, component, true);
        }

        /// <summary>
        /// Forward passes internalData = true and goes to source.GetPosition; Inverse passes false
        /// and goes to source.GetRange. The result is copied into the caller's block only when the
        /// source delivers the other sample type.
        /// </summary>
        private DataBlock GetData(DataBlock block, int component, bool internalData) {
            int kind = block.GetKind();
            DataBlock request;
            // When the kinds match, the caller's block is forwarded as is. Otherwise the reusable
            // block is aimed at the same rectangle, so the source fills that block instead.
            if (kind == converted.GetKind()) {
                request = block;
            } else {
                request = converted;
                request.X = block.X;
                request.Y = block.Y;
                request.Width = block.Width;
                request.Height = block.Height;
            }
            converted = internalData ? source.GetPosition(request, component) : source.GetRange(request, component);
            // The source returned the requested type, so its block goes back to the caller without
            // copying.
            if (converted.GetKind() == kind) {
                return converted;
            }
            int width = converted.Width;
            int height = converted.Height;
            double[] doubles;
            int[] ints;
            double scale;
            int row;
            int dest;
            int src;
            int rowStart;
            // Chooses the conversion by the type the caller asked for; the caller's block is then
            // repacked with Offset 0 and Stride equal to Width.
            switch (kind) {
                case 4:
                    doubles = (double[]) block.Data;
                    if (doubles == null || doubles.Length < width * height) {
                        doubles = new double[width * height];
                        block.Data = doubles;
                    }
                    block.Stride = converted.Width;
                    block.Offset = 0;
                    block.Flagged = converted.Flagged;
                    ints = (int[]) converted.Data;
                    // Reads the exponent again for this component, and this new value persists for
                    // later calls and GetShift.
                    shift = source.GetOpen(component);
                    if (shift != 0) {
                        // Divides by two to the power of shift: with shift 3 the scale is 0.125,
                        // so an int sample of 40 becomes 5.0.
                        scale = 1f / (1 << shift);
                        row = height - 1;
                        dest = (width * height) - 1;
                        // Both indices start at the last sample of the last row and walk backwards
                        // through the buffer.
                        src = converted.Offset + ((height - 1) * converted.Stride) + width - 1;
                        for (; row >= 0; --row) {
                            rowStart = dest - width;
                            for (; dest > rowStart; --dest, --src) {
                                doubles[dest] = ints[src] * scale;
                            }
                            // Skips the gap at the end of each source row. For example, with width
                            // 4 and stride 6, src leaves the row one before its start, and
                            // subtracting 2 lands it on the last column of the row above.
                            src -= (converted.Stride - width);
                        }
                    } else {
                        row = height - 1;
                        dest = (width * height) - 1;
                        src = converted.Offset + ((height - 1) * converted.Stride) + width - 1;
                        for (; row >= 0; --row) {
                            rowStart = dest - width;
                            for (; dest > rowStart; --dest, --src) {
                                doubles[dest] = ints[src];
                            }
                            src -= (converted.Stride - width);
                        }
                    }
                    break;
                // Doubles to ints: the caller's int buffer is reused if it is large enough, or
                // replaced otherwise.
                case 3:
                    int[] intOutput = (int[]) block.Data;
                    if (intOutput == null || intOutput.Length < width * height) {
                        intOutput = new int[width * height];
                        block.Data = intOutput;
                    }
                    block.Stride = converted.Width;
                    block.Offset = 0;
                    block.Flagged = converted.Flagged;
                    double[] doubleInput = (double[]) converted.Data;
                    if (shift != 0) {
                        scale = 1 << shift;
                        row = height - 1;
                        dest = (width * height) - 1;
                        src = converted.Offset + ((height - 1) * converted.Stride) + width - 1;
                        for (; row >= 0; --row) {
                            rowStart = dest - width;
                            for (; dest > rowStart; --dest, --src) {
                                // Multiplies by two to the power of shift, then rounds half away
                                // from zero. With shift 2, 1.3 gives 5.2 and then 5; -2.5 with
                                // shift 0 gives -3. A value of exactly 0.0 takes the second
                                // branch, and (int)(-0.5) truncates to 0.
                                if (doubleInput[src] > 0.0) {
                                    intOutput[dest] = (int) ((doubleInput[src] * scale) + 0.5);
                                } else {
                                    intOutput[dest] = (int) ((doubleInput[src] * scale) - 0.5);
                                }
                            }
                            src -= (converted.Stride - width);
                        }
                    } else {
                        row = height - 1;
                        dest = (width * height) - 1;
                        src = converted.Offset + ((height - 1) * converted.Stride) + width - 1;
                        for (; row >= 0; --row) {
                            rowStart = dest - width;
                            for (; dest > rowStart; --dest, --src) {
                                if (doubleInput[src] > 0.0) {
                                    intOutput[dest] = (int) (doubleInput[src] + 0.5);
                                } else {
                                    intOutput[dest] = (int) (doubleInput[src] - 0.5);
                                }
                            }
                            src -= (converted.Stride - width);
                        }
                    }
                    break;
                // Any block kind other than 3 or 4 is rejected with ArgumentException.
                default:
                    throw new ArgumentException("Only integer and double Data are supported by JJ2000");
            }
            return block;
        }
    }

    /// <summary>
    /// Stage that undoes the colour transform on components 0 to 2. Type 1 is the reversible
    /// integer transform and type 2 the irreversible floating-point one, while other components and
    /// type 0 pass straight through to the source. One call computes all three outputs for a
    /// rectangle, and the other two are cached for the next requests.
    /// </summary>
    internal class ColorTransform : ComponentStage {
        private DataBlock firstBlock;
        private DataBlock secondBlock;
        private DataBlock thirdBlock;
        private readonly Jpeg2000Specs.ComponentTransformSpec transformSpec;
        private readonly bool transformDisabled;
        private readonly IBookmarkSource source;
        /// <summary>
        /// 0 means no transform, 1 reversible and 2 irreversible. SelectTileMode sets it for each
        /// tile.
        /// </summary>
        private int transformType = 0;
        private readonly int[] bitDepths;
        private readonly Jpeg2000Specs.FilterReversibilitySpec reversibleSpec;
        /// <summary>
        /// Records the rectangle and Flagged value of the last computed triple; the cached outputs
        /// are valid only inside this rectangle.
        /// </summary>
        private readonly IntDataBlock cache = new IntDataBlock();
        /// <summary>
        /// One cached array per colour component. An entry is set to null once it has been handed
        /// to a caller, so each array is handed out only once.
        /// </summary>
        private readonly int[][] outputs = new int[3][];
        internal ColorTransform(IBookmarkSource source, Jpeg2000Specs.DecoderSpecs specs, int[] bitDepths, Jpeg2000Util.DecoderParameters parameters) : base(source) {
            transformSpec = specs.ComponentTransforms;
            reversibleSpec = specs.ReversibleFilters;
            this.source = source;
            this.bitDepths = bitDepths;
            // When the "comp_transf" parameter is false, every request goes to the source without
            // change.
            transformDisabled = !parameters.GetBooleanParameter("comp_transf");
        }

        internal override int GetShift(int component) {
            return source.GetOpen(component);
        }

        internal override int GetDepth(int component) {
            return bitDepths[component];
        }

        /// <summary>
        /// Untransformed cases use source.GetRange; the transformed cases use the same path as
        /// Forward.
        /// </summary>
        internal override DataBlock Inverse(DataBlock block, int component) {
            if (component >= 3 || transformType == 0 || transformDisabled) {
                return source.GetRange(block, component);
            }
            return Forward(block, component);
        }

        /// <summary>
        /// Fails with ArgumentException if transformType holds anything other than 0, 1 or 2.
        /// </summary>
        internal override DataBlock Forward(DataBlock block, int component) {
            if (transformDisabled) {
                return source.GetPosition(block, component);
            }
            switch (transformType) {
                case 0:
                    return source.GetPosition(block, component);
                case 1:
                    return InverseReversible(block, component);
                case 2:
                    return InverseIrreversible(block, component);
                default:
                    throw new ArgumentException("Non JPEG 2000 part _ component transformation");
            }
        }

        /// <summary>
        /// Moves the source to tile (x, y), then chooses the transform type from the tile's spec
        /// and from the reversibility of its first (up to three) components.
        /// </summary>
        internal override void SelectTileMode(int x, int y) {
            source.SetStyle(x, y);
            tileIndex = ItemCount();
            if (transformSpec.GetTileValue(tileIndex) == 0) {
                transformType = 0;
                return;
            }
            // Only the first three components take part in the colour transform.
            int componentCount = source.Depth() > 3 ? 3 : source.Depth();
            int reversibleCount = 0;
            // The loop body is empty: the increment clause adds 1 for each reversible component.
            for (int component = 0; component < componentCount; reversibleCount += reversibleSpec.IsReversible(tileIndex, component) ? 1 : 0, component++) {
            }
            // All three reversible selects the integer transform, and none reversible selects the
            // float one. A mix cannot be undone by either, so it throws.
            if (reversibleCount == 3) {
                transformType = 1;
                return;
            }
            if (reversibleCount == 0) {
                transformType = 2;
                return;
            }
            throw new ArgumentException("Wavelet transformation and component transformation not coherent in tile" + tileIndex);
        }

        /// <summary>
        /// Works out the bit depth of each component after the transform. If result is null, a new
        /// array is allocated. Components from index 3 on keep their depth, and any transform code
        /// other than 0, 1 or 2 leaves result untouched.
        /// </summary>
        internal static int[] ComputeBitDepths(int[] depths, int transform, int[] result) {
            // Transforms 1 and 2 read depths[0..2], so fewer than three depths is accepted only
            // with transform 0.
            if (depths.Length < 3 && transform != 0) {
                throw new ArgumentException();
            }
            if (result == null) {
                result = new int[depths.Length];
            }
            switch (transform) {
                case 0:
                    Array.Copy(depths, 0, result, 0, depths.Length);
                    break;
                case 1:
                    if (depths.Length > 3) {
                        Array.Copy(depths, 3, result, 3, depths.Length - 3);
                    }
                    // Ranges are added with their transform weights: with depths 8, 8 and 8 the
                    // first argument is 256 + 512 + 256 - 1 = 1023, and the second and third are
                    // 256 + 256 - 1 = 511.
                    result[0] = Jpeg2000Util.MathUtil.Log2(((1 << depths[0]) + (2 << depths[1]) + (1 << depths[2])) - 1) - 2 + 1;
                    result[1] = Jpeg2000Util.MathUtil.Log2((1 << depths[2]) + (1 << depths[1]) - 1) + 1;
                    result[2] = Jpeg2000Util.MathUtil.Log2((1 << depths[0]) + (1 << depths[1]) - 1) + 1;
                    break;
                case 2:
                    if (depths.Length > 3) {
                        Array.Copy(depths, 3, result, 3, depths.Length - 3);
                    }
                    // Adds each input range weighted by the matching row of floating-point
                    // transform coefficients, floors the sum, then takes Log2 of the sum minus 1
                    // and adds 1.
                    result[0] = Jpeg2000Util.MathUtil.Log2((int) Math.Floor((1 << depths[0]) * 0.299072 + (1 << depths[1]) * 0.586914 + (1 << depths[2]) * 0.114014) - 1) + 1;
                    result[1] = Jpeg2000Util.MathUtil.Log2((int) Math.Floor((1 << depths[0]) * 0.168701 + (1 << depths[1]) * 0.331299 + (1 << depths[2]) * 0.5) - 1) + 1;
                    result[2] = Jpeg2000Util.MathUtil.Log2((int) Math.Floor((1 << depths[0]) * 0.5 + (1 << depths[1]) * 0.418701 + (1 << depths[2]) * 0.081299) - 1) + 1;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Inverse reversible transform. Components 3 up to Depth() - 1 pass through, and
        /// components 0 to 2 are either computed together or served from the cache.
        /// </summary>
        private DataBlock InverseReversible(DataBlock block, int component) {
            if (component >= 3 && component < Depth()) {
                return source.GetPosition(block, component);
            }
            // Computes anew when this component's cached array has already been handed out, or
            // when the requested rectangle is not inside the cached one.
            if (outputs[component] == null || cache.X > block.X || cache.Y > block.Y || cache.X + cache.Width < block.X + block.Width || cache.Y + cache.Height < block.Y + block.Height) {
                int width = block.Width;
                int height = block.Height;
                // The caller's own array becomes the output for the requested component if its
                // length is exactly Width * Height. The other two outputs get new arrays.
                outputs[component] = (int[]) block.Data;
                if (outputs[component] == null || outputs[component].Length != height * width) {
                    outputs[component] = new int[height * width];
                    block.Data = outputs[component];
                }
                outputs[(component + 1) % 3] = new int[outputs[component].Length];
                outputs[(component + 2) % 3] = new int[outputs[component].Length];
                if (firstBlock == null || firstBlock.GetKind() != 3) {
                    firstBlock = new IntDataBlock();
                }
                if (secondBlock == null || secondBlock.GetKind() != 3) {
                    secondBlock = new IntDataBlock();
                }
                if (thirdBlock == null || thirdBlock.GetKind() != 3) {
                    thirdBlock = new IntDataBlock();
                }
                firstBlock.Width = secondBlock.Width = thirdBlock.Width = block.Width;
                firstBlock.Height = secondBlock.Height = thirdBlock.Height = block.Height;
                firstBlock.X = secondBlock.X = thirdBlock.X = block.X;
                firstBlock.Y = secondBlock.Y = thirdBlock.Y = block.Y;
                // Fetches components 0, 1 and 2 as ints for the same rectangle. The source may
                // return other block objects, so the fields keep whatever comes back.
                firstBlock = source.GetPosition(firstBlock, 0);
                int[] first = (int[]) firstBlock.Data;
                secondBlock = source.GetPosition(secondBlock, 1);
                int[] second = (int[]) secondBlock.Data;
                thirdBlock = source.GetPosition(thirdBlock, 2);
                int[] third = (int[]) thirdBlock.Data;
                // Equal to firstBlock.Flagged || secondBlock.Flagged || thirdBlock.Flagged.
                block.Flagged = !(!firstBlock.Flagged && !secondBlock.Flagged) || thirdBlock.Flagged;
                block.Offset = 0;
                block.Stride = width;
                cache.Flagged = block.Flagged;
                cache.X = block.X;
                cache.Y = block.Y;
                cache.Width = block.Width;
                cache.Height = block.Height;
                int dest = (width * height) - 1;
                int src0 = firstBlock.Offset + ((height - 1) * firstBlock.Stride) + width - 1;
                int src1 = secondBlock.Offset + ((height - 1) * secondBlock.Stride) + width - 1;
                int src2 = thirdBlock.Offset + ((height - 1) * thirdBlock.Stride) + width - 1;
                for (int row = height - 1; row >= 0; --row) {
                    // For each sample, the body first computes outputs[1] = Y0 - ((Y1 + Y2) >> 2).
                    // The increment clause then uses that value before moving the indices, giving
                    // outputs[0] = Y2 + outputs[1] and outputs[2] = Y1 + outputs[1]. For example,
                    // Y0 100, Y1 10 and Y2 -6 give 99, then 93 and 109.
                    for (int rowStart = dest - width; dest > rowStart; outputs[0][dest] = third[src2] + outputs[1][dest], outputs[2][dest] = second[src1] + outputs[1][dest], --dest, --src0, --src1, --src2) {
                        outputs[1][dest] = first[src0] - ((second[src1] + third[src2]) >> 2);
                    }
                    src0 = (src0 - (firstBlock.Stride - width));
                    src1 = (src1 - (secondBlock.Stride - width));
                    src2 = (src2 - (thirdBlock.Stride - width));
                }
                // The requested array now lives only in block.Data; the other two stay cached for
                // their own requests.
                outputs[component] = null;
            } else {
                if (component >= 0 && component < 3) {
                    block.Data = outputs[component];
                    block.Flagged = cache.Flagged;
                    // Points the block into the cached full-rectangle array. For example, a cache
                    // at (0, 0) with width 64 and a block at (8, 4) give Offset 4 * 64 + 8 = 264
                    // and Stride 64.
                    block.Offset = (block.Y - cache.Y) * cache.Width + block.X - cache.X;
                    block.Stride = cache.Width;
                    outputs[component] = null;
                } else {
                    throw new ArgumentException();
                }
            }
            return block;
        }

        /// <summary>
        /// Inverse irreversible transform. Components 3 up to Depth() - 1 are fetched as doubles
        /// and truncated to int, and components 0 to 2 use the same compute-or-cache scheme as
        /// InverseReversible.
        /// </summary>
        private DataBlock InverseIrreversible(DataBlock block, int component) {
            if (component >= 3 && component < Depth()) {
                int width = block.Width;
                int height = block.Height;
                int[] ints = (int[]) block.Data;
                if (ints == null) {
                    ints = new int[height * width];
                    block.Data = ints;
                }
                DoubleDataBlock doubleBlock = new DoubleDataBlock(block.X, block.Y, width, height);
                source.GetPosition(doubleBlock, component);
                double[] doubles = (double[]) doubleBlock.Data;
                int dest = (width * height) - 1;
                int src = doubleBlock.Offset + ((height - 1) * doubleBlock.Stride) + width - 1;
                for (int row = height - 1; row >= 0; --row) {
                    for (int rowStart = dest - width; dest > rowStart; --dest, --src) {
                        // The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
                        ints[dest] = (int) doubles[src];
                    }
                    src = (src - (doubleBlock.Stride - width));
                }
                block.Flagged = doubleBlock.Flagged;
                block.Offset = 0;
                block.Stride = width;
            } else {
                // Same cache test as in InverseReversible: the triple is computed again when it
                // has been used up or when the requested rectangle falls outside the cached one.
                if (outputs[component] == null || cache.X > block.X || cache.Y > block.Y || cache.X + cache.Width < block.X + block.Width || cache.Y + cache.Height < block.Y + block.Height) {
                    int width = block.Width;
                    int height = block.Height;
                    outputs[component] = (int[]) block.Data;
                    if (outputs[component] == null || outputs[component].Length != width * height) {
                        outputs[component] = new int[height * width];
                        block.Data = outputs[component];
                    }
                    outputs[(component + 1) % 3] = new int[outputs[component].Length];
                    outputs[(component + 2) % 3] = new int[outputs[component].Length];
                    if (firstBlock == null || firstBlock.GetKind() != 4) {
                        firstBlock = new DoubleDataBlock();
                    }
                    if (thirdBlock == null || thirdBlock.GetKind() != 4) {
                        thirdBlock = new DoubleDataBlock();
                    }
                    if (secondBlock == null || secondBlock.GetKind() != 4) {
                        secondBlock = new DoubleDataBlock();
                    }
                    firstBlock.Width = thirdBlock.Width = secondBlock.Width = block.Width;
                    firstBlock.Height = thirdBlock.Height = secondBlock.Height = block.Height;
                    firstBlock.X = thirdBlock.X = secondBlock.X = block.X;
                    firstBlock.Y = thirdBlock.Y = secondBlock.Y = block.Y;
                    // Here thirdBlock carries component 1 and secondBlock carries component 2, the
                    // reverse of InverseReversible, where secondBlock holds component 1.
                    firstBlock = source.GetPosition(firstBlock, 0);
                    double[] luma = (double[]) firstBlock.Data;
                    thirdBlock = source.GetPosition(thirdBlock, 1);
                    double[] blueDifference = (double[]) thirdBlock.Data;
                    secondBlock = source.GetPosition(secondBlock, 2);
                    double[] redDifference = (double[]) secondBlock.Data;
                    block.Flagged = !(!firstBlock.Flagged && !secondBlock.Flagged) || thirdBlock.Flagged;
                    block.Offset = 0;
                    block.Stride = width;
                    cache.Flagged = block.Flagged;
                    cache.X = block.X;
                    cache.Y = block.Y;
                    cache.Width = block.Width;
                    cache.Height = block.Height;
                    int dest = (width * height) - 1;
                    int lumaIndex = firstBlock.Offset + ((height - 1) * firstBlock.Stride) + width - 1;
                    int blueIndex = thirdBlock.Offset + ((height - 1) * thirdBlock.Stride) + width - 1;
                    int redIndex = secondBlock.Offset + ((height - 1) * secondBlock.Stride) + width - 1;
                    for (int row = height - 1; row >= 0; --row) {
                        int rowStart = dest - width;
                        while (dest > rowStart) {
                            // Each output is written only while its source indices are below the
                            // array lengths; a skipped sample keeps its earlier value, which is 0
                            // in a new array.
                            if (lumaIndex < luma.Length && redIndex < redDifference.Length) {
                                // Adding 0.5 before the cast rounds positive results. For example,
                                // Y 100, Cb 0 and Cr 10 give 114.52 → 114, 93.36 → 93 and 100.5 →
                                // 100.
                                outputs[0][dest] = (int) (luma[lumaIndex] + 1.4019999504089355 * redDifference[redIndex] + 0.5);
                                outputs[1][dest] = (int) (luma[lumaIndex] - 0.3441300094127655 * blueDifference[blueIndex] - 0.714139997959137 * redDifference[redIndex] + 0.5);
                            }
                            if (lumaIndex < luma.Length && blueIndex < blueDifference.Length) {
                                outputs[2][dest] = (int) (luma[lumaIndex] + 1.7719999551773071 * blueDifference[blueIndex] + 0.5);
                            }
                            --dest;
                            --lumaIndex;
                            --blueIndex;
                            --redIndex;
                        }
                        lumaIndex = (lumaIndex - (firstBlock.Stride - width));
                        blueIndex = (blueIndex - (thirdBlock.Stride - width));
                        redIndex = (redIndex - (secondBlock.Stride - width));
                    }
                    // Hands over the requested array and keeps the other two cached, as in the
                    // reversible path.
                    outputs[component] = null;
                } else {
                    if (component >= 0 && component <= 3) {
                        block.Data = outputs[component];
                        block.Flagged = cache.Flagged;
                        block.Offset = (block.Y - cache.Y) * cache.Width + block.X - cache.X;
                        block.Stride = cache.Width;
                        outputs[component] = null;
                    } else {
                        throw new ArgumentException();
                    }
                }
            }
            return block;
        }
    }
}

namespace Partitions {
    /// <summary>
    /// Code-block coordinates and counts, plus a Position pair.
    /// </summary>
    internal class CodeBlockIndex {
        internal int Row;
        internal int Column;
        internal int Rows;
        internal int Columns;
        internal Bookmarks.IntPair Position;

        internal CodeBlockIndex() {
            Position = new Bookmarks.IntPair();
        }

        /// <summary>
        /// Arguments arrive as (minor, major) but are stored as IntPair(major, minor), so
        /// Position.Major gets the first value listed in IntPair's own constructor.
        /// </summary>
        internal CodeBlockIndex(int minor, int major) {
            Position = new Bookmarks.IntPair(major, minor);
        }
    }

    /// <summary>
    /// Per-slot arrays, all of length slotCount, that track contributions and their running total
    /// up to a given slot.
    /// </summary>
    internal class LayerAccumulator {
        internal int Cumulative;
        internal int Depth;
        internal int Count;
        internal int[] Segments;
        internal int Limit;
        internal int[] Contributions;
        internal int[] Offsets;
        internal int[] Slots;
        internal int[][] Passes;
        internal int Index;
        internal int Level;

        internal LayerAccumulator(int index, int level, int count, int depth, int slotCount) {
            Index = index;
            Level = level;
            Count = count;
            Depth = depth;
            Offsets = new int[slotCount];
            Segments = new int[slotCount];
            Contributions = new int[slotCount];
            Passes = new int[slotCount][];
            Slots = new int[slotCount];
            // Marks every slot as unset with -1; the other arrays start at zero and Passes starts
            // with null entries.
            var slot = slotCount - 1;
            while (slot >= 0) {
                Slots[slot] = -1;
                slot--;
            }
        }

        /// <summary>
        /// Stores one slot's value and sets Cumulative to the sum of slots 0 through slot, ignoring
        /// any later slots. For example, contributions [3, 5, 9] with RecordContribution(1, 7) give
        /// 10. A slot outside the arrays throws IndexOutOfRangeException.
        /// </summary>
        internal virtual void RecordContribution(int slot, int value) {
            Contributions[slot] = value;
            Cumulative = 0;
            var index = 0;
            while (index <= slot) {
                Cumulative = Cumulative + Contributions[index];
                index++;
            }
        }
    }
}
