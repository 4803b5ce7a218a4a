using System;
using System.Drawing;

namespace GARSALIX.Components.PDFView4NET
{
	/// <summary>
	/// Represents an object with left, top, width, height.
	/// </summary>
	public class DisplayRectangle
	{
		/// <summary>
		/// Edges are stored as left/top plus extent. Right and bottom are never stored; they are
		/// derived as Left+Width and Top+Height wherever they are needed.
		/// </summary>
		private double m_left;
		private double m_top;
		private double m_width;
		private double m_height;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DisplayRectangle()
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public DisplayRectangle(double left, double top, double width, double height)
		{
			m_left = left;
			m_top = top;
			m_width = width;
			m_height = height;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="rectangle"></param>
		public DisplayRectangle(RectangleF rectangle)
		{
            // Constructors assign the fields directly, so the non-negative check in the Width and
            // Height setters does not run here. A negative size passed in is stored as given.
            m_left = rectangle.Left;
            m_top = rectangle.Top;
            m_width = rectangle.Width;
            m_height = rectangle.Height;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rectangle"></param>
        public DisplayRectangle(Rectangle rectangle)
        {
            m_left = rectangle.Left;
            m_top = rectangle.Top;
            m_width = rectangle.Width;
            m_height = rectangle.Height;
        }

		/// <summary>
		/// Gets or sets left.
		/// </summary>
		public double Left
		{
			get
			{
				return m_left;
			}
			set
			{
				m_left = value;
			}
		}

		/// <summary>
		/// Gets or sets top.
		/// </summary>
		public double Top
		{
			get
			{
				return m_top;
			}
			set
			{
				m_top = value;
			}
		}

		/// <summary>
		/// Gets or sets width.
		/// </summary>
		public double Width
		{
			get
			{
				return m_width;
			}
			set
			{
				// Zero is accepted and only negative values throw. Left and Top take any value.
				if (value < 0)
					throw new ArgumentOutOfRangeException("Width cannot be less than zero.");
				m_width = value;
			}
		}

		/// <summary>
		/// Gets or sets height.
		/// </summary>
		public double Height
		{
			get
			{
				return m_height;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("Height cannot be less than zero.");
				m_height = value;
			}
		}

		/// <summary>
		/// Determines whether a specified point is contained within this Rectangle structure.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public bool Contains(double x, double y)
		{
			bool result = false;
			// Both edges are inclusive. With Left=10 and Width=5, both x=10 and x=15 are inside. A
			// zero-width rectangle still contains points on its left edge.
			result = ((x >= m_left) && (x <= m_left + m_width)) &&
				((y >= m_top) && (y <= m_top + m_height));
			return result;
		}

        /// <summary>
        /// Determines whether a specified rectangle intersects this rectangle.
        /// </summary>
        /// <param name="displayRect"></param>
        /// <returns></returns>
        public bool Intersects(DisplayRectangle displayRect)
        {
            bool result = false;
            // Rectangles that only touch count as intersecting because the comparisons use <= and
            // >=. For example, [0,10] and [10,20] intersect. A null argument yields false.
            if (displayRect != null)
                result = (displayRect.Left <= (this.Left + this.Width)) && ((displayRect.Left + displayRect.Width) >= this.Left)
                    && (displayRect.Top <= (this.Top + this.Height)) && ((displayRect.Top + displayRect.Height) >= this.Top);
            return result;
        }

        /// <summary>
        /// Converts this DisplayRectangle to its human-readable string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Invariant culture keeps '.' as the decimal separator. The format prints at most six
            // decimals and drops trailing zeros, so 2.0 prints as "2".
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "[L:{0:0.######} T:{1:0.######} W:{2:0.######} H:{3:0.######}]", this.Left, this.Top, this.Width, this.Height);
        }


	}

    /// <summary>
    /// Represents a 3x3 matrix.
    /// </summary>
    public class PDFMatrix
    {
        /// <summary>
        /// Only the six affine entries are stored; the third column is implicitly (0,0,1). The
        /// order M11 M12 M21 M22 TX TY matches both the PDF a b c d e f operands and the GDI+
        /// Matrix.Elements array.
        /// </summary>
        private double m_M11;
        private double m_M12;
        private double m_M21;
        private double m_M22;
        private double m_TX;
        private double m_TY;

        /// <summary>
        /// Initializes a new instance of the PDFMatrix class as the identity matrix.
        /// </summary>
        public PDFMatrix()
        {
            m_M11 = 1;
            m_M12 = 0;
            m_M21 = 0;
            m_M22 = 1;
            m_TX = 0;
            m_TY = 0;
        }

        /// <summary>
        ///     Initializes a new instance of the PDFMatrix class.
        /// </summary>
        /// <param name="m11"></param>
        /// <param name="m12"></param>
        /// <param name="m21"></param>
        /// <param name="m22"></param>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        public PDFMatrix(double m11, double m12, double m21, double m22, double tx, double ty)
        {
            m_M11 = m11;
            m_M12 = m12;
            m_M21 = m21;
            m_M22 = m22;
            m_TX = tx;
            m_TY = ty;
        }

