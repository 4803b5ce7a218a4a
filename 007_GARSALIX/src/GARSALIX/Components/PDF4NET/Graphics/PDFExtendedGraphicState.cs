using System;

using GARSALIX.Components.PDF4NET.Cos;
using PDFBlendMode = GARSALIX.Components.PDFView4NET.Graphics.PDFBlendMode;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	/// <summary>
	/// Extended graphics state.
	/// </summary>
	public class PDFExtendedGraphicState
	{
		private PDFCosObject extendedGraphicsStateObject;

		/// <summary>
		/// Initialize a PDFExtendedGraphicState instance.
		/// </summary>
		public PDFExtendedGraphicState() : this(new PDFCosObject())
		{
			// Set type and name of graphic state.
			extendedGraphicsStateObject.Dictionary.SetName("/Type", "/ExtGState");
			Guid g = Guid.NewGuid();
			string guid = g.ToString("N").ToUpper();
			// Set name of object. This name is not actually used for rendering. This implementation just ensures the uniqueness of graphic state names.
			extendedGraphicsStateObject.Dictionary.SetName("/Name", "/GS_" + guid);
		}

		internal PDFExtendedGraphicState(PDFCosObject extGStateObject)
		{
			this.extendedGraphicsStateObject = extGStateObject;
		}

		#region Properties 

		internal PDFCosObject ExtendedGraphicStateObject
		{
			get
			{
				return extendedGraphicsStateObject;
			}

			set
			{
				extendedGraphicsStateObject = value;
			}
		}

		internal string Name
		{
			get
			{
				// Gives an empty string when the dictionary has no /Name.
				return extendedGraphicsStateObject.Dictionary.GetText("/Name", "");
			}
		}

		public PDFDictionary Dictionary
		{
			get
			{
				return extendedGraphicsStateObject.Dictionary;
			}
		}

		/// <summary>
		/// Gets or sets whether stroking operation applies touching areas overlapping those already been painted.
		/// For more information please refer to Pdf Reference 1.7 section 4.5.7.
		/// </summary>
		public bool StrokeOverprint
		{
			get
			{
				// /OP is the stroking overprint flag. It reads as false when absent.
				return extendedGraphicsStateObject.Dictionary.GetBoolean("/OP", false);
			}

			set
			{
				extendedGraphicsStateObject.Dictionary.SetBoolean("/OP", value);
			}
		}

		/// <summary>
		/// Gets or sets whether nonstroking operation applies touching areas overlapping those already been painted.
		/// For more information please refer to Pdf Reference 1.7 section 4.5.7.
		/// </summary>
		public bool FillOverprint
		{
			get
			{
				// /op, in lower case, is the nonstroking flag. It is separate from /OP.
				return extendedGraphicsStateObject.Dictionary.GetBoolean("/op", false);
			}

			set
			{
				extendedGraphicsStateObject.Dictionary.SetBoolean("/op", value);
			}
		}

		/// <summary>
		/// Gets or sets the blend mode to use, either predefined separable blend modes or nonseparable blend modes.
		/// For more information please refer to Pdf Reference version 1.7 section 4.5.4.
		/// </summary>
		public PDFBlendMode BlendMode
		{
			get
			{
				PDFBlendMode result = PDFBlendMode.None;
				// A missing /BM reads as "/None". The leading slash is stripped before the
				// case-insensitive parse, and any name that does not parse falls back to None.
				string bm = extendedGraphicsStateObject.Dictionary.GetText("/BM", "/None");
				try
				{
					result = (PDFBlendMode)Enum.Parse(typeof(PDFBlendMode), bm.Substring(1), true);
				}
				catch
				{
					// Do nothing but returning None.
				}

				return result;
			}

			set
			{
				// None is stored by removing /BM rather than writing a name.
				if (value == PDFBlendMode.None)
				{
					extendedGraphicsStateObject.Dictionary.RemoveItem("/BM");
				}
				else
				{
					extendedGraphicsStateObject.Dictionary.SetName("/BM", "/" + value.ToString());
				}
			}
		}

		/// <summary>
		/// Gets or sets the constant shape or constant alpha to be used for stroking operations in the transparent imaging model.
		/// For more information please refer to Pdf Reference version 1.7 section 4.5.2.
		/// </summary>
		public double StrokeAlpha
		{
			get
			{
				// /CA holds 0..1, but this property works in percent, so 0.5 reads as 50. When /CA
				// is absent it reads as 100.
				return extendedGraphicsStateObject.Dictionary.GetDouble("/CA", 1.0) * 100.0;
			}

			set
			{
				// -1 is a sentinel that removes /CA. Other values are clamped to 0..100 and
				// divided by 100, so 150 is stored as 1.0 and -5 as 0.
				if (value == -1)
				{
					extendedGraphicsStateObject.Dictionary.RemoveItem("/CA");
				}
				else
				{
					// Ensure value is within valid range.
					if (value < 0)
						value = 0;
					if (value > 100)
						value = 100;
					extendedGraphicsStateObject.Dictionary.SetNumber("/CA", (value / 100.0));
				}
			}
		}

		/// <summary>
		/// Gets or sets the constant shape or constant alpha to be used for nonstroking operations in the transparent imaging model.
		/// For more information please refer to Pdf Reference version 1.7 section 4.5.2.
		/// </summary>
		public double FillAlpha
		{
			get
			{
				// Lower-case /ca is the nonstroking alpha and uses the same percent scale as
				// StrokeAlpha. Absent reads as 100.
				return extendedGraphicsStateObject.Dictionary.GetDouble("/ca", 1.0) * 100.0;
			}

			set
			{
				// -1 removes /ca. Other values are clamped to 0..100, so 40 is stored as 0.4.
				if (value == -1)
				{
					extendedGraphicsStateObject.Dictionary.RemoveItem("/ca");
				}
				else
				{
					// Ensure value is within valid range.
					if (value < 0)
						value = 0;
					if (value > 100)
						value = 100;
					extendedGraphicsStateObject.Dictionary.SetNumber("/ca", (value / 100.0));
				}
			}
		}

		#endregion
	}
}
