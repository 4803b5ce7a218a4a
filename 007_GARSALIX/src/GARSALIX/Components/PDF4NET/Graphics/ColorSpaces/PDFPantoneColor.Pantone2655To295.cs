/*
 * Supplies named spot colors as static read-only properties of the partial PDFPantoneColor class.
 * Each getter builds a PDFType2Function whose C1 array holds four output values. It makes that
 * function the tint transform of a new PDFSeparationColorSpace, sets a colorant name, and passes
 * the space to the PDFPantoneColor constructor. No state is shared: every read allocates a new
 * function, color space and color, so two reads of one property give distinct objects and compare
 * unequal by reference. The getters take no input and need no call order.
 */
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Represent a Pantone color
    /// </summary>
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// C1 is [0.54, 0.49, 0, 0]. Every other property in this file repeats these same steps
        /// with its own C1 and colorant, so the notes inside this getter apply to all of them.
        /// </summary>
        public static PDFPantoneColor PANTONE2655
        {
            get
            {
                // Every property passes true and then sets only C1. Any other Type 2 parameters,
                // such as C0, the exponent N and the domain, are whatever this constructor leaves
                // them as.
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Under the PDF Type 2 rule y = C0 + x^N × (C1 − C0), C1 is the output at full
                // tint x = 1 for any N. The long decimals are the single-precision values nearest
                // two-place figures; 0.54000002145767212 is (double)0.54f. An exact comparison of
                // this entry with the double 0.54 is therefore false.
                tintTransform.C1 = new double[] 
				{ 
					0.54000002145767212,
					0.49000000953674316,
					0,
					0
				};
                // The space is filled through setters rather than constructor arguments. Both
                // Colorant and TintTransform are assigned before it is passed on at the return, so
                // the color never sees a half-built space.
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // The colorant string names the separation ink. In each property it is "PANTONE ",
                // the number from the property name, and " C". Keep it in step with the name when
                // a color is added or renamed.
                cs.Colorant = "PANTONE 2655 C";
                // The function maps one tint input to four outputs, the length of C1. Under PDF
                // rules the separation's alternate space must therefore take four components.
                cs.TintTransform = tintTransform;

                // The constructor receives only the finished space, so all of this color's data
                // travels inside cs.
                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.62, 0.60, 0, 0]. With C0 all zero and N = 1, a tint of 0.5 would give [0.31,
        /// 0.30, 0, 0], half of each C1 entry.
        /// </summary>
        public static PDFPantoneColor PANTONE2665
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.62000000476837158,
					0.60000002384185791,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2665 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.96, 1.0, 0, 0.10], the first in this file with a nonzero fourth output. At full
        /// tint the second output reaches 1.0.
        /// </summary>
        public static PDFPantoneColor PANTONE2685
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.95999997854232788,
					1.0,
					0,
					0.10000000149011612
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2685 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.91, 1.0, 0, 0.49]. Against PANTONE2685 the first output drops by 0.05 and the
        /// fourth rises from 0.10 to 0.49; the second stays at 1.0.
        /// </summary>
        public static PDFPantoneColor PANTONE2695
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.9100000262260437,
					1.0,
					0,
					0.49000000953674316
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2695 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.31, 0.27, 0, 0] and the colorant has three digits. No code here parses the
        /// name, so the digit count does not change the construction path.
        /// </summary>
        public static PDFPantoneColor PANTONE270
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.31000000238418579,
					0.27000001072883606,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 270 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.43, 0.37, 0, 0]. Each read builds a new PDFType2Function, so a change made
        /// through one returned color stays with that instance and does not reach the next read.
        /// </summary>
        public static PDFPantoneColor PANTONE271
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.43000000715255737,
					0.37000000476837158,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 271 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.58, 0.48, 0, 0]. The third entry is 0 in every property of this file, so if
        /// C0's third entry is also 0, that output stays 0 at any tint.
        /// </summary>
        public static PDFPantoneColor PANTONE272
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.57999998331069946,
					0.47999998927116394,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 272 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.96, 0, 0.08]; the first output sits at 1.0. The entry 0.07999999821186066
        /// is the single-precision value nearest 0.08, just below it as a double.
        /// </summary>
        public static PDFPantoneColor PANTONE273
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.95999997854232788,
					0,
					0.07999999821186066
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 273 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 1.0, 0, 0.28], so full tint drives both the first and second outputs to 1.0.
        /// It differs from PANTONE273 by 0.04 in the second entry and 0.20 in the fourth.
        /// </summary>
        public static PDFPantoneColor PANTONE274
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					1.0,
					0,
					0.2800000011920929
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 274 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.98, 1.0, 0, 0.43]. The first entry falls just below 1.0, which shows the
        /// entries are free values in the 0 to 1 range and not flags.
        /// </summary>
        public static PDFPantoneColor PANTONE275
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.98000001907348633,
					1.0,
					0,
					0.43000000715255737
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 275 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 1.0, 0, 0.58]. Its first three entries equal PANTONE274's, so at full tint
        /// only the fourth output, 0.58 against 0.28, separates the two.
        /// </summary>
        public static PDFPantoneColor PANTONE276
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					1.0,
					0,
					0.57999998331069946
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 276 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.40, 0.30, 0, 0]. With C0 all zero and N = 1, a tint of 0.25 would give [0.10,
        /// 0.075, 0, 0].
        /// </summary>
        public static PDFPantoneColor PANTONE2705
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.40000000596046448,
					0.30000001192092896,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2705 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.57, 0.45, 0, 0]. The entry 0.44999998807907104 reads slightly below 0.45 as a
        /// double, while 0.56999999284744263 likewise sits below 0.57.
        /// </summary>
        public static PDFPantoneColor PANTONE2715
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.56999999284744263,
					0.44999998807907104,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2715 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.77, 0.68, 0, 0]. Read as 2705, 2715 and 2725, the first two outputs grow at
        /// each step while the fourth stays 0.
        /// </summary>
        public static PDFPantoneColor PANTONE2725
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.76999998092651367,
					0.68000000715255737,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2725 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.95, 0, 0.03]. The fourth entry, 0.029999999329447746, is the
        /// single-precision value nearest 0.03, so a small ink share still appears at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE2735
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.94999998807907104,
					0,
					0.029999999329447746
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2735 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.95, 0, 0.15]. It shares its first three entries with PANTONE2735 and
        /// differs only in the fourth, 0.15 against 0.03.
        /// </summary>
        public static PDFPantoneColor PANTONE2745
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.94999998807907104,
					0,
					0.15000000596046448
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2745 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.97, 0, 0.30]. The entry 0.9700000286102295 lies above 0.97 as a double,
        /// the opposite direction from the 0.95 entry in PANTONE2745.
        /// </summary>
        public static PDFPantoneColor PANTONE2755
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.9700000286102295,
					0,
					0.30000001192092896
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2755 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.97, 0, 0.45]. It matches PANTONE2755 apart from the fourth entry, which
        /// rises by 0.15.
        /// </summary>
        public static PDFPantoneColor PANTONE2765
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.9700000286102295,
					0,
					0.44999998807907104
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2765 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.19, 0.09, 0, 0], low values that keep this color's full-tint outputs small. At
        /// tint 0 the Type 2 rule returns C0 whatever C1 holds, so C1 only shapes the nonzero
        /// tints.
        /// </summary>
        public static PDFPantoneColor PANTONE2706
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.18999999761581421,
					0.09000000357627869,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2706 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.45, 0.29, 0, 0]. With C0 all zero and N = 2, a tint of 0.5 would scale C1 by
        /// 0.25 to [0.1125, 0.0725, 0, 0], which shows how the exponent bends the ramp.
        /// </summary>
        public static PDFPantoneColor PANTONE2716
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.44999998807907104,
					0.28999999165534973,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2716 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.79, 0.66, 0, 0]. Against PANTONE2725's [0.77, 0.68] the first output is higher
        /// and the second lower, so nearby numbers do not imply ordered values.
        /// </summary>
        public static PDFPantoneColor PANTONE2726
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.7900000214576721,
					0.6600000262260437,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2726 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.91, 0, 0]. The first entry reaches 1.0 while the fourth stays 0, so a full
        /// first output does not come with a nonzero fourth.
        /// </summary>
        public static PDFPantoneColor PANTONE2736
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.9100000262260437,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2736 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.92, 0, 0.10]. The fourth entry 0.10000000149011612 is the same
        /// single-precision 0.1 used in PANTONE2685.
        /// </summary>
        public static PDFPantoneColor PANTONE2746
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.92000001668930054,
					0,
					0.10000000149011612
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2746 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.94, 0, 0.29]. With C0 all zero and N = 1, a tint of 0.5 would give [0.5,
        /// 0.47, 0, 0.145].
        /// </summary>
        public static PDFPantoneColor PANTONE2756
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.93999999761581421,
					0,
					0.28999999165534973
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2756 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.94, 0, 0.47]. It differs from PANTONE2756 only in the fourth entry, 0.47
        /// against 0.29.
        /// </summary>
        public static PDFPantoneColor PANTONE2766
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.93999999761581421,
					0,
					0.46999999880790710
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2766 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.17, 0.06, 0, 0]. These are the smallest first and second entries in this file,
        /// so full tint gives the faintest outputs here.
        /// </summary>
        public static PDFPantoneColor PANTONE2707
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.17000000178813934,
					0.05999999865889549,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2707 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.29, 0.12, 0, 0]. With C0 all zero and N = 1, a tint of 0.5 would give [0.145,
        /// 0.06, 0, 0].
        /// </summary>
        public static PDFPantoneColor PANTONE2717
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.28999999165534973,
					0.11999999731779099,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2717 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.71, 0.42, 0, 0]. Its second entry is far below its first, a wider gap than the
        /// 2725 and 2726 entries show.
        /// </summary>
        public static PDFPantoneColor PANTONE2727
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.70999997854232788,
					0.41999998688697815,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2727 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.85, 0, 0.13]. It follows PANTONE2727 directly in this class; declaration
        /// order has no effect, since each static property stands alone.
        /// </summary>
        public static PDFPantoneColor PANTONE2747
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.85000002384185791,
					0,
					0.12999999523162842
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2747 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.82, 0, 0.30]. Against PANTONE2747 the second entry falls by 0.03 and the
        /// fourth rises by 0.17.
        /// </summary>
        public static PDFPantoneColor PANTONE2757
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.81999999284744263,
					0,
					0.30000001192092896
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2757 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.78, 0, 0.54]. Its fourth entry, 0.54000002145767212, is the same
        /// single-precision value as PANTONE2655's first entry.
        /// </summary>
        public static PDFPantoneColor PANTONE2767
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.77999997138977051,
					0,
					0.54000002145767212
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2767 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.26, 0.10, 0, 0]. With C0 all zero and N = 1, a tint of 0.5 would give [0.13,
        /// 0.05, 0, 0].
        /// </summary>
        public static PDFPantoneColor PANTONE2708
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.25999999046325684,
					0.10000000149011612,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2708 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.67, 0.41, 0, 0]. Both entries are written as the doubles nearest the
        /// single-precision values for 0.67 and 0.41, not as exact decimals.
        /// </summary>
        public static PDFPantoneColor PANTONE2718
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.67000001668930054,
					0.40999999642372131,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2718 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.96, 0.69, 0, 0]. The first entry is close to 1.0 but the fourth is still 0,
        /// unlike PANTONE2685, which shares the 0.96 first entry.
        /// </summary>
        public static PDFPantoneColor PANTONE2728
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.95999997854232788,
					0.68999999761581421,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2728 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.87, 0, 0.02]. The fourth entry 0.019999999552965164 gives only a trace of
        /// that output at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE2738
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.87000000476837158,
					0,
					0.019999999552965164
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2738 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.88, 0, 0.14]. Against PANTONE2738 the second entry rises by 0.01 and the
        /// fourth by 0.12.
        /// </summary>
        public static PDFPantoneColor PANTONE2748
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.87999999523162842,
					0,
					0.14000000059604645
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2748 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.80, 0, 0.26]. The entry 0.80000001192092896 lies just above 0.8 as a
        /// double.
        /// </summary>
        public static PDFPantoneColor PANTONE2758
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.80000001192092896,
					0,
					0.25999999046325684
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2758 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.78, 0, 0.44]. Its second entry equals PANTONE2767's, so the two differ
        /// only in the fourth, 0.44 against 0.54.
        /// </summary>
        public static PDFPantoneColor PANTONE2768
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.77999997138977051,
					0,
					0.43999999761581421
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 2768 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.27, 0.07, 0, 0]. With C0 all zero and N = 1, a tint of 0.5 would give [0.135,
        /// 0.035, 0, 0].
        /// </summary>
        public static PDFPantoneColor PANTONE277
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.27000001072883606,
					0.07000000029802322,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 277 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.39, 0.14, 0, 0]. Against PANTONE277 both entries are larger, and the third and
        /// fourth stay 0.
        /// </summary>
        public static PDFPantoneColor PANTONE278
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.38999998569488525,
					0.14000000059604645,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 278 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.68, 0.34, 0, 0]. Its second entry is exactly half its first in two-place terms,
        /// a ratio that any tint keeps when C0 is all zero.
        /// </summary>
        public static PDFPantoneColor PANTONE279
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.68000000715255737,
					0.34000000357627869,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 279 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.72, 0, 0.18]. The first output reaches 1.0 and the fourth becomes nonzero.
        /// </summary>
        public static PDFPantoneColor PANTONE280
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.72000002861022949,
					0,
					0.18000000715255737
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 280 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.72, 0, 0.32]. It shares its first three entries with PANTONE280 and
        /// differs by 0.14 in the fourth.
        /// </summary>
        public static PDFPantoneColor PANTONE281
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.72000002861022949,
					0,
					0.31999999284744263
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 281 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.68, 0, 0.54]. With C0 all zero and N = 1, a tint of 0.5 would give [0.5,
        /// 0.34, 0, 0.27].
        /// </summary>
        public static PDFPantoneColor PANTONE282
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.68000000715255737,
					0,
					0.54000002145767212
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 282 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.35, 0.09, 0, 0]. Its second entry, 0.09000000357627869, is the same
        /// single-precision value used in PANTONE2706.
        /// </summary>
        public static PDFPantoneColor PANTONE283
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.34999999403953552,
					0.09000000357627869,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 283 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.55, 0.19, 0, 0]. Both entries lie slightly off their two-place figures as
        /// doubles, 0.55 above and 0.19 below.
        /// </summary>
        public static PDFPantoneColor PANTONE284
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.55000001192092896,
					0.18999999761581421,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 284 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.89, 0.43, 0, 0]. The first entry stays below 1.0 and the fourth stays 0.
        /// </summary>
        public static PDFPantoneColor PANTONE285
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.88999998569488525,
					0.43000000715255737,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 285 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.66, 0, 0.02]. Its fourth entry matches PANTONE2738's single-precision
        /// 0.02.
        /// </summary>
        public static PDFPantoneColor PANTONE286
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.6600000262260437,
					0,
					0.019999999552965164
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 286 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.68, 0, 0.12]. Against PANTONE286 the second entry rises by 0.02 and the
        /// fourth by 0.10.
        /// </summary>
        public static PDFPantoneColor PANTONE287
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.68000000715255737,
					0,
					0.11999999731779099
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 287 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.67, 0, 0.23]. With C0 all zero and N = 1, a tint of 0.5 would give [0.5,
        /// 0.335, 0, 0.115].
        /// </summary>
        public static PDFPantoneColor PANTONE288
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.67000001668930054,
					0,
					0.23000000417232513
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 288 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.64, 0, 0.60]. Its fourth entry of 0.60 is the largest fourth entry in this
        /// file.
        /// </summary>
        public static PDFPantoneColor PANTONE289
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.63999998569488525,
					0,
					0.60000002384185791
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 289 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.25, 0.02, 0, 0]. 0.25 is exactly representable in binary, so it appears without
        /// the long decimal tail the other entries carry.
        /// </summary>
        public static PDFPantoneColor PANTONE290
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.25,
					0.019999999552965164,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 290 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.33, 0.03, 0, 0]. Its second entry is the same single-precision 0.03 used in
        /// PANTONE2735.
        /// </summary>
        public static PDFPantoneColor PANTONE291
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.33000001311302185,
					0.029999999329447746,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 291 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [0.49, 0.11, 0, 0]. With C0 all zero and N = 1, a tint of 0.5 would give [0.245,
        /// 0.055, 0, 0].
        /// </summary>
        public static PDFPantoneColor PANTONE292
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					0.49000000953674316,
					0.10999999940395355,
					0,
					0
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 292 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.57, 0, 0.02]. The first entry reaches 1.0 while the fourth keeps only a
        /// trace.
        /// </summary>
        public static PDFPantoneColor PANTONE293
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.56999999284744263,
					0,
					0.019999999552965164
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 293 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.58, 0, 0.21]. Against PANTONE293 the second entry rises by 0.01 and the
        /// fourth by 0.19.
        /// </summary>
        public static PDFPantoneColor PANTONE294
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.57999998331069946,
					0,
					0.20999999344348907
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 294 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
        /// <summary>
        /// C1 is [1.0, 0.57, 0, 0.40], with the same second entry as PANTONE293. Every read of this
        /// last property also builds a new function, color space and color.
        /// </summary>
        public static PDFPantoneColor PANTONE295
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[] 
				{ 
					1.0,
					0.56999999284744263,
					0,
					0.40000000596046448
				};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 295 C";
                cs.TintTransform = tintTransform;

                return new PDFPantoneColor(cs);
            }
        }
    }
}
