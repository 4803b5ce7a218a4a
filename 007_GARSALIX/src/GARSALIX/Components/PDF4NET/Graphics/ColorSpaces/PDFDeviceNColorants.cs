namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Colorants for DeviceN color space
	/// </summary>
	public class PDFDeviceNColorants
	{
		/// <summary>
		/// Keys are PDF names, stored as "/" plus the encoded colorant name, and each value is a
		/// Separation color space array.
		/// </summary>
		private GARSALIX.Components.PDF4NET.Cos.PDFDictionary rawColorants;

		internal PDFDeviceNColorants(GARSALIX.Components.PDF4NET.Cos.PDFDictionary rawColorants)
		{
			this.rawColorants = rawColorants;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PDFDeviceNColorants"/> class.
		/// </summary>
		public PDFDeviceNColorants()
			: this(new GARSALIX.Components.PDF4NET.Cos.PDFDictionary())
		{
		}

		internal GARSALIX.Components.PDF4NET.Cos.PDFDictionary RawColorants
		{
			get
			{
				return this.rawColorants;
			}
			set
			{
				this.rawColorants = value;
			}
		}

		/// <summary>
		/// Adds the colorant.
		/// </summary>
		/// <param name="colorant">The colorant.</param>
		public void AddColorant(PDFSeparationColorSpace colorant)
		{
			// Adding a colorant with an existing name replaces that entry.
			this.rawColorants.SetArray("/" + StreamFilters.StreamDecoder.EncodeName(colorant.Colorant),
				colorant.RawSeparationColorSpace);
		}

		/// <summary>
		/// Removes the colorant.
		/// </summary>
		/// <param name="colorantName">Name of the colorant.</param>
		public void RemoveColorant(string colorantName)
		{
			this.rawColorants.RemoveItem("/" + StreamFilters.StreamDecoder.EncodeName(colorantName));
		}

		/// <summary>
		/// Gets the colorant.
		/// </summary>
		/// <param name="colorantName">Name of the colorant.</param>
		public PDFSeparationColorSpace GetColorant(string colorantName)
		{
			PDFSeparationColorSpace result = null;

			// Returns null when the name is absent or when the array does not form a Separation
			// color space.
			GARSALIX.Components.PDF4NET.Cos.PDFArray arrayColorant = this.rawColorants.GetArray("/" + StreamFilters.StreamDecoder.EncodeName(colorantName), null);
			if (arrayColorant != null)
				result = PDFColorSpace.CreateFromObject(arrayColorant) as PDFSeparationColorSpace;

			return result;
		}

		/// <summary>
		/// Gets the name of the colorant names.
		/// </summary>
		public string[] GetColorantNames()
		{
			string[] stringKeys = this.rawColorants.Keys;

			string[] result = new string[stringKeys.Length];

			for (int i = 0; i < stringKeys.Length; i++)
				result[i] = StreamFilters.StreamDecoder.DecodeName(stringKeys[i].Substring(1));

			return result;
		}
	}
}
