/*
 * Wraps the PDF dictionary of a 3D render mode so that each property reads or writes one of its
 * keys directly, with no cached copy. Each getter therefore shows the dictionary's current
 * content, and each setter changes it at once. Colors are stored as four-element arrays: a color
 * space name followed by three components from 0 to 1. Opacity is stored as a fraction but exposed
 * as a percentage. The public constructors write a default for every property, while the internal
 * one wraps an existing object and writes nothing.
 */
using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D render mode data.
    /// </summary>
    public class PDF3DRenderMode : PDF3DEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DRenderMode" /> class.
        /// </summary>
        public PDF3DRenderMode()
        {
            // Passing null to both colors goes through the setters' remove branch, so a new mode
            // has no /AC or /FC entry.
            AuxiliaryColor = null;
            FaceColor = null;
            Style = PDF3DRenderStyle.Solid;
            // 50 is stored as 0.5 under /O; the crease value of 45 is stored unscaled.
            Opacity = 50;
            CreaseValue = 45;

            EntityObject.Dictionary.SetName("/Type", "/3DRenderMode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DRenderMode"/> class.
        /// </summary>
        /// <param name="style">The <see cref="PDF3DRenderStyle"/>.</param>
        public PDF3DRenderMode(PDF3DRenderStyle style)
            : this()
        {
            // This runs after this(), so the chosen style replaces the Solid default.
            Style = style;
        }

        /// <summary>
        /// Existing data is kept as is; a key that is absent is reported through each getter's
        /// fallback value.
        /// </summary>
        internal PDF3DRenderMode(PDFCosObject entityObject)
            : base(entityObject) { }

        /// <summary>
        /// Gets or sets the auxiliary color.
        /// </summary>
        /// <value>The auxiliary rgb color.</value>
        public PDFRgbColor AuxiliaryColor
        {
            get
            {
                PDFRgbColor color = null;

                PDFArray ac = EntityObject.Dictionary.GetArray("/AC", (PDFArray)null);
                // Only a four-element array is read, and index 0, the color space name, is
                // skipped; any other shape returns null.
                if (ac != null && ac.Length == 4)
                {
                    // This rounds to the nearest byte: a component of 0.5 gives 127.5 + 0.5 =
                    // 128.0, so the result is 128.
                    byte r = (byte)(((double)ac.GetDouble(1) * 255.0) + 0.5);
                    byte g = (byte)(((double)ac.GetDouble(2) * 255.0) + 0.5);
                    byte b = (byte)(((double)ac.GetDouble(3) * 255.0) + 0.5);

                    color = new PDFRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    PDFArray ac = new PDFArray();

                    // The color space name is written first because the getter skips index 0.
                    ac.Add(new PDFName("/DeviceRGB"));
                    // A red value of 128 is stored as 128 / 255 ≈ 0.502, which reads back as 128.
                    ac.Add(new PDFNumber((double)value.R / 255.0));
                    ac.Add(new PDFNumber((double)value.G / 255.0));
                    ac.Add(new PDFNumber((double)value.B / 255.0));

                    EntityObject.Dictionary.SetArray("/AC", ac);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/AC");
                }
            }
        }

        /// <summary>
        /// Gets or sets the face color.
        /// </summary>
        /// <value>The face rgb color.</value>
        public PDFRgbColor FaceColor
        {
            get
            {
                PDFRgbColor color = null;

                PDFArray fc = EntityObject.Dictionary.GetArray("/FC", (PDFArray)null);
                // This works the same way as AuxiliaryColor, but reads the /FC key.
                if (fc != null && fc.Length == 4)
                {
                    byte r = (byte)(((double)fc.GetDouble(1) * 255.0) + 0.5);
                    byte g = (byte)(((double)fc.GetDouble(2) * 255.0) + 0.5);
                    byte b = (byte)(((double)fc.GetDouble(3) * 255.0) + 0.5);

                    color = new PDFRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    PDFArray fc = new PDFArray();

                    fc.Add(new PDFName("/DeviceRGB"));
                    fc.Add(new PDFNumber((double)value.R / 255.0));
                    fc.Add(new PDFNumber((double)value.G / 255.0));
                    fc.Add(new PDFNumber((double)value.B / 255.0));

                    EntityObject.Dictionary.SetArray("/FC", fc);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/FC");
                }
            }
        }

        /// <summary>
        /// Gets or sets the 3D render style.
        /// </summary>
        /// <value>The <see cref="PDF3DRenderStyle" />.</value>
        public PDF3DRenderStyle Style
        {
            get
            {
                // The leading slash is removed and the rest is parsed case-insensitively; an
                // absent key yields Solid, and a name that matches no enum member makes Enum.Parse
                // throw.
                string style = EntityObject.Dictionary.GetText("/Subtype", "/Solid");
                return (PDF3DRenderStyle)Enum.Parse(typeof(PDF3DRenderStyle), style.Substring(1), true);
            }
            // The enum member name gets a slash prepended, so Solid is written as "/Solid".
            set { EntityObject.Dictionary.SetName("/Subtype", "/" + value.ToString()); }
        }

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        public double Opacity
        {
            get
            {
                // The stored fraction is turned into a percentage, so 0.5 returns 50; an absent
                // key also gives 50.
                return EntityObject.Dictionary.GetDouble("/O", 0.50) * 100;
            }
            set
            {
                // Values outside the range are clamped rather than rejected: 150 is stored as 1.0
                // and -5 as 0.
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;

                EntityObject.Dictionary.SetNumber("/O", value / 100.0);
            }
        }

        /// <summary>
        /// Gets or sets the crease value.
        /// </summary>
        /// <value>The crease value.</value>
        public double CreaseValue
        {
            get
            {
                // The value is stored without scaling; an absent key yields 45.
                return EntityObject.Dictionary.GetDouble("/CV", 45);
            }
            set
            {
                // Values are clamped to the range 0 to 360, so 400 is stored as 360.
                if (value < 0)
                    value = 0;
                if (value > 360)
                    value = 360;

                EntityObject.Dictionary.SetNumber("/CV", value);
            }
        }
    }
}
