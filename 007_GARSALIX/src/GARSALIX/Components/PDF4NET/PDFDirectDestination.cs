using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Represents the direct destination in a PDF document.
	/// </summary>
	public abstract class PDFDirectDestination : PDFDestination
	{
		/// <summary>
		/// Initializes a new instance of the PDFDirectDestination class.
		/// </summary>
		public PDFDirectDestination()
		{
		}

		/// <summary>
		/// Gets or sets the magnification mode within the destination of a PDF document.
		/// </summary>
		public PDFMagnificationMode MagnificationMode
		{
			get
			{
				PDFName name = base.RawDestination.GetItem(1) as PDFName;
				// The leading "/" is stripped before the name is parsed, so "/FitH" parses as
				// FitH, case-insensitively.
				return (PDFMagnificationMode)Enum.Parse(typeof(PDFMagnificationMode), name.Value.Substring(1), true);
			}
			set
			{
				if (value != this.MagnificationMode)
				{
					PDFName name = base.RawDestination.GetItem(1) as PDFName;
					name.Value = "/" + value.ToString();
					// After the mode changes, the array is resized to the slot count of that mode.
					this.AdjustDestinationLength();
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance in points descending from the upper edge of the page as coordinate system.
		/// </summary>
		public virtual double Top
		{
			get
			{
				double num = 0.0;
				// Which slot holds Top depends on the mode: 3 for XYZ, 2 for FitH and FitBH, 5 for
				// FitR. Other modes report 0.
				switch (this.MagnificationMode)
				{
				case PDFMagnificationMode.XYZ:
					if (base.RawDestination[3] is PDFNumber)
					{
						num = base.RawDestination.GetDouble(3);
					}
					break;
				case PDFMagnificationMode.FitH:
				case PDFMagnificationMode.FitBH:
					if (base.RawDestination[2] is PDFNumber)
					{
						num = base.RawDestination.GetDouble(2);
					}
					break;
				case PDFMagnificationMode.FitR:
					if (base.RawDestination[5] is PDFNumber)
					{
						num = base.RawDestination.GetDouble(5);
					}
					break;
				}
				return num;
			}
			set
			{
				// Setting Top in a mode without a top slot does nothing.
				switch (this.MagnificationMode)
				{
				case PDFMagnificationMode.XYZ:
					base.RawDestination[3] = new PDFNumber(value);
					break;
				case PDFMagnificationMode.FitH:
				case PDFMagnificationMode.FitBH:
					base.RawDestination[2] = new PDFNumber(value);
					break;
				case PDFMagnificationMode.FitR:
					base.RawDestination[5] = new PDFNumber(value);
					break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance between the left edge of the page and the left edge of the destination area.
		/// </summary>
		public double Left
		{
			get
			{
				double num = 0.0;
				switch (this.MagnificationMode)
				{
				case PDFMagnificationMode.XYZ:
				case PDFMagnificationMode.FitV:
				case PDFMagnificationMode.FitR:
				case PDFMagnificationMode.FitBV:
					if (base.RawDestination[2] is PDFNumber)
					{
						num = base.RawDestination.GetDouble(2);
					}
					break;
				}
				return num;
			}
			set
			{
				switch (this.MagnificationMode)
				{
				case PDFMagnificationMode.XYZ:
				case PDFMagnificationMode.FitV:
				case PDFMagnificationMode.FitR:
				case PDFMagnificationMode.FitBV:
					base.RawDestination[2] = new PDFNumber(value);
					break;
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance between the bottom edge of the page and the bottom edge of the destination area.
		/// </summary>
		public double Bottom
		{
			get
			{
				double num = 0.0;
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.FitR && base.RawDestination[3] is PDFNumber)
				{
					num = base.RawDestination.GetDouble(3);
				}
				return num;
			}
			set
			{
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.FitR)
				{
					base.RawDestination[3] = new PDFNumber(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the distance between the left edge of the page and the right edge of the destination area.
		/// </summary>
		public double Right
		{
			get
			{
				double num = 0.0;
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.FitR && base.RawDestination[4] is PDFNumber)
				{
					num = base.RawDestination.GetDouble(4);
				}
				return num;
			}
			set
			{
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.FitR)
				{
					base.RawDestination[4] = new PDFNumber(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the magnification percentage of the page view.
		/// </summary>
		public double Zoom
		{
			get
			{
				double num = 0.0;
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.XYZ && base.RawDestination[4] is PDFNumber)
				{
					num = base.RawDestination.GetDouble(4);
				}
				// The array stores a zoom factor and the property exposes a percentage, so a
				// stored 1.5 reads as 150.
				return num * 100.0;
			}
			set
			{
				PDFMagnificationMode magnificationMode = this.MagnificationMode;
				if (magnificationMode == PDFMagnificationMode.XYZ)
				{
					base.RawDestination[4] = new PDFNumber(value / 100.0);
				}
			}
		}

		/// <summary>
		/// Target lengths including the page and mode slots: XYZ 5, Fit and FitB 2, FitH, FitV,
		/// FitBH and FitBV 3, FitR at least 6. FitR only grows and never trims. Added slots are 0.
		/// </summary>
		private void AdjustDestinationLength()
		{
			switch (this.MagnificationMode)
			{
			case PDFMagnificationMode.XYZ:
				while (base.RawDestination.Length > 5)
				{
					base.RawDestination.RemoveAt(base.RawDestination.Length - 1);
				}
				while (base.RawDestination.Length < 5)
				{
					base.RawDestination.Add(new PDFNumber(0.0));
				}
				break;
			case PDFMagnificationMode.Fit:
			case PDFMagnificationMode.FitB:
				while (base.RawDestination.Length > 2)
				{
					base.RawDestination.RemoveAt(base.RawDestination.Length - 1);
				}
				break;
			case PDFMagnificationMode.FitH:
			case PDFMagnificationMode.FitV:
			case PDFMagnificationMode.FitBH:
			case PDFMagnificationMode.FitBV:
				while (base.RawDestination.Length > 3)
				{
					base.RawDestination.RemoveAt(base.RawDestination.Length - 1);
				}
				while (base.RawDestination.Length < 3)
				{
					base.RawDestination.Add(new PDFNumber(0.0));
				}
				break;
			case PDFMagnificationMode.FitR:
				while (base.RawDestination.Length < 6)
				{
					base.RawDestination.Add(new PDFNumber(0.0));
				}
				break;
			}
		}
	}
}
