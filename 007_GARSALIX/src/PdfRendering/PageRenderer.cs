using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using GARSALIX.Components.PDFView4NET;
using Scales;
using ViewerRendering;

namespace PdfRendering
{
	/// <summary>
	/// Draws the operators of a page onto a graphics surface.
	/// </summary>
	internal partial class PageRenderer : IDisposable
	{
		#region Fields

		private bool m_downscaleLargeImages;
		private List<OperatorContext> m_drawables;
		private bool m_blendDisabled;
		private bool m_renderOption;
		private Graphics m_graphics;
		private Bitmap m_bmpDrawing;
		private Stack<GraphicsState> m_graphicsStack;
		private PDFPoint m_leftBottom;
		private PDFPoint m_rightTop;
		private bool m_takenMemoryRelease;
		internal volatile bool cancelRequested;
		internal volatile bool isRendering;

		#endregion

		#region Events

		internal event EventHandler<EventArgs> Completed;
		internal event EventHandler<EventArgs> Progress;
		internal event EventHandler<PageRenderingEventArgs> ErrorOccurred;

		#endregion

		public PageRenderer(List<OperatorContext> operators, double width, double height, bool blendDisabled, bool renderOption)
		{
			m_renderOption = renderOption;
			m_blendDisabled = blendDisabled;
			m_drawables = operators;
			m_graphicsStack = new Stack<GraphicsState>();
		}

		internal bool DownscaleLargeImages
		{
			set { m_downscaleLargeImages = value; }
		}

		#region Methods

		public void Dispose()
		{
			if(!m_takenMemoryRelease)
			{
				m_takenMemoryRelease=true;
			}
		}

		internal void RaiseError(ErrorCode code, string message)
		{
			if(this.ErrorOccurred!=null)
				this.ErrorOccurred(this, new PageRenderingEventArgs(-1, code, message));
		}

		// Single threaded rendering
		internal void Render(Graphics graphics, double left, double top, double right, double bottom)
		{
			m_graphics=graphics;
			m_leftBottom = new PDFPoint(left,top);
			m_rightTop = new PDFPoint(right, bottom);

			// Go through all the operators defined for the PDF page.
			for(var i=0;i<m_drawables.Count;i++)
				Draw(m_drawables[i]);
		}

		internal void BeginRender(double left, double top, double right, double bottom, int pageRotation, Bitmap bmpDrawing)
		{
			// A render already running is cancelled first and its worker must finish before this
			// one starts, because both would share m_graphics and m_bmpDrawing.
			if (isRendering)
			{
				cancelRequested = true;
				
				// This spins until RenderLoop clears isRendering in its cleanup. Both flags are
				// volatile so each thread sees the other's writes.
				while (isRendering)
				{ }
				
				// The flag is cleared here too, so the new worker does not stop straight away.
				cancelRequested = false;
			}
           
			m_leftBottom = new PDFPoint(left, top);
			m_rightTop = new PDFPoint(right, bottom);
			
			// The renderer owns this Graphics and the bitmap from now on; RenderLoop disposes both
			// when it ends.
			m_graphics=Graphics.FromImage(bmpDrawing);
			m_graphics.Clear(Color.White);
			m_graphics.SmoothingMode=SmoothingMode.AntiAlias;
			m_graphics.PixelOffsetMode=PixelOffsetMode.HighQuality;
			// Points are used so one page unit matches one PDF unit (1/72 inch).
			m_graphics.PageUnit=GraphicsUnit.Point;
			
			PageGeometry.ApplyPageRotation(left, top, right, bottom, pageRotation, m_graphics);
          
			m_bmpDrawing=bmpDrawing;
			// This is set before the thread starts, so a second BeginRender call made right away
			// already sees a render in progress.
			isRendering = true;

			Thread bmpDrawingThread=new Thread(new ThreadStart(this.RenderLoop));
			bmpDrawingThread.Start();
		}
 
