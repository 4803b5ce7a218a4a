using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Measures;

namespace GARSALIX.Components.PDF4NET.Geo
{
	/// <summary>
	/// Defines the PDFGeospatialMeasure class that represents geospatial measure.
	/// </summary>
	/// <remarks>
	/// [Super class]: PDFMeasure
	/// 
	/// Starting from Adobe(r) PDF v1.6 geospatial features of Adobe(r) Acrobat(r) have specified in the Geospatial PDF Location, Measurement and Display Data Extension.
	/// Since that time the extension has been upgraded to an ISO 32000 base definition 
	/// and the corresponding classes for geospatial measuring support in PDF4NET are based on features specified in the ISO 32000-compliant standards.
	/// </remarks>
	public class PDFGeospatialMeasure : PDFMeasure
	{
		private PDFCoordinateSystem xCoordinateSystem;
		private PDFCoordinateSystem xDisplayCoordinateSystem;

		/// <summary>
		/// Instantiates a new instance of the PDFGeospatialMeasure class.
		/// </summary>
		public PDFGeospatialMeasure()
		{
			cosMeasure.Dictionary["/Subtype"] = new PDFName("/GEO");
		}

		/// <summary>
		/// Instantiates a new instance of the PDFGeospatialMeasure class.
		/// </summary>
		internal PDFGeospatialMeasure(PDFDictionary cosMeasure)
		{
			this.cosMeasure = new PDFCosObject(cosMeasure);

			// The entry may be a direct dictionary or a wrapping object; both forms are unwrapped
			// to the same dictionary so either layout loads.
			PDFDictionary dict = cosMeasure["/GCS"] as PDFDictionary;
			if (dict == null)
			{
				PDFCosObject tmpCoSObj3 = cosMeasure["/GCS"] as PDFCosObject;
				if (tmpCoSObj3 != null) dict = tmpCoSObj3.Dictionary;
			}
		
            // When the entry is absent the coordinate system stays null and nothing is written
            // back to the dictionary.
            if (dict != null)
			    xCoordinateSystem = PDFCoordinateSystem.CreateCoordinateSystem(dict);

			// Same two-form lookup as above, reusing the local for the display system.
			dict = cosMeasure["/DCS"] as PDFDictionary;
			if (dict == null)
			{
				PDFCosObject tmpCoSObj4 = cosMeasure["/DCS"] as PDFCosObject;
				if (tmpCoSObj4 != null) dict = tmpCoSObj4.Dictionary;
			}
		
            if (dict != null)
                xDisplayCoordinateSystem = PDFCoordinateSystem.CreateCoordinateSystem(dict);
		}


		/// <summary>
		/// Gets or sets the bounds of the geospatial area as a whole.
		/// </summary>
		/// <remarks>
		/// This property specifies a sequence of coordinates of vertices of a polygon outlining the projected area to which the measure object applies. 
		/// </remarks>
		public PDFPoint[] Bounds
		{
			get
			{
				PDFPoint[] bounds = null;
				// A missing or non-array entry yields null rather than an empty array.
				PDFArray cosBounds = cosMeasure.Dictionary["/Bounds"] as PDFArray;
				if (cosBounds != null)
				{
					double[] tp = cosBounds.ToDoubleArray();
					// Values are paired as x, y; an odd trailing value is dropped, so 5 numbers
					// give 2 points.
					bounds = new PDFPoint[tp.Length / 2];
					for (int i = 0; i < bounds.Length; i++)
						bounds[i] = new PDFPoint(tp[i * 2], tp[i * 2 + 1]);
				}
				return bounds;
			}
			set
			{
				if(value != null)
				{
					// Null points still take their two slots and are written as 0, 0, so point
					// count and array length stay in step.
					double[] tp = new double[2 * value.Length];
					for (int i = 0; i < value.Length; i++)
						if(value[i] != null)
						{
							tp[i * 2] = value[i].X;
							tp[i * 2 + 1] = value[i].Y;
						}

					cosMeasure.Dictionary["/Bounds"] = new PDFArray(tp);
				}
				else
					cosMeasure.Dictionary["/Bounds"] = null;

			}
		}

		/// <summary>
		/// Gets or sets the coordinate system of geospatial data.
		/// </summary>
		/// <remarks>
		/// This property defines the algorithm to be used when converting between points in the geographic feature data 
		/// through the GeographicPoints property and points in the projected display.
		/// </remarks>
		public PDFCoordinateSystem CoordinateSystem
		{
			get
			{
				return xCoordinateSystem;
			}
			set
			{
				// Null is rejected here, unlike the display system, which may be cleared.
				if (value == null)
					throw new ArgumentNullException("CoordinateSystem");

				xCoordinateSystem = value;
				// The field and the dictionary entry are kept in step so reading back and saving
				// agree.
				cosMeasure.Dictionary["/GCS"] = xCoordinateSystem.CosCoodinateSystem;
			}
		}

