using System;
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace GARSALIX.Components.PDF4NET.Annotations
{
    /// <summary>
    /// Provides 3D cross section data.
    /// </summary>
    public class PDF3DCrossSection : PDF3DEntity
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDF3DCrossSection" /> class.
        /// </summary>
        public PDF3DCrossSection()
        {
            Opacity = 50;

            IntersectionIsVisible = false;
        }

        internal PDF3DCrossSection(PDFCosObject entityObject)
            : base(entityObject)
        {
        }

        /// <summary>
        /// Gets or sets the cross section center.
        /// </summary>
        /// <value>The cross section center.</value>
        public double[] Center
        {
            get
            {
                double[] center = null;

                PDFArray c = EntityObject.Dictionary.GetArray("/C", (PDFArray)null);
                if (c != null)
                    center = c.ToDoubleArray();

                return center;
            }
            set
            {
                if (value != null)
                {
                    // Only three-element arrays are accepted; null instead removes /C.
                    if (value.Length != 3)
                        throw new ArgumentOutOfRangeException("Center.Length", "Center array must have 3 elements.");

                    PDFArray centerArray = new PDFArray(value);
                    EntityObject.Dictionary.SetArray("/C", centerArray);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/C");
                }
            }
        }

        /// <summary>
        /// Gets or sets the cross section orientation.
        /// </summary>
        /// <value>The cross section orientation.</value>
        public object[] Orientation
        {
            get
            {
                object[] orientation = null;

                PDFArray o = EntityObject.Dictionary.GetArray("/O", (PDFArray)null);
                if (o != null)
                {
                    orientation = new object[o.Length];

                    for(int i = 0; i < orientation.Length; i ++)
                    {
                        // A PDF null in the array maps to a C# null so that it survives a read and
                        // write round trip.
                        PDFNull null1 = (object)o.GetItem(i) as PDFNull;

                        if (null1 != null)
                            orientation[i] = null;
                        else
                            orientation[i] = o.GetDouble(i);
                    }
                }

                return orientation;
            }
            set
            {
                if (value != null)
                {
                    // Elements must be null or boxed doubles; any other boxed type makes the cast
                    // below throw an InvalidCastException.
                    if (value.Length != 3)
                        throw new ArgumentOutOfRangeException("Orientation.Length", "Orientation array must have 3 elements.");

                    PDFArray orientationArray = new PDFArray();
                    for (int i = 0; i < value.Length; i ++)
                    {
                        if (value[i] == null)
                            orientationArray.Add(new PDFNull());
                        else
                            orientationArray.Add(new PDFNumber((double)value[i]));
                    }

                    EntityObject.Dictionary.SetArray("/O", orientationArray);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/O");
                }
            }
        }

        /// <summary>
        /// Gets or sets the cross section opacity.
        /// </summary>
        /// <value>The cross section opacity.</value>
        public double Opacity
        {
            get
            {
                // /PO holds a fraction and the property works in percent, so a missing entry reads
                // as 0.5 * 100 = 50.
                return EntityObject.Dictionary.GetDouble("/PO", 0.5) * 100;
            }
            set
            {
                // Values are clamped to 0..100 before storing, e.g. 150 is stored as 1.0 and -5 as
                // 0.
                if (value < 0)
                    value = 0;
                if (value > 100)
                    value = 100;

                EntityObject.Dictionary.SetNumber("/PO", value / 100.0);
            }
        }

        /// <summary>
        /// Gets or sets the cross section rgb color.
        /// </summary>
        /// <value>The cross section rgb color.</value>
        public PDFRgbColor Color
        {
            get
            {
                PDFRgbColor color = null;

                PDFArray pc = EntityObject.Dictionary.GetArray("/PC", (PDFArray)null);
                // /PC holds a colour space name followed by three components, so the RGB values
                // start at index 1 and the length must be exactly 4.
                if (pc != null && pc.Length == 4)
                {
                    byte r = (byte)(((double)pc.GetDouble(1) * 255.0) + 0.5);
                    byte g = (byte)(((double)pc.GetDouble(2) * 255.0) + 0.5);
                    byte b = (byte)(((double)pc.GetDouble(3) * 255.0) + 0.5);

                    color = new PDFRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    PDFArray pc = new PDFArray();

                    // The colour space name comes first, which is why the getter reads from index
                    // 1.
                    pc.Add(new PDFName("/DeviceRGB"));
                    pc.Add(new PDFNumber((double)value.R / 255.0));
                    pc.Add(new PDFNumber((double)value.G / 255.0));
                    pc.Add(new PDFNumber((double)value.B / 255.0));

                    EntityObject.Dictionary.SetArray("/PC", pc);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/PC");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the section intersection is visible or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if section intersection is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IntersectionIsVisible
        {
            // A missing /IV reads as false.
            get { return EntityObject.Dictionary.GetBoolean("/IV", false); }
            set { EntityObject.Dictionary.SetBoolean("/IV", value); }
        }

        /// <summary>
        /// Gets or sets the cross section intersection rgb color.
        /// </summary>
        /// <value>The cross section intersection rgb color.</value>
        public PDFRgbColor IntersectionColor
        {
            get
            {
                PDFRgbColor color = null;

                PDFArray ic = EntityObject.Dictionary.GetArray("/IC", (PDFArray)null);
                // Same four-item layout as /PC: a colour space name, then R, G, B at indices 1 to
                // 3.
                if (ic != null && ic.Length == 4)
                {
                    byte r = (byte)(((double)ic.GetDouble(1) * 255.0) + 0.5);
                    byte g = (byte)(((double)ic.GetDouble(2) * 255.0) + 0.5);
                    byte b = (byte)(((double)ic.GetDouble(3) * 255.0) + 0.5);

                    color = new PDFRgbColor(r, g, b);
                }

                return color;
            }
            set
            {
                if (value != null)
                {
                    PDFArray ic = new PDFArray();

                    ic.Add(new PDFName("/DeviceRGB"));
                    ic.Add(new PDFNumber((double)value.R / 255.0));
                    ic.Add(new PDFNumber((double)value.G / 255.0));
                    ic.Add(new PDFNumber((double)value.B / 255.0));

                    EntityObject.Dictionary.SetArray("/IC", ic);
                }
                else
                {
                    EntityObject.Dictionary.RemoveItem("/IC");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the transparent part of 3D artwork must be or not away from the cross section.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if transparent part of 3D artwork must be away from section specified by this cross section; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTransparent
        {
            get { return EntityObject.Dictionary.GetBoolean("/ST", false); }
            set { EntityObject.Dictionary.SetBoolean("/ST", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether viewers must render the cuts as filled sections.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if viewer must render the cuts as filled sections; otherwise, <c>false</c>.
        /// </value>
        public bool EnableSectionCapping
        {
            get { return EntityObject.Dictionary.GetBoolean("/SC", false); }
            set { EntityObject.Dictionary.SetBoolean("/SC", value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the cross section is visible or not.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if cross section view is available; otherwise, <c>false</c>.
        /// </value>
        public bool ShowCuttingPlane
        {
            get { return EntityObject.Dictionary.GetBoolean("/PV", false); }
            set { EntityObject.Dictionary.SetBoolean("/PV", value); }
        }
    }
}