		// Executing process in separate thread 
		internal void RenderLoop()
		{
			bool processKilled = false;
			try
			{
				// This index lives outside the loop, so operators already drawn are not drawn
				// again after a wait.
				int i = 0;
          
				while(true)
				{
					// need to get count each time in case more operators are added
					int count = m_drawables.Count; 
              
					bool finished = false; // the end marker of the page was reached
					for(; i < count; i++)
					{
						// Operator.None is the end-of-page marker. Operators after it are never
						// drawn.
						if (m_drawables[i].Operator == Operator.None)
						{
							finished = true;
							break;
						}

						// rendering operation was stopped by user
						if(cancelRequested)
						{
							processKilled = true;
							break;
						}

						Draw(m_drawables[i]);
            
						// Progress is raised once every 1000 operators, at indexes 1000, 2000 and
						// so on, never at index 0.
						if(i > 0 && i % 1000 == 0)
						{
							if(this.Progress!=null && !cancelRequested)
								this.Progress(this, EventArgs.Empty);
						}
					}

					// we are done drawing this page
					if (finished)
						break; 

					if(cancelRequested)
					{
						processKilled = true;
						break;
					}
              
					// wait for more operators
					Thread.Sleep(50);
				}
			}
			catch(Exception ex)
			{
				// Any exception ends the render. It is reported as ErrorCode.Unknown and the
				// cleanup below still runs.
				RaiseError(ErrorCode.Unknown, ex.Message);
			}

			// release resources
			m_graphics.Dispose();
			// The Graphics is disposed before the bitmap it draws on.
			m_graphics=null; 
			m_bmpDrawing.Dispose(); 
			m_bmpDrawing=null;
                  
			// reset state
			isRendering = false;
			cancelRequested = false;
        
			// Notify that we finished drawing the page, unless the process was killed
			if(!processKilled && this.Completed!=null)
				this.Completed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sends one operator to its handler. Operators not listed here are ignored.
		/// </summary>
		private void Draw(OperatorContext op)
		{
			switch(op.Operator)
			{
				case Operator.SaveState:
					_PDFPushState();
					break;
				case Operator.RestoreState:
					_PDFPopState();
					break;
				case Operator.Stroke:
					_PDFDrawPath(op as PathOperation);
					break;
				case Operator.CloseStroke:
					_PDFDrawStroke(op as PathOperation);
					break;
				case Operator.Fill:
					_PDFDrawFill(op as PathOperation);
					break;
				case Operator.FillEvenOdd:
					_PDFDrawFillEvenOdd(op as PathOperation);
					break;
				case Operator.FillStroke:
					_PDFDrawFillStroke(op as PathOperation);
					break;
				case Operator.CloseFillStroke:
					_PDFDrawCloseFillStroke(op as PathOperation);
					break;
				case Operator.FillStrokeEvenOdd:
					_PDFDrawFillEvenOddStroke(op as PathOperation);
					break;
				case Operator.CloseFillStrokeEvenOdd:
					_PDFDrawCloseFillEvenOddStroke(op as PathOperation);
					break;
				case Operator.Clip:
					_PDFClipPath(op as PathOperation);
					break;
				case Operator.ClipEvenOdd:
					_PDFClipPathEvenOdd(op as PathOperation);
					break;
				case Operator.DrawTextPath:
					_PDFDrawTextPath(op as PathOperation);
					break;
				case Operator.DrawImage:
					try
					{
						// An image that fails to draw is skipped so the rest of the page still
						// renders.
						_PDFDrawImage(op as ImageOperation);
					}
					catch{}
					break;
				case Operator.BeginInlineImage:
				case Operator.InlineImageData:
				case Operator.EndInlineImage:
					// Inline image markers draw nothing by themselves.
					break;
			}    
		}
		
		private void _PDFPushState()
		{
			// Just remember the previous state
			m_graphicsStack.Push(m_graphics.Save());
		}

		/// <summary>
		/// A restore with no matching save is ignored, so unbalanced content cannot empty the
		/// stack.
		/// </summary>
		private void _PDFPopState()
		{
			// Restore the previous state
			if(m_graphicsStack.Count>0)
			{
				GraphicsState state = m_graphicsStack.Pop();
				m_graphics.Restore(state);
			}
		}

		/// <summary>
		/// Only two opposite corners of the path bounds are transformed. Min and max put them back
		/// in order when the matrix flips an axis. Touching the page edge counts as overlapping.
		/// </summary>
		private bool _PDFStructureFitsToPage(PDFMatrix matrix, GraphicsPath path )
		{
			RectangleF gpBounds = path.GetBounds();

			PDFPoint leftBottom = matrix.TransformPoint(gpBounds.X, gpBounds.Y);
			PDFPoint rightTop = matrix.TransformPoint(gpBounds.X + gpBounds.Width, gpBounds.Y + gpBounds.Height ); 
			
			PDFPoint TopLeft=new PDFPoint(Math.Min(leftBottom.X, rightTop.X), Math.Min(leftBottom.Y, rightTop.Y));
			PDFPoint BottomRight=new PDFPoint(Math.Max(leftBottom.X, rightTop.X), Math.Max(leftBottom.Y, rightTop.Y));

			// Return true if the shape's bounds overlap the page
			// Otherwise return false
			return TopLeft.X <= m_rightTop.X && BottomRight.X >= m_leftBottom.X &&  TopLeft.Y <= m_rightTop.Y && BottomRight.Y >= m_leftBottom.Y;
		}
		
		/// <summary>
		/// Draws an image operation's bitmap into the unit square of its device matrix.
		/// </summary>
		private void _PDFDrawImage(ImageOperation op)
		{
			if (op == null || op.Image == null)
				return;
			Matrix imageMatrix = new PDFMatrix(op.GraphicsState.DeviceMatrix).ToGdiMatrix();
			// The image's top row goes to y = 1 of the unit square. An unturned image is drawn into
			// its rectangle under the unchanged transform (flipped first where that space runs
			// upwards): under Mono's libgdiplus a clip set before is lost once the transform changes.
			PointF[] corners = new PointF[] { new PointF(0, 1), new PointF(1, 0) };
			imageMatrix.TransformPoints(corners);
			float[] elements = imageMatrix.Elements;
			if (elements[1] == 0 && elements[2] == 0 && corners[0].X < corners[1].X && corners[0].Y != corners[1].Y)
			{
				imageMatrix.Dispose();
				float top = Math.Min(corners[0].Y, corners[1].Y);
				RectangleF target = new RectangleF(corners[0].X, top, corners[1].X - corners[0].X, Math.Abs(corners[1].Y - corners[0].Y));
				if (corners[0].Y < corners[1].Y)
					m_graphics.DrawImage(op.Image, target);
				else
					using (Image flipped = (Image)op.Image.Clone())
					{
						flipped.RotateFlip(RotateFlipType.RotateNoneFlipY);
						m_graphics.DrawImage(flipped, target);
					}
				return;
			}
			Matrix saved = m_graphics.Transform;
			// Drawn at its pixel size under a scale, because a 1x1 destination draws nothing under
			// libgdiplus.
			int imageWidth = op.Image.Width;
			int imageHeight = op.Image.Height;
			imageMatrix.Scale(1f / imageWidth, -1f / imageHeight);
			imageMatrix.Translate(0, -imageHeight);
			PrependTransform(m_graphics, imageMatrix);
			imageMatrix.Dispose();
			m_graphics.DrawImage(op.Image, 0, 0, imageWidth, imageHeight);
			m_graphics.Transform = saved;
		}

		/// <summary>
		/// Prepends m to the transform, set whole: under Mono's libgdiplus, MultiplyTransform moves
		/// a clip already set, and what is drawn under that clip vanished.
		/// </summary>
		internal static void PrependTransform(Graphics graphics, Matrix m)
		{
			Matrix whole = graphics.Transform;
			whole.Multiply(m, MatrixOrder.Prepend);
			graphics.Transform = whole;
			whole.Dispose();
		}

		private void _PDFDrawPath(PdfGraphicsState state, Graphics graphics, GraphicsPath path1)
		{
			_PDFDrawPath(state, graphics, path1, false); // false indicates we don't use the text line matrix
		}

		/// <summary>
		/// When useCustomMatrix is true, the text line matrix is combined with the device matrix
		/// (text outlines).
		/// </summary>
		private void _PDFDrawPath(PdfGraphicsState state, Graphics graphics, GraphicsPath path1, bool useCustomMatrix)
		{
			var matrix = new PDFMatrix(state.DeviceMatrix);
			if(useCustomMatrix) 
				matrix.Multiply(state.TextLineMatrix);

			// Check if  the path inside of page or not
			// Draw path only if it's inside of page
			if(this._PDFStructureFitsToPage(matrix, path1))
			{
				state.SetBlendDisabled(m_blendDisabled);
             
				Pen pen = state.CreatePen();
				// This is a copy of the current transform. It is put back at the end so later
				// operators are not affected.
				Matrix gpState = graphics.Transform;
				
				if(useCustomMatrix)
				{
					// text outlines: apply the combined matrix and scale the pen to match
					Matrix transformMatrix=matrix.ToGdiMatrix();
					PrependTransform(graphics, transformMatrix);
					transformMatrix.Dispose();
					Matrix pageMatrix=graphics.Transform;
					// The pen width is adjusted by the horizontal scale of the full transform. For
					// example, width 1 at scale 2 becomes 1/(2*10) = 0.05, and at scale 0.5 it
					// becomes 0.5.
					double lineWidthScale=(MatrixGeometry.GetScale(new PDFMatrix(pageMatrix))).X;
					pageMatrix.Dispose();

					if(lineWidthScale>0)
					{
						if(lineWidthScale>1)
							pen.Width=(float)(pen.Width/(lineWidthScale*10));
						else
							pen.Width=(float)(pen.Width*lineWidthScale);
					}
				}
				else
				{
					// The device matrix is applied only if some coefficient other than the
					// translation is non-zero. If they are all zero, the current transform is left
					// as it is.
					if(matrix.M11 != 0 || matrix.M12 != 0 || matrix.M21 != 0)
					{
						if(matrix.M12 != 0 || matrix.M21 != 0 || matrix.M22!= 0)
						{
							Matrix transformMatrix=matrix.ToGdiMatrix();
							PrependTransform(graphics, transformMatrix);
							transformMatrix.Dispose();
						}
					}
				}

				// skip degenerate paths
				RectangleF rectangleF = path1.GetBounds();
				// A path is skipped only when its width and height are both 0.05 or less, in path
				// units.
				if (rectangleF.Width > 0.05 || rectangleF.Height > 0.05)
				{
					try
					{
						graphics.DrawPath(pen, path1);
					}
					catch
					{}
				}

				pen.Dispose();              
				graphics.Transform=gpState;
				gpState.Dispose(); 
			}
		}

		/// <summary>
		/// Fills either with the state's brush or with a tiled pattern image. The graphics
		/// transform is always restored afterwards, but only when the path overlaps the page.
		/// </summary>
		private void _PDFDrawFill(PdfGraphicsState state, Graphics graphics, GraphicsPath path1, bool useCustomMatrix)
		{
			var matrix = new PDFMatrix(state.DeviceMatrix);
			if(useCustomMatrix) 
				matrix.Multiply(state.TextLineMatrix);

			if(_PDFStructureFitsToPage(matrix, path1))
			{
				state.SetBlendDisabled(m_blendDisabled);
              
				PatternColor patternColor = state.FillColor as PatternColor;
				// If a pattern name is set but there is no pattern colour, nothing is filled.
				if(patternColor == null && state.PatternName != "")
					return;

				// The state of the page before drawing, restored whole in the end: under Mono's
				// libgdiplus, setting Graphics.Transform back under a y-flip moves the clip away.
				GraphicsState tempGraphicsState = graphics.Save();

				if(patternColor == null)
				{
					RectangleF rectangleF = path1.GetBounds();
					// A path with fewer than 3 points or with no area cannot be filled, so it is
					// drawn with a zero-width pen, which GDI+ renders as a one-pixel line.
					if(path1.PointCount>2 && rectangleF.Height>0 && rectangleF.Width>0)
					{
						// The path is taken to the page's space and filled there: under Mono's
						// libgdiplus a clip set before stops matching once a text matrix is
						// prepended, and clipped text then vanished.
						Brush brush=state.CreateBrush();
						using (GraphicsPath devicePath = (GraphicsPath)path1.Clone())
						using (Matrix pathMatrix = matrix.ToGdiMatrix())
						{
							devicePath.Transform(pathMatrix);
							graphics.FillPath(brush, devicePath);
						}
						brush.Dispose();
					}
					else
					{
						Matrix transformMatrix=matrix.ToGdiMatrix();
						PrependTransform(graphics, transformMatrix);
						transformMatrix.Dispose();

						Brush brush=state.CreateBrush();
              
						Pen pen = new Pen(brush, 0);
						graphics.DrawPath(pen, path1);
							
						pen.Dispose();
						brush.Dispose();
					}
				}
				else if(patternColor.PatternData != null)
				{
					#region Fill path with pattern
					MemoryStream ms=new MemoryStream(patternColor.PatternData);
					Bitmap resultBitmap=new Bitmap(ms);
					TextureBrush patternTextureBrush=new TextureBrush(resultBitmap, WrapMode.Tile);
					// The factor 1.33 is about 96/72.
					patternTextureBrush.ScaleTransform(1.33f, 1.33f); // pattern images are at 96dpi and page rendering is at 72
							
					// we need to scale the pattern matrix to the pdfpage matrix
					Matrix colorSpaceMatrix=new Matrix((float)state.ShadingMatrix.M11, (float)state.ShadingMatrix.M12, 
						(float)state.ShadingMatrix.M21, (float)state.ShadingMatrix.M22, 0, 0);
					double mtTX=state.ShadingMatrix.TX;
					double mtTY=state.ShadingMatrix.TY;
				
					// The offset is taken relative to the device translation, because the device
					// matrix is also prepended to the graphics transform below.
					patternTextureBrush.TranslateTransform((float)(mtTX-state.DeviceMatrix.TX), (float)(mtTY-state.DeviceMatrix.TY), MatrixOrder.Prepend);
			
					PDFPoint scale=MatrixGeometry.GetScale(new PDFMatrix(colorSpaceMatrix));
					patternTextureBrush.ScaleTransform((float)scale.X, (float)scale.Y);
				
					// set the transformation matrix
					Matrix transformMatrix=state.DeviceMatrix.ToGdiMatrix();
					PrependTransform(graphics, transformMatrix);
					transformMatrix.Dispose();
					colorSpaceMatrix.Dispose();

					// Saving and restoring keeps the fill from changing any graphics state other
					// than the transform.
					GraphicsState fillState = graphics.Save();
					graphics.FillPath(patternTextureBrush, path1);
					graphics.Restore(fillState);

					patternTextureBrush.Dispose();
					resultBitmap.Dispose();
					ms.Dispose();
					#endregion
				}
              
				//Restoring the state
				graphics.Restore(tempGraphicsState);
			}		
		}
		
		private void _PDFDrawPath(PathOperation op)
		{
			if(!op.IsActive)
				return;
            
			_PDFDrawPath(op.State, m_graphics, op.Path);    
		}
		
		private void _PDFDrawStroke(PathOperation op)
		{
			if(!op.IsActive) 
				return;

			_PDFDrawPath(op.State, m_graphics, op.Path);
		}
	
		private void _PDFDrawFill(PathOperation op)
		{
			if(!op.IsActive)
				return;

			_PDFDrawFill(op.State, m_graphics, op.Path, false); // false indicates we don't use the text line matrix
		}
	
		private void _PDFDrawFillEvenOdd(PathOperation op)
		{
			if(!op.IsActive)
				return;

			_PDFDrawFill(op.State, m_graphics, op.Path, false);
		}
		
		private void _PDFDrawFillStroke(PathOperation op)
		{
			if(!op.IsActive) 
				return;
			
			_PDFDrawFill(op.State, m_graphics, op.Path, false);
			
			_PDFDrawPath(op.State, m_graphics, op.Path);
		}

		private void _PDFDrawCloseFillStroke(PathOperation op)
		{
			if(!op.IsActive) 
				return;
			
			_PDFDrawFill(op.State, m_graphics, op.Path, false);
			
			_PDFDrawPath(op.State, m_graphics, op.Path);
		}
	
		private void _PDFDrawFillEvenOddStroke(PathOperation op)
		{
			if(!op.IsActive) 
				return;
			
			_PDFDrawFill(op.State, m_graphics, op.Path, false);
			
			_PDFDrawPath(op.State, m_graphics, op.Path);
		}

		private void _PDFDrawCloseFillEvenOddStroke(PathOperation op)
		{
			if(!op.IsActive) 
				return;
			
			_PDFDrawFill(op.State, m_graphics, op.Path, false);
			
			_PDFDrawPath(op.State, m_graphics, op.Path);
		}
	
		private void _PDFClipPath(PathOperation cpath)
		{
			// A path whose bounds are 65536 or more in width or height is not used for clipping,
			// and the current clip stays as it is.
			RectangleF bounds=cpath.Path.GetBounds();
			// paths whose bounds go beyond 65536 are not used for clipping
			if(bounds.Width<65536 && bounds.Height<65536)
			{
				try
				{
					m_graphics.Save();
					// The clip path is taken to page space by the device matrix and set there, so
					// it stays fixed in page space; only a restore of saved state removes it. The
					// graphics transform is left alone: under Mono's libgdiplus a clip set under
					// another transform is lost when the transform is set back. Its figures are
					// closed, as a fill closes them: there, too, a clip of an open figure (a form's
					// /BBox drawn as four lines) comes out empty once another clip meets it.
					using (Matrix transformMatrix = cpath.State.DeviceMatrix.ToGdiMatrix())
					using (GraphicsPath pagePath = (GraphicsPath)cpath.Path.Clone())
					{
						pagePath.Transform(transformMatrix);
						pagePath.CloseAllFigures();
						m_graphics.SetClip(pagePath, CombineMode.Intersect);
					}
				}
				catch{}
			}
		}
		
		private void _PDFClipPathEvenOdd(PathOperation cpath)
		{
			RectangleF rectangle = cpath.Path.GetBounds();

			if (rectangle.Width < 65536 && rectangle.Height < 65536)
			{
				m_graphics.Save();

				// This sets the fill mode on the shared path object, so the change stays on that
				// PathOperation.
				cpath.Path.FillMode = FillMode.Alternate;

				// Set in page space, as in _PDFClipPath.
				using (Matrix transformMatrix = cpath.State.DeviceMatrix.ToGdiMatrix())
				using (GraphicsPath pagePath = (GraphicsPath)cpath.Path.Clone())
				{
					pagePath.Transform(transformMatrix);
					pagePath.CloseAllFigures();
					m_graphics.SetClip(pagePath, CombineMode.Intersect);
				}
			}
		}

		/// <summary>
		/// The clip render modes are drawn like their non-clip forms. Modes not listed here draw
		/// nothing.
		/// </summary>
		private void _PDFDrawTextPath(PathOperation op)
		{
			if(!op.IsActive) return;

			TextRenderMode renderMode = op.State.RenderMode;

			if(renderMode == TextRenderMode.Stroke || renderMode == TextRenderMode.StrokeClip)
				_PDFDrawPath(op.State, m_graphics, op.Path, true);

			if(renderMode == TextRenderMode.Fill || renderMode == TextRenderMode.FillClip)
				_PDFDrawFill(op.State, m_graphics, op.Path, true);

			if(renderMode == TextRenderMode.FillStroke || renderMode == TextRenderMode.FillStrokeClip)
			{
				// The fill comes first so the stroke is drawn on top of it.
				_PDFDrawFill(op.State, m_graphics, op.Path, true);
				_PDFDrawPath(op.State, m_graphics, op.Path, true);
			}
		}

		#endregion
	}
}
