using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D background data.
    /// </summary>
    public class PDF3DBackground : PDF3DEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DBackground" /> class.
        /// </summary>
        public PDF3DBackground()
        {
            // The colour setter writes /C, and the name entries below complete the dictionary
            // built by the default constructor.
            Color = new PDFRgbColor(255, 255, 255);
            ApplyToEntireAnnotation = false;

            EntityObject.Dictionary.SetName("/Type", "/3DBG");
            EntityObject.Dictionary.SetName("/Subtype", "/SC");
            EntityObject.Dictionary.SetName("/CS", "/DeviceRGB");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DBackground"/> class.
        /// </summary>
        /// <param name="color">The background color.</param>
        public PDF3DBackground(PDFRgbColor color)
            : this()
        {
            Color = color;
        }

        /// <summary>
        /// Wraps an existing object as read, without applying the defaults of the public
        /// constructors.
        /// </summary>
        internal PDF3DBackground(PDFCosObject entityObject)
            : base(entityObject) { }

        /// <summary>
        /// Gets or sets the background <see cref="PDFRgbColor">color</see>.
        /// </summary>
        /// <value>The <see cref="PDFRgbColor">color</see> of the background.</value>
        public PDFRgbColor Color
        {
            get
            {
                PDFRgbColor color = null;

                PDFArray c = EntityObject.Dictionary.GetArray("/C", (PDFArray)null);
                // A missing /C entry or one without exactly three components reads as null rather
                // than as a default colour.
                if (c != null && c.Length == 3)
                {
                    // Stored components are fractions in 0..1; scaling by 255 and adding 0.5
                    // rounds to the nearest byte, e.g. 0.5 gives 128.
                    byte r = (byte)(((double)c.GetDouble(0) * 255.0) + 0.5);
                    byte g = (byte)(((double)c.GetDouble(1) * 255.0) + 0.5);
                    byte b = (byte)(((double)c.GetDouble(2) * 255.0) + 0.5);

                    color = new PDFRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    PDFArray c = new PDFArray();

                    // Each byte is stored as a fraction of 255, e.g. R = 128 is written as about
                    // 0.502.
                    c.Add(new PDFNumber((double)value.R / 255.0));
                    c.Add(new PDFNumber((double)value.G / 255.0));
                    c.Add(new PDFNumber((double)value.B / 255.0));

                    EntityObject.Dictionary.SetArray("/C", c);
                }
                else
                {
                    // Assigning null removes /C, so the getter then returns null.
                    EntityObject.Dictionary.RemoveItem("/C");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background
        /// must apply or not to the entier annotation.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the background applys to the entier annotation; otherwise, <c>false</c> which means that the application applys only
        /// to the area of the annotation that the viewer has reserved for 3D artwork.
        /// </value>
        public bool ApplyToEntireAnnotation
        {
            // A missing /EA reads as false.
            get { return EntityObject.Dictionary.GetBoolean("/EA", false); }
            set { EntityObject.Dictionary.SetBoolean("/EA", value); }
        }
    }
}
