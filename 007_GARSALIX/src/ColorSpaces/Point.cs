/*
 * An x,y pair of doubles. ToString writes it with invariant culture and at most six decimals, so
 * (1.5, 2) prints as [1.5,2].
 */
using ColorSpaces;
using System.Globalization;

namespace ColorSpaces
{
    class Point
    {
        private double x;
        private double y;

        public Point()
        {
            this.x = 0;
            this.y = 0;
        }

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0:0.######},{1:0.######}]", new object[]
            {
                this.x,
                this.y
            });
        }
    }
}
