using System;
using System.Globalization;
using System.Drawing.Drawing2D;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Represents a 3 by 3 matrix used to perform linear transformations on two-dimensional points.
	/// </summary>
	public class PDFMatrix
	{
		/// <summary>
		/// The fields follow PDF's [a b c d e f] order. A point maps to x' = m11*x + m21*y + tx and
		/// y' = m12*x + m22*y + ty.
		/// </summary>
		private double m11;
		private double m12;
		private double m21;
		private double m22;
		private double tx;
		private double ty;


		public PDFMatrix()
		{
			this.m11 = 1;
			this.m12 = 0;
			this.m21 = 0;
			this.m22 = 1;
			this.tx = 0;
			this.ty = 0;
		}


		public PDFMatrix(double m11, double m12, double m21, double m22,
			double tx, double ty)
		{
			this.m11 = m11;
			this.m12 = m12;
			this.m21 = m21;
			this.m22 = m22;
			this.tx = tx;
			this.ty = ty;
		}


		/// <summary>
		/// The array needs at least six elements in the same order as the fields.
		/// </summary>
		internal PDFMatrix(double[] elements)
		{
			this.m11 = elements[0];
			this.m12 = elements[1];
			this.m21 = elements[2];
			this.m22 = elements[3];
			this.tx = elements[4];
			this.ty = elements[5];
		}


		internal PDFMatrix(PDFMatrix matrix)
		{
			this.m11 = matrix.M11;
			this.m12 = matrix.M12;
			this.m21 = matrix.M21;
			this.m22 = matrix.M22;
			this.tx = matrix.TX;
			this.ty = matrix.TY;
		}


		/// <summary>
		/// Elements from System.Drawing are floats, so values loaded this way carry float
		/// precision.
		/// </summary>
		internal PDFMatrix(Matrix matrix)
		{
			this.m11 = matrix.Elements[0];
			this.m12 = matrix.Elements[1];
			this.m21 = matrix.Elements[2];
			this.m22 = matrix.Elements[3];
			this.tx = matrix.Elements[4];
			this.ty = matrix.Elements[5];
		}


        ///<summary>
        /// Gets or sets the value at row 1, column 1 of the <see cref="PDFMatrix"/> .
        ///</summary>
        ///<value>
        /// A <see cref="System.Double"/> value representing the value at row 1, column 1 of the <see cref="PDFMatrix"/> .
        ///</value>
        public double M11
		{
			get
			{
				return this.m11;
			}
			set
			{
				this.m11 = value;
			}
		}


		///<summary>
		/// Gets or sets the value at row 1, column 2 of the <see cref="PDFMatrix"/> .
		///</summary>
		///<value>
		/// A <see cref="System.Double"/> value representing the value at row 1, column 2 of the <see cref="PDFMatrix"/>.
		///</value>
		public double M12
		{
			get
			{
				return this.m12;
			}
			set
			{
				this.m12 = value;
			}
		}


		///<summary>
		/// Gets or sets the value at row 2, column 1 of the <see cref="PDFMatrix"/> .
		///</summary>
		///<value>
		/// A <see cref="System.Double"/> value representing the value at row 2, column 1 of the <see cref="PDFMatrix"/> .
		///</value>
		public double M21
		{
			get
			{
				return this.m21;
			}
			set
			{
				this.m21 = value;
			}
		}


		/// <summary>
		/// Gets or sets the value at row 2, column 2 of the <see cref="PDFMatrix"/> .
		/// </summary>
		/// <value>
		/// A <see cref="System.Double"/> value representing the value at row 2, column 2 of the <see cref="PDFMatrix"/> .
		/// </value>
		public double M22
		{
			get
			{
				return this.m22;
			}
			set
			{
				this.m22 = value;
			}
		}


		/// <summary>
		/// Gets or sets the x translation value (the dx value, or the value at row 3, column 1) 
        /// of this PDFMatrix.
		/// </summary>
		public double TX
		{
			get
			{
				return this.tx;
			}
			set
			{
				this.tx = value;
			}
		}


		/// <summary>
		/// Gets or sets the y translation value (the dy value, or the value at row 3, column 2) of 
        /// this PDFMatrix.
		/// </summary>
		public double TY
		{
			get
			{
				return this.ty;
			}
			set
			{
				this.ty = value;
			}
		}


		/// <summary>
		/// The argument is applied first and this matrix second. The result equals this∘matrix, so
		/// a point is transformed by matrix and then by the old this.
		/// </summary>
		public void Multiply(PDFMatrix matrix)
		{
			double newM11 = this.m11 * matrix.m11 + this.m21 * matrix.m12;
			double newM12 = this.m12 * matrix.m11 + this.m22 * matrix.m12;
			// Translation parts are computed from the old fields before any of them are
			// overwritten. Assigning in place would corrupt the later terms.
			double newTX = this.m11 * matrix.tx + this.m21 * matrix.ty + this.tx;
			double newM21 = this.m11 * matrix.m21 + this.m21 * matrix.m22;
			double newM22 = this.m12 * matrix.m21 + this.m22 * matrix.m22;
			double newTY = this.m12 * matrix.tx + this.m22 * matrix.ty + this.ty;

			this.m11 = newM11;
			this.m12 = newM12;
			this.m21 = newM21;
			this.m22 = newM22;
			this.tx = newTX;
			this.ty = newTY;
		}


		///<summary>
		/// Translates this <see cref="PDFMatrix"/> by the specified amount in the X and Y axes.
		///</summary>
		///<param name="tx">The value to translate this <see cref="PDFMatrix"/> in X axe.</param>
		///<param name="ty">The value to translate this <see cref="PDFMatrix"/> in Y axe.</param>
		public void Translate(double tx, double ty)
		{
			// Because Multiply prepends, the translation happens in this matrix's local
			// coordinates. For example, identity scaled by 2 and then translated by (5,0) gives tx
			// = 10.
			PDFMatrix transformMatrix = new PDFMatrix(1, 0, 0, 1, tx, ty);
			this.Multiply(transformMatrix);
		}


		/// <summary>
		/// Applies the specified clockwise rotation about the origin to this PDFMatrix.
		/// </summary>
		public void Rotate(double angle)
		{
			// The angle is in degrees. For 90 degrees the matrix becomes [0 1 -1 0 0 0], which
			// maps (1,0) to (0,1).
			double newM11 = (double)Math.Cos(Math.PI * angle / 180);
			double newM12 = (double)Math.Sin(Math.PI * angle / 180);

			PDFMatrix transformMatrix = new PDFMatrix(newM11, newM12, -newM12, newM11, 0, 0);
			this.Multiply(transformMatrix);
		}


		public void Scale(double sx, double sy)
		{
			PDFMatrix transformMatrix = new PDFMatrix(sx, 0, 0, sy, 0, 0);
			this.Multiply(transformMatrix);
		}


		///<summary>
		/// Converts PDFMatrix into, similar by type values, 
		///<see cref="System.Drawing.Drawing2D.Matrix"/> .
		///</summary>
		///<returns>
		/// Similar <see cref="System.Drawing.Drawing2D.Matrix"/> value.
		///</returns>
		internal Matrix ToSystemMatrix()
		{
			// Narrowing to float loses precision on values beyond about 7 significant digits.
			return new Matrix((float)this.m11, (float)this.m12, (float)this.m21,
				(float)this.m22, (float)this.tx, (float)this.ty);
		}


		///<summary>
		/// Applies this <see cref="PDFMatrix"/> transformation to specified set of point.
		///</summary>
		public void TransformPoints(PDFPoint[] points)
		{
			// A null array is ignored here, but TransformVectors would throw on null.
			if (points == null)
				return;
			for (int index = 0; index < points.Length; index++)
			{
				points[index] = this.TransformPoint(points[index]);
			}
		}			


		///<summary>
		/// Applies  this <see cref="PDFMatrix"/> vector transformation to specified set of point.
		///</summary>
		///<param name="points">Points being transformed.</param>
		public void TransformVectors(PDFPoint[] points)
		{
			for (int index = 0; index < points.Length; index++)
			{
				points[index] = this.TransformVector(points[index]);
			}
		}


		/// <summary>
		/// Applies  this <see cref="PDFMatrix"/> vector transformation to specified 
        /// <see cref="PDFPoint"/> .
		/// </summary>
		/// <param name="srcPoint">Point being transformed.</param>
		public PDFPoint TransformPoint(PDFPoint srcPoint)
		{
			return TransformPoint(srcPoint.X, srcPoint.Y);
		}


		/// <summary>
		/// Applies  this <see cref="PDFMatrix"/> vector transformation to specified 
        /// <see cref="PDFPoint"/>.
		/// </summary>
		/// <param name="srcPoint">Point being transformed.</param>
		public PDFPoint TransformVector(PDFPoint srcPoint)
		{
			return TransformVector(srcPoint.X, srcPoint.Y);
		}


		/// <summary>
		/// Applies  PDFMatrix  transformation to specified point.
		/// </summary>
		/// <param name="x">X coordinate of a point.</param>
		/// <param name="y">Y coordinate of a point.</param>
		public PDFPoint TransformPoint(double x, double y)
		{
			PDFPoint result = new PDFPoint();
			result.X = this.m11 * x + this.m21 * y + this.tx;
			result.Y = this.m12 * x + this.m22 * y + this.ty;

			return result;
		}


		/// <summary>
		/// Applies  PDFMatrix  vector transformation to specified point.
		/// </summary>
		/// <param name="x">X component of a vector.</param>
		/// <param name="y">Y component of a vector.</param>
		public PDFPoint TransformVector(double x, double y)
		{
			PDFPoint result = new PDFPoint();
			// Vectors skip tx and ty because only direction and length are transformed.
			result.X = this.m11 * x + this.m21 * y;
			result.Y = this.m12 * x + this.m22 * y;

			return result;
		}


		internal double GetRotationAngle()
		{
            double result = 0;
			// The angle comes from where the point (10,0) lands relative to the translated origin.
			// The result is in radians from 0 up to 2π.
			PDFPoint transformedPoint = this.TransformPoint(10, 0);
			if (transformedPoint.X >= this.tx && transformedPoint.Y > this.ty)
				result = System.Math.Atan((transformedPoint.Y - this.ty) / (transformedPoint.X - this.tx));
			// When the point lands straight on the negative x axis, the angle is π.
			if (transformedPoint.X < this.tx && transformedPoint.Y >= this.ty)
				if (transformedPoint.Y > this.ty)
				    result = Math.PI / 2 + System.Math.Atan((this.tx - transformedPoint.X) / (transformedPoint.Y - this.ty));
				else
					result = Math.PI;
			if (transformedPoint.X < this.tx && transformedPoint.Y < this.ty)
				result = Math.PI + System.Math.Atan((this.ty - transformedPoint.Y) / (this.tx - transformedPoint.X));
			if (transformedPoint.X >= this.tx && transformedPoint.Y < this.ty)
				result = 3 * Math.PI / 2 + System.Math.Atan((transformedPoint.X - this.tx) / (this.ty - transformedPoint.Y));

			return result;
		}


		internal PDFPoint GetScaleFactors()
		{
			// The unit vector (1,1) is rotated by this matrix's angle and also fully transformed.
			// The ratios of the two results give the per-axis scales. A zero divisor gives a scale
			// of 1.
			PDFPoint[] src = new PDFPoint[1] {new PDFPoint(1, 1)};
			PDFPoint[] dst = new PDFPoint[] {new PDFPoint(1, 1)};

            double angle = GetRotationAngle() * 180 / Math.PI;

            PDFMatrix tempMatrix = new PDFMatrix();
            tempMatrix.Rotate((float)angle);
			tempMatrix.TransformVectors(src);

			this.TransformVectors(dst);

			PDFPoint scale = new PDFPoint(1, 1);
			scale.X = src[0].X != 0 ? System.Math.Abs(dst[0].X / src[0].X) : 1;
			scale.Y = src[0].Y != 0 ? System.Math.Abs(dst[0].Y / src[0].Y) : 1;

			// If one axis collapses to zero, it borrows the other axis's scale, so callers never
			// get a zero factor unless both axes are zero.
			if (scale.Y == 0)
				scale.Y = scale.X;
			if (scale.X == 0)
				scale.X = scale.Y;

			return scale;
		}


		///<summary>
		/// Returns a <see cref="System.String"/> that represents PDFMatrix.
		///</summary>
		///<returns>
		/// Returns a <see cref="System.String"/> that represents PDFMatrix.
		///</returns>
		public override string ToString()
		{
			// Uses six fraction digits with the invariant culture, so the output has the same form
			// on every system culture.
			return string.Format(CultureInfo.InvariantCulture, "[{0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######}]",
				this.m11, this.m12, this.m21, this.m22, this.tx, this.ty);
		}
	}
}
