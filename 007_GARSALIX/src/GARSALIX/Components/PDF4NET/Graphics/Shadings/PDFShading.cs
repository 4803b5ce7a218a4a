using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Graphics.Shadings
{
	/// <summary>
	/// Represents a PDF shading.
	/// </summary>
	public class PDFShading
	{
		private Cos.PDFCosObject shadingObject;
		private ColorSpaces.PDFColorSpace colorSpace;

		///<summary>
		/// Initializes a new instance of the <see cref="PDFShading"/> class.
		/// </summary>
		public PDFShading()
		{
			// ColorSpace is set through the property so that "/ColorSpace" is always present from
			// the start.
			shadingObject = new Cos.PDFCosObject();
			ColorSpace = new ColorSpaces.PDFDeviceColorSpace(ColorSpaces.PDFDeviceColorSpaceType.DeviceRGB);

			// A GUID in upper case with no dashes gives every shading its own "/Name", so
			// resources do not clash.
			Guid guid = Guid.NewGuid();
			string id = guid.ToString("N").ToUpper();
			shadingObject.Dictionary.SetName("/Name", "/SH_" + id);
		}

		internal Cos.PDFCosObject ShadingObject
		{
			get { return shadingObject; }
		}

		internal string Name
		{
			get { return shadingObject.Dictionary.GetText("/Name", ""); }
		}

		#region Public Properties

		/// <summary>
		/// Gets the type of the shading.
		/// </summary>
		public PDFShadingType Type
		{
			// Returns 0 when "/ShadingType" is missing, as in a base PDFShading that no subclass
			// has set.
			get { return (PDFShadingType)shadingObject.Dictionary.GetInt("/ShadingType", 0); }
		}

		/// <summary>
		/// Gets or sets the PDF shading color space.
		/// </summary>
		public ColorSpaces.PDFColorSpace ColorSpace
		{
			get { return colorSpace; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("ColorSpace", "ColorSpace cannot be null.");

				colorSpace = value;
				// Stores the raw colour space object, so reassigning it replaces the entry in the
				// dictionary.
				shadingObject.Dictionary["/ColorSpace"] = colorSpace.RawColorSpace;
			}
		}

		/// <summary>
		/// Gets or sets the anti-alias hint.
		/// </summary>
		public bool AntiAlias
		{
			get { return shadingObject.Dictionary.GetBoolean("/AntiAlias", false); }
			set { shadingObject.Dictionary.SetBoolean("/AntiAlias", value); }
		}

		#endregion
	}

	/// <summary>
	/// Represents a PDF Axial shading (Type 2).
	/// </summary>
	public class PDFAxialShading : PDFShading
	{
		private Functions.PDFFunction function;
		private PDFPoint startPoint;
		private PDFPoint endPoint;
		private PDFColor startColor;
		private PDFColor endColor;
		
		///<summary>
		/// Initializes a new instance of the <see cref="PDFAxialShading"/> class.
		/// </summary>
		public PDFAxialShading()
		{
			ShadingObject.Dictionary.SetInteger("/ShadingType", 2);
			// Function has to be set before StartColor and EndColor, because their setters cast
			// Function to PDFType2Function and write C0 and C1 to it.
			Function = new Functions.PDFType2Function()
			{
				Domain = new double[2] { 0, 1 },
				Exponent = 1
			};
			StartColor = new PDFRgbColor(0, 0, 0);
			EndColor = new PDFRgbColor(1, 1, 1);
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the PDF function used to define the colors (PDFType2Function by default).
		/// </summary>
		public Functions.PDFFunction Function
		{
			get { return function; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("Function", "Function cannot be null.");

				function = value;
				ShadingObject.Dictionary["/Function"] = function.Dictionary;
			}
		}

		/// <summary>
		/// Gets or sets the start point of the axis.
		/// </summary>
		public PDFPoint StartPoint
		{
			// Only kept in memory; this class does not write the axis points to "/Coords".
			get { return startPoint; }
			set { startPoint = value; }
		}

		/// <summary>
		/// Gets or sets the end point of the axis.
		/// </summary>
		public PDFPoint EndPoint
		{
			get { return endPoint; }
			set { endPoint = value; }
		}

		/// <summary>
		/// Gets or sets the shading domain that specify the range of values used by the color function.
		/// </summary>
		public double[] Domain
		{
			get
			{
				double[] domain = null;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Domain", null);
				if (ar != null)
					domain = ar.ToDoubleArray();

				return domain;
			}
			set
			{
				if (value != null)
				{
					if (value.Length != 2)
						throw new ArgumentOutOfRangeException("Domain", "Domain array must have 2 elements.");

					// Each bound is clamped into [0, 1] in the caller's array itself; for example
					// {-0.5, 2} becomes {0, 1}.
					if (value[0] < 0) value[0] = 0;
					if (value[0] > 1) value[0] = 1;
					if (value[1] < 0) value[1] = 0;
					if (value[1] > 1) value[1] = 1;

					ShadingObject.Dictionary["/Domain"] = new Cos.PDFArray(value);
				}
				else
					ShadingObject.Dictionary.RemoveItem("/Domain");
			}
		}

		/// <summary>
		/// Gets or sets the shading's start color.
		/// </summary>
		public PDFColor StartColor
		{
			get { return startColor; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("StartColor", "StartColor cannot be null.");

				startColor = value;
				// The shading takes the colour space of the most recently set colour, so both
				// colours should use the same space.
				ColorSpace = startColor.ColorSpace;

				// The cast returns null if Function was replaced by something other than a
				// PDFType2Function.
				Functions.PDFType2Function ft = Function as Functions.PDFType2Function;
				if (ft != null)
					ft.C0 = startColor.GetComponents();
			}
		}

		/// <summary>
		/// Gets or sets the shading's end color.
		/// </summary>
		public PDFColor EndColor
		{
			get { return endColor; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("EndColor", "EndColor cannot be null.");

				endColor = value;
				ColorSpace = endColor.ColorSpace;

				Functions.PDFType2Function ft = Function as Functions.PDFType2Function;
				if (ft != null)
					ft.C1 = endColor.GetComponents();
			}
		}

		/// <summary>
		/// Gets or sets whether to extend the start of the shading.
		/// </summary>
		public bool ExtendStart
		{
			get
			{
				bool extend = false;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				// An "/Extend" array with fewer than two entries, or a non-boolean entry, reads as
				// false.
				if (ar != null && ar.Length >= 2)
				{
					Cos.PDFBoolean b = ar[0] as Cos.PDFBoolean;
					if (b != null)
						extend = b.Value;
				}

				return extend;
			}
			set
			{
				// A missing "/Extend" is created as [false false], and a one-entry array is
				// padded, so that index 0 and index 1 can both be assigned.
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar == null)
				{
					ar = new Cos.PDFArray();
					ar.Add(new Cos.PDFBoolean(false));
					ar.Add(new Cos.PDFBoolean(false));
					ShadingObject.Dictionary.SetArray("/Extend", ar);
				}

				if (ar.Length == 1)
					ar.Add(new Cos.PDFBoolean(false));

				if (ar != null)
					ar[0] = new Cos.PDFBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets whether to extend the end of the shading.
		/// </summary>
		public bool ExtendEnd
		{
			get
			{
				bool extend = false;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar != null && ar.Length >= 2)
				{
					Cos.PDFBoolean b = ar[1] as Cos.PDFBoolean;
					if (b != null)
						extend = b.Value;
				}

				return extend;
			}
			set
			{
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar == null)
				{
					ar = new Cos.PDFArray();
					ar.Add(new Cos.PDFBoolean(false));
					ar.Add(new Cos.PDFBoolean(false));
					ShadingObject.Dictionary.SetArray("/Extend", ar);
				}

				if (ar.Length == 1)
					ar.Add(new Cos.PDFBoolean(false));

				if (ar != null)
					ar[1] = new Cos.PDFBoolean(value);
			}
		}

		#endregion
	}

	/// <summary>
	/// Represents a PDF Function shading (Type 1).
	/// </summary>
	public class PDFFunctionShading : PDFShading
	{
		private Functions.PDFFunction function;

		///<summary>
		/// Initializes a new instance of the <see cref="PDFFunctionShading"/> class.
		/// </summary>
		public PDFFunctionShading()
		{
			// No default function is set here, so "/Function" stays missing until the Function
			// property is assigned.
			ShadingObject.Dictionary.SetInteger("/ShadingType", 1);
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the PDF function used to define the colors.
		/// </summary>
		public Functions.PDFFunction Function
		{
			get { return function; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("Function", "Function cannot be null.");

				function = value;
				ShadingObject.Dictionary["/Function"] = function.Dictionary;
			}
		}

		/// <summary>
		/// Gets or sets the shading domain that specify the range of values used by the color function.
		/// </summary>
		public double[] Domain
		{
			get
			{
				double[] domain = null;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Domain", null);
				if (ar != null)
					domain = ar.ToDoubleArray();

				return domain;
			}
			set
			{
				if (value != null)
				{
					// Four values, {xmin xmax ymin ymax}, each clamped into [0, 1] in place.
					if (value.Length != 4)
						throw new ArgumentOutOfRangeException("Domain", "Domain array must have 4 elements.");

					if (value[0] < 0) value[0] = 0;
					if (value[0] > 1) value[0] = 1;
					if (value[1] < 0) value[1] = 0;
					if (value[1] > 1) value[1] = 1;

					if (value[2] < 0) value[2] = 0;
					if (value[2] > 1) value[2] = 1;
					if (value[3] < 0) value[3] = 0;
					if (value[3] > 1) value[3] = 1;

					ShadingObject.Dictionary["/Domain"] = new Cos.PDFArray(value);
				}
				else
					ShadingObject.Dictionary.RemoveItem("/Domain");
			}
		}

		/// <summary>
		/// Gets or sets the matrix that define how the coordinates in the function domain are mapped to the target coordinate space.
		/// </summary>
		public double[] Matrix
		{
			get
			{
				double[] matrix = null;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Matrix", null);
				if (ar != null)
					matrix = ar.ToDoubleArray();

				return matrix;
			}
			set
			{
				if (value != null)
				{
					// Six numbers of an affine matrix [a b c d e f]; their values are not checked.
					if (value.Length != 6)
						throw new ArgumentOutOfRangeException("Matrix", "Matrix array must have 6 elements.");

					ShadingObject.Dictionary["/Matrix"] = new Cos.PDFArray(value);
				}
				else
					ShadingObject.Dictionary.RemoveItem("/Matrix");
			}
		}

		#endregion
	}

	/// <summary>
	/// Represents a PDF Radial shading (Type 3).
	/// </summary>
	public class PDFRadialShading : PDFShading
	{
		private Functions.PDFFunction function;
		private PDFPoint startCircleCenter;
		private double startCircleRadius;
		private PDFPoint endCircleCenter;
		private double endCircleRadius;
		private PDFColor startColor;
		private PDFColor endColor;

		///<summary>
		/// Initializes a new instance of the <see cref="PDFRadialShading"/> class.
		/// </summary>
		public PDFRadialShading()
		{
			ShadingObject.Dictionary.SetInteger("/ShadingType", 3);
			// Same order rule as for the axial shading: the function comes before the colours that
			// write into it.
			Function = new Functions.PDFType2Function()
			{
				Domain = new double[2] { 0, 1 },
				Exponent = 1
			};
			StartColor = new PDFRgbColor(0, 0, 0);
			EndColor = new PDFRgbColor(1, 1, 1);
		}

		#region Public Properties

		/// <summary>
		/// Gets or sets the PDF function used to define the colors (PDFType2Function by default).
		/// </summary>
		public Functions.PDFFunction Function
		{
			get { return function; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("Function", "Function cannot be null.");

				function = value;
				ShadingObject.Dictionary["/Function"] = function.Dictionary;
			}
		}

		/// <summary>
		/// Gets or sets the center point of the starting circle.
		/// </summary>
		public PDFPoint StartCircleCenter
		{
			get { return startCircleCenter; }
			set { startCircleCenter = value; }
		}

		/// <summary>
		/// Gets or sets the radius of the starting circle.
		/// </summary>
		public double StartCircleRadius
		{
			get { return startCircleRadius; }
			set
			{
				// A negative radius is stored as 0; for example -3 becomes 0.
				if (value < 0)
					value = 0;

				startCircleRadius = value;
			}
		}

		/// <summary>
		/// Gets or sets the center point of the ending circle.
		/// </summary>
		public PDFPoint EndCircleCenter
		{
			get { return endCircleCenter; }
			set { endCircleCenter = value; }
		}

		/// <summary>
		/// Gets or sets the radius of the ending circle.
		/// </summary>
		public double EndCircleRadius
		{
			get { return endCircleRadius; }
			set
			{
				if (value < 0)
					value = 0;

				endCircleRadius = value;
			}
		}

		/// <summary>
		/// Gets or sets the shading domain that specify the range of values used by the color function.
		/// </summary>
		public double[] Domain
		{
			get
			{
				double[] domain = null;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Domain", null);
				if (ar != null)
					domain = ar.ToDoubleArray();

				return domain;
			}
			set
			{
				if (value != null)
				{
					if (value.Length != 2)
						throw new ArgumentOutOfRangeException("Domain", "Domain array must have 2 elements.");

					if (value[0] < 0) value[0] = 0;
					if (value[0] > 1) value[0] = 1;
					if (value[1] < 0) value[1] = 0;
					if (value[1] > 1) value[1] = 1;

					ShadingObject.Dictionary["/Domain"] = new Cos.PDFArray(value);
				}
				else
					ShadingObject.Dictionary.RemoveItem("/Domain");
			}
		}

		/// <summary>
		/// Gets or sets the shading's start color.
		/// </summary>
		public PDFColor StartColor
		{
			get { return startColor; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("StartColor", "StartColor cannot be null.");

				startColor = value;
				ColorSpace = startColor.ColorSpace;

				Functions.PDFType2Function ft = Function as Functions.PDFType2Function;
				if (ft != null)
					ft.C0 = startColor.GetComponents();
			}
		}

		/// <summary>
		/// Gets or sets the shading's end color.
		/// </summary>
		public PDFColor EndColor
		{
			get { return endColor; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("EndColor", "EndColor cannot be null.");

				endColor = value;
				ColorSpace = endColor.ColorSpace;

				Functions.PDFType2Function ft = Function as Functions.PDFType2Function;
				if (ft != null)
					ft.C1 = endColor.GetComponents();
			}
		}

		/// <summary>
		/// Gets or sets whether to extend the start of the shading.
		/// </summary>
		public bool ExtendStart
		{
			get
			{
				bool extend = false;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar != null && ar.Length >= 2)
				{
					Cos.PDFBoolean b = ar[0] as Cos.PDFBoolean;
					if (b != null)
						extend = b.Value;
				}

				return extend;
			}
			set
			{
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar == null)
				{
					ar = new Cos.PDFArray();
					ar.Add(new Cos.PDFBoolean(false));
					ar.Add(new Cos.PDFBoolean(false));
					ShadingObject.Dictionary.SetArray("/Extend", ar);
				}

				if (ar.Length == 1)
					ar.Add(new Cos.PDFBoolean(false));

				if (ar != null)
					ar[0] = new Cos.PDFBoolean(value);
			}
		}

		/// <summary>
		/// Gets or sets whether to extend the end of the shading.
		/// </summary>
		public bool ExtendEnd
		{
			get
			{
				bool extend = false;
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar != null && ar.Length >= 2)
				{
					Cos.PDFBoolean b = ar[1] as Cos.PDFBoolean;
					if (b != null)
						extend = b.Value;
				}

				return extend;
			}
			set
			{
				Cos.PDFArray ar = ShadingObject.Dictionary.GetArray("/Extend", null);
				if (ar == null)
				{
					ar = new Cos.PDFArray();
					ar.Add(new Cos.PDFBoolean(false));
					ar.Add(new Cos.PDFBoolean(false));
					ShadingObject.Dictionary.SetArray("/Extend", ar);
				}

				if (ar.Length == 1)
					ar.Add(new Cos.PDFBoolean(false));

				if (ar != null)
					ar[1] = new Cos.PDFBoolean(value);
			}
		}

		#endregion
	}
}
