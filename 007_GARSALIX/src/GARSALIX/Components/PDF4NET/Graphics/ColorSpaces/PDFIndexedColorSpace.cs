using System;
using System.IO;
using System.Drawing;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;


namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents an Indexed color space.
	/// </summary>
	public class PDFIndexedColorSpace : PDFColorSpace
	{
		private PDFColorSpace	baseColorSpace;


		/// <summary>
		/// Creates an instance of the PDFIndexedColorSpace object from the
		/// raw PDF object.
		/// </summary>
		/// <param name="rawColorSpace">Represents the raw PDF object.</param>
		public PDFIndexedColorSpace(PDFArray rawColorSpace) : base(rawColorSpace)
		{
			PDFObject baseColorSpaceObject = RawIndexedColorSpace.GetItem(1);
			baseColorSpace = PDFColorSpace.CreateFromObject(baseColorSpaceObject);
			// A lookup table given as a string is replaced in the raw array by a stream holding
			// the same bytes, so ColorTable can always read element 3 as a stream.
			PDFString lookup = RawIndexedColorSpace.GetItem(3) as PDFString;
			if (lookup != null)
			{
				PDFCosObject lookupTableObject = new PDFCosObject();
				lookupTableObject.Stream = lookup.BinaryValue;
				RawIndexedColorSpace [3] = lookupTableObject;
			}
			type = PDFColorSpaceType.Indexed;
		}

		/// <summary>
		/// Creates an empty instance of the PDFIndexedColorSpace object.
		/// </summary>
		public PDFIndexedColorSpace() : base(new PDFArray())
		{
			RawIndexedColorSpace.Add(new PDFName("/Indexed"));
			baseColorSpace = new PDFDeviceColorSpace(PDFDeviceColorSpaceType.DeviceRGB);
			RawIndexedColorSpace.Add(baseColorSpace.RawColorSpace);
			RawIndexedColorSpace.Add(new PDFNumber(0));
			PDFCosObject colorTable = new PDFCosObject();
			colorTable.Stream = new byte[] {0, 0, 0};
			RawIndexedColorSpace.Add(colorTable);
			type = PDFColorSpaceType.Indexed;

		}

		internal PDFArray RawIndexedColorSpace
		{
			get{return this.RawColorSpace as PDFArray;}
		}

		/// <summary>
		/// Gets or sets the Base Color space of the Indexed color space.
		/// </summary>
		public PDFColorSpace BaseColorSpace
		{
			get{return this.baseColorSpace;}
			set
			{
				if (value == null) throw new ArgumentNullException ("BaseColorSpace", "BaseColorSpace cannot be null");
				baseColorSpace = value;
				RawIndexedColorSpace [1] = baseColorSpace.RawColorSpace;
			}
		}

		/// <summary>
		/// Gets or sets the highest index in the ColorTable.
		/// </summary>
		public int MaxIndex
		{
			get{return RawIndexedColorSpace.GetInt(2);}
			set
			{
				if (value < 0 ) throw new ArgumentOutOfRangeException("MaxIndex", "MaxIndex cannot be less than zero.");
				RawIndexedColorSpace [2] = new PDFNumber(value) ;
			}
		}

		/// <summary>
		/// Gets or sets the color table of the Indexed color space.
		/// </summary>
		/// <example>
		/// <code>
		///	public bool IsWhiteIndexedColorSpace(PDFIndexedColorSpace indexedCS)
		///		{
		///			int count = (indexedCS.MaxIndex+1) * (indexedCS.BaseColorSpace.ColorComponents);
		///			Byte[] clut = indexedCS.ColorTable;
		///			bool isWhite = true;
		///			for (int i=0; i <count; i++ )
		///			{
		///				if (clut[i] !=255) isWhite = false;
		///			}
		///			return isWhite;
		///		}
		/// </code>
		/// </example>
		public Byte[] ColorTable
		{
			get
			{
				PDFCosObject lookUpTableObject = RawIndexedColorSpace.GetCosObject(3);
				return lookUpTableObject.DecodedStream;
			}
			set
			{
				if (value == null) throw new ArgumentNullException ("ColorTable", "ColorTable cannot be null");
				PDFCosObject lookUpTableObject = RawIndexedColorSpace.GetCosObject(3);
				lookUpTableObject.Stream = value;
			}
		}

		/// <summary>
		/// The index is clamped to 0..255, so the palette has at most 256 entries. An unreadable
		/// table gives black entries.
		/// </summary>
		internal Color[] GetPaletteColors()
		{
			int maxIndex = Math.Min(Math.Max(MaxIndex, 0), Byte.MaxValue);
			Color[] clut = new Color[maxIndex+1];
			double[] cc = new Double[1];
			for (int i=0; i <clut.Length; i++ )
			{
				
				cc[0] = ((Byte)i); 
				PDFRgbColor rgb = ConvertToRgb(cc);
				clut[i] = Color.FromArgb(rgb.R, rgb.G, rgb.B);
			}
			return clut;

		}

		internal override PDFRgbColor ConvertToRgb(double[] colorComponents)
		{
			PDFColor closestColor = null;
			if ( colorComponents.Length > 0 )
			{
				int index = (int)colorComponents[0];
				
				// Indexes outside 0..MaxIndex give black.
				if ( index >= 0 && index <= MaxIndex )
				{
					Byte[] lookupTable = ColorTable;
					int tableLength = lookupTable != null ? lookupTable.Length : 0;
					
					PDFColorSpaceType baseType = baseColorSpace.Type;
					// An ICC base is treated as DeviceRGB only when its alternate is DeviceRGB.
					// Any other ICC base matches no branch below and gives black.
					if (baseType == PDFColorSpaceType.ICCBased)
					{
						PDFICCColorSpace icc = baseColorSpace as PDFICCColorSpace;
						if (icc.AlternateColorSpace.Type == PDFColorSpaceType.DeviceRGB)
							baseType = PDFColorSpaceType.DeviceRGB;
					}
					
					// The entry must fit wholly inside the table, which may be shorter than
					// MaxIndex implies. The long cast keeps the multiplication from overflowing.
					// Example: index 2 needs bytes 6..8, so the table must hold at least 9 bytes.
					if (baseType == PDFColorSpaceType.DeviceRGB && (long)index * 3 + 3 <= tableLength )
					{
						int offset = index *3;
						Byte r = lookupTable[offset];
						Byte g = lookupTable[offset+1];
						Byte b = lookupTable[offset+2];
						closestColor = new PDFRgbColor(r, g, b);
					}
			
					if (baseType == PDFColorSpaceType.DeviceCMYK && (long)index * 4 + 4 <= tableLength )
					{
						int offset = index *4;
						Byte c = lookupTable[offset];
						Byte m = lookupTable[offset+1];
						Byte y = lookupTable[offset+2];
						Byte k = lookupTable[offset+3];
						// Table bytes are scaled to 0..1, for example 255 becomes 1.0.
						closestColor = new PDFCmykColor(c/(float)255, m/(float)255, y/(float)255, k/(float)255);
					}
					
					if (baseType == PDFColorSpaceType.DeviceGray && index < tableLength )
					{
						Byte g = lookupTable[index];
						closestColor = new PDFGrayColor(g/(float)255);
					}
					
				}
			}
			if(closestColor == null) closestColor = new PDFRgbColor(0,0,0);
			return closestColor.GetClosestColor();
		
		}


		internal override PDFColor CreateColor (double[] cc)
		{
			PDFIndexedColor color = new PDFIndexedColor(this);
			// The fraction is truncated, for example 2.7 selects index 2.
			color.ColorIndex = (int)cc[0];
			return color;
		}
	}
}
