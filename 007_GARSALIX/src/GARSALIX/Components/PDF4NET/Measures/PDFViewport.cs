using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET;

namespace GARSALIX.Components.PDF4NET.Measures
{
    /// <summary>
    /// Defines the PDFViewport class, to specify a rectangular viewport on a page, and associate geospatial data with it.
    /// </summary>
    public class PDFViewport
    {
        private PDFDictionary cosViewport;
        private PDFRectangle boundingBox;
        private PDFMeasure measure;
        private Geo.PDFPointData pointData;

        /// <summary>
        /// Instantiates a new instance of the PDFViewport class.
        /// </summary>
        public PDFViewport()
        {
            Cos.PDFCosObject pdfViewportCos = new Cos.PDFCosObject();
            cosViewport = pdfViewportCos.Dictionary;
            cosViewport["/Type"] = new Cos.PDFName("/Viewport");
            // Assigning through the property writes an empty "/BBox" so a new viewport always has
            // that entry.
            BoundingBox = new PDFRectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// Instantiates a new instance of the PDFViewport class.
        /// </summary>
        internal PDFViewport(PDFDictionary cosViewport)
        {
            this.cosViewport = cosViewport;
            // When the loaded dictionary lacks "/BBox", the bounding box stays null.
            Cos.PDFArray cosBBox = cosViewport["/BBox"] as Cos.PDFArray;
            if (cosBBox != null)
            {
                boundingBox = new PDFRectangle();
                boundingBox.RawRectangle = cosBBox;
            }

            // The measure may be stored inline or wrapped; both are unwrapped before choosing the
            // measure type.
            Cos.PDFDictionary cosMeasureDict = cosViewport["/Measure"] as Cos.PDFDictionary;
			if (cosMeasureDict == null)
			{
				Cos.PDFCosObject tmpCoSObj3 = cosViewport["/Measure"] as Cos.PDFCosObject;
				if (tmpCoSObj3 != null)
					cosMeasureDict = tmpCoSObj3.Dictionary;
			}
		
            if(cosMeasureDict != null)
                measure = PDFMeasure.CreateMeasure(cosMeasureDict);

            // Point data is unwrapped the same way; an absent entry leaves PointData null.
            Cos.PDFDictionary cosPointData = cosViewport["/PtData"] as Cos.PDFDictionary;
			if (cosPointData == null)
			{
				Cos.PDFCosObject tmpCoSObj4 = cosViewport["/PtData"] as Cos.PDFCosObject;
				if (tmpCoSObj4 != null) 
					cosPointData = tmpCoSObj4.Dictionary;
			}

            if (cosPointData != null)
                pointData = new GARSALIX.Components.PDF4NET.Geo.PDFPointData(cosPointData);
        }

        internal PDFDictionary CosViewport
        {
            get { return cosViewport; }
        }

        /// <summary>
        /// Gets or sets the bounding box of the viewport.
        /// </summary>
        /// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
        /// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
        public PDFRectangle BoundingBox
        {
            get { return boundingBox; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("BoundingBox");

                boundingBox = value;
                // The rectangle's raw array is stored, so the dictionary tracks later changes to
                // that rectangle.
                cosViewport["/BBox"] = value.RawRectangle;
            }
        }

        /// <summary>
        /// Gets or sets the name of the viewport.
        /// </summary>
        public string Name
        {
            get { return cosViewport.GetText("/Name", null); }
            set 
            {
                if (value != null)
                    cosViewport["/Name"] = new Cos.PDFString(value);
                else
                    cosViewport["/Name"] = null;
            }
        }

        /// <summary>
        /// Gets or sets the instance of the PDFMeasure class allowing association of geospatial information with content on a page.
        /// </summary>
        public PDFMeasure Measure
        {
            get { return measure; }
            set 
            { 
                measure = value; 
                if(measure != null)
                    cosViewport["/Measure"] = measure.CosMeasure;
                else
                    cosViewport["/Measure"] = null;
            }
        }
        /// <summary>
        /// Gets or sets the point data associated with the viewport.
        /// </summary>
        public GARSALIX.Components.PDF4NET.Geo.PDFPointData PointData
        {
            get { return pointData; }
            set 
            { 
                pointData = value; 
                if(pointData != null)
                    cosViewport["/PtData"] = pointData.CosPointData;
                else
                    cosViewport["/PtData"] = null;
            }
        }
    }
}
