using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Measures
{
    /// <summary>
    /// Defines the PDFRectilinearMeasure class that represents rectilinear measure.
    /// </summary>
    /// <remarks>
    /// Super class: PDFMeasure
    /// Most of the measurement and coordinate functionality supported by PDF v1.6 pertains to the top-level layer on a page. 
    /// PDFViewport class and inherited classes provide geospatial information about a page and rectilinear coordinate system. 
    /// Rectilinear measurement simply relates the drawing coordinate space of the document to real world coordinates, 
    /// and allows measurements to be made in the drawing.
    /// </remarks>
    public class PDFRectilinearMeasure : PDFMeasure
    {
        private PDFNumberFormatCollection xCoordinates;
        private PDFNumberFormatCollection yCoordinates;
        private PDFNumberFormatCollection distances;
        private PDFNumberFormatCollection areas;
        private PDFNumberFormatCollection angles;
        private PDFNumberFormatCollection slopes;

        /// <summary>
        /// Instantiates a new instance of the PDFRectilinearMeasure class.
        /// </summary>
        public PDFRectilinearMeasure()
        {
            // Only the subtype is set here; the format collections stay null until assigned.
            cosMeasure.Dictionary["/Subtype"] = new Cos.PDFName("/RL");
        }

        /// <summary>
        /// Instantiates a new instance of the PDFRectilinearMeasure class.
        /// </summary>
        internal PDFRectilinearMeasure(Cos.PDFDictionary cosMeasure)
        {
            // The format collections are loaded from the arrays present; an absent one reads null.
            this.cosMeasure = new Cos.PDFCosObject(cosMeasure);
            Cos.PDFArray cosFormats;
            if ((cosFormats = cosMeasure.GetArray("/X", null)) != null) xCoordinates = new PDFNumberFormatCollection(cosFormats);
            if ((cosFormats = cosMeasure.GetArray("/Y", null)) != null) yCoordinates = new PDFNumberFormatCollection(cosFormats);
            if ((cosFormats = cosMeasure.GetArray("/D", null)) != null) distances = new PDFNumberFormatCollection(cosFormats);
            if ((cosFormats = cosMeasure.GetArray("/A", null)) != null) areas = new PDFNumberFormatCollection(cosFormats);
            if ((cosFormats = cosMeasure.GetArray("/T", null)) != null) angles = new PDFNumberFormatCollection(cosFormats);
            if ((cosFormats = cosMeasure.GetArray("/S", null)) != null) slopes = new PDFNumberFormatCollection(cosFormats);
        }

        /// <summary>
        /// Gets or sets the scale ratio that specifies the ratio of page coordinates to real world coordinates.
        /// </summary>
        /// <remarks>
        /// A string that represents the ratio between the display distance given in page coordinates and an equivalent distance in real world coordinates. 
        /// For example, the Value of X property could be 1 feet = 10 feet.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
        /// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
        public string ScaleRatio
        {
            get { return cosMeasure.Dictionary.GetText("/R", null); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("ScaleRatio");

                // The ratio is stored as free text with no parsing or validation.
                cosMeasure.Dictionary["/R"] = new Cos.PDFString(value);
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for pixel values along the X axis of the page.
        /// </summary>
        /// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
        /// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
        public PDFNumberFormatCollection X
        {
            get { return xCoordinates; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("X");

                xCoordinates = value;
                // The collection's own array is placed in the dictionary, so later adds and
                // removes on the collection show in the stored measure.
                cosMeasure.Dictionary["/X"] = xCoordinates.CosNumberFormats;
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for pixel values along the Y axis of the page.
        /// </summary>
        public PDFNumberFormatCollection Y
        {
            get { return yCoordinates; }
            set
            {
                yCoordinates = value;
                if(yCoordinates != null) 
                    cosMeasure.Dictionary["/Y"] = yCoordinates.CosNumberFormats;
                else
                    cosMeasure.Dictionary["/Y"] = null;
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for a distance measurement.
        /// </summary>
        /// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
        /// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
        public PDFNumberFormatCollection Distance
        {
            get { return distances; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Distance");

                distances = value;
                cosMeasure.Dictionary["/D"] = distances.CosNumberFormats;
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for an area measurement.
        /// </summary>
        /// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
        /// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
        public PDFNumberFormatCollection Area
        {
            get { return areas; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("Area");

                areas = value;
                cosMeasure.Dictionary["/A"] = areas.CosNumberFormats;
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for an angle measurement.
        /// </summary>
        public PDFNumberFormatCollection Angle
        {
            get { return angles; }
            set
            {
                angles = value;
                if(angles != null) 
                    cosMeasure.Dictionary["/T"] = angles.CosNumberFormats;
                else
                    cosMeasure.Dictionary["/T"] = null;
            }
        }

        /// <summary>
        /// Gets or sets the collection of number format dictionaries specifying formats for a slope measurement.
        /// </summary>
        public PDFNumberFormatCollection Slope
        {
            get { return slopes; }
            set
            {
                slopes = value;
                if(slopes != null)
                    cosMeasure.Dictionary["/S"] = slopes.CosNumberFormats;
                else
                    cosMeasure.Dictionary["/S"] = null;
            }
        }

        /// <summary>
        /// Gets the Point other than the origin of the page. 
        /// </summary>
        public PDFPoint Origin
        {
            get
            {
                PDFPoint origin = null;
                Cos.PDFArray cosOrigin = cosMeasure.Dictionary["/O"] as Cos.PDFArray;
                if (cosOrigin != null)
                {
                    double[] tp = cosOrigin.ToDoubleArray();
                    // Any array not holding exactly two numbers reads as no origin.
                    if (tp.Length == 2)
                        origin = new PDFPoint(tp[0], tp[1]);
                } 

                return origin;
            }
        }

        /// <summary>
        /// Gets or sets the CXY value of this measure.
        /// </summary>
        public double CXY
        {
            // Reads 0 when the entry is absent.
            get { return cosMeasure.Dictionary.GetDouble("/CXY", 0); }
            set { cosMeasure.Dictionary["/CXY"] = new Cos.PDFNumber(value); }
        }
    }
}
