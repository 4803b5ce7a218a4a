using System;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// PDF linear gradient pattern object.
	/// </summary>
	public class PDFLinearGradientPattern : PDFAxialShadingPattern
	{
		private bool isHorizontal;
		private PDFDeviceColor startColor;
		private PDFDeviceColor endColor;
		
		/// <summary>
		/// Initialize a PDFLinearGradientPattern instance.
		/// </summary>
		public PDFLinearGradientPattern()
		{
			// Set default property.
			this.ColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
			// The Type2 function maps 0..1 linearly, since the exponent is 1, from C0 to C1. It
			// must exist before StartColor and EndColor are set, because those setters cast
			// Function.
			this.Function = new PDFType2Function() { Domain = new double[] { 0, 1.0 }, Exponent = 1.0 };
			
			// Set default property.
			this.StartColor = new PDFRgbColor(0, 0, 0); 
			this.EndColor = new PDFRgbColor(1, 1, 1);
		}
		
		#region Properties

		/// <summary>
		/// Gets or sets whether it is laying horizontally or not.
		/// </summary>
		internal bool IsHorizontal
		{
			get
			{
				return this.isHorizontal;
			}

			set
			{
				this.isHorizontal = value;
			}
		}

		/// <summary>
		/// Gets or sets the starting color of gradient.
		/// </summary>
		public PDFDeviceColor StartColor
		{
			get
			{
				return this.startColor;
			}

			set
			{
				// Null is refused here because the setter writes the color's components into the
				// function.
				if (value == null)
					throw new ArgumentNullException("StartColor", "StartColor cannot be null.");
				this.startColor = value;
				PDFType2Function type2Function = this.Function as PDFType2Function;
				// This assumes Function is still a Type2 function. If another function is
				// assigned, this cast gives null and the write fails.
				type2Function.C0 = this.startColor.GetComponents();
			}
		}
		
		/// <summary>
		/// Gets or sets the ending color of gradient.
		/// </summary>
		public PDFDeviceColor EndColor
		{
			get
			{ 
				return this.endColor;
			}

			set
			{
				if (value == null)
					throw new ArgumentNullException("EndColor", "EndColor cannot be null.");
				this.endColor = value;
				PDFType2Function type2Function = this.Function as PDFType2Function;
				type2Function.C1 = this.endColor.GetComponents();
			}
		}

		#endregion
	}
}