		/// <summary>
		/// Gets or sets the coordinate system of mapping display.
		/// </summary>
		/// <remarks>
		/// This property specifies the mapping display coordinate space. If it is NULL (not set), 
		/// then this mapping viewport is not supporting mapping functionality.
		/// </remarks>
		public PDFCoordinateSystem DisplayCoordinateSystem
		{
			get
			{
				return xDisplayCoordinateSystem;
			}
			set
			{
				xDisplayCoordinateSystem = value;
				if( xDisplayCoordinateSystem != null)
					cosMeasure.Dictionary["/DCS"] = xDisplayCoordinateSystem.CosCoodinateSystem;
				else
					cosMeasure.Dictionary["/DCS"] = null;
			}
		}

		/// <summary>
		/// Gets or sets the preffered display unit, which corresponds to Distance units.
		/// </summary>
		/// <remarks>
		/// Setting <see langword="null"/> value as a parameter of this property setter leads to throwing the <see cref="ArgumentOutOfRangeException"/> exception. 
		/// </remarks>
		public string PreferredDisplayUnitForDistance
		{
			get
			{
				// Default when the array is absent, too short, or holds a name outside the
				// accepted distance units.
				string pdu = "M"; // metres
				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				if (pdus != null)
					if (pdus.Length > 0 && pdus[0] is PDFName)
					{
						string coMeasureUnits = ((PDFName)pdus[0]).Value;
						if (coMeasureUnits == "/M" || coMeasureUnits == "/KM" || coMeasureUnits == "/FT"
								|| coMeasureUnits == "/USFT" || coMeasureUnits == "/MI" || coMeasureUnits == "/NM")
							pdu = coMeasureUnits.Substring(1);
					}
				return pdu;
			}
			set
			{
				// A null value fails every comparison and so throws here as out of range.
				if (value != "M" && value != "KM" && value != "FT" && value != "USFT" && value != "MI" && value != "NM")
					throw new ArgumentOutOfRangeException("PreferredDisplayUnitForDistance");

				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				// A fresh array gets all three slots filled with defaults so the other two unit
				// getters keep returning their defaults.
				if (pdus == null)
				{
					pdus = new PDFArray();
					pdus.Add(new PDFName("/M"));
					pdus.Add(new PDFName("/SQM"));
					pdus.Add(new PDFName("/DEG"));
					cosMeasure.Dictionary["/PDU"] = pdus;
				}

				// An existing shorter array is padded to three entries so the indexed assignment
				// below stays in range; padded slots read back as defaults.
				while (pdus.Length < 3)
					pdus.Add(new PDFNull());
				pdus[0] = new PDFName("/" + value);
			}
		}

		/// <summary>
		/// Gets or sets the preffered display unit, which corresponds to Area units.
		/// </summary>
		/// <remarks>
		/// Setting <see langword="null"/> value as a parameter of this property setter leads to throwing the <see cref="ArgumentOutOfRangeException"/> exception. 
		/// </remarks>
		public string PreferredDisplayUnitForArea
		{
			get
			{
				string pdu = "SQM"; // square metres
				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				if (pdus != null)
					if (pdus.Length > 1 && pdus[1] is PDFName)
					{
						string coMeasureUnits = ((PDFName)pdus[1]).Value;
						if (coMeasureUnits == "/SQM" || coMeasureUnits == "/HA" || coMeasureUnits == "/SQKM"
						    || coMeasureUnits == "/SQFT" || coMeasureUnits == "/A" || coMeasureUnits == "/SQMI")
							pdu = coMeasureUnits.Substring(1);
					}
				return pdu;
			}
			set
			{
				// A null value fails every comparison and so throws here as out of range.
				if (value != "SQM" && value != "HA" && value != "SQKM" && value != "SQFT" && value != "A" && value != "SQMI")
					throw new ArgumentOutOfRangeException("PreferredDisplayUnitForArea");

				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				// Same three-slot layout as the distance setter: distance, area, angle.
				if (pdus == null)
				{
					pdus = new PDFArray();
					pdus.Add(new PDFName("/M"));
					pdus.Add(new PDFName("/SQM"));
					pdus.Add(new PDFName("/DEG"));
					cosMeasure.Dictionary["/PDU"] = pdus;
				}

				// Padding keeps index 1 valid on arrays read from a file with fewer entries.
				while (pdus.Length < 3)
					pdus.Add(new PDFNull());
				pdus[1] = new PDFName("/" + value);
			}
		}

