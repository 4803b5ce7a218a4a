/*
 * Shared base for square- and circle-style shape annotations. It covers border width, fill colour,
 * a hatch pattern and the rectangle, all read from and written to the annotation dictionary on
 * every access. Colours are kept as arrays of 0..1 RGB values, and hatch settings are stored under
 * GARSALIX-specific keys. CreateAppearance rebuilds the standard appearance from the current
 * dictionary through the appearance builder.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using System;
using System.Runtime.Serialization;

namespace GARSALIX.Components.PDFView4NET.Annotations
{
	[Serializable]
	public class PDFSCAnnotation : PDFMarkupAnnotation, ISerializable
	{
		internal PDFSCAnnotation()
		{
			// A new shape starts as /Square with border width 1 and a red colour. Subclasses may
			// overwrite the subtype afterwards.
			GetDictionary().SetName("/Subtype", "/Square");
			BorderWidth = 1.0;
			Color = new PDFRgbColor(byte.MaxValue, 0, 0);
		}

		internal PDFSCAnnotation(PdfStreamObject annotationObject) : base(annotationObject)
		{
		}

		protected PDFSCAnnotation(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public PDFRgbColor InteriorColor
		{
			get
			{
				PdfArray colorArray = GetDictionary()["/IC"] as PdfArray;
				return PDFDeviceColor.FromPdfColor(colorArray) as PDFRgbColor;
			}
			set
			{
				if (InteriorColor != value)
				{
					if (value != null)
					{
						// Each 0..255 channel is scaled to 0..1. For example, R 255 becomes 1.0
						// and 128 becomes about 0.502. A null value removes /IC.
						double[] rgbColor = new double[3]
						{
							(float)value.R / 255f,
							(float)value.G / 255f,
							(float)value.B / 255f
						};
						GetDictionary().SetNumberArray("/IC", rgbColor);
					}
					else
					{
						GetDictionary().Remove("/IC");
					}
					NotifyPropertyChanged("InteriorColor", true);
				}
			}
		}

		public PDFHatchType HatchType
		{
			get
			{
				PDFHatchType hatchType = PDFHatchType.None;
				string hatchTypeString = GetDictionary().GetObjectText("/GARSALIX:HatchType", "");
				if (hatchTypeString.Length > 0)
				{
					// The value is stored as a name, so the leading slash is dropped before
					// parsing. An unknown or unparsable name falls back to None.
					hatchTypeString = hatchTypeString.Substring(1);
					try
					{
						hatchType = (PDFHatchType)Enum.Parse(typeof(PDFHatchType), hatchTypeString, true);
					}
					catch
					{
					}
				}
				return hatchType;
			}
			set
			{
				if (value != HatchType)
				{
					// Written with a leading slash so it is stored as a PDF name, matching what
					// the getter strips.
					GetDictionary().SetName("/GARSALIX:HatchType", "/" + value.ToString());
					NotifyPropertyChanged("HatchType", true);
				}
			}
		}

		public PDFRgbColor HatchColor
		{
			get
			{
				PdfArray colorArray = GetDictionary()["/GARSALIX:HatchColor"] as PdfArray;
				return PDFDeviceColor.FromPdfColor(colorArray) as PDFRgbColor;
			}
			set
			{
				if (HatchColor != value)
				{
					if (value != null)
					{
						double[] rgbColor = new double[3]
						{
							(float)value.R / 255f,
							(float)value.G / 255f,
							(float)value.B / 255f
						};
						GetDictionary().SetNumberArray("/GARSALIX:HatchColor", rgbColor);
					}
					else
					{
						GetDictionary().Remove("/GARSALIX:HatchColor");
					}
					NotifyPropertyChanged("HatchColor", true);
				}
			}
		}

		public double HatchWidth
		{
			get
			{
				return GetDictionary().GetNumber("/GARSALIX:HatchWidth", 0.0);
			}
			set
			{
				// Negative widths are clamped to 0. This setter writes and notifies even when the
				// value is unchanged.
				if (value < 0.0)
				{
					value = 0.0;
				}
				GetDictionary().SetNumber("/GARSALIX:HatchWidth", value);
				NotifyPropertyChanged("HatchWidth", true);
			}
		}

		public double BorderWidth
		{
			get
			{
				// A missing /BS dictionary or /W entry reads as 0.
				double borderWidth = 0.0;
				PdfDictionary bs = GetDictionary().GetSubDictionary("/BS", null);
				if (bs != null)
				{
					borderWidth = bs.GetNumber("/W", 0.0);
				}
				return borderWidth;
			}
			set
			{
				if (value < 0.0)
				{
					value = 0.0;
				}
				// A non-zero width creates /BS on demand. A zero width removes only /W and drops
				// /BS when that leaves it empty, so other border-style entries are kept.
				if (value != 0.0)
				{
					PdfDictionary bs = GetDictionary().GetSubDictionary("/BS", null);
					if (bs == null)
					{
						bs = new PdfDictionary();
						GetDictionary().SetDictionaryValue("/BS", bs);
					}
					bs.SetNumber("/W", value);
				}
				else
				{
					PdfDictionary bs = GetDictionary().GetSubDictionary("/BS", null);
					if (bs != null)
					{
						bs.Remove("/W");
						if (bs.GetCount() == 0)
						{
							GetDictionary().Remove("/BS");
						}
					}
				}
				NotifyPropertyChanged("BorderWidth", true);
			}
		}

		public override PDFRectangle PDFRectangle
		{
			get
			{
				return base.PDFRectangle;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("PDFRectangle", "The annotation rectangle cannot be null.");
				}
				// Corners are swapped into order in the passed rectangle itself before /Rect is
				// written. For example, LLY 500 and URY 300 become LLY 300 and URY 500.
				if (value.LLX > value.URX)
				{
					double temp = value.LLX;
					value.LLX = value.URX;
					value.URX = temp;
				}
				if (value.LLY > value.URY)
				{
					double temp = value.LLY;
					value.LLY = value.URY;
					value.URY = temp;
				}
				GetDictionary()["/Rect"] = value.GetBoundsArray();
				NotifyPropertyChanged("PDFRectangle", true);
			}
		}

		internal override void CreateAppearance()
		{
			// The stream is built from the current dictionary, so colours, border and rectangle
			// take effect only if they are set before this call. Only the normal /N appearance is
			// stored.
			PdfStreamObject appStream = ViewerRendering.AppearanceBuilder.BuildAppearance(GetDictionary(), null, null);
			appearance = new PDFAnnotationAppearance(appStream);
			PdfDictionary normScheme = new PdfDictionary();
			normScheme["/N"] = appearance.GetAnnotationDictionary();
			GetDictionary()["/AP"] = normScheme;
			isStandardAppearance = true;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
