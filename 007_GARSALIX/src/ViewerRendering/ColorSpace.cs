/*
 * Maps a PDF colour space name or object to a ColorSpace subclass and converts component values
 * into a PdfColor. Subclasses override ToColor(double[]), and the byte overload feeds that method
 * after scaling each byte to 0..1.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace ViewerRendering
{
	internal abstract class ColorSpace
	{
		/// <summary>
		/// The colour space object as it was given to CreateColorSpace; it may be null.
		/// </summary>
		protected PdfObject pdfObject;
		protected string spaceName;

		public ColorSpace(string name, PdfObject obj)
		{
			spaceName = name;
			pdfObject = obj;
		}

		public string Type
		{
			get { return spaceName; }
		}

		public virtual string GetSpaceName()
		{
			return spaceName;
		}

		/// <summary>
		/// The name argument is tested before obj, so a device name wins whatever obj holds. An
		/// empty name, as IccBasedColorSpace passes, leaves the choice to obj.
		/// </summary>
		public static ColorSpace CreateColorSpace(string name, PdfObject obj)
		{
			ColorSpace colorSpace = null;
			if(name == "/DeviceRGB" || name == "/DeviceCMYK" || name == "/DeviceGray" || name == "/G")
			{
				colorSpace = new DeviceColorSpace(name, obj);
			}
			else if(obj != null)
			{
				var pdfName = obj as PdfName;
				// A bare name object becomes a DeviceColorSpace under that name, whatever the name
				// is.
				if(pdfName != null)
				{
					colorSpace = new DeviceColorSpace(pdfName.Value, obj);
				}
				else
				{
					var array = obj as PdfArray;
					if(array != null && array.Length > 0)
					{
						pdfName = array[0] as PdfName;
						if(pdfName != null)
						{
							if(pdfName.Value == "/DeviceRGB" || pdfName.Value == "/DeviceCMYK" || pdfName.Value == "/DeviceGray" || pdfName.Value == "/G")
							{
								colorSpace = new DeviceColorSpace(pdfName.Value, obj);
							}
							else if(pdfName.Value == "/ICCBased")
							{
								colorSpace = new IccBasedColorSpace("/ICCBased", obj);
							}
							else if(pdfName.Value == "/Indexed" || pdfName.Value == "/I")
							{
								colorSpace = new IndexedColorSpace("/Indexed", obj);
							}
							else if(pdfName.Value == "/Separation")
							{
								colorSpace = new SeparationColorSpace("/Separation", obj);
							}
							else if(pdfName.Value == "/Lab")
							{
								colorSpace = new LabColorSpace("/Lab", obj);
							}
							else if(pdfName.Value == "/CalGray")
							{
								colorSpace = new CalGrayColorSpace("/CalGray", obj);
							}
							else if(pdfName.Value == "/CalRGB")
							{
								colorSpace = new CalRgbColorSpace("/CalRGB", obj);
							}
							else if(pdfName.Value == "/DeviceN")
							{
								colorSpace = new DeviceNColorSpace("/DeviceN", obj);
							}
							else if(pdfName.Value == "/Pattern")
							{
								colorSpace = new PatternColorSpace("/Pattern", obj);
							}
						}
					}
				}
			}

			// A null obj, an empty array or an unrecognised first array entry all fall back to
			// DeviceRGB.
			if(colorSpace == null)
				colorSpace = new DeviceColorSpace("/DeviceRGB", obj);
			return colorSpace;
		}

		public virtual PdfColor ToColor(byte[] components)
		{
			// Each byte is scaled to 0..1 before the double overload runs, e.g. 128 gives about
			// 0.502.
			var array = new double[components.Length];
			for(var i = 0; i < array.Length; i++)
				array[i] = components[i] / 255.0f;
			return ToColor(array);
		}

		public virtual PdfColor ToColor(double[] components)
		{
			// Gives black for any components unless a subclass overrides it.
			return new RgbColor(0.0, 0.0, 0.0);
		}

	}
}