		/// <summary>
		/// Gets or sets the preffered display unit, which corresponds to angle measurement.
		/// </summary>
		public string PreferredDisplayUnitForAngles
		{
			get
			{
				// Only "/GRD" is recognised in storage; anything else, including "/DEG", reads as
				// the default.
				string pdu = "DEG"; // degrees
				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				if (pdus != null)
					if (pdus.Length > 2 && pdus[2] is PDFName)
					{
						string coMeasureUnits = ((PDFName)pdus[2]).Value;
						if (coMeasureUnits == "/GRD")
							pdu = coMeasureUnits.Substring(1);
					}
				return pdu;
			}
			set
			{
				// A null value fails both comparisons and throws as out of range.
				if (value != "DEG" && value != "GRD")
					throw new ArgumentOutOfRangeException("PreferredDisplayUnitForAngles");

				PDFArray pdus = cosMeasure.Dictionary["/PDU"] as PDFArray;
				if (pdus == null)
				{
					pdus = new PDFArray();
					pdus.Add(new PDFName("/M"));
					pdus.Add(new PDFName("/SQM"));
					pdus.Add(new PDFName("/DEG"));
					cosMeasure.Dictionary["/PDU"] = pdus;
				}

				// Padding keeps index 2 valid on arrays read from a file with fewer entries.
				while (pdus.Length < 3)
					pdus.Add(new PDFNull());
				pdus[2] = new PDFName("/" + value);
			}
		}

		/// <summary>
		/// Gets or sets the geographic points collection.
		/// </summary>
		/// <remarks>
		/// This property specifies a collection of geographic points as an array containing
		/// an even number of values, corresponding to the number of coordinates present in the collection.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
		public PDFPoint[] GeographicPoints
		{
			get
			{
				PDFPoint[] gps = null;
				PDFArray cosGPTS = cosMeasure.Dictionary["/GPTS"] as PDFArray;
				if (cosGPTS != null)
				{
					double[] tp = cosGPTS.ToDoubleArray();
					// Stored pairs are in Y, X order, so each pair is swapped when building
					// points; 4 numbers a b c d give (b, a) and (d, c).
					gps = new PDFPoint[tp.Length / 2];
					for (int i = 0; i < gps.Length; i++)
						gps[i] = new PDFPoint(tp[i * 2 + 1], tp[i * 2]);
				}
				return gps;
			}
			set
			{
				if(value == null)
					throw new ArgumentNullException("GeographicPoints");

				// Points are written Y first, then X, the reverse of Bounds and LocalPoints; null
				// points become 0, 0.
				double[] tp = new double[2 * value.Length];
				for (int i = 0; i < value.Length; i++)
					if (value[i] != null)
					{
						tp[i * 2] = value[i].Y;
						tp[i * 2 + 1] = value[i].X;
					}
				cosMeasure.Dictionary["/GPTS"] = new PDFArray(tp); ;
			}
		}

		/// <summary>
		/// Gets or sets the local points collection.
		/// </summary>
		/// <remarks>
		/// This property specifies a collection of local ponts as an array containing
		/// an even number of values, corresponding to the number of coordinates present in the collection.
		/// </remarks>
		public PDFPoint[] LocalPoints
		{
			get
			{
				PDFPoint[] lps = null;
				PDFArray cosLPTS = cosMeasure.Dictionary["/LPTS"] as PDFArray;
				if (cosLPTS != null)
				{
					// Unlike geographic points, local points are stored and read in X, Y order.
					double[] tp = cosLPTS.ToDoubleArray();
					lps = new PDFPoint[tp.Length / 2];
					for (int i = 0; i < lps.Length; i++)
						lps[i] = new PDFPoint(tp[i * 2], tp[i * 2 + 1]);
				}
				return lps;
			}
			set
			{
				if (value != null)
				{
					double[] tp = new double[2 * value.Length];
					for (int i = 0; i < value.Length; i++)
						if (value[i] != null)
						{
							tp[i * 2] = value[i].X;
							tp[i * 2 + 1] = value[i].Y;
						}

					cosMeasure.Dictionary["/LPTS"] = new PDFArray(tp); ;
				}
				else
					cosMeasure.Dictionary["/LPTS"] = null;
			}
		}
	}
}
