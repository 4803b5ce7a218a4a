using System;

using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Security;

namespace GARSALIX.Components.PDF4NET.Geo
{
	/// <summary>
	/// An abstract base class to be used by more specific classes derived from it.
	/// </summary>
	public abstract class PDFCoordinateSystem
	{
		/// <summary>
		/// A PDFDictionary with the geographic coordinate system. Every other PDFCoordinateSystem object is based on it.
		/// </summary>
		protected PDFDictionary cosCoodinateSystem;

		/// <summary>
		/// Initializes the class PDFCoordinateSystem
		/// </summary>
		public PDFCoordinateSystem()
		{
			// Each derived class supplies its own /Type entry, or wraps a dictionary that has
			// already been parsed.
			this.cosCoodinateSystem = new PDFDictionary();
		}
		internal PDFDictionary CosCoodinateSystem
		{
			get { return this.cosCoodinateSystem; }
		}
		/// <summary>
		/// The corresponding European Petroleum Survey Group (EPSG) code for the coordinate system.
		/// </summary>
		/// <remarks>
		/// The codes correspond to the Registry of Geographic Coordinate Systems defined by the European
		/// Petroleum Survey Group (EPSG) [12] with the EPSG code the same as the table's value in the
		/// SRS column. The coordinate system's parameters as defined herein shall match those of the
		/// corresponding coordinate system in that registry even though the syntactic structure of this
		/// coordinate system definition may be somewhat different from what the registry uses. In the
		/// event of a discrepancy between this coordinate system definition and EPSG code, the former shall
		/// take precedence
		/// </remarks>
		public int EPSG
		{
			// Returns 0 when /EPSG is absent.
			get { return this.cosCoodinateSystem.GetInt("/EPSG", 0); }
			set { this.cosCoodinateSystem["/EPSG"] = new PDFNumber(value); }
		}
		/// <summary>
		/// User supplied Well Known Text (WKT) of the coordinate system.
		/// </summary>
		/// <remarks>
		/// This element sets the reference coordinate system used to define this coordinate system. Reading
		/// applications will often use this as a hint on how to interpret this coordinate system. However
		/// they may use to parameters of this coordinate system to consider the underlying coordinate
		/// system in terms of reference coordinate systems which they have been explicitly design to work
		/// with. The producer of the PDF may chose to omit this element if for any reason he is unsure
		/// which coordinate system the reader will be designed to interpret. Reading applications may not
		/// show any indication that they are using the WKT element. Adobe recommend that an example
		/// of the WKT and EPSG spellings be provided with this element. An example of the coordinate
		/// system with both EPSG code 4326 specified and its equivalent WKT is as follows:
		/// <code>[Geographic coordinate system: Latitude, Longitude; Reference Datum: World Geodetic System 1984;
		/// Ellipsoid: WGS 84; Prime Meridian: Greenwich]
		/// <F> 4326
		/// GEOGCS["WGS 84",DATUM["WGS_1984",SPHEROID["WGS 84",6378137,298.257223563,AUTHORITY
		/// ["EPSG","7030"]],TOWGS84[0,0,0,0,0,0,0],AUTHORITY["EPSG","6326"]],PRIMEM["Greenwich",0,
		/// AUTHORITY["EPSG","8901"]],UNIT["DMSH",0.017453292519943295,AUTHORITY["EPSG","9108"]],
		/// AXIS["Lat",NORTH],AXIS["Long",EAST],AUTHORITY["EPSG","4326"]]]/code>
		/// </remarks>
		public string WKT
		{
			get { return this.cosCoodinateSystem.GetText("/WKT", null); }
			set 
			{
				// Assigning null stores a null entry under /WKT in place of a string.
				if(value!=null)
				{
					this.cosCoodinateSystem["/WKT"] = new PDFString(value);
					return;
				}
				this.cosCoodinateSystem["/WKT"] = null;
			}
		}

		/// <summary>
		/// Returns null when /Type is missing, is not a name, or is neither /GEOGCS nor /PROJCS.
		/// </summary>
		internal static PDFCoordinateSystem CreateCoordinateSystem(PDFDictionary cosCoordinateSystem)
		{
			PDFCoordinateSystem coordinateSystem=null;
			PDFName type=cosCoordinateSystem["/Type"] as PDFName;
			if(type!=null)
				if(type.Value=="/GEOGCS")
					coordinateSystem=new PDFGeographicCoordinateSystem(cosCoordinateSystem);
				else
				{
					if(type.Value=="/PROJCS")
						coordinateSystem=new PDFProjectedCoordinateSystem(cosCoordinateSystem);
				}
			
			return coordinateSystem;
		}
	}

	/// <summary>
	/// A class derived from PDFCoordinateSystem class and used to describe Geographic Coordinate System (GCS).
	/// </summary>
	public class PDFGeographicCoordinateSystem : PDFCoordinateSystem
	{
		/// <summary>
		/// Initializes the PDFGeographicCoordinateSystem class
		/// </summary>
		public PDFGeographicCoordinateSystem()
		{
			this.cosCoodinateSystem["/Type"] = new PDFName("/GEOGCS");
		}

		/// <summary>
		/// Wraps the parsed dictionary without copying it, so property setters edit the document's
		/// own dictionary.
		/// </summary>
		internal PDFGeographicCoordinateSystem(PDFDictionary cosCoodinateSystem)
		{
			this.cosCoodinateSystem = cosCoodinateSystem;
		}
	}
}
