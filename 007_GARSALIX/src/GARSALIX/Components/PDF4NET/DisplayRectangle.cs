using System;

namespace GARSALIX.Components.PDF4NET
{
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// The class which represents logical display rectangle.
    /// </summary>
    public class DisplayRectangle
    {
        double _left;
        double _top;
        double _width;
        double _height;

        /// <summary>
        /// This is a default constructor for the <see cref="DisplayRectangle"/> class.
        /// </summary>
        public DisplayRectangle()
        {
        }

        /// <summary>
        /// This is a constructor for the <see cref="DisplayRectangle"/> class.
        /// </summary>
        public DisplayRectangle(double left, double top, double width, double height)
        {
            _left = left;
            _top = top;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// This is a constructor for the <see cref="DisplayRectangle"/> class.
        /// </summary>
        public DisplayRectangle(RectangleF rectangle)
        {
            // The float coordinates are widened to double without loss.
            _left = rectangle.Left;
            _top = rectangle.Top;
            _width = rectangle.Width;
            _height = rectangle.Height;
        }

        /// <summary>
        /// This property controls left coordinate of the rectangle. Default value is 0.
        /// </summary>
        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// This property controls top coordinate of the rectangle. Default value is 0.
        /// </summary>
        public double Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// This property controls width of the rectangle. Default value is 0.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                // Only width and height are checked; the constructors store negative sizes without
                // checking.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Width cannot be less than zero.");
                _width = value;
            }
        }

        /// <summary>
        /// This property controls height of the rectangle. Default value is 0.
        /// </summary>
        public double Height
        {
            get { return _height; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Height cannot be less than zero.");
                _height = value;
            }
        }

        /// <summary>
        /// This method checks whether a specified display rectangle intersects this rectangle.
        /// </summary>
        /// <param name="displayRect">The diaplay rectangle to check intersection with.</param>
        /// <returns>The function returns true if two rectangles intersect each other.</returns>
        public bool Intersects(DisplayRectangle displayRect)
        {
            bool intersects = false;
            if (displayRect != null)
            {
                // Edges are inclusive, so rectangles that only touch count as intersecting, and a
                // zero-size rectangle lying on an edge intersects.
                intersects =
                    displayRect.Left <= this.Left + this.Width &&
                    displayRect.Left + displayRect.Width >= this.Left &&
                    displayRect.Top <= this.Top + this.Height &&
                    displayRect.Top + displayRect.Height >= this.Top;
            }
            return intersects;
        }

        /// <summary>
        /// This function returns the display rectangle string representation.
        /// </summary>
        /// <returns>Returns the string representation of the display rectangle.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[L:{0:0.######} T:{1:0.######} W:{2:0.######} H:{3:0.######}]", _left, _top, _width, _height);
        }

        internal RectangleF ToRectangleF()
        {
            // Narrowing to float can lose precision for large or very precise values.
            return new RectangleF((float)_left, (float)_top, (float)_width, (float)_height);
        }

    }
}
