using System;

using System.IO;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF tilling pattern object.
	/// </summary>
	/// <remarks>
	/// For more detailed documentation about PDF tiling pattern please refer to Pdf Reference version 1.7 (http://www.adobe.com/devnet/pdf).
	/// </remarks>
	public class PDFTilingPattern : PDFPattern
	{
		private PDFBasicCanvas canvas;
		
		/// <summary>
		/// Initialize a PDFTilingPattern instance.
		/// </summary>
		public PDFTilingPattern()
		{
			// Define PDF resource dictionary.
			PDFArray procset = new PDFArray();
			// The resources declare only the /PDF procedure set.
			procset.Add(new PDFName("/PDF"));
			PDFDictionary resourceDict = new PDFDictionary();
			resourceDict.SetArray("/ProcSet", procset);
			
			// Create a guid for this PDFTilingPattern unique name.
			Guid g = Guid.NewGuid();
			String guid = g.ToString("N").ToUpper();

			// Set pattern properties.
			this.GraphicsContainerObject.Dictionary.SetName("/Type", "/Pattern");
			this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Pattern_" + guid);
			// PatternType 1 is tiling. PaintType 1 is colored, so the cell carries its own colors.
			// TilingType 2 means no distortion, with constant spacing.
			this.GraphicsContainerObject.Dictionary.SetInteger("/PatternType", 1);
			this.GraphicsContainerObject.Dictionary.SetInteger("/PaintType", 1);
			this.GraphicsContainerObject.Dictionary.SetInteger("/TilingType", 2);
			// The steps and the bounding box start at zero, so a real size and step must be set
			// before the pattern can be used. The XStep and YStep setters reject zero.
			this.GraphicsContainerObject.Dictionary.SetNumber("/XStep", 0.0);
			this.GraphicsContainerObject.Dictionary.SetNumber("/YStep", 0.0);
			this.GraphicsContainerObject.Dictionary.SetDictionary("/Resources", resourceDict);
			double[] defBBox = new double[] { 0, 0, 0, 0 };
			PDFArray bbox = new PDFArray(defBBox);
			this.GraphicsContainerObject.Dictionary.SetArray("/BBox", bbox);

			#region Create basic canvas
			// This is set after /Name is written above, because the key uses Name.
			this.CacheKey = "TP:" + this.Name;
			this.canvas = new PDFBasicCanvas(this);
			this.canvas.RawStream = this.GraphicsContainerObject;
			// Only a new pattern gets an empty content stream. A pattern loaded from an existing
			// object keeps the stream it already has.
			this.canvas.RawStream.InternalStream = new MemoryStream();
			#endregion
		}

		internal PDFTilingPattern(PDFCosObject rawFormXObject) : base(rawFormXObject)
		{
			// Create a guid for this PDFTilingPattern unique name.
			Guid g = Guid.NewGuid();
			String guid = g.ToString("N").ToUpper();
			this.GraphicsContainerObject.Dictionary.SetName("/Name", "/Pattern_" + guid);
			this.CacheKey = "TP:" + this.Name;

			#region Create basic canvas
			// The canvas writes into the pattern's own stream object.
			this.canvas = new PDFBasicCanvas(this);
			this.canvas.RawStream = this.GraphicsContainerObject;
			#endregion
		}

		#region Properties

		/// <summary>
		/// Gets or sets width of pattern cell.
		/// </summary>
		public double Width
		{
			get
			{
				// Width is BBox[2] minus BBox[0]. For example, [0 0 5 5] gives 5.
				PDFArray bboxArray = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
				double left = bboxArray.GetDouble(0);
				double right = bboxArray.GetDouble(2);
				return (right - left);
			}

			set
			{
				// Zero and negative widths are rejected. The left edge stays fixed and only the
				// right edge moves, so with left 2 a width of 5 stores 7.
				if (value <= 0)
					throw new ArgumentOutOfRangeException("Width", "Width cannt be less than zero.");
				PDFArray bboxArray = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
				double left = bboxArray.GetDouble(0);
				bboxArray[2] = new PDFNumber((left + value));

				// The canvas clip is resynced, and then subclasses are notified. Hatch patterns
				// redraw the cell at that point.
				this.canvas.BoundingRectangle = bboxArray.ToDoubleArray();
				this.NotifyWidthChanged();
			}
		}

		/// <summary>
		/// Gets or sets height of pattern cell.
		/// </summary>
		public double Height
		{
			get
			{
				PDFArray bboxArray = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
				double top = bboxArray.GetDouble(1);
				double bottom = bboxArray.GetDouble(3);
				return (bottom - top);
			}

			set
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException("Height", "Height cannt be less than zero.");
				PDFArray bboxArray = this.GraphicsContainerObject.Dictionary.GetItem("/BBox") as PDFArray;
				double top = bboxArray.GetDouble(1);
				// The top edge stays fixed and BBox[3] becomes top plus height.
				bboxArray[3] = new PDFNumber((top + value));

				this.canvas.BoundingRectangle = bboxArray.ToDoubleArray();
				this.NotifyHeightChanged();
			}
		}

		/// <summary>
		/// Gets or sets horizontal spacing between pattern cell.
		/// </summary>
		public double XStep
		{
			get
			{
				return this.GraphicsContainerObject.Dictionary.GetDouble("/XStep", 0.0);
			}

			set
			{
				// Only zero is rejected, so negative steps pass.
				if (value == 0)
					throw new ArgumentOutOfRangeException("XStep", "XStep cannot be equal to zero.");
				this.GraphicsContainerObject.Dictionary.SetNumber("/XStep", value);
			}
		}

		/// <summary>
		/// Gets or sets vertical spacing between pattern cell.
		/// </summary>
		public double YStep
		{
			get
			{
				return this.GraphicsContainerObject.Dictionary.GetDouble("/YStep", 0.0);
			}

			set
			{
				if (value == 0)
					throw new ArgumentOutOfRangeException("YStep", "YStep cannot be equal to zero.");
				this.GraphicsContainerObject.Dictionary.SetNumber("/YStep", value);
			}
		}

		/// <summary>
		/// Gets basic canvas that can be used to draw pdf content.
		/// </summary>
		public PDFBasicCanvas Canvas
		{
			get
			{
				return this.canvas;
			}
		}

		#endregion

		#region Overridables

		internal virtual void NotifyWidthChanged()
		{
		}

		internal virtual void NotifyHeightChanged()
		{
		}
		
		/// <summary>
		/// The top is flipped against the cell height, so with Height 10, a top of 2 and a height
		/// of 3, the y value is 5 + BBox[1].
		/// </summary>
		internal override double[] TransformRectangle(double left, double top, double width, double height)
		{
			double adjustedLeft = 0;
			double adjustedTop = 0;
			double adjustedRight = 0;
			double adjustedBotton = 0;

			// Retrieve PDF coordinate offset.
			double[] bbox = this.GraphicsContainerObject.Dictionary.GetArray("/BBox", null).ToDoubleArray();

			// Adjust bounding rectangle X
			adjustedLeft = bbox[0] + left;
			// Adjust bounding rectangle Y
			adjustedTop = (this.Height - top - height) + bbox[1];
			// Adjust bounding rectangle width
			adjustedRight = (adjustedLeft + width);
			// Adjust bounding rectangle height
			adjustedBotton = (adjustedTop + height);

			return (new double[] { adjustedLeft, adjustedTop, adjustedRight, adjustedBotton });
		}

		#endregion
	}
}
