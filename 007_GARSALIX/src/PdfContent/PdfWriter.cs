namespace PdfContent
{
	using System;
	using System.IO;
	using System.Text;
	using System.Globalization;
	using GARSALIX.Components.PDFView4NET.Graphics;
   /**	<summary>	PdfWriter contains common methods for writing PDF content stream operators.	</summary>*/
	internal class PdfWriter
	{
			/// <summary>
			/// Rotates (x, y) about (xOrigin, yOrigin) by angle degrees. The polar angle is taken
			/// with y negated (yOrigin - y), so a positive angle turns clockwise in y-up space.
			/// Example: origin (0,0), point (1,0), angle 90 gives arc 90, so the result is (0, -1).
			/// </summary>
			internal static void RotatePoint(double xOrigin, double yOrigin, double x, double y, 
			double angle, out double xRotate, out double yRotate)
		{
			// The out parameters are set first so they hold the input point before any maths runs.
			xRotate = x;
			yRotate = y;

			// Use Polar Coordinate System. 
			// Get the distance from the point to the origin
			double dis = System.Math.Sqrt((x - xOrigin) * (x - xOrigin) + (y - yOrigin) * (y - yOrigin));
			// Calc the polar angle
			double arc = System.Math.Atan2(yOrigin - y, x - xOrigin)* 180 / System.Math.PI  ;
			// Add the rotate angle
			arc = arc + angle;
			// Get the new X value
			xRotate = xOrigin + dis * System.Math.Cos(arc * System.Math.PI / 180);
			// Get the new Y value
			yRotate = yOrigin - dis * System.Math.Sin(arc * System.Math.PI / 180);
		}

		/// <summary>
		/// Emits cm operators that move the origin and flip y so later drawing can use top-down,
		/// y-down coordinates for the given page orientation. Only 0, ±90, ±180 and ±270 are
		/// matched; for any other value texta stays null and the final Write throws.
		/// </summary>
		internal static void WriteRotationMatrix(MemoryStream contentStream,double xOrigin,double yOrigin,double psngWidth,double psngHeight, int orientation)
		{
			byte[] texta = null;
			if(orientation == 0)
			{//no rotation
				StringBuilder toWrite = new StringBuilder();
				// For orientation 0 the translation uses psngHeight, not yOrigin, so the flip
				// below lands y = 0 on the top edge.
				toWrite.AppendFormat(CultureInfo.InvariantCulture,"1 0 0 1 {0:0.########} {1:0.########} cm\n",xOrigin,psngHeight);
				// Flips y after the translation; swapping the order would flip the translation
				// too.
				toWrite.Append("1 0 0 -1 0 0 cm\n");
				texta = System.Text.Encoding.ASCII.GetBytes(toWrite.ToString());
			}
			if(orientation == 90 || orientation == -270)
			{
				StringBuilder toWrite = new StringBuilder();
				toWrite.AppendFormat(CultureInfo.InvariantCulture,"1 0 0 1 {0:0.########} {1:0.########} cm\n",xOrigin,yOrigin);
				// Rotates by 90 degrees before flipping y, so the flip happens in the rotated
				// frame.
				toWrite.Append("0 1 -1 0 0 0 cm\n");
				toWrite.Append("1 0 0 -1 0 0 cm\n");
				texta = System.Text.Encoding.ASCII.GetBytes(toWrite.ToString());
			}
			if(orientation == 180 || orientation == -180)
			{
				StringBuilder toWrite = new StringBuilder();
				toWrite.AppendFormat(CultureInfo.InvariantCulture,"1 0 0 1 {0:0.########} {1:0.########} cm\n",psngWidth,yOrigin);
				// For 180 only x is mirrored and no y flip follows, unlike the other cases.
				toWrite.Append("-1 0 0 1 0 0 cm\n");
				texta = System.Text.Encoding.ASCII.GetBytes(toWrite.ToString());
			}
			if(orientation == 270 || orientation == -90)
			{
				StringBuilder toWrite = new StringBuilder();
				toWrite.AppendFormat(CultureInfo.InvariantCulture,"1 0 0 1 {0:0.########} {1:0.########} cm\n",psngWidth,psngHeight);
				// Rotates by -90 degrees, then flips y as in the 90 case.
				toWrite.Append("0 -1 1 0 0 0 cm\n");
				toWrite.Append("1 0 0 -1 0 0 cm\n");
				texta = System.Text.Encoding.ASCII.GetBytes(toWrite.ToString());
			}
			contentStream.Write(texta,0,texta.Length);
		}
		/**	<summary>	Set line width.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="width">		line width </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteLineWidth(MemoryStream contentStream,double width)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			// Numbers use the invariant culture so a comma decimal separator never reaches the
			// content stream. The "0.########" format keeps at most 8 decimals and no exponent.
			string toWrite = string.Format(inv,"{0:0.########} w\n",width);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Set line cap style.	</summary>
		    <param name="contentStream">	Stream to write  </param>
			<param name="cap">	line cap style  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteLineCap(MemoryStream contentStream,LineCapStyle cap)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			// The enum's integer value is written straight as the J operand, so LineCapStyle
			// values must match the PDF cap codes.
			string toWrite = string.Format(inv,"{0} J\n",(int)cap);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Set join style.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="join">		join style </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteLineJoin(MemoryStream contentStream,LineJoinStyle join)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			// The enum's integer value is written as the j operand, so LineJoinStyle values must
			// match the PDF join codes.
			string toWrite = string.Format(inv,"{0} j\n",(int)join);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Set line dash style.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="dashArray">		line dash array </param> 
		    <param name="dashPhase">		line dash phase </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteDashPattern(MemoryStream contentStream,double[] dashArray,double dashPhase)
		{
			byte[] texta = null;
			// A null array writes "[] 0 d", a solid line. An empty array writes "[] phase d",
			// which is also solid but keeps the phase.
			if(dashArray == null)
				texta = System.Text.Encoding.ASCII.GetBytes("[] 0 d\n");
			else
			{
				StringBuilder toWrite = new StringBuilder();
				toWrite.Append("[");
				for(int i=0;i<dashArray.Length;i++)
					toWrite.AppendFormat(CultureInfo.InvariantCulture,"{0:0.########} ",dashArray[i]);
				toWrite.AppendFormat(CultureInfo.InvariantCulture,"] {0:0.########} d\n",dashPhase);
				texta = System.Text.Encoding.ASCII.GetBytes(toWrite.ToString());
			}
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for concat.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="m11">				m11 value  </param>
		    <param name="m12">				m12 value  </param>
		    <param name="m21">				m21 value  </param>
		    <param name="m22">				m22 value  </param>
		    <param name="dx">				dx value   </param>
		    <param name="dy">				dy value   </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteTransformMatrix(MemoryStream contentStream,double m11,double m12,double m21,double m22,double dx, double dy)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0:0.########} {1:0.########} {2:0.########} {3:0.########} {4:0.########} {5:0.########} cm\n",m11,m12,m21,m22,dx,dy));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code clip operator.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteClipNoPaint(MemoryStream contentStream)
		{
			// W and n together set the current path as the clip without painting it. The path must
			// already be built.
			byte[] texta = System.Text.Encoding.ASCII.GetBytes("W\nn\n");
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for path stroke color space.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="col">				pdf color  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteStrokeColorSpace(MemoryStream contentStream,PDFColor col)
		{
			// Writes the colour space resource name as given, so it must already be a PDF name
			// token including its leading slash.
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0} CS\n",col.GetColorSpaceResource().Name));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for path fill color space.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="col">				pdf path fill color </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillColorSpace(MemoryStream contentStream,PDFColor col)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0} cs\n",col.GetColorSpaceResource().Name));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for path stroke color.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="col">				pdf color  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteStrokeColorValue(MemoryStream contentStream,PDFColor col)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0}\n",col.GetStrokeOperator()));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for fill color space value.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="col">				pdf fill color </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillColorValue(MemoryStream contentStream,PDFColor col)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0}\n",col.GetFillOperator()));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for stroke.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteStrokePath(MemoryStream contentStream)
		{
			// These bytes are "S\n", which strokes the path.
			byte[] texta = {0x53,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for fill with non zero winding.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillPath(MemoryStream contentStream)
		{
			// These bytes are "f\n", which fills using the nonzero winding rule.
			byte[] texta = {0x66,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for fill even odd rule.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillEvenOddPath(MemoryStream contentStream)
		{
			// These bytes are "f*\n", which fills using the even-odd rule.
			byte[] texta = {0x66,0x2a,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for fill with non zero winding and stroke.	</summary>
		    <param name="contentStream">	Stream to write.	  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillAndStrokePath(MemoryStream contentStream)
		{
			// These bytes are "B\n", which fills with nonzero winding and then strokes.
			byte[] texta = {0x42,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for fill even odd rule and stroke.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFillEvenOddAndStrokePath(MemoryStream contentStream)
		{
			// These bytes are "B*\n", which fills with even-odd and then strokes.
			byte[] texta = {0x42,0x2a,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for close path.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteClosePath(MemoryStream contentStream)
		{
			// These bytes are "h\n", which closes the subpath.
			byte[] texta = {0x68,0x0a};
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for move to point.	</summary>
		    <param name="contentStream">	Stream to write.  </param> 
		    <param name="x">				x coordinate of point  </param>
		    <param name="y">				y coordinate of point  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteMoveTo(MemoryStream contentStream,double x,double y)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0:0.########} {1:0.########} m\n",x,y));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for line to point.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="x">				x coordinate of point  </param>
		    <param name="y">				y coordinate of point  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteLineTo(MemoryStream contentStream,double x,double y)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0:0.########} {1:0.########} l\n",x,y));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for curve to point.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="x1">		X1 value  </param>
		    <param name="y1">		Y1 value   </param>
		    <param name="x2">		X2 value   </param>
		    <param name="y2">		Y2 value   </param>
		    <param name="x3">		X3 value   </param>
		    <param name="y3">		Y3 value   </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteCurveTo(MemoryStream contentStream,double x1,double y1,double x2,double y2,double x3,double y3)
		{
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,"{0:0.########} {1:0.########} {2:0.########} {3:0.########} {4:0.########} {5:0.########} c\n",x1,y1,x2,y2,x3,y3));
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for line.	</summary>
		    <param name="contentStream">	Stream to write  </param>
		    <param name="x1">		x coordinate of point 1  </param> 
		    <param name="y1">		y coordinate of point 1  </param>
		    <param name="x2">		x coordinate of point 2  </param>
		    <param name="y2">		y coordinate of point 2  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteLine(MemoryStream contentStream,double x1,double y1,double x2,double y2)
		{

			// Only builds the path; the caller must stroke it.
			WriteMoveTo(contentStream,x1,y1);
			WriteLineTo(contentStream,x2,y2);
		}

		/**	<summary>	Write PDF code for rectangle.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="x">			x coordinate  </param> 
		    <param name="y">			y coordinate  </param>
		    <param name="width">		width of rectangle  </param>
		    <param name="height">		height of rectangle  </param>
		    <param name="rot">			rotate angle  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteRotatedRectangle(MemoryStream contentStream,double x,double y,double width,double height,double rot)
		{
			double xRot1,yRot1,xRot2,yRot2,xRot3,yRot3;
			// All corners are rotated about (x, y), so that corner stays fixed and is written
			// unrotated.
			RotatePoint(x,y,x+width,y,rot,out xRot1,out yRot1);
			RotatePoint(x,y,x+width,y+height,rot,out xRot2,out yRot2);
			RotatePoint(x,y,x,y+height,rot,out xRot3,out yRot3);
			WriteMoveTo(contentStream,x,y);
			WriteLineTo(contentStream,xRot1,yRot1);
			WriteLineTo(contentStream,xRot2,yRot2);
			WriteLineTo(contentStream,xRot3,yRot3);
			WriteClosePath(contentStream);
		}

		/**	<summary>	Write PDF code for polygon.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="points">			border points  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WritePolyline(MemoryStream contentStream,double[] points)
		{
			// points holds flat x,y pairs. It needs at least two values and an even length, or
			// indexing throws. The shape is always closed, so the result is a polygon.
			WriteMoveTo(contentStream,points[0],points[1]);
			for(int i=2;i<points.Length;i+=2)
				WriteLineTo(contentStream,points[i],points[i+1]);
			WriteClosePath(contentStream);
		}

		/**	<summary>	Write PDF code for ellipse.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="x">				x coordinate of rectangle containing ellipse  </param>
		    <param name="y">				y coordinate of rectangle containing ellipse  </param>
		    <param name="width">			width of rectangle containing ellipse  </param>
		    <param name="height">			height of rectangle containing ellipse  </param>
		    <param name="rot">				rotate angle  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteEllipse(MemoryStream contentStream,double x,double y,double width,double height,double rot)
		{
			// 0.5523 is the usual cubic Bézier factor for a quarter circle: a control point sits
			// 0.5523 × radius from the on-curve point. The points run from the right middle
			// through the top, left and bottom, four curves of three points each.
			double cval = 0.5523;
			double rx = width/2;	//rectangle half width
			double ry = height/2;	//rectangle half height
			double tmpX; double tmpY;
			double[][]  points = new double[12][];
			for(int i=0;i<points.Length;i++)
				points[i] = new double[2];

			points[0][0] = x + width; points[0][1]= y + ry;
			points[1][0] = x + width; points[1][1]= y + ry + cval*ry;
			points[2][0] = x + cval*rx + rx;	points[2][1] = y + height;
			points[3][0] = x + rx; points[3][1]= y + height;
			
			points[4][0] = x + rx - cval*rx; points[4][1]= y + height;
			points[5][0] = x; points[5][1]= y + ry + cval*ry;
			points[6][0] = x; points[6][1]= y + ry;
	
			points[7][0] = x; points[7][1]= y + ry - cval*ry;
			points[8][0] = x + rx - cval*rx; points[8][1]=y; 
			points[9][0] = x+rx; points[9][1]= y;
			points[10][0] = x + rx + cval*rx; points[10][1]= y;
			points[11][0] = x + width; points[11][1] = y + ry - cval*ry;
			
			//Rotate the points
			for(int i=0;i<points.Length;i++)
			{
				// Rotation is about the bounding-box corner (x, y), not the centre, so a rotated
				// ellipse also moves.
				RotatePoint(x,y,points[i][0],points[i][1],rot,out tmpX,out tmpY);
				points[i][0] = tmpX; points[i][1] =tmpY;
			}
	
			// Point 0 is both the start and the end of the last curve, which closes the shape
			// without an h operator.
			WriteMoveTo(contentStream,points[0][0],points[0][1]);
			WriteCurveTo(contentStream,points[1][0],
				points[1][1],
				points[2][0],
				points[2][1],
				points[3][0],
				points[3][1]);
			
			WriteCurveTo(contentStream,points[4][0],
				points[4][1],
				points[5][0],
				points[5][1],
				points[6][0],
				points[6][1]);
			
			WriteCurveTo(contentStream,points[7][0],
				points[7][1],
				points[8][0],
				points[8][1],
				points[9][0],
				points[9][1]);
			
			WriteCurveTo(contentStream,points[10][0],
				points[10][1],
				points[11][0],
				points[11][1],
				points[0][0],
				points[0][1]);
		}

		/**	<summary>	Write PDF code for arc.	</summary>
		    <param name="contentStream">	Stream to write.	  </param> 
		    <param name="x">			x coordinate  </param> 
		    <param name="y">			y coordinate  </param> 
		    <param name="width">		width of ellispe containing arc  </param>
		    <param name="height">		height of ellispe containing arc  </param>
		    <param name="startAngle">	start angle  </param>
		    <param name="extent">		extent angle  </param>
		    <param name="action">		0 for path, 1 for pie, 2 for closed arc  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteArc(MemoryStream contentStream,double x,double y,double width,double height, double startAngle, double extent,int action)
		{
			double fragAngle;
			int Nfrag;
			// Bézier arcs lose accuracy past 90 degrees, so the extent is split into Nfrag equal
			// parts. Example: an extent of 200 gives 3 parts of 66.67 degrees. A negative extent
			// keeps its sign in fragAngle.
			if(System.Math.Abs(extent)<=90.0)
			{
				fragAngle = extent;
				Nfrag = 1;
			}
			else
			{
				Nfrag = (int)System.Math.Ceiling(System.Math.Abs(extent)/90.0);
				fragAngle = extent / Nfrag;
			}
			
			double rx = x+width/2;
			double ry = y+height/2;
			double wid = width/2;
			double hei = height/2;

			// halfAng is half of one part, in radians. a = 4/3·(1−cos h)/sin h is the
			// control-handle length for a unit circle. Example: a 90° part gives a ≈ 0.5523.
			// Values are rounded through float. An extent of 0 gives sin 0 = 0, so a is set to 0.
			double halfAng = (float)(fragAngle * System.Math.PI/360.0);
			double a = halfAng == 0 ? 0 : (float)System.Math.Abs(4/3.0*(1-System.Math.Cos(halfAng))/System.Math.Sin(halfAng));
			bool firstPoint = true;
			for (int idx = 0; idx < Nfrag; idx++)
			{
				double alpha1 =(float)((startAngle+idx*fragAngle)*System.Math.PI/180);
				double alpha2 =(float)((startAngle+(idx+1)*fragAngle)*System.Math.PI/180);
				double cosAlpha1 =(float)System.Math.Cos(alpha1);
				double cosAlpha2 =(float)System.Math.Cos(alpha2);
				double sinAlpha1 =(float)System.Math.Sin(alpha1);
				double sinAlpha2 =(float)System.Math.Sin(alpha2);

				double []points;
				// The handle direction follows the sweep direction, so the sign terms swap for
				// negative parts. y is subtracted, so angles run counter-clockwise in y-down
				// space.
				if(fragAngle>0)
				{
					double[] tmp = {rx+wid*cosAlpha1,ry-hei*sinAlpha1,
									rx+wid*(cosAlpha1-a*sinAlpha1),ry-hei*(sinAlpha1+a*cosAlpha1),
									rx+wid*(cosAlpha2+a*sinAlpha2),ry-hei*(sinAlpha2-a*cosAlpha2),
									rx+wid*cosAlpha2,ry-hei*sinAlpha2};
					points =tmp;
				}
				else
				{
					double[] tmp = {rx+wid*cosAlpha1,ry-hei*sinAlpha1,
									rx+wid*(cosAlpha1+a*sinAlpha1),ry-hei*(sinAlpha1-a*cosAlpha1),
									rx+wid*(cosAlpha2-a*sinAlpha2),ry-hei*(sinAlpha2+a*cosAlpha2),
									rx+wid*(cosAlpha2),ry-hei*(sinAlpha2)};
					points =tmp;
				}

				// The start point is written only once; later parts continue from the previous end
				// point.
				if(firstPoint == true)
				{
					switch(action)
					{
						case 0:	//path
						case 2: //drawpath
							WriteMoveTo(contentStream,points[0],points[1]);
							break;
						case 1: //pie
							// A pie starts at the centre and draws a line to the arc start, so the
							// closing h draws the second radius.
							WriteMoveTo(contentStream,rx,ry);
							WriteLineTo(contentStream,points[0],points[1]);
							break;
						default:
							break;
					}
					firstPoint = false;
				}
				WriteCurveTo(contentStream,points[2],points[3],points[4],points[5],points[6],points[7]);
			}
			// Action 0 leaves the path open; 1 and 2 close it back to the first point.
			if(action==1 || action==2)	//pie || drawarc
				WriteClosePath(contentStream);
		}
		/**	<summary>	Write PDF code for image.	</summary>
		    <param name="contentStream">	Stream to write  </param>
		    <param name="nameRef">		image reference name  </param> 
		    <param name="x">			x coordinate  </param>
		    <param name="y">			y coordinate  </param>
		    <param name="width">		image width  </param>
		    <param name="height">		image height  </param>
		    <param name="rot">			rotate angle  </param>
		    <param name="scaleWidth">	horizontal scalling factor  </param> 
		    <param name="scaleHeight">	vertical scalling factor  </param> 
		    <param name="pictHRes">		horizontal direction  </param> 
		    <param name="pictVRes">		vertical direction  </param> 
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteImage(MemoryStream contentStream,string nameRef,double x,
			double y,double width,double height,double rot,double scaleWidth,double scaleHeight,int pictHRes,int pictVRes)
		{
			// The names cosVal and sinVal hold sine and cosine the other way round. The matrix
			// below depends on this swap, so renaming them means reordering the operands too.
			rot = -rot;	//reverse the rotate angle
			double cosVal = System.Math.Sin(System.Math.PI*rot/180);
			double sinVal = System.Math.Cos(System.Math.PI*rot/180);
			double xCoord =  x - height*cosVal;
			double yCoord = y + height*sinVal;
			double retx = 0; double rety = 0; 
			// pictHRes and pictVRes act as flags here (-1) and as scale factors in the second cm.
			// The matched case chooses which rotated corner becomes the placement origin. With
			// neither set to -1, the default origin (x − height·cosVal, y + height·sinVal) is
			// used.
			if(pictHRes == -1 && pictVRes == -1)
			{
				RotatePoint(x,y,x+width,y,-rot,out retx,out rety);
				xCoord=retx;
				yCoord=rety;
			}

			else if(pictHRes == -1)
			{
				xCoord=x;
				yCoord=y;
			}
			else if(pictVRes == -1)
			{
				RotatePoint(x,y,x+width,y+height,-rot,out retx,out rety);
				xCoord=retx;
				yCoord=rety;
			}
			// q/Q keep the two cm operators local to the Do call. The second cm scales by
			// scaleWidth·pictVRes and −scaleHeight·pictHRes; the negative height flips the image
			// back into the y-down page space.
			string toWrite = string.Format(CultureInfo.InvariantCulture,"q\n{0:0.########} {1:0.########} {2:0.########} {3:0.########} {4:0.########} {5:0.########} cm\n{6:0.########} 0 0 {7:0.########} 0 0 cm\n{8} Do\nQ\n",sinVal,cosVal,-cosVal,sinVal,xCoord,yCoord,scaleWidth*pictVRes,-scaleHeight*pictHRes,nameRef);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Write PDF code for text.	</summary>
		    <param name="contentStream">	Stream to write  </param>
		    <param name="name">		name(reference) of the embedded font instance </param> 
		    <param name="fontSize">	font size  </param>
		    <param name="text">		byte array of the text string  </param>
		    <param name="mode">		text rendering mode  </param>
		    <param name="rot">		rotate angle  </param>
		    <returns>	Nothing  </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteText(MemoryStream contentStream,byte[] text,string name,double fontSize, int mode, double x,double y, double rot)
		{
			// The order BT, Tf, TJ, ET is required: Tf must come inside the text object and before
			// any text is shown.
			WriteTextBegin(contentStream, mode, x, y,rot);
			WriteFontSelection(contentStream, name, fontSize);
			WriteTextArray(contentStream, text);
			WriteTextEnd(contentStream);
		}
		/**	<summary>	Inserts the commands needed to start text.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="mode">		The text rendering mode.</param> 
		    <param name="x">		x coordinate of text  </param> 
		    <param name="y">		y coordinate of text  </param> 
		    <param name="rot">		rotate angle  </param> 
		    <returns>	Nothing </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteTextBegin(MemoryStream contentStream, int mode, double x, double y,double rot)
		{
			rot = -rot;
			double cosVal = System.Math.Sin(System.Math.PI*rot/180);
			double sinVal = System.Math.Cos(System.Math.PI*rot/180);
			// As in WriteImage, the variable names are swapped. At rot 0 this writes "0 1 1 0 x y
			// Tm", whose second row is (1, 0).
			string toWrite = string.Format(CultureInfo.InvariantCulture,"BT\n{0:0.########} {1:0.########} {2:0.########} {3:0.########} {4:0.########} {5:0.########} Tm\n{6} Tr\n",sinVal,cosVal,cosVal,-sinVal,x,y,mode);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Insert the TJ commands needed to do text.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="text">		The text to be shown  </param> 
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		internal static void WriteTextArray(MemoryStream contentStream,byte[] text)
		{
			// text is written as raw bytes between [ and ] TJ, so it must already be TJ array
			// syntax such as "(abc)" or "<0041>" with any escaping done.
			byte[] texta = {0x5B}; //open bracket [ 
			contentStream.Write(texta,0,texta.Length);

			//font
			contentStream.Write(text,0,text.Length);

			texta = new byte[]{0x5D,0x20,0x54,0x4A,0x0a};//close bracket ] + TJ + return
			contentStream.Write(texta,0,texta.Length);
		}

		/**	<summary>	Insert the commands needed to specify the font to be used.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <param name="name">		The (istance) name of the font.  </param> 
		    <param name="size">		The size of the font.  </param> 
		    <returns>	Nothing  </returns>
		    <remarks>	Nothing </remarks>*/
		internal static void WriteFontSelection(MemoryStream contentStream, string name, double size)
		{
			// name is written as given, so it must include the leading slash of a font resource
			// name.
			string toWrite = string.Format(CultureInfo.InvariantCulture,"{0} {1:0.########} Tf\n",name,size);
			byte[] texta = System.Text.Encoding.ASCII.GetBytes(toWrite);
			contentStream.Write(texta,0,texta.Length);
		}
		/**	<summary>	Insert the commands needed to end text.	</summary>
		    <param name="contentStream">	Stream to write  </param> 
		    <returns>	Nothing </returns> 
		    <remarks>	Nothing </remarks>*/
		internal static void WriteTextEnd(MemoryStream contentStream)
		{
			// Must follow every WriteTextBegin; BT and ET do not nest.
			byte[] texta = System.Text.Encoding.ASCII.GetBytes("ET\n");
			contentStream.Write(texta,0,texta.Length);
		}

	}
}
