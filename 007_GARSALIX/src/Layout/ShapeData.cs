/*
 * Carries dimensions, indices, points, raw bytes and child nodes as public fields.
 */
namespace Layout
{
    internal class ShapeData
    {
        public int Width;
        public int Height;
        public int Depth;
        public int Stride;
        public int Padding;
        public ushort[] Indices;
        public GARSALIX.Components.PDF4NET.PDFPoint[] Points;
        public byte[] Payload;
        public Buffers.ShapeNode[] Children;
        /// <summary>
        /// Returns only the base text, so every instance prints as Layout.ShapeData.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

    }
}
