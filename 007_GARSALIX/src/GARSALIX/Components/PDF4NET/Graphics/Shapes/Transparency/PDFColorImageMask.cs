namespace GARSALIX.Components.PDF4NET.Graphics.Shapes.Transparency
{
	using System;

	using GARSALIX.Components.PDF4NET.Cos;

	/// <summary>
	/// Defines how pixels within the specified range are masked out for <see cref="M:PDFGraphics.DrawImage(PDFImage,float,float,float,float,PDFColorImageMask)"/>.
	/// </summary>
	public sealed class PDFColorImageMask : PDFBaseImageMask
	{
		private PDFColor startColor;
		private PDFColor endColor;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFColorImageMask"/> class.
		/// </summary>
		public PDFColorImageMask()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:PDFColorImageMask"/> class with the specified color range.
		/// </summary>
		/// <param name="startColor">The color of the lowest valued pixel in the image that is to be masked out.</param>
		/// <param name="endColor">The color of the higest valued pixel in the image that is to be masked out.</param>
		public PDFColorImageMask(PDFColor startColor, PDFColor endColor)
		{
			this.startColor = startColor;
			this.endColor = endColor;
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the color of the lowest valued pixel in the image that is to be masked out. 
		/// </summary>
		public PDFColor StartColor
		{
			get
			{
				return this.startColor;
			}
			set
			{
				this.startColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the highest valued pixel in the image that is to be masked out. 
		/// </summary>
		public PDFColor EndColor
		{
			get
			{
				return this.endColor;
			}
			set
			{
				this.endColor = value;
			}
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Gets the underlying PDF object (the mask range array).
		/// </summary>
		/// <returns>The mask range array, or null if the color range is not set.</returns>
		internal override PDFObject GetPdfObject()
		{
			// Returns null unless both colours are set, so callers must handle no mask range.
			PDFArray maskRangeArray = null;

			if (this.startColor != null && this.endColor != null)
			{
				double[] startColorData = this.startColor.GetComponents();
				if (startColor.ColorSpace.Type != Graphics.ColorSpaces.PDFColorSpaceType.Indexed)
				{
					for (int i = 0; i < startColorData.Length; i++)
					{
						// Non-indexed components are scaled from 0..1 to 0..255 and rounded; for
						// example 0.5 gives (int)(128.0) = 128. Indexed colours keep their palette
						// index unscaled.
						startColorData[i] = (int)(startColorData[i] * 255 + 0.5);
					}
				}

				double[] endColorData = endColor.GetComponents();
				if (endColor.ColorSpace.Type != Graphics.ColorSpaces.PDFColorSpaceType.Indexed)
				{
					for (int i = 0; i < endColorData.Length; i++)
					{
						endColorData[i] = (int)(endColorData[i] * 255 + 0.5);
					}
				}

				maskRangeArray = new PDFArray();
				// When the colours have different component counts, extra components are dropped.
				// Each kept pair becomes a start and end value, so an RGB range gives six numbers.
				int nItems = Math.Min(startColorData.Length, endColorData.Length);
				for (int i = 0; i < nItems; i++)
				{
					maskRangeArray.Add(new PDFNumber(startColorData[i]));
					// Start and end values are interleaved per component, as min1 max1 min2 max2
					// and so on.
					maskRangeArray.Add(new PDFNumber(endColorData[i]));
				}
			}

			return maskRangeArray;
		}

		#endregion
	}
}
