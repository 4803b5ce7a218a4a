using System;
using System.Drawing;
using System.Globalization;
using ColorSpaceResources;
using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET.Graphics;
using GARSALIX.Components.PDFView4NET.Graphics.ColorSpaces;

namespace GARSALIX.Components.PDFView4NET.Graphics
{
	/// <summary>
	/// Base class for all PDFColors
	/// </summary>
	public abstract class PDFColor 
	{

		private ColorSpaceResource colorSpace;
		
		internal PDFColor(ColorSpaceResource cs)
		{
			colorSpace = cs;

		}
        
        internal ColorSpaceResource GetColorSpaceResource()
        {
            return colorSpace;
        }

		/// <summary>
		/// Converts PDFColor to System.Drawing.Color
		/// </summary>
		/// <returns></returns>
		public virtual Color ToGdiColor()
		{
			return ToGdiColor(1);
		}

		/// <summary>
		/// Converts PDFColor to System.Drawing.Color with specific alpha channel value
		/// </summary>
		/// <param name="alpha"></param>
		/// <returns></returns>
		public virtual Color ToGdiColor(double alpha)
		{
			// Alpha is expected in 0..1. Example: 0.5 gives 128, because Math.Round rounds 127.5
			// to the even value.
			byte alph = (byte) Math.Round(255 * alpha);
			return Color.FromArgb(alph, 0, 0, 0);    
		}

		public virtual object Clone()
		{
			return null;
		}

		/// <summary>
		/// The colour components, as given by ToString, come before the operator, so subclasses
		/// must override ToString with space-separated values.
		/// </summary>
		internal virtual string GetStrokeOperator()
		{
			return this.ToString()+" SC"; 
		}

		internal virtual string GetFillOperator()
		{
			return this.ToString()+" sc"; 
		}

        /// <summary>
        /// Subclasses that are not device colours throw here.
        /// </summary>
        internal virtual double[] GetComponents() 
        {
            throw new NotSupportedException();
        }


	}



	/// <summary>
	/// Base class for Device Colors (RGB, Gray, CMYK)
	/// </summary>
	public class PDFDeviceColor: PDFColor
	{
        internal PDFDeviceColor(DeviceColorSpaceResource cs)
            : base(cs)
		{
		}

        /// <summary>
        /// The colour type is chosen by component count: 1 is gray, 3 is RGB and 4 is CMYK. Any
        /// other count, or a null array, returns null.
        /// </summary>
        internal static PDFDeviceColor FromPdfColor(PdfArray lo)
        {
            PDFDeviceColor retval = null;
            if (lo != null)
            {
                double[] components = lo.ToDoubleArray();
                switch (components.Length)
                {
                    case 1:
                        retval = new PDFGrayColor(components[0]);
                        break;
                    case 3:
                        // RGB components in 0..1 are scaled to bytes with rounding. Example: 0.5
                        // gives 128.
                        retval = new PDFRgbColor((byte)(255 * components[0] + 0.5), (byte)(255 * components[1] + 0.5), (byte)(255 * components[2] + 0.5));
                        break;
                    case 4:
                        // CMYK values are stored through the constructor without the 0..1 range
                        // check that the setters apply.
                        retval = new PDFCmykColor(components[0], components[1], components[2], components[3]);
                        break;
                }
            }

            return retval;
        }

	}

	/// <summary>
	/// Class represents CMYK color system
	/// </summary>
	public class PDFCmykColor: PDFDeviceColor
	{
		private double cyan;
		private double magenta;
		private double yellow;
		private double black;
		
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFCmykColor()
            : base(new DeviceColorSpaceResource(PDFDeviceColorSpaceType.DeviceCMYK))
		{
			// With no arguments the colour is full black, K = 1.
			black = 1;
		}
		
		
		/// <summary>
		/// Constructor with specific values
		/// </summary>
		/// <param name="c">Cyan value (value between 0 and 1)</param>
		/// <param name="m">Magenta value (value between 0 and 1)</param>
		/// <param name="y">Yellow value (value between 0 and 1)</param>
		/// <param name="k">Black value (value between 0 and 1)</param>
		public PDFCmykColor(double c, double m, double y, double k) : this()
		{
			cyan = c;
			magenta = m;
			yellow = y;
			black = k;
		}
		
