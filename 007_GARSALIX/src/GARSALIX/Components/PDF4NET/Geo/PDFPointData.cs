using System;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Geo;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Geo
{
	/// <summary>
	/// Defines the PDFPointData class, which is supposed to encapsulate the points dictionaries.
	/// </summary>
	public class PDFPointData
	{
		/// <summary>
		/// Holds the dictionary directly; values are read from and written to it with no cached
		/// copies.
		/// </summary>
		private PDFDictionary cosPointData;

		/// <summary>
		/// Instantiates a new instance of the PDFPointData class.
		/// </summary>
		public PDFPointData()
		{
			cosPointData = new PDFDictionary();
			cosPointData["/Type"] = new PDFName("/PtData");
			cosPointData["/Subtype"] = new PDFName("/Cloud");
		}

		/// <summary>
		/// Instantiates a new instance of the PDFPointData class.
		/// </summary>
		internal PDFPointData(PDFDictionary cosPointData)
		{
			this.cosPointData = cosPointData;
		}

		internal PDFDictionary CosPointData
		{
			get { return cosPointData; }
		}
		
		/// <summary>
		/// Gets or sets the names of point dimensions.
		/// </summary>
		/// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
		public string[] PointTypes
		{
			get
			{
				string[] pointTypes = null;
				PDFArray names = cosPointData["/Names"] as PDFArray;
				if (names != null)
				{
					// The result has one slot per stored name; names other than LAT, LON or ALT
					// leave a null in that slot.
					pointTypes = new string[names.Length];
					for (int i = 0; i < pointTypes.Length; i++)
					{
						// The cast throws if an entry is not a name.
						string type = ((PDFName) names[i]).Value;
						if (type == "/LAT" || type == "/LON" || type == "/ALT")
							pointTypes[i] = type.Substring(1);
					}
				}
				return pointTypes;

			}
			set
			{
				if( value == null)
					throw new ArgumentNullException("PointTypes");

				// Unrecognised values are silently dropped, so the stored array may be shorter
				// than the input.
				PDFArray names = new PDFArray();
				for (int i = 0; i < value.Length; i++)
					if (value[i] == "LAT" || value[i] == "LON" || value[i] == "ALT")
						names.Add(new PDFName("/" + value[i]));
				cosPointData["/Names"] = names;
			}
		}

		/// <summary>
		/// Gets or sets the extended points collection.
		/// </summary>
		/// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
		public double[][] ExtendedPoints
		{
			get
			{
				double[][] xpts = null;
				PDFArray cosXPTS = cosPointData["/XPTS"] as PDFArray;
				if (cosXPTS != null)
				{
					xpts = new double[cosXPTS.Length][];
					for (int i = 0; i < cosXPTS.Length; i++)
					{
						PDFArray cosArray = cosXPTS[i] as PDFArray;
						if (cosArray != null)
							xpts[i] = cosArray.ToDoubleArray();
					}
				}
				return xpts;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("ExtendedPoints");

				PDFArray xpts = new PDFArray();
				// The new array is attached first and filled afterwards; null rows are skipped, so
				// stored row indexes can shift.
				cosPointData["/XPTS"] = xpts;
				for (int i = 0; i < value.Length; i++)
				{
					double[] xpt = value[i];
					if (xpt != null)
						xpts.Add(new PDFArray(xpt));
				}
			}
		}
	}
}