        /// <summary>
        /// Reads exactly indexes 0 to 5. A shorter array throws IndexOutOfRangeException, and extra
        /// elements are ignored.
        /// </summary>
        internal PDFMatrix(double[] elements)
        {
            this.m_M11 = elements[0];
            this.m_M12 = elements[1];
            this.m_M21 = elements[2];
            this.m_M22 = elements[3];
            this.m_TX = elements[4];
            this.m_TY = elements[5];
        }

        internal PDFMatrix(PDFMatrix matrix)
        {
            this.m_M11 = matrix.M11;
            this.m_M12 = matrix.M12;
            this.m_M21 = matrix.M21;
            this.m_M22 = matrix.M22;
            this.m_TX = matrix.TX;
            this.m_TY = matrix.TY;
        }

        internal PDFMatrix(System.Drawing.Drawing2D.Matrix matrix)
        {
            this.m_M11 = matrix.Elements[0];
            this.m_M12 = matrix.Elements[1];
            this.m_M21 = matrix.Elements[2];
            this.m_M22 = matrix.Elements[3];
            this.m_TX = matrix.Elements[4];
            this.m_TY = matrix.Elements[5];
        }


        /// <summary>
        /// Each entry is narrowed to float, so digits beyond single precision are lost.
        /// </summary>
        internal System.Drawing.Drawing2D.Matrix ConvertToMatrix2()
        {
            return new System.Drawing.Drawing2D.Matrix((float)m_M11, (float)m_M12, (float)m_M21, (float)m_M22, (float)m_TX, (float)m_TY);
        }

        internal bool IsIdentity()
        {
            // This is an exact comparison. A matrix built from trigonometry, such as Rotate(360),
            // is usually not an identity, because Sin(2π) is not exactly 0 in double arithmetic.
            return (m_M11 == 1 && m_M12 == 0 && m_M21 == 0 && m_M22 == 1 && m_TX == 0 && m_TY == 0);
        }


        /// <summary>
        /// Gets or sets the m11.
        /// </summary>
        public double M11
        {
            get
            {
                return m_M11;
            }
            set
            {
                m_M11 = value;
            }
        }

        /// <summary>
        /// Gets or sets the m12.
        /// </summary>
        public double M12
        {
            get
            {
                return m_M12;
            }
            set
            {
                m_M12 = value;
            }
        }

        /// <summary>
        /// Gets or sets the m21.
        /// </summary>
        public double M21
        {
            get
            {
                return m_M21;
            }
            set
            {
                m_M21 = value;
            }
        }

        /// <summary>
        /// Gets or sets the m22.
        /// </summary>
        public double M22
        {
            get
            {
                return m_M22;
            }
            set
            {
                m_M22 = value;
            }
        }

        /// <summary>
        /// Gets or sets the tx.
        /// </summary>
        public double TX
        {
            get
            {
                return m_TX;
            }
            set
            {
                m_TX = value;
            }
        }

        /// <summary>
        /// Gets or sets the ty.
        /// </summary>
        public double TY
        {
            get
            {
                return m_TY;
            }
            set
            {
                m_TY = value;
            }
        }

        /// <summary>
        /// Multiplies this matrix by the matrix specified.
        /// </summary>
        /// <param name="matrix"></param>
        public void Multiply(PDFMatrix matrix)
        {
            // The result is matrix × this in row-vector form: a point is mapped by the argument
            // first and then by the old this. Example: if this is a translation by (10,0) and the
            // argument is a scale of 2, then (1,0) maps to (2,0) and then to (12,0).
            double M11 = this.m_M11 * matrix.m_M11 + this.m_M21 * matrix.m_M12;
            double M12 = this.m_M12 * matrix.m_M11 + this.m_M22 * matrix.m_M12;
            double TX = this.m_M11 * matrix.m_TX + this.m_M21 * matrix.m_TY + this.m_TX;
            double M21 = this.m_M11 * matrix.m_M21 + this.m_M21 * matrix.m_M22;
            double M22 = this.m_M12 * matrix.m_M21 + this.m_M22 * matrix.m_M22;
            double TY = this.m_M12 * matrix.m_TX + this.m_M22 * matrix.m_TY + this.m_TY;

            // All six results go into locals before any field is written, because every formula
            // reads the old values. Assigning fields in place would mix old and new entries.
            m_M11 = M11;
            m_M12 = M12;
            m_M21 = M21;
            m_M22 = M22;
            m_TX = TX;
            m_TY = TY;
        }


        /// <summary>
        /// Translates the coordinate system by the specified offset.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        public void Translate(double tx, double ty)
        {
            // Because Multiply prepends, the offset is in pre-transform units. On a matrix already
            // scaled by 2, Translate(5,0) moves TX by 10.
            PDFMatrix matrix = new PDFMatrix(1.0, 0.0, 0.0, 1.0, tx, ty);
            Multiply(matrix);
        }

