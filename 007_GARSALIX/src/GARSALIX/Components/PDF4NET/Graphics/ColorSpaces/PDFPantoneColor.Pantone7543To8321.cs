/*
 * Defines static colors, each built on demand as a separation color space with a colorant name and
 * a Type 2 tint transform. The transform's C1 array holds the four output components reached at
 * full tint. Every getter follows the same four steps: function, color space, colorant name,
 * wrapping color. Each read creates new objects, so a caller can change a returned color without
 * affecting later reads. The getters share no state and need no call order.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// The full pattern is shown here once; every later getter differs only in its C1 values
        /// and the number in its colorant string.
        /// </summary>
        public static PDFPantoneColor PANTONE7543
        {
            get
            {
                // A new function is created per read, so no C1 array is shared between results.
                PDFType2Function tintTransform = new PDFType2Function(true);
                // For a Type 2 function, C0 + x^N·(C1 − C0) equals C1 at x = 1 for any exponent N.
                // These are therefore the component values at full tint, whatever C0 and N hold.
                tintTransform.C1 = new double[] { 0.07f, 0, 0, 0.3f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                // The colorant string repeats the property's number with a trailing " C", as in
                // every getter of this file.
                colorSpace.Colorant = "PANTONE 7543 C";
                colorSpace.TintTransform = tintTransform;
                // Nothing is cached, so two reads of the same property return distinct objects.
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Same as the 7543 getter, with a larger fourth component (0.4 against 0.3) and a small
        /// second one of 0.01.
        /// </summary>
        public static PDFPantoneColor PANTONE7544
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.1f, 0.01f, 0, 0.4f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 7544 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Across the 7543 to 7547 run the fourth component grows from 0.3 through 0.4, 0.63 and
        /// 0.72 to 0.94.
        /// </summary>
        public static PDFPantoneColor PANTONE7545
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.23f, 0.02f, 0, 0.63f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 7545 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First component 0.33 and second 0.04; the third stays 0 across the whole 7543 to 7547
        /// run.
        /// </summary>
        public static PDFPantoneColor PANTONE7546
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.33f, 0.04f, 0, 0.72f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 7546 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Holds the largest fourth component in the file, 0.94, with the same 0.04 second
        /// component as 7546.
        /// </summary>
        public static PDFPantoneColor PANTONE7547
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.35f, 0.04f, 0, 0.94f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 7547 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Starts the 801 to 814 run, in which every fourth component is 0; here the first
        /// component, 0.9, dominates.
        /// </summary>
        public static PDFPantoneColor PANTONE801
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.9f, 0.05f, 0.05f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 801 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the first and third components are set, at 0.35 and 0.6.
        /// </summary>
        public static PDFPantoneColor PANTONE802
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.35f, 0, 0.6f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 802 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the third component is nonzero (0.7), so at full tint the other three outputs are
        /// 0.
        /// </summary>
        public static PDFPantoneColor PANTONE803
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0, 0.7f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 803 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First component 0, second 0.2 and third 0.35.
        /// </summary>
        public static PDFPantoneColor PANTONE804
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.2f, 0.35f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 804 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Second and third components are 0.4 and 0.25, the reverse balance of 804.
        /// </summary>
        public static PDFPantoneColor PANTONE805
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.4f, 0.25f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 805 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the second component is nonzero, at 0.5; 813 uses the same pattern at 0.7.
        /// </summary>
        public static PDFPantoneColor PANTONE806
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.5f, 0, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 806 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First component 0.15 and second 0.75, with the third and fourth both 0.
        /// </summary>
        public static PDFPantoneColor PANTONE807
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.15f, 0.75f, 0, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 807 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First and third components are 0.8 and 0.4, with the second at 0.
        /// </summary>
        public static PDFPantoneColor PANTONE808
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.8f, 0, 0.4f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 808 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// The third component is 1, the only full value in this file, with 0.1 in the first.
        /// </summary>
        public static PDFPantoneColor PANTONE809
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.1f, 0, 1, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 809 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Third component 0.35 as in 804, but with the second only 0.1.
        /// </summary>
        public static PDFPantoneColor PANTONE810
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.1f, 0.35f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 810 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// The second and third components are equal, 0.25 each.
        /// </summary>
        public static PDFPantoneColor PANTONE811
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.25f, 0.25f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 811 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Second component 0.5 and third 0.15.
        /// </summary>
        public static PDFPantoneColor PANTONE812
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.5f, 0.15f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 812 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the second component is nonzero, at 0.7: the same pattern as 806 with a higher
        /// value.
        /// </summary>
        public static PDFPantoneColor PANTONE813
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.7f, 0, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 813 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First and second components are 0.55 and 0.6; this closes the run in which every fourth
        /// component is 0.
        /// </summary>
        public static PDFPantoneColor PANTONE814
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.55f, 0.6f, 0, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 814 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Starts the 871 to 877 run; here all four components are nonzero: 0.2, 0.25, 0.6, 0.25.
        /// </summary>
        public static PDFPantoneColor PANTONE871
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.2f, 0.25f, 0.6f, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 871 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// The third component, 0.7, is the largest, and the fourth drops to 0.15.
        /// </summary>
        public static PDFPantoneColor PANTONE872
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.2f, 0.3f, 0.7f, 0.15f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 872 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First and second components are both 0.3, the third 0.6 and the fourth 0.1.
        /// </summary>
        public static PDFPantoneColor PANTONE873
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.3f, 0.3f, 0.6f, 0.1f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 873 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First component 0, with second 0.2, third 0.5 and fourth 0.3.
        /// </summary>
        public static PDFPantoneColor PANTONE874
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.2f, 0.5f, 0.3f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 874 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Fourth component 0; the first three are 0.3, 0.4 and 0.7.
        /// </summary>
        public static PDFPantoneColor PANTONE875
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.3f, 0.4f, 0.7f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 875 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Same first component as 875, with the second and third raised to 0.5 and 0.85.
        /// </summary>
        public static PDFPantoneColor PANTONE876
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.3f, 0.5f, 0.85f, 0 };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 876 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the fourth component is nonzero (0.4), so at full tint the first three outputs are
        /// 0.
        /// </summary>
        public static PDFPantoneColor PANTONE877
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0, 0, 0.4f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 877 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Starts the four-digit run, in which every getter sets a nonzero fourth component; here
        /// all four components are nonzero.
        /// </summary>
        public static PDFPantoneColor PANTONE8003
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.3f, 0.25f, 0.4f, 0.2f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8003 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// First component 0, third 0.3 and fourth 0.25.
        /// </summary>
        public static PDFPantoneColor PANTONE8021
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0, 0.2f, 0.3f, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8021 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// All four components are set, and the second (0.35) is the largest.
        /// </summary>
        public static PDFPantoneColor PANTONE8062
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.05f, 0.35f, 0.15f, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8062 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Every component is 0.2 or lower: 0.1, 0.15, 0.05 and 0.2.
        /// </summary>
        public static PDFPantoneColor PANTONE8100
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.1f, 0.15f, 0.05f, 0.2f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8100 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Only the first and fourth components are set, both at 0.25.
        /// </summary>
        public static PDFPantoneColor PANTONE8201
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.25f, 0, 0, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8201 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Second component 0; first 0.35, third 0.2 and fourth 0.25.
        /// </summary>
        public static PDFPantoneColor PANTONE8281
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.35f, 0, 0.2f, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8281 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }

        /// <summary>
        /// Like 8281 with the first and third reversed in size (0.2 and 0.3), and the fourth still
        /// 0.25.
        /// </summary>
        public static PDFPantoneColor PANTONE8321
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] { 0.2f, 0, 0.3f, 0.25f };
                PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
                colorSpace.Colorant = "PANTONE 8321 C";
                colorSpace.TintTransform = tintTransform;
                return new PDFPantoneColor(colorSpace);
            }
        }
    }
}
