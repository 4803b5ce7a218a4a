using GARSALIX.Components.PDF4NET.Graphics;
using System;
using System.Drawing;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes 
{
	/// <summary>
	/// Represents an abstract PDF barcode.</summary>
	public abstract class PDFBarcode
	{
		/// <summary>
		/// All drawing goes through this context, and the Canvas property reads and writes its
		/// Canvas, so a canvas must be assigned before Render.
		/// </summary>
		internal App.Digest.CanvasContext Renderer;
       
		protected double left;
		protected double top;
		protected PDFColor backColor;
		protected PDFColor barColor;
		protected PDFColor textColor;
		protected string data;
		protected double leftQuietZone;
		protected double rightQuietZone;
		protected double topQuietZone;
		protected double bottomQuietZone;
		protected double xDimension;
		protected double yDimension;

		/// <summary>
		/// Initializes a new instance of the PDFBarcode class.</summary>
		public PDFBarcode() 
		{
			backColor = new PDFRgbColor(255, 255, 255);
			barColor = new PDFRgbColor(0, 0, 0);
			textColor = new PDFRgbColor(0, 0, 0);
			Renderer = new App.Digest.CanvasContext();

			// 0.864F is a float literal widened to double, so the stored value is float's nearest
			// value to 0.864, not exactly 0.864.
			xDimension = 0.864F;
			yDimension = 40;

			// Quiet zones count X dimension units, so at the default X dimension a zone of 2 is 2
			// * 0.864 = 1.728 wide.
			leftQuietZone = rightQuietZone = topQuietZone = bottomQuietZone = 2;
		}

		/// <summary>
		/// Gets or sets the container's canvas.</summary>
		internal PDFBasicCanvas Canvas 
		{
			get 
			{
				return Renderer.Canvas;
			}
			set 
			{
				Renderer.Canvas = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the x-coordinate of the upper-left corner of the barcode.</summary>
		public double Left 
		{
			get 
			{
				return left;
			}
			set 
			{
				left = value;
			}
		}

		/// <summary>
		/// Gets or sets the y-coordinate of the upper-left corner of the barcode.</summary>
		public double Top 
		{
			get 
			{
				return top;
			}
			set 
			{
				top = value;
			}
		}

		/// <summary>
		/// Gets the actual width.</summary>
		public double Width 
		{
			// Width and Height are recomputed on every read, and for QR codes each read encodes
			// the data again.
			get 
			{
				return GetActualWidth();
			}
		}

		/// <summary>
		/// Gets the actual height.</summary>
		public double Height 
		{
			get 
			{
				return GetActualHeight();
			}
		}

		/// <summary>
		/// Gets or sets the barcode position.</summary>
		public PointF Position 
		{
			get 
			{
				// Casting to float can lose precision, so Left may differ after a round trip
				// through Position.
				return new PointF((float)left, (float)top);
			}
			set 
			{
				left = value.X;
				top = value.Y;
			}
		}
		
		/// <summary>
		/// Gets the barcode size.</summary>
		public SizeF Size 
		{
			get 
			{
				return new SizeF((float)this.Width, (float)this.Height);
			}
		}
		
		/// <summary>
		/// Gets the barcode rectangle.</summary>
		public RectangleF Rectangle 
		{
			get 
			{
				return new RectangleF((float)left, (float)top, (float)this.Width, (float)this.Height);
			}
		}

		/// <summary>
		/// Gets or sets the barcode back color.</summary>
		public PDFColor BackColor 
		{
			get 
			{
				return backColor;
			}
			set 
			{
				backColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode bar color.</summary>
		public PDFColor BarColor 
		{
			get 
			{
				return barColor;
			}
			set 
			{
				barColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode text color.</summary>
		public PDFColor TextColor 
		{
			get 
			{
				return textColor;
			}
			set 
			{
				textColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the barcode content.</summary>
		public string Data 
		{
			get 
			{
				return data;
			}
			set 
			{
				// Validation runs before assignment, so a rejected value leaves the previous data
				// in place.
				if(!ValidateData(value))
                    throw new ArgumentOutOfRangeException("Data", value, "Data contains characters that are not accepted by the barcode specification or the data does not have the required length.");

				data = value;
			}
		}

		/// <summary>
		/// Gets or sets the left quiet zone in X direction multiplied by X dimension.</summary>
		public double LeftQuietZone 
		{
			get 
			{
				return leftQuietZone;
			}
			set 
			{
				leftQuietZone = value;
			}
		}

		/// <summary>
		/// Gets or sets the right quiet zone in X direction multiplied by X dimension.</summary>
		public double RightQuietZone 
		{
			get 
			{
				return rightQuietZone;
			}
			set 
			{
				rightQuietZone = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the top quiet zone in Y direction multiplied by X dimension.</summary>
		public double TopQuietZone 
		{
			get 
			{
				return topQuietZone;
			}
			set 
			{
				topQuietZone = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the bottom quiet zone in Y direction multiplied by X dimension.</summary>
		public double BottomQuietZone 
		{
			get 
			{
				return bottomQuietZone;
			}
			set 
			{
				bottomQuietZone = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the width of the smallest vertical bar.</summary>
		/// <remarks>
        /// You should give this value according to 10mil (253 microns or 0.762 pt) per dot in the printing process.</remarks>
		public double XDimension 
		{
			get 
			{
				return xDimension;
			}

			set 
			{
				if (value <= 0) 
                    throw new ArgumentOutOfRangeException("XDimension", "XDimension can not be less than or equal to zero.");

				xDimension = value;
			}
		}

		/// <summary>
		/// Gets or sets the bar height.</summary>
		public virtual double YDimension 
		{
			get 
			{
				return yDimension;
			}
			set 
			{
				if (value <= 0) 
                    throw new ArgumentOutOfRangeException("YDimension", "YDimension can not be less than or equal to zero.");

				yDimension = value;
			}
		}

		/// <summary>
		/// Initializes the object.</summary>
		protected virtual void Initialize() 
		{
		}

		/// <summary>
		/// Gets the actual width.</summary>
		/// <returns>The actual width.</returns>
		protected virtual double GetActualWidth() 
		{
			return 0;
		}

		/// <summary>
		/// Gets the actual height.</summary>
		/// <returns>The actual height.</returns>
		protected virtual double GetActualHeight() 
		{
			return 0;
		}

		/// <summary>
		/// Validates the data content.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the data is valid or not.
		/// </returns>
		/// <param name="rawData">
        /// The raw data to validate.</param>
		protected internal virtual bool ValidateData(string rawData) 
		{
			return true;
		}
		
		/// <summary>
		/// Renders the barcode.
		/// </summary>
		protected internal virtual void Render() 
		{
		}

		internal virtual double RenderSymbol(char symbol, double horizontalOffset, double topPosition, double barHeight, double narrowBarWidth) 
		{
			return 0;
		}

		/// <summary>
		/// Renders the barcode bars.
		/// </summary>
		/// <returns>
        /// Returns the rendered width.</returns>
		/// <param name="bars">
        /// The array that contains the bars to render.</param>
		/// <param name="left">
        /// The left position.</param>
		/// <param name="top">
        /// The top position.</param>
		/// <param name="barWidth">
        /// The bar width.</param>
		/// <param name="barHeight">
        /// The bar height.</param>
		/// <param name="evenIsBar">
		/// Indicates whether the even is a traversed bar.</param>
		protected internal double RenderBars(byte[] bars, double left, double top, double barWidth, double barHeight, bool evenIsBar) 
		{
			// Entries alternate between bar and space, starting with a bar when evenIsBar is set.
			// Each entry is a width in modules times barWidth. For {2,1,3} at barWidth 0.5 it
			// draws 1.0, skips 0.5, draws 1.5 and returns 3.0.
			double offsetX = left;
			bool isBar = evenIsBar;

			for(int i = 0; i < bars.Length; i++) 
			{
				if(isBar) 
				{
					// The parameter left hides the field, so callers must pass an absolute
					// position.
					Renderer.FillRectangle(left, top, bars[i] * barWidth, barHeight, barColor);
				}

				left += bars[i] * barWidth;

				isBar = !isBar;
			}

			return left - offsetX;
		}

		/// <summary>
		/// Converts a bit code in a bar array.
		/// </summary>
		/// <returns>
		/// Returns the generated bar array.</returns>
		/// <param name="bitCode">
        /// The bit code to transform.</param>
		/// <param name="bitCount">
        /// The number of bits in the code.</param>
		/// <param name="barCount">
        /// The number of bars in the code.</param>
		/// <param name="stopBarWidth">
		/// The width to use for the last bar. Specify zero for a regular bar.</param>
		protected internal byte[] GetBarsArray(int bitCode, byte bitCount, int barCount, byte stopBarWidth) 
		{
			// Run-length encodes the lowest bitCount bits. The run holding the lowest bit goes
			// last, before any stop bar. For 13 (1101) with bitCount 4 and barCount 3 the result
			// is {2,1,1}.
			byte[] bars = new byte[stopBarWidth > 0 ? barCount + 1: barCount];
			// barCount must equal the number of runs. With more runs the index goes below zero and
			// throws; with fewer, the leading entries stay 0.
			int idx = bars.Length - 1;

			if(stopBarWidth > 0) 
			{
				bars[idx] = stopBarWidth;
				idx--;
			}

			byte currentBarWidth = 0;
			// Starting from bit 0's own value makes the first iteration extend the run to width 1.
			int currentBit = bitCode & 1;

			for(int i = 0; i < bitCount; i++) 
			{
				int bit = (bitCode >> i) & 1;
				if(bit == currentBit) 
				{
					currentBarWidth++;
				} 
				else 
				{
					bars[idx] = currentBarWidth;
					idx--;
					currentBarWidth = 1;
				}
				currentBit = bit;
			}
			bars[idx] = currentBarWidth;

			return bars;
		}
	}
}
