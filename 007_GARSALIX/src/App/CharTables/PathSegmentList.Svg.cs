namespace App.CharTables
{
    using System.Globalization;
    using System.Text;

    internal partial class PathSegmentList
    {
        /// <summary>
        /// Each move is kept as its SVG command letter followed by its point.
        /// </summary>
        internal void moveTo(double x, double y)
        {
            this.tokens.Add("M");
            this.tokens.Add(new double[] { x, y });
        }

        /// <summary>
        /// The SVG path data, with every point moved by the given offset.
        /// </summary>
        internal string toSVGString(double offsetX, double offsetY)
        {
            StringBuilder svg = new StringBuilder();
            foreach (object token in this.tokens)
            {
                double[] point = token as double[];
                if (point == null)
                    svg.Append(token);
                else
                    svg.AppendFormat(CultureInfo.InvariantCulture, " {0:0.######} {1:0.######} ", point[0] + offsetX, point[1] + offsetY);
            }
            return svg.ToString().Trim();
        }
    }
}
