using System;
using System.Collections.Generic;

using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Geo;

namespace GARSALIX.Components.PDF4NET.Measures
{
	/// <summary>
	/// Abstract class for measure dictionaries.
	/// </summary>
	public abstract class PDFMeasure
	{
		/// <summary>
		/// An instance of PDFCosObject class that is the base class for every other measure object containing the actual data of the measure dictionary.
		/// </summary>
		protected PDFCosObject cosMeasure;

		/// <summary>
		/// Initializes the class PDFMeasure
		/// </summary>
		public PDFMeasure()
		{
			// New measures start as an indirect object with /Type /Measure.
			this.cosMeasure=new PDFCosObject();
			this.cosMeasure.Dictionary["/Type"]=new PDFName("/Measure");
		}

		internal PDFCosObject CosMeasure
		{
			get { return this.cosMeasure; }
			set{this.cosMeasure=value;}
		}

		/// <summary>
		/// Only the /GEO and /RL subtypes are recognised; any other subtype, or a missing one, gives null.
		/// </summary>
		internal static PDFMeasure CreateMeasure(PDFDictionary cosMeasure)
		{
			PDFMeasure measure=null;
			PDFName subtype=cosMeasure["/Subtype"] as PDFName;
			if(subtype!=null)
				if(subtype.Value=="/GEO")
					measure=new PDFGeospatialMeasure(cosMeasure);
				else if(subtype.Value=="/RL")
					measure=new PDFRectilinearMeasure(cosMeasure);
			
			return measure;
		}
	}
}
