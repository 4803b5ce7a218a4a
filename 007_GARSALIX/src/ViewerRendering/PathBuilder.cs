/*
 * Records a drawing path as a list of double arrays tagged by an opcode, then replays that list
 * into either a GDI+ GraphicsPath or a text of M, L, C and z commands. Each builder method appends
 * one array whose first element selects the operation, except MoveTo, which may overwrite the last
 * one. Both converters therefore depend on the same opcode meanings. Absolute operations carry
 * final coordinates, while opcodes 7, 8 and 9 carry offsets that each converter adds to a current
 * point it tracks while walking the list. An offset from SetCurrentPoint is consumed by the next
 * CommitRelativeMove only.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;

namespace ViewerRendering
{
	/// <summary>
	/// Represents a drawing path.
	/// </summary>
	/// <remarks>The instances of this class are used to hold the items of a path.</remarks>
	internal class PathBuilder
	{
		#region Fields

		/// <summary>
		/// Each entry is a double[] whose element 0 is the opcode: -1 close, 0 move, 1 line, 2
		/// cubic, 6 quadratic, 7 relative move, 8 relative line, 9 relative cubic, 10 start figure;
		/// the converters also read 3, 4 and 5.
		/// </summary>
		private ArrayList items;
		/// <summary>
		/// Pending offset for the next relative move, cleared once used; it is stored as float, so
		/// doubles passed to SetCurrentPoint lose precision.
		/// </summary>
		private PDFPoint initialPoint;

		#endregion

		public PathBuilder()
		{
			items = new ArrayList();
			// Seeds the list with a move to the origin so MoveTo has a last item to inspect; a
			// following MoveTo overwrites it rather than adding a second move.
			MoveTo(0,0);
			initialPoint = new PDFPoint(0, 0);
		}

		/// <summary>
		/// ArrayList containing path items.
		/// </summary>
		/// <remarks>The list contains double[ ] arrays representing operands for the path operators.</remarks>
		public ArrayList Items
		{
			get
			{
				return items;
			}
		}

		public void AddCloseFigure()
		{
			double[] op = new double[1];
			op[0] = -1;
			items.Add(op);
		}

		public void MoveTo(double abs_x, double abs_y)
		{
			double[] op = null;
			bool append = false;
			// When the last item is already a move, its coordinates are overwritten in place, so
			// consecutive moves collapse into one: after the constructor, MoveTo(5,7) leaves a
			// single [0,5,7].
			if (items.Count > 0)
			{
				op = (double[])items[items.Count - 1];
				if (op[0] == 0)
					append = true;
				else 
					op = new double[3];
			}
			else
				op = new double[3];
			op[0] = 0;
			op[1] = abs_x;
			op[2] = abs_y;
			if (!append)
				items.Add(op);
		}

		public void LineTo(double abs_x, double abs_y)
		{
			double[] op = new double[3];
			op[0] = 1;
			op[1] = abs_x;
			op[2] = abs_y;
			items.Add(op);
		}
	
		public void AddCubicCurve(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			double[] op = new double[7];
			op[0] = 2;
			op[1] = x1;
			op[2] = y1;
			op[3] = x2;
			op[4] = y2;
			op[5] = x3;
			op[6] = y3;
			items.Add(op);
		}

		/// <summary>
		/// Stores only the control and end points; the converters derive the cubic control points
		/// from the current point at replay time.
		/// </summary>
		public void AddQuadCurve(double x1, double y1, double x3, double y3)
		{
			double[] op = new double[5];
			op[0] = 6;
			op[1] = x1;
			op[2] = y1;
			op[3] = x3;
			op[4] = y3;
			items.Add(op);
		}

		public void SetCurrentPoint(double x, double y)
		{
			initialPoint.X = (float)x;
			initialPoint.Y = (float)y;
		}

		/// <summary>
		/// Folds the pending SetCurrentPoint offset into opcode 7, then clears it. Example:
		/// SetCurrentPoint(10,20) then CommitRelativeMove(1,2) stores [7,11,22]; a second
		/// CommitRelativeMove(1,2) stores [7,1,2].
		/// </summary>
		public void CommitRelativeMove(double dx, double dy)
		{
			double[] op = new double[3];
			op[0] = 7;
			op[1] = dx + initialPoint.X;
			op[2] = dy + initialPoint.Y;
			items.Add(op);
			initialPoint.X = 0;
			initialPoint.Y = 0;
		}

		public void AddRelativeLine(double dx, double dy)
		{
			double[] op = new double[3];
			op[0] = 8;
			op[1] = dx;
			op[2] = dy;
			items.Add(op);
		}

		/// <summary>
		/// Each of the three offsets is relative to the point before it, not to the segment start;
		/// see opcode 9 in the converters.
		/// </summary>
		public void AddRelativeCurve(double x1, double y1, double x2, double y2, double x3, double y3)
		{
			double[] op = new double[7];
			op[0] = 9;
			op[1] = x1;
			op[2] = y1;
			op[3] = x2;
			op[4] = y2;
			op[5] = x3;
			op[6] = y3;
			items.Add(op);
		}

		/// <summary>
		/// Unlike MoveTo, this always appends, so two figure starts in a row both stay in the list.
		/// </summary>
		public void StartFigure(double abs_x, double abs_y)
		{
			double[] op = new double[3];
			op[0] = 10;
			op[1] = abs_x;
			op[2] = abs_y;
			items.Add(op);
		}

		/// <summary>
		/// Converts path stored as path items to a GraphicsPath.
		/// </summary>
		/// <returns>Path in a form of GraphicsPath.</returns>
		public GraphicsPath ToGraphicsPath()
		{
			// Current point that every segment starts from and updates; the opcode tests below are
			// separate ifs but match distinct values, so each item takes one branch.
			double curx = 0;
			double cury = 0;
			GraphicsPath path = new GraphicsPath();
			
			for (int op_i = 0; op_i < items.Count; op_i++)
			{
				double[] op = (double[])items[op_i];
				if (op[0] == -1)
					path.CloseFigure();
				if (op[0] == 10)
				{
					path.StartFigure();
					curx = op[1];
					cury = op[2];
				}
				if (op[0] == 0)
				{
					path.StartFigure();
					curx = op[1];
					cury = op[2];
				}
				if (op[0] == 1)
				{
					// Lines to the current point are dropped, so zero-length segments are not
					// added to the GraphicsPath.
					if (curx != op[1] || cury != op[2])
					{
						path.AddLine((float)curx, (float)cury, (float)op[1], (float)op[2]);
						curx = op[1];
						cury = op[2];
					}
				}
				if (op[0] == 2)
				{
					path.AddBezier((float)curx, (float)cury, 
						(float)op[1], (float)op[2], (float)op[3], (float)op[4], (float)op[5], (float)op[6]);
					curx = op[5];
					cury = op[6];
				}
				// Opcode 3 reuses the current point as the first control point; opcode 4 below
				// uses the end point as the second.
				if (op[0] == 3)
				{
					path.AddBezier((float)curx, (float)cury, 
						(float)curx, (float)cury, (float)op[1], (float)op[2], 
						(float)op[3], (float)op[4]);
					curx = op[3];
					cury = op[4];
				}
				if (op[0] == 4)
				{
					path.AddBezier((float)curx, (float)cury, (float)op[1], (float)op[2],
						(float)op[3], (float)op[4], (float)op[3], (float)op[4]);
					curx = op[3];
					cury = op[4];
				}
				if (op[0] == 6)
				{
					// Raises the quadratic to a cubic: each control lies two thirds of the way
					// from an end toward the quadratic control point. Example: from (0,0) with
					// control (3,3) and end (6,0), the cubic controls are (2,2) and (4,2).
					double x1 = curx + 2 * (op[1]-curx) / 3;
					double y1 = cury + 2 * (op[2]-cury) / 3;
					double x2 = op[1] + 1 * (op[3]-op[1]) / 3;
					double y2 = op[2] + 1 * (op[4]-op[2]) / 3;
					path.AddBezier((float)curx, (float)cury, (float)x1, (float)y1, 
						(float)x2, (float)y2, (float)op[3], (float)op[4]);
					curx = op[3];
					cury = op[4];
				}
				if (op[0] == 5)
				{
					// A negative width or height is normalized by moving the origin, and this
					// writes back into the stored item: x=10, w=-4 becomes x=6, w=4.
					if (op[3] < 0)
					{
						op[1] = op[1] + op[3];
						op[3] = -op[3];
					}
					if (op[4] < 0)
					{
						op[2] = op[2] + op[4];
						op[4] = -op[4];
					}
					RectangleF rect = new RectangleF((float)op[1], (float)op[2], (float)op[3], (float)op[4]);
					path.AddRectangle(rect);
					// A rectangle leaves the current point at the origin, so later relative items
					// start from (0,0).
					curx = 0;
					cury = 0;
				}
				if (op[0] == 7)
				{
					// In a run of consecutive relative moves, the open figure is closed only at
					// the first item and a new one started only at the last, so the offsets add up
					// without creating empty figures in between.
					if (op_i > 0)
					{
						double[] prevOp = (double[])items[op_i - 1];
						if (prevOp[0] != 7)
							path.CloseFigure();
					}
					if (op_i + 1 < items.Count)
					{
						double[] nextOp = (double[])items[op_i + 1];
						if (nextOp[0] != 7)
							path.StartFigure();
					}
					curx += op[1];
					cury += op[2];
				}
				if (op[0] == 8)
				{
					path.AddLine((float)curx, (float)cury, (float)(curx + op[1]), (float)(cury + op[2]));
					curx += op[1];
					cury += op[2];
				}
				if (op[0] == 9)
				{
					// Controls are chained: from (0,0), offsets (1,0),(1,0),(1,0) give controls
					// (1,0) and (2,0) and end point (3,0).
					path.AddBezier((float)curx, (float)cury, 
						(float)(curx + op[1]), (float)(cury + op[2]), 
						(float)(curx + op[1] + op[3]), (float)(cury + op[2] + op[4]), 
						(float)(curx + op[1] + op[3] + op[5]), (float)(cury + op[2] + op[4] + op[6]));
					curx = curx + op[1] + op[3] + op[5];
					cury = cury + op[2] + op[4] + op[6];
				}
			}
			return path;
		}

		/// <summary>
		/// Emits the same items as path text, shifting every coordinate by (x,y); numbers use
		/// invariant culture with at most six fractional digits, so 2.0 prints as 2 and 1.25 as
		/// 1.25, and each command ends with a space.
		/// </summary>
		internal string ToPathData(double x, double y)
		{
			double curx = 0;
			double cury = 0;
			// Set after a z and cleared by any drawing command, so repeated closes between
			// segments print a single z.
			bool wasClosePath = false;
			StringBuilder res = new StringBuilder();
			for (int op_i = 0; op_i < items.Count; op_i++)
			{
				double[] op = (double[])items[op_i];
				if (op[0] == -1 && (!wasClosePath))
				{
					res.Append("z ");
					wasClosePath = true;
				}
				if (op[0] == 10)
				{
					curx = op[1];
					cury = op[2];
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"M {0:0.######} {1:0.######} ", curx + x, cury + y);
					wasClosePath = false;
				}
				if (op[0] == 0)
				{
					curx = op[1];
					cury = op[2];
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"M {0:0.######} {1:0.######} ", curx + x, cury + y);
					wasClosePath = false;
				}
				// Unlike ToGraphicsPath, a line to the current point is still emitted.
				if (op[0] == 1)
				{
					curx = op[1];
					cury = op[2];
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"L {0:0.######} {1:0.######} ", curx + x, cury + y);
					wasClosePath = false;
				}
				if (op[0] == 2)
				{
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"C {0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######} ", 
						op[1] + x, op[2] + y, op[3] + x, op[4] + y, op[5] + x, op[6] + y);
					curx = op[5];
					cury = op[6];
					wasClosePath = false;
				}
				if (op[0] == 3)
				{
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"C {0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######} ", 
						curx + x, cury + y, op[1] + x, op[2] + y, op[3] + x, op[4] + y);
					curx = op[3];
					cury = op[4];
					wasClosePath = false;
				}
				if (op[0] == 4)
				{
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"C {0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######} ", 
						op[1] + x, op[2] + y, op[3] + x, op[4] + y, op[3] + x, op[4] + y);
					curx = op[3];
					cury = op[4];
					wasClosePath = false;
				}
				if (op[0] == 6)
				{
					double x1 = curx + 2 * (op[1]-curx) / 3;
					double y1 = cury + 2 * (op[2]-cury) / 3;
					double x2 = op[1] + 1 * (op[3]-op[1]) / 3;
					double y2 = op[2] + 1 * (op[4]-op[2]) / 3;
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"C {0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######} ", 
						x1 + x, y1 + y, x2 + x, y2 + y, op[3] + x, op[4] + y);
					curx = op[3];
					cury = op[4];
					wasClosePath = false;
				}
				if (op[0] == 7)
				{
					// Offsets accumulate before the checks, so the M written below lands at the
					// final point of a run of relative moves.
					curx += op[1];
					cury += op[2];
					if (op_i > 0)
					{
						double[] prevOp = (double[])items[op_i - 1];
						if (prevOp[0] != 7 && (!wasClosePath))
						{
							res.Append("z ");
							wasClosePath = true;
						}
					}
					if (op_i + 1 < items.Count)
					{
						double[] nextOp = (double[])items[op_i + 1];
						if (nextOp[0] != 7)
						{
							res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
								"M {0:0.######} {1:0.######} ", curx + x, cury + y);
							wasClosePath = false;
						}
					}
					else
					{
						// A relative move that ends the list still writes its M, since there is no
						// next item to trigger it.
						res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
							"M {0:0.######} {1:0.######} ", curx + x, cury + y);
						wasClosePath = false;
					}
				}
				if (op[0] == 8)
				{
					curx += op[1];
					cury += op[2];
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"L {0:0.######} {1:0.######} ", curx + x, cury + y);
					wasClosePath = false;
				}
				if (op[0] == 9)
				{
					// Same chained offsets as in ToGraphicsPath, written out as absolute C
					// coordinates.
					res.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, 
						"C {0:0.######} {1:0.######} {2:0.######} {3:0.######} {4:0.######} {5:0.######} ", 
						curx + op[1] + x, cury + op[2] + y, 
						curx + op[1] + op[3] + x, cury + op[2] + op[4] + y, 
						curx + op[1] + op[3] + op[5] + x, cury + op[2] + op[4] + op[6] + y);
					curx = curx + op[1] + op[3] + op[5];
					cury = cury + op[2] + op[4] + op[6];
					wasClosePath = false;
				}
			}
			return res.ToString();
		}

		public override string ToString()
		{
			return ToPathData(0, 0);
		}
	}
}
