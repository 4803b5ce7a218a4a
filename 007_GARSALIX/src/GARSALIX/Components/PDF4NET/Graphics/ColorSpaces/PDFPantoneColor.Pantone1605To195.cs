/*
 * Supplies named spot colors as static read-only properties of PDFPantoneColor, one for each
 * colorant name from PANTONE 1605 C through PANTONE 195 C. Each getter builds a PDFType2Function
 * whose C1 array holds four output values. It attaches that function as the tint transform of a
 * new PDFSeparationColorSpace whose Colorant is the ink name, then wraps the space in a new
 * PDFPantoneColor. Nothing is shared or cached: every read allocates a new function, color space
 * and color. A caller can therefore change what it receives without affecting later reads. Every
 * getter repeats the same steps in the same order, and only the numbers and the name differ.
 */
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represents a spot color in a PDF document.
	/// </summary>
	public partial class PDFPantoneColor : PDFSeparationColor
	{
        /// <summary>The &quot;&apos;Pantone 1605 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1605
        {
            // This getter runs on every access, so two reads of PANTONE1605 return two separate
            // PDFPantoneColor objects built from identical numbers rather than one shared
            // instance.
            get 
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // In a PDF Type 2 function, y = C0 + t^N·(C1 − C0). At full tint t = 1, t^N is 1
                // and y equals C1 for any N, so these four entries are the output for a 100% tint.
                // Each long decimal is the nearest single-precision value widened to double, so
                // 0.56000000238418579 reads as 0.56. The four entries here are therefore 0, 0.56,
                // 1.0 and 0.30.
                colorfunc.C1 = new double[] { 0.0, 0.56000000238418579, 1.0, 0.30000001192092896 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                // A PDF Separation space names its ink with this string. A device that has a plate
                // of that name can print the ink directly; otherwise the tint transform maps tints
                // into the space's alternate components.
                sepcolorspace.Colorant = "PANTONE 1605 C";
                // Links the function to the color space, so the four C1 values describe how a tint
                // of this ink is approximated when the named plate is not used.
                sepcolorspace.TintTransform = colorfunc;
                // The space already carries both its colorant name and its transform when it
                // reaches the constructor, so the returned color is built from a fully set-up
                // space.
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1615 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1615
        {
            // This getter also allocates fresh objects on each read, like every getter in this
            // file.
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The first three entries match PANTONE1605 (0, 0.56, 1.0). Only the fourth rises,
                // from 0.30 to 0.43, so this color's full-tint output differs from the previous
                // one in that single component.
                colorfunc.C1 = new double[] { 0.0, 0.56000000238418579, 1.0, 0.43000000715255737 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1615 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 162 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE162
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Here the fourth entry is 0.0 and the middle two are small (0.15 and 0.22),
                // giving a much lower full-tint output than the two colors above.
                colorfunc.C1 = new double[] { 0.0, 0.15000000596046448, 0.2199999988079071, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                // Shorter names such as "PANTONE 162 C" follow the same pattern of capitals,
                // number and trailing " C" used by the four-digit names.
                sepcolorspace.Colorant = "PANTONE 162 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 163 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE163
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Roughly doubles PANTONE162 in the middle entries (0.15 becomes 0.31, 0.22
                // becomes 0.44) while the first and fourth stay at 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.31000000238418579, 0.43999999761581421, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 163 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 164 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE164
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Continues the rising run from 162: the second entry is 0.46, the third 0.73, and
                // the fourth remains 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.46000000834465027, 0.73000001907348633, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 164 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 165 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE165
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.59 and the third 0.96, just below the 1.0 that PANTONE166
                // reaches next.
                colorfunc.C1 = new double[] { 0.0, 0.58999997377395630, 0.95999997854232788, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 165 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 166 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE166
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The third entry reaches 1.0, the largest value any C1 array in this file uses.
                // No entry in this file goes above 1.0 or below 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.63999998569488525, 1.0, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 166 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 167 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE167
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Keeps the 0, x, 1.0 shape of PANTONE166, but the second entry drops slightly to
                // 0.60 and the fourth becomes nonzero at 0.17.
                colorfunc.C1 = new double[] { 0.0, 0.60000002384185791, 1.0, 0.17000000178813934 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 167 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 168 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE168
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // A fourth entry of 0.59 is the highest in the 162 to 168 run. The second entry is
                // 0.57 and the third stays at 1.0.
                colorfunc.C1 = new double[] { 0.0, 0.56999999284744263, 1.0, 0.58999997377395630 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 168 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1625 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1625
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The fourth entry returns to 0.0, with the second at 0.31 and the third at 0.37.
                // This starts a run of four-digit names whose middle entries grow in step.
                colorfunc.C1 = new double[] { 0.0, 0.31000000238418579, 0.37000000476837158, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1625 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1635 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1635
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Both middle entries increase from PANTONE1625: 0.31 becomes 0.39 and 0.37
                // becomes 0.48.
                colorfunc.C1 = new double[] { 0.0, 0.38999998569488525, 0.47999998927116394, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1635 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1645 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1645
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The run continues upward, with 0.49 for the second entry and 0.66 for the third;
                // the fourth stays 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.49000000953674316, 0.66000002622604370, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1645 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1655 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1655
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.63 and the third 0.91; the third is still below the 1.0
                // ceiling.
                colorfunc.C1 = new double[] { 0.0, 0.62999999523162842, 0.91000002622604370, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1655 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1665 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1665
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The third entry hits 1.0 and the second is 0.68, so the tail of this run has the
                // same 0, x, 1.0, y shape seen at 166 to 168.
                colorfunc.C1 = new double[] { 0.0, 0.68000000715255737, 1.0, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1665 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1675 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1675
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.67 and the fourth is 0.28. 0.2800000011920929 has fewer
                // digits only because trailing zeros were dropped; it is still the widened
                // single-precision value of 0.28.
                colorfunc.C1 = new double[] { 0.0, 0.67000001668930054, 1.0, 0.2800000011920929 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1675 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1685 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1685
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Identical to PANTONE1665 (0, 0.68, 1.0) except for the fourth entry, 0.44. That
                // single difference is all that separates the two full-tint outputs.
                colorfunc.C1 = new double[] { 0.0, 0.68000000715255737, 1.0, 0.43999999761581421 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1685 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 169 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE169
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second and third entries are equal at 0.20, each written as the widened
                // single-precision value 0.20000000298023224.
                colorfunc.C1 = new double[] { 0.0, 0.20000000298023224, 0.20000000298023224, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                // The three-digit names do not appear in numeric order relative to the four-digit
                // ones: 169 follows 1685 here. The order of properties has no effect on their
                // values.
                sepcolorspace.Colorant = "PANTONE 169 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 170 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE170
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle entries are 0.40 and 0.44, so this color steps up from PANTONE169 in
                // the same way 163 steps up from 162.
                colorfunc.C1 = new double[] { 0.0, 0.40000000596046448, 0.43999999761581421, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 170 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 171 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE171
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle values keep climbing, to 0.53 and 0.68, and the fourth stays 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.52999997138977051, 0.68000000715255737, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 171 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 172 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE172
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.66 and the third 0.88, the last in this run before the
                // third entry saturates at 1.0.
                colorfunc.C1 = new double[] { 0.0, 0.66000002622604370, 0.87999999523162842, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 172 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 173 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE173
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The third entry saturates at 1.0 and the fourth becomes a small 0.04, written as
                // 0.039999999105930328 because 0.04 has no exact binary form.
                colorfunc.C1 = new double[] { 0.0, 0.68999999761581421, 1.0, 0.039999999105930328 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 173 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 174 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE174
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.70 and the fourth 0.36; the first and third keep the same
                // 0.0 and 1.0 as PANTONE173.
                colorfunc.C1 = new double[] { 0.0, 0.69999998807907104, 1.0, 0.36000001430511475 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 174 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 175 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE175
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The fourth entry climbs to 0.60 while the second eases to 0.65, ending the 169
                // to 175 run.
                colorfunc.C1 = new double[] { 0.0, 0.64999997615814209, 1.0, 0.60000002384185791 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 175 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 176 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE176
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // 0.25 is exactly representable in binary floating point, which is why it shows no
                // trailing digits while 0.18000000715255737 does.
                colorfunc.C1 = new double[] { 0.0, 0.25, 0.18000000715255737, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 176 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 177 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE177
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.45 and the third 0.40, so here, unlike most earlier
                // colors, the second entry exceeds the third.
                colorfunc.C1 = new double[] { 0.0, 0.44999998807907104, 0.40000000596046448, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 177 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 178 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE178
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.59 and the third 0.56, keeping the second-over-third
                // ordering begun at PANTONE177.
                colorfunc.C1 = new double[] { 0.0, 0.58999997377395630, 0.56000000238418579, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 178 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 179 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE179
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.79, the third 1.0 and the fourth 0.0. PANTONE180 reuses
                // the same first three entries.
                colorfunc.C1 = new double[] { 0.0, 0.79000002145767212, 1.0, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 179 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 180 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE180
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Identical to PANTONE179 except for the fourth entry, 0.11. At full tint the two
                // outputs therefore differ only in that component, by 0.11.
                colorfunc.C1 = new double[] { 0.0, 0.79000002145767212, 1.0, 0.10999999940395355 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 180 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 181 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE181
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.74 and the fourth 0.47, the darkest fourth entry in the
                // 176 to 181 run.
                colorfunc.C1 = new double[] { 0.0, 0.74000000953674316, 1.0, 0.46999999880790710 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 181 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1765 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1765
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Starts a new four-digit run with a light output: 0.38 for the second entry and
                // 0.21 for the third.
                colorfunc.C1 = new double[] { 0.0, 0.37999999523162842, 0.20999999344348907, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1765 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1775 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1775
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Both middle entries rise from PANTONE1765: 0.38 becomes 0.47 and 0.21 becomes
                // 0.29.
                colorfunc.C1 = new double[] { 0.0, 0.46999999880790710, 0.28999999165534973, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1775 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1785 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1785
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // 0.5, like 0.25 above, is exactly representable, so it is written without
                // trailing digits next to 0.67000001668930054.
                colorfunc.C1 = new double[] { 0.0, 0.67000001668930054, 0.5, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1785 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1788 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1788
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.84 and the third 0.88, so both middle components are high
                // while the fourth stays 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.83999997377395630, 0.87999999523162842, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1788 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1795 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1795
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry reaches 0.94 and the third 1.0, which brings this color close
                // to the top of the range in both middle components.
                colorfunc.C1 = new double[] { 0.0, 0.93999999761581421, 1.0, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1795 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1805 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1805
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Keeps the third entry at 1.0. The second entry is 0.91 and the fourth 0.23.
                colorfunc.C1 = new double[] { 0.0, 0.91000002622604370, 1.0, 0.23000000417232513 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1805 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1815 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1815
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The fourth entry is 0.51 and the second 0.90, giving the heaviest fourth
                // component in the 1765 to 1815 run.
                colorfunc.C1 = new double[] { 0.0, 0.89999997615814209, 1.0, 0.50999999046325684 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1815 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1767 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1767
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Another light four-digit color: the second entry is 0.27 and the third 0.12,
                // with the fourth at 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.27000001072883606, 0.11999999731779099, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1767 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1777 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1777
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle entries are 0.58 and 0.36, roughly double those of PANTONE1767.
                colorfunc.C1 = new double[] { 0.0, 0.57999998331069946, 0.36000001430511475, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1777 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1787 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1787
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle entries rise again, to 0.76 and 0.60, with no fourth component.
                colorfunc.C1 = new double[] { 0.0, 0.75999999046325684, 0.60000002384185791, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1787 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1797 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1797
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // This is the first C1 array in the file whose second entry is a full 1.0. The
                // third is 0.99 and the fourth 0.04.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.99000000953674316, 0.039999999105930328 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1797 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1807 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1807
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry stays at 1.0, the third is 0.96, and the fourth grows to 0.28.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.95999997854232788, 0.28000000119209290 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1807 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 1817 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE1817
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The fourth entry of 0.66 is the largest fourth value in this file. The first
                // three entries are 0, 0.90 and 1.0.
                colorfunc.C1 = new double[] { 0.0, 0.89999997615814209, 1.0, 0.66000002622604370 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 1817 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 182 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE182
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.26 and the third 0.10, starting the 182 to 188 run with a
                // light output.
                colorfunc.C1 = new double[] { 0.0, 0.25999999046325684, 0.10000000149011612, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 182 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 183 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE183
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle entries are 0.46 and 0.21, continuing upward from PANTONE182.
                colorfunc.C1 = new double[] { 0.0, 0.46000000834465027, 0.20999999344348907, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 183 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 184 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE184
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.68 and the third 0.41, with the fourth entry still at 0.0.
                colorfunc.C1 = new double[] { 0.0, 0.68000000715255737, 0.40999999642372131, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 184 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 185 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE185
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.91 and the third 0.76, the last color in this run before
                // the second entry saturates.
                colorfunc.C1 = new double[] { 0.0, 0.91000002622604370, 0.75999999046325684, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 185 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 186 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE186
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry saturates at 1.0, the third is 0.81 and the fourth is 0.04, the
                // same small fourth value as PANTONE1797.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.81000000238418579, 0.039999999105930328 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 186 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 187 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE187
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // Compared with PANTONE186, the third entry dips slightly to 0.79 and the fourth
                // rises to 0.20.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.79000002145767212, 0.20000000298023224 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 187 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 188 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE188
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The third entry is 1.0 while the second is 0.97, and the fourth is exactly 0.5.
                colorfunc.C1 = new double[] { 0.0, 0.97000002861022950, 1.0, 0.5 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 188 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 189 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE189
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.37 and the third 0.10, starting the last run, 189 to 195,
                // with a light output.
                colorfunc.C1 = new double[] { 0.0, 0.37000000476837158, 0.10000000149011612, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 189 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 190 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE190
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The middle entries are 0.55 and 0.22, continuing the rise from PANTONE189.
                colorfunc.C1 = new double[] { 0.0, 0.55000001192092896, 0.2199999988079071, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 190 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 191 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE191
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry is 0.76 and the third 0.38, so the third remains about half of
                // the second.
                colorfunc.C1 = new double[] { 0.0, 0.75999999046325684, 0.37999999523162842, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 191 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 192 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE192
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry reaches 1.0, the third is 0.68 and the fourth is 0.0. The three
                // colors that follow keep the second entry at 1.0.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.68000000715255737, 0.0 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 192 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 193 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE193
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The second entry stays at 1.0, the third eases to 0.66 and the fourth becomes
                // 0.13.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.66000002622604370, 0.12999999523162842 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 193 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 194 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE194
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // The fourth entry rises to 0.33 and the third drops to 0.64. Across 192 to 195
                // the third entry falls slightly while the fourth climbs.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.63999998569488525, 0.33000001311302185 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 194 C";
                sepcolorspace.TintTransform = colorfunc;
                return new PDFPantoneColor(sepcolorspace);
            }
        }

        /// <summary>The &quot;&apos;Pantone 195 C&apos;&quot; separation color.</summary>
        public static PDFPantoneColor PANTONE195
        {
            get
            {
                PDFType2Function colorfunc;
                colorfunc = new PDFType2Function(true);
                // This is the last color in the file: 0, 1.0, 0.60 and 0.55. Its fourth entry ends
                // the 192 to 195 progression 0.0, 0.13, 0.33, 0.55.
                colorfunc.C1 = new double[] { 0.0, 1.0, 0.60000002384185791, 0.550000011920929 };
                PDFSeparationColorSpace sepcolorspace;
                sepcolorspace = new PDFSeparationColorSpace();
                sepcolorspace.Colorant = "PANTONE 195 C";
                sepcolorspace.TintTransform = colorfunc;
                // As in every getter, the color space passed here was created in this call, so no
                // other property's color shares it.
                return new PDFPantoneColor(sepcolorspace);
            }
        }
	}
}
