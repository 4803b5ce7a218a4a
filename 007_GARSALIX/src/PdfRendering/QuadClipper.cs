using System;
using GARSALIX.Components.PDFView4NET;

namespace PdfRendering
{
	/// <summary>
	/// This class, added to calculate ClipRect for pattern
	/// </summary>
	internal class QuadClipper
	{
		private QuadClipper(){}

		// Calculate point coordinates on shape border (rectangle) by two points
		internal static PDFPoint[] GetClippedQuad(PDFPoint m_startPoint, PDFPoint m_endPoint, PDFMatrix matrix )
		{
			PDFPoint[] updatedPoints=null;

			PDFPoint[] test=m_PointsPartsOfRectWidthSameAngle(matrix);
			PDFPoint[] borderPoints= {m_startPoint,m_endPoint};
			PDFPoint[] validPoints=m_ReturnTwoBorderPoints(borderPoints, test);

			// An empty result means the quad lies completely outside the box.
			if(validPoints.Length>0)
                updatedPoints=m_UpdatePointsAccordingToRotation(validPoints,matrix);
       	        
			return updatedPoints;
		}
		
		// Returns the unit square [0,0] [1,0] [1,1] [0,1] transformed by the matrix
		private static PDFPoint[] m_PointsPartsOfRectWidthSameAngle(PDFMatrix mt)
		{
			PDFPoint[] rect_point=new PDFPoint[4];
            
			rect_point[0]=new PDFPoint(0,0);
			rect_point[1]=new PDFPoint(1,0);
			rect_point[2]=new PDFPoint(1,1);
			rect_point[3]=new PDFPoint(0,1);

			for(Int32 i=0;i<rect_point.Length;i++)
				rect_point[i]=mt.TransformPoint(rect_point[i].X, rect_point[i].Y);

			return rect_point;
		}

		// Returns the bounding rectangle of the points taken in the rotated frame of the matrix
		private static PDFPoint[] m_UpdatePointsAccordingToRotation(PDFPoint[] points, PDFMatrix matrix)
		{
			PDFPoint return_central_point;
			return_central_point=m_CentralRectPoint(points);
			Double angle=matrix.GetRotationAngle();

			PDFMatrix pt1=new PDFMatrix();
			pt1.Translate( -return_central_point.X,-return_central_point.Y);
			pt1.Rotate(360-angle);
			pt1.TransformPoints(points);

			// These bounds assume that coordinates stay within ±999999.
			Double xmin=999999;
			Double ymin=999999;
			Double xmax=-999999;
			Double ymax=-999999;

			for(Int32 i=0;i<points.Length;i++)
			{
				if(xmin>points[i].X) xmin=points[i].X;
				if(ymin>points[i].Y) ymin=points[i].Y;
				if(xmax<points[i].X) xmax=points[i].X;
				if(ymax<points[i].Y) ymax=points[i].Y;
			}
            
			points=new PDFPoint[]
							 {
								 new PDFPoint(xmin,ymin),new PDFPoint(xmax,ymin),new PDFPoint(xmax,ymax),new PDFPoint(xmin,ymax)
							 };

			PDFMatrix pt2=new PDFMatrix();
			pt2.Rotate(angle);
			pt2.Translate(return_central_point.X,return_central_point.Y);
			pt2.TransformPoints(points);

			return points;
		}
		
		private static PDFPoint m_CentralRectPoint(PDFPoint[] source)
		{
			var returnPoint=new PDFPoint(0,0);
            
			for(Int32 i=0;i<source.Length;i++)
			{
				returnPoint.X=returnPoint.X+source[i].X;
				returnPoint.Y=returnPoint.Y+source[i].Y;
			}
			// An empty array divides by zero here. GetClippedQuad only calls this with at least
			// one point.
			returnPoint.X=returnPoint.X/source.Length;
			returnPoint.Y=returnPoint.Y/source.Length;

			return returnPoint;
		}

		//Getting two points by coordinates
        
		private static PDFPoint[] m_ReturnTwoBorderPoints(PDFPoint[] points, PDFPoint[] rect)
		{
			// Now we have two points.
			// We can look lists of points which cross line equation Y=Yb
			var firstList=m_SubListTopOfBottom_LS(points[1].Y, new System.Collections.Generic.List<PDFPoint>(rect));


			// We can look lists of points which cross line equation X=Xr
			var secondList=m_SubListRightOfLeft_LE(points[1].X, firstList);

			// We can look lists of points which cross line equation Y=Yt
			var thirdList=m_SubListBottomOfTop_LS(points[0].Y, secondList);
            
			// We can look lists of points which cross line equation X=Xl
			var fourthList=m_SubListLeftOfRight_LE(points[0].X, thirdList);

			return fourthList.ToArray();
		}