        /// <summary>
        /// Rotates the direction of the x-axis.
        /// </summary>
        /// <param name="angle"></param>
        public void Rotate(double angle)
        {
            // The angle is in degrees and converted to radians. Taken alone, 90 maps (1,0) to
            // roughly (0,1), so positive angles turn +x toward +y.
            double cosa = System.Math.Cos(System.Math.PI * angle / 180.0);
            double sina = System.Math.Sin(System.Math.PI * angle / 180.0);
            PDFMatrix matrix = new PDFMatrix(cosa, sina, -sina, cosa, 0.0, 0.0);
            Multiply(matrix);
        }

        /// <summary>
        /// Scales the units of the x-axis by the specified factor
        /// and the units of the y-axis by the specified factor.
        /// </summary>
        /// <param name="sx"></param>
        /// <param name="sy"></param>
        public void Scale(double sx, double sy)
        {
            PDFMatrix matrix = new PDFMatrix(sx, 0.0, 0.0, sy, 0.0, 0.0);
            Multiply(matrix);
        }

        internal System.Drawing.Drawing2D.Matrix ToGdiMatrix()
        {
            return new System.Drawing.Drawing2D.Matrix((float)this.m_M11,
                (float)m_M12, (float)m_M21, (float)m_M22, (float)m_TX, (float)m_TY);
        }

        /// <summary>
        ///     Applies this 3x3 affine transformation matrix to an array
        /// of 2D points.
        /// </summary>
        /// <param name="points"></param>
        public void TransformPoints(PDFPoint[] points)
        {
            // Rewrites the caller's array in place, one element at a time.
            for (int i = 0; i < points.Length; i++)
                points[i] = this.TransformPoint(points[i]);
        }

        /// <summary>
        /// Apply geometric transformation to vectors.
        /// </summary>
        /// <param name="points"></param>
        public void TransformVectors(PDFPoint[] points)
        {
            for (int i = 0; i < points.Length; i++)
                points[i] = this.TransformVector(points[i]);
        }

        /// <summary>
        ///     Applies this 3x3 affine transformation matrix to a 2D point.
        /// </summary>
        /// <param name="srcPoint"></param>
        /// <returns></returns>
        public PDFPoint TransformPoint(PDFPoint srcPoint)
        {
            return this.TransformPoint(srcPoint.X, srcPoint.Y);
        }

        /// <summary>
        ///     Applies geometric transformation.
        /// </summary>
        /// <param name="srcPoint"></param>
        /// <returns></returns>
        public PDFPoint TransformVector(PDFPoint srcPoint)
        {
            return this.TransformVector(srcPoint.X, srcPoint.Y);
        }

        /// <summary>
        ///     Applies this 3x3 affine transformation matrix to a 2D point.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public PDFPoint TransformPoint(double x, double y)
        {
            PDFPoint result = new PDFPoint();
            // Uses the row-vector convention: x' = x·M11 + y·M21 + TX. Example: matrix
            // (2,0,0,3,5,7) maps (1,1) to (7,10).
            result.X = (double)((x * m_M11) + (y * m_M21) + m_TX);
            result.Y = (double)((x * m_M12) + (y * m_M22) + m_TY);
            return result;
        }


        /// <summary>
        ///     Applies geometric transformation.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public PDFPoint TransformVector(double x, double y)
        {
            PDFPoint result = new PDFPoint();
            // TX and TY are left out, so only direction and length change. Example: matrix
            // (2,0,0,3,5,7) maps (1,1) to (2,3).
            result.X = (x * m_M11) + (y * m_M21);
            result.Y = (x * m_M12) + (y * m_M22);
            return result;
        }

        /// <summary>
        /// Indicates Angle transformation.
        /// </summary>
        /// <returns></returns>
        internal double GetRotationAngle()
        {
            double angle = 0;
            // Maps a point 10 units along x and measures its direction from the mapped origin
            // (TX,TY). The result is in radians within [0, 2π), and Rotate(90) gives about π/2. If
            // the mapped point lies exactly on +x from the origin, or on the origin itself (zero
            // scale), no branch matches and 0 is returned.
            PDFPoint point = this.TransformPoint(10, 0.0);
            if ((point.X >= TX) && point.Y > TY)
                angle = System.Math.Atan((point.Y - TY) / (point.X - TX));
            if ((point.X < TX) && point.Y >= TY)
                if (point.Y > TY)
                    angle = System.Math.PI * 0.5 + System.Math.Atan((TX - point.X) / (point.Y - TY));
                else
                    angle = System.Math.PI;
            if ((point.X < TX) && point.Y < TY)
                angle = System.Math.PI + System.Math.Atan((TY - point.Y) / (TX - point.X));
            if ((point.X >= TX) && point.Y < TY)
                angle = System.Math.PI * 1.5 + System.Math.Atan((point.X - TX) / (TY - point.Y));
            return angle;
        }

        /// <summary>
        /// String representation of this matrix.
        /// </summary>
        /// <returns></returns>
        internal string ToFormattedString()
        {
            // Outputs six space-separated numbers in PDF operand order, using invariant culture
            // and at most six decimals.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "{0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######}",
                this.m_M11, this.m_M12, this.m_M21, this.m_M22, this.m_TX, this.m_TY);
        }

        /// <summary>
        /// Converts this PDFMatrix to its human-readable string representation.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "["+this.ToFormattedString()+"]";
        }

    }
}