		/// <summary>
		/// Gets or sets Cyan value (value between 0 and 1)
		/// </summary>
		public double C
		{
			get { return cyan; }
			set 
			{
				if ((value < 0) || (value > 1)) 
					throw new ArgumentOutOfRangeException("C", value, "Value must be between 0 and 1"); 
				cyan = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets Magenta value (value between 0 and 1)
		/// </summary>
		public double M
		{
			get { return magenta; }
			set 
			{
				if ((value < 0) || (value > 1)) 
					throw new ArgumentOutOfRangeException("M", value, "Value must be between 0 and 1");
				magenta = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets Yellow value (value between 0 and 1)
		/// </summary>
		public double Y
		{
			get { return yellow; }
			set 
			{
				if ((value < 0) || (value > 1)) 
					throw new ArgumentOutOfRangeException("Y", value, "Value must be between 0 and 1");
				yellow = value; 
			}
		}
		
		/// <summary>
		/// Gets or sets Black value (value between 0 and 1)
		/// </summary>
		public double K
		{
			get { return black; }
			set 
			{
				if ((value < 0) || (value > 1)) 
					throw new ArgumentOutOfRangeException("K", value, "Value must be between 0 and 1"); 
				black = value; 
			}
		}

		/// <summary>
		/// Converts PDFCmykColor to string revesed for PDF
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
		    CultureInfo inv = CultureInfo.InvariantCulture;
		    // The invariant culture keeps the decimal point as '.', which PDF content requires in
		    // any locale. Up to eight decimals are written.
		    const string format = "{0:0.########} {1:0.########} {2:0.########} {3:0.########}";
		    object[] args = {cyan, magenta, yellow, black};
		    return String.Format(inv, format, args);
		}

		/// <summary>
		/// Checks if the given object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare. </param>
		/// <returns>True if equal, else false.</returns>
		public override bool Equals(object obj)
		{
		    PDFCmykColor cmyk = obj as PDFCmykColor;
		    if (cmyk == null)
				return false;
		    return (cmyk.C == this.C) && (cmyk.M == this.M) && (cmyk.Y == this.Y) && (cmyk.K == this.K);
		}

		/// <summary>
		/// Gets the HashCode of the object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
		    // Components are combined into one double, so different colours may share a hash code.
		    // Equal colours always hash equally.
		    return (cyan * 1000.0 + magenta * 100.0 + yellow * 10.0 + black).GetHashCode();
		}

		public override object Clone()
		{
			PDFCmykColor retval = new PDFCmykColor();
			retval.C = C;
			retval.M = M;
			retval.Y = Y;
			retval.K = K;

			return retval;

		}

        internal override double[] GetComponents()
        {
            double[] retval = new double[4];
            retval[0] = cyan;
            retval[1] = magenta;
            retval[2] = yellow;
            retval[3] = black;
            return retval;
        }

        public override System.Drawing.Color ToGdiColor(double alpha)
        {
            double k1 = 1 - black;
            byte r = (byte)(255 * (1 - cyan) * k1 + 0.5);
            byte g = (byte)(255 * (1 - magenta) * k1 + 0.5);
            byte b = (byte)(255 * (1 - yellow) * k1 + 0.5);
            return Color.FromArgb((byte)Math.Round(255 * alpha), r, g, b);
        }

    }

    /// <summary>
    /// Converts comma separated "R,G,B" strings to PDFRgbColor instances.
    /// </summary>
    public class ColorConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>
        /// Determines whether the converter can convert an object of the given type to a PDFRgbColor.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context. </param>
        /// <param name="sourceType">A Type that represents the type you wish to convert from.</param>
        /// <returns>True if this converter can perform the conversion; otherwise, false</returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value object to an instance of PDFRgbColor.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="culture">The CultureInfo to use as the current culture.</param>
        /// <param name="value">The Object to convert.</param>
        /// <returns>Converted object.</returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string str;
                string[] split;

                str = value.ToString();
                // Only exactly three comma-separated parts give a colour. A part that fails to
                // parse becomes 0, so "300,a,5" gives 0,0,5.
                split = str.Split(',');
                if (split.Length == 3)
                {
                    byte r = 0; byte.TryParse(split[0], out r);
                    byte g = 0; byte.TryParse(split[1], out g);
                    byte b = 0; byte.TryParse(split[2], out b);
                    return new PDFRgbColor(r, g, b);
                }
                // A string with any other number of parts returns null instead of throwing.
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
	/// Class represents Gray Scale.
	/// </summary>
	public class PDFGrayColor: PDFDeviceColor
	{
		private double gray;
		/// <summary>
		/// Constructor
		/// </summary>
		public PDFGrayColor() 
            : base(new DeviceColorSpaceResource(PDFDeviceColorSpaceType.DeviceGray))
		{
			gray = 0;
		}

		/// <summary>
		/// Constructor with specific values for component.
		/// </summary>
		/// <param name="g"></param>
		public PDFGrayColor(double g):this()
		{
			gray = g;
		}

		/// <summary>
		/// Gets or sets Gray component value.
		/// </summary>
		public double G
		{
			get 
			{ 
				return gray;
			}
			set 
			{
				if ((value < 0) || (value > 1)) 
					throw new ArgumentOutOfRangeException("G", value, "Value must be between 0 and 1");
				gray = value; 
			}
		}

		/// <summary>
		/// Converts PDFGrayColor to string
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			// Six decimals are written here, compared with eight for the RGB and CMYK colours.
			const string format = "{0:0.######}";
			object[] args = {gray};
			return String.Format(inv, format, args);
		}

		/// <summary>
		/// Checks if the given object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare. </param>
		/// <returns>True if equal, else false.</returns>
		public override bool Equals(object obj)
		{
			PDFGrayColor other = obj as PDFGrayColor;
			if (other == null)
				return false;
			return other.gray == this.gray;
		}

		/// <summary>
		/// Gets the HashCode of the object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
        {
            return gray.GetHashCode();
        }

		public override object Clone()
		{
			return new PDFGrayColor(this.G);
		}

        internal override double[] GetComponents()
        {
            double[] retval = new double[1];
            retval[0] = gray;
            return retval;
        }

        public override System.Drawing.Color ToGdiColor(double alpha)
        {
            byte g = (byte)(255 * gray + 0.5);
            return Color.FromArgb((byte)Math.Round(255 * alpha), g, g, g);
        }


    }