		// Below we look on four methods which not differ from above.
		//The difference is: We checking line equation (Yb, Xr, Yt, Xl) and our start/end points. 
		private static System.Collections.Generic.List<PDFPoint> m_SubListTopOfBottom_LS(double xb, System.Collections.Generic.List<PDFPoint> shullbelen)
		{
            var newis=new System.Collections.Generic.List<PDFPoint>();
            
			for(Int32 i=0;i<shullbelen.Count;i++)
			{
				PDFPoint first=shullbelen[i];
				PDFPoint second=(i==shullbelen.Count-1)?shullbelen[0]:shullbelen[i+1];
                
				if(first.Y<=xb)newis.Add(first);

				// An edge adds a crossing point only when it strictly crosses the line. Vertical
				// edges are handled directly to avoid a zero in the slope.
				if((first.Y < xb && second.Y > xb) || (first.Y > xb && second.Y < xb))
					if(first.X==second.X)
						newis.Add(new PDFPoint(first.X,xb));
					else
					{
						// I newd determine line equation
						PDFPoint temp=m_KNearY(xb, first, second);
						newis.Add(temp);
					}
			}
            
			return newis;
		}
        
		private static System.Collections.Generic.List<PDFPoint> m_SubListRightOfLeft_LE(Double xb, System.Collections.Generic.List<PDFPoint> shullbelen)
		{
			var newis=new System.Collections.Generic.List<PDFPoint>();
             
			for(Int32 i=0;i<shullbelen.Count;i++)
			{
				PDFPoint first=shullbelen[i];
				PDFPoint second=(i==shullbelen.Count-1)?shullbelen[0]:shullbelen[i+1];

				if(first.X<=xb)newis.Add(first);

				// Horizontal edges are handled directly, because with a slope of 0 the line
				// equation cannot be solved for the crossing.
				if((first.X < xb && second.X > xb) || (first.X > xb && second.X < xb))
					if(first.Y==second.Y)
						newis.Add(new PDFPoint(xb,first.Y));
					else
					{
						// I newd determine line equation
						PDFPoint temp=m_KNearX(xb, first, second);
						newis.Add(temp);
					}
			}
			return newis;
		}
		
		private static System.Collections.Generic.List<PDFPoint> m_SubListBottomOfTop_LS(double xb, System.Collections.Generic.List<PDFPoint> shullbelen)
		{
			var newis=new System.Collections.Generic.List<PDFPoint>();
			for(Int32 i=0;i<shullbelen.Count;i++)
			{
				PDFPoint first=shullbelen[i];
				PDFPoint second=(i==shullbelen.Count-1)?shullbelen[0]:shullbelen[i+1];

				if(first.Y>=xb)newis.Add(first);

				if((first.Y > xb && second.Y < xb) || (first.Y < xb && second.Y > xb))
					if(first.X==second.X)
						newis.Add(new PDFPoint(first.X,xb));
					else
					{
						// I newd determine line equation
						PDFPoint temp=m_KNearY(xb,first,second);
						newis.Add(temp);
					}
			}
            
			return newis;
		}
		
		private static System.Collections.Generic.List<PDFPoint> m_SubListLeftOfRight_LE(Double xb, System.Collections.Generic.List<PDFPoint> shullbelen)
		{
			System.Collections.Generic.List<PDFPoint> newis=new System.Collections.Generic.List<PDFPoint>();
             
			for(Int32 i=0;i<shullbelen.Count;i++)
			{
				PDFPoint first=shullbelen[i];
				PDFPoint second=(i==shullbelen.Count-1)?shullbelen[0]:shullbelen[i+1];
                
				if(first.X>=xb)newis.Add(first);

				if((first.X < xb && second.X > xb) || (first.X > xb && second.X < xb))
					if(first.Y==second.Y)
						newis.Add(new PDFPoint(xb,first.Y));
					else
					{
						PDFPoint temp=m_KNearX(xb, first, second);
						newis.Add(temp);
					}
			}
			return newis;
		}

		// Point of the line through pt1 and pt2 where X=xb
		private static PDFPoint m_KNearX(Double xb, PDFPoint pt1, PDFPoint pt2)
		{
            
			Double k;
			Double b;
			m_HelperMethodForLine_Ls(pt1, pt2, out k, out b);
            
			// Y=Kx+b. We have X=xb and Y
			PDFPoint p=new PDFPoint();
			p.X=xb;
			p.Y=(Double)k*xb+b;
      
			return p;
		}

		// Point of the line through pt1 and pt2 where Y=xb
        private static PDFPoint m_KNearY(Double xb, PDFPoint pt1, PDFPoint pt2)
		{
			Double k;
			Double b;
			m_HelperMethodForLine_Ls(pt1, pt2, out k, out b);

			// Y=Kx+b. We have X and Y=xb. So x=Y-b/k
			PDFPoint p=new PDFPoint();
			// The slope is never 0 here, because the callers only reach this when the two Y values
			// differ.
			p.X=(xb-b)/k;
			p.Y=xb;
      
			return p;
		}

		
		// This is The helper method, which determine the line equation
		private static void m_HelperMethodForLine_Ls(PDFPoint pt1, PDFPoint pt2, out Double a, out Double b)
		{
			a=(pt2.Y-pt1.Y)/(pt2.X-pt1.X);
			b=(pt1.Y*pt2.X-pt2.Y*pt1.X)/(pt2.X-pt1.X);
		}
	}
}
