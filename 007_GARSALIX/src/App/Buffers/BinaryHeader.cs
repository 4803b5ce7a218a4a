/*
 * Holds one header's values as public mutable fields with no methods. Nothing in the class checks
 * or links the values, so the code that fills an instance sets them and decides their order.
 */
using System;

namespace App.Buffers
{
    internal class BinaryHeader
    {
        /// <summary>
        /// The fields mix byte, ushort and ulong widths, and their order here sets no serialized
        /// byte layout.
        /// </summary>
        public ushort Version;
        public ulong Timestamp;
        /// <summary>
        /// Digest is the only reference field, so it stays null until assigned; every numeric field
        /// starts at zero.
        /// </summary>
        public byte[] Digest;
        public ushort HeaderSize;
        public ushort SectionCount;
        public ushort Attributes;
        public ushort Alignment;
        public ushort Reserved1;
        public ushort Reserved2;
        public ushort Reserved3;
        public byte Major;
        public byte Minor;
        public byte Revision;
        public ushort Kind;
        public byte Option;
        public ushort Level;
        public ushort Priority;
        public byte Mode;
        public ushort Slot;
        public ushort Index;
        public byte Status;
        public byte Category;
        public byte Group;
        public byte Phase;
        public ushort Identifier;
        public ulong Address;
        public ulong Size;
        public ulong Start;
        public ulong End;
        public ushort Tier;
        public ulong Capacity;
        public ulong Limit;
        public ulong BaseValue;
        public ulong Extent;
        public ulong Span;
        public ulong Total;
    }
}