	/// <summary>
	/// Class represents RGB color system
	/// </summary>
    public class PDFRgbColor: PDFDeviceColor
	{
		private byte red;
		private byte green;
		private byte blue;

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFRgbColor()
            : base(new DeviceColorSpaceResource(PDFDeviceColorSpaceType.DeviceRGB))
		{
		}

		/// <summary>
		/// Constructor with specific values for R, G, and B
		/// </summary>
		/// <param name="r">Red value (value between 0 and 255)</param>
		/// <param name="g">Green value (value between 0 and 255)</param>
		/// <param name="b">Blue value (value between 0 and 255)</param>
		public PDFRgbColor(byte r, byte g, byte b): this()
		{
			red = r;
			green = g;
			blue = b;
		}

		/// <summary>
		/// Creates PDFRgbColor instance from System.Drawing.Color instance.
		/// </summary>
		/// <param name="color"></param>
		public PDFRgbColor(Color color): this()
		{
			red = color.R;
			green = color.G;
			blue = color.B;

		}

		/// <summary>
		/// Gets or sets Red value (value between 0 and 255)
		/// </summary>
		public byte R
		{
			get
			{
				return red;
			}
			set 
			{
				red = value;
			}
		}

		/// <summary>
		/// Gets or sets Green value (value between 0 and 255)
		/// </summary>
		public byte G
		{
			get
			{
				return green;
			}
			set 
			{
				green = value;
			}
		}

		/// <summary>
		/// Gets or sets Blue value (value between 0 and 255)
		/// </summary>
		public byte B
		{
			get
			{
				return blue;
			}
			set 
			{
				blue = value;
			}
		}

		/// <summary>
		/// Converts PDFRgbColor to string
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			const string format = "{0:0.########} {1:0.########} {2:0.########}";
			// Byte components are scaled to 0..1 for PDF operators. Example: 128 gives 0.50196078.
			object[] args = {red/255.0, green/255.0, blue/255.0};
			return String.Format(inv, format, args);
		}


		/// <summary>
		/// Checks if the given object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare. </param>
		/// <returns>True if equal, else false.</returns>
		public override bool Equals(object obj)
		{
			PDFRgbColor other = obj as PDFRgbColor;
			if (other == null)
				return false;
			return (other.R == this.red) && (other.G == this.green) && (other.B == this.blue);
		}
		/// <summary>
		/// Gets the HashCode of the object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// Addition binds tighter than shifting, so this is red << (16 + green) << (8 + blue),
			// not packed bytes. Equal colours still get equal hashes.
			return (red << 16 + green << 8 + blue).GetHashCode();
		}

		public override object Clone()
		{
			return new PDFRgbColor(this.R, this.G, this.B);

		}

        internal override double[] GetComponents()
        {
            double[] retval = new double[3];
            // Components are returned in 0..255, unlike the 0..1 values written by ToString.
            retval[0] = red;
            retval[1] = green;
            retval[2] = blue;
            return retval;
        }

        public override System.Drawing.Color ToGdiColor(double alpha)
        {
            // Alpha is rounded by adding 0.5, unlike the base class. Alpha outside 0..1 does not
            // give a valid byte.
            return Color.FromArgb((byte)(255 * alpha + 0.5), red, green, blue);
        }
	}
	
}
