/*
 * Reads rotation and scale out of a PDFMatrix and does plain 2D point math. GetScale calls
 * GetRotationAngle, turns its radians into degrees, and compares how the matrix and a pure
 * rotation of that angle move a (1,1) vector; RotatePoint and Distance stand alone.
 */
using System;
using GARSALIX.Components.PDFView4NET;

namespace ViewerRendering
{
	internal class MatrixGeometry
	{
		internal static double GetRotationAngle(PDFMatrix matrix)
		{
			double result = 0.0;
			PDFPoint[] points = new PDFPoint[]
			{
				new PDFPoint(10.0, 0.0)
			};
			// Subtracting the translation (TX,TY) from the transformed (10,0) gives the direction
			// the matrix sends the x axis; the checks below map it to an angle in [0, 2π).
			matrix.TransformPoints(points);
			// A direction straight along +x matches no branch, so result stays 0; with X equal to
			// TX the division gives +infinity and Atan yields π/2.
			if (points[0].X >= matrix.TX && points[0].Y > matrix.TY)
			{
				result = Math.Atan((points[0].Y - matrix.TY) / (points[0].X - matrix.TX));
			}
			if (points[0].X < matrix.TX && points[0].Y >= matrix.TY)
			{
				if (points[0].Y > matrix.TY)
				{
					result = 1.5707963267948966 + Math.Atan((matrix.TX - points[0].X) / (points[0].Y - matrix.TY));
				}
				else
				{
					result = 3.141592653589793;
				}
			}
			if (points[0].X < matrix.TX && points[0].Y < matrix.TY)
			{
				result = 3.141592653589793 + Math.Atan((matrix.TY - points[0].Y) / (matrix.TX - points[0].X));
			}
			if (points[0].X >= matrix.TX && points[0].Y < matrix.TY)
			{
				result = 4.71238898038469 + Math.Atan((points[0].X - matrix.TX) / (matrix.TY - points[0].Y));
			}
			return result;
		}

		internal static PDFPoint GetScale(PDFMatrix matrix)
		{
			PDFPoint[] rotatedVectors = new PDFPoint[]
			{
				new PDFPoint(1.0, 1.0)
			};
			PDFPoint[] transformedVectors = new PDFPoint[]
			{
				new PDFPoint(1.0, 1.0)
			};
			PDFPoint result = new PDFPoint(1.0, 1.0);
			double angle = MatrixGeometry.GetRotationAngle(matrix) * 180.0 / 3.141592653589793;
			// With no rotation the diagonal entries are returned as they are, signs kept; the
			// other branch returns absolute ratios.
			if (angle == 0.0)
			{
				result.X = matrix.M11;
				result.Y = matrix.M22;
			}
			else
			{
				PDFMatrix rotation = new PDFMatrix();
				rotation.Rotate(angle);
				rotation.TransformVectors(rotatedVectors);
				matrix.TransformVectors(transformedVectors);
				// A zero component in the rotated vector would divide by zero, so that axis falls
				// back to 1.
				result.X = ((rotatedVectors[0].X != 0.0) ? Math.Abs(transformedVectors[0].X / rotatedVectors[0].X) : 1.0);
				result.Y = ((rotatedVectors[0].Y != 0.0) ? Math.Abs(transformedVectors[0].Y / rotatedVectors[0].Y) : 1.0);
			}
			return result;
		}

		internal static void RotatePoint(double xOrigin, double yOrigin, double x, double y, double angle, out double xRotate, out double yRotate)
		{
			xRotate = x;
			yRotate = y;
			double radius = Math.Sqrt((x - xOrigin) * (x - xOrigin) + (y - yOrigin) * (y - yOrigin));
			// The y difference is flipped, as with y growing downward. Example: origin (0,0),
			// point (1,0), angle 90 gives 0+90 degrees, so the result is about (0,-1).
			double degrees = Math.Atan2(yOrigin - y, x - xOrigin) * 180.0 / 3.141592653589793;
			degrees += angle;
			xRotate = xOrigin + radius * Math.Cos(degrees * 3.141592653589793 / 180.0);
			yRotate = yOrigin - radius * Math.Sin(degrees * 3.141592653589793 / 180.0);
		}

		internal static double Distance(double x1, double y1, double x2, double y2)
		{
			return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
		}
	}
}
