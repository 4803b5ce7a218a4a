/*
 * Plain holder for four integer edges plus a scale and an offset for each axis; it has no logic.
 */
namespace App.Forms
{
    internal class ViewportBounds
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
        public double ScaleX;
        public double ScaleY;
        public double OffsetX;
        public double OffsetY;
    }
}
