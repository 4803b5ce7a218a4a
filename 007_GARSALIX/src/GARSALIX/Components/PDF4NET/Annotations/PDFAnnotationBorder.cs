using System;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// This type represents border that is drawn around some annotations.
    /// </summary>
    public class PDFAnnotationBorder
    {
        PDFDictionary borderDictionary;

        /// <summary>
        /// Initializes a new instance of the PDFAnnotationBorder class.
        /// </summary>
        public PDFAnnotationBorder()
            : this(new PDFDictionary())
        {
            // Only a border made without a dictionary gets these defaults; a wrapped dictionary is
            // left as it is.
            borderDictionary.SetInteger("/W", 1); // 1 point
            borderDictionary.SetName("/S", "/S"); // Solid line
        }

        /// <summary>
        /// Initializes a new instance of the PDFAnnotationBorder class.
        /// </summary>
        public PDFAnnotationBorder(double width, PDFBorderStyle style)
            : this()
        {
            this.Width = width;
            this.BorderStyle = style;
        }

        /// <summary>
        /// Initializes a new instance of the PDFAnnotationBorder class.
        /// </summary>
        internal PDFAnnotationBorder(PDFDictionary rawBorder)
        {
            borderDictionary = rawBorder;
        }

        /// <summary>
        /// Gets or sets the raw border dictionary.
        /// </summary>
        internal PDFDictionary RawBorder
        {
            get { return borderDictionary; }
            set { borderDictionary = value; }
        }

        /// <summary>
        /// Gets or sets the width (in points) of border.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Border width cannot be less than 0.
        /// </exception>
        public double Width
        {
            // A missing /W reads as 1 point.
            get { return borderDictionary.GetDouble("/W", 1); }
            set 
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("Width", "Border width cannot be less than 0");
                // Writes only when the value changes, so a dictionary with no /W still gets none
                // when set to 1.
                if (value != this.Width)
                    borderDictionary.SetNumber("/W", value);
            }
        }

        /// <summary>
        /// Gets or sets the border line style. Default is Solid line.
        /// </summary>
        public PDFBorderStyle BorderStyle
        {
            get
            {
                PDFBorderStyle pdfStyle = PDFBorderStyle.Solid;
                // A missing or unknown style reads as solid.
                string borderStyle = borderDictionary.GetText("/S", "/S");
                switch (borderStyle)
                {
                    case "/S":
                        pdfStyle = PDFBorderStyle.Solid;
                        break;
                    case "/D":
                        pdfStyle = PDFBorderStyle.Dashed;
                        break;
                    case "/B":
                        pdfStyle = PDFBorderStyle.Beveled;
                        break;
                    case "/I":
                        pdfStyle = PDFBorderStyle.Inset;
                        break;
                    case "/U":
                        pdfStyle = PDFBorderStyle.Underline;
                        break;
                }
                return pdfStyle;
            }
            set
            {
                // The name is the first letter of the enum member, for example Dashed gives /D;
                // this depends on each member's first letter matching the letter read back above.
                string dashStyle = "/" + value.ToString().Substring(0, 1);
                borderDictionary.SetName("/S", dashStyle);
            }
        }
    }
}
