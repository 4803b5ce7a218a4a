	
/*
 * Builds named spot colors for PDF drawing. Each static getter creates a Type 2 (exponential)
 * tint-transform function and sets its C1 array to four values. It attaches that function as the
 * tint transform of a new separation color space, whose Colorant string carries the ink name, and
 * returns a PDFPantoneColor built over that space. No state is shared between getters or between
 * calls: every read allocates a new function, color space and color, so a caller may change a
 * returned color without affecting later reads. Within each getter the order is always the same:
 * function first, then color space, then the color that receives the finished space.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
public partial class PDFPantoneColor : PDFSeparationColor
	{
		
        /// <summary>
        /// A separation color carries one tint from 0 to 1, which the tint transform maps to
        /// outputs in the alternate color space used when the named ink is unavailable. Under the
        /// PDF Type 2 rule f(x) = C0 + x^N·(C1 − C0), full tint x = 1 gives x^N = 1 for any N, so
        /// the output is exactly C1. Here that output is 0.17, 0, 0.09, 0.36.
        /// </summary>
        public static PDFPantoneColor PANTONE5497
        {
            get
            {
                // A new function is created on every read, so no two returned colors share one
                // instance and editing one color's transform cannot reach another.
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);
               
                // Four entries make the function return four outputs, and PDF requires that count
                // to match the component count of the separation's alternate space. The f suffix
                // makes each literal a float that is widened to double, so 0.17f is stored as
                // about 0.1700000018 rather than 0.17. The second value is 0 in every entry in
                // this file.
                tintTransform.C1 = new double[]{0.17f,0f,0.09f,0.36f};
               
                // The space is created after the function is fully configured, so it is never
                // paired with a half-set transform.
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // This string names the ink the separation refers to. It must keep the exact
                // spelling, spacing and trailing C, because a different string names a different
                // colorant.
                cs.Colorant = "PANTONE 5497 C";
                // Attaching the transform links every tint value to the C1 outputs set above.
                cs.TintTransform = tintTransform;
                // The color is built only after the space has both its name and its transform, so
                // the constructor always receives a complete space.
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Same construction as PANTONE5497. At full tint it outputs 0.1, 0, 0.06, 0.27, and each
        /// value is at or below the matching 5497 value.
        /// </summary>
        public static PDFPantoneColor PANTONE5507
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.1f, 0f, 0.06f, 0.27f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5507 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Continues the step down of this run: the fourth value falls 0.36 → 0.27 → 0.17 across
        /// 5497, 5507 and 5517.
        /// </summary>
        public static PDFPantoneColor PANTONE5517
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.08f, 0f, 0.05f, 0.17f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5517 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Holds the smallest values of the 5497–5527 run, giving 0.06, 0, 0.04, 0.11 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE5527
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.06f, 0f, 0.04f, 0.11f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5527 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Three-digit names such as 553 are separate entries from four-digit ones such as 5535.
        /// When adding or editing an entry, keep the property name and the Colorant string in step,
        /// since nothing here checks that they agree.
        /// </summary>
        public static PDFPantoneColor PANTONE553
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                // Full tint gives 0.59, 0, 0.53, 0.8. The first value is smaller than the next
                // entry's 0.78, so the 553–559 run does not fall in strict order.
                tintTransform.C1 = new double[] { 0.59f, 0f, 0.53f, 0.8f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 553 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.78, 0, 0.63, 0.67, the largest first value among 553–559.
        /// </summary>
        public static PDFPantoneColor PANTONE554
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.78f, 0f, 0.63f, 0.67f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 554 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.75, 0, 0.6, 0.55; every value is below 554's matching one.
        /// </summary>
        public static PDFPantoneColor PANTONE555
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.75f, 0f, 0.6f, 0.55f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 555 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.42, 0, 0.33, 0.27, roughly halving 555's fourth value of 0.55.
        /// </summary>
        public static PDFPantoneColor PANTONE556
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.42f, 0f, 0.33f, 0.27f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 556 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.3, 0, 0.2, 0.15.
        /// </summary>
        public static PDFPantoneColor PANTONE557
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.3f, 0f, 0.2f, 0.15f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 557 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.19, 0, 0.14, 0.09.
        /// </summary>
        public static PDFPantoneColor PANTONE558
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.19f, 0f, 0.14f, 0.09f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 558 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The lowest values of 553–559: 0.14, 0, 0.1, 0.06 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE559
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.14f, 0f, 0.1f, 0.06f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 559 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// First of the 55x5 run. Its fourth value of 0.82 is larger than its first value of 0.66,
        /// giving 0.66, 0, 0.57, 0.82 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE5535
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.66f, 0f, 0.57f, 0.82f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5535 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.59, 0, 0.5, 0.52.
        /// </summary>
        public static PDFPantoneColor PANTONE5545
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.59f, 0f, 0.5f, 0.52f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5545 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.43, 0, 0.34, 0.38.
        /// </summary>
        public static PDFPantoneColor PANTONE5555
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.43f, 0f, 0.34f, 0.38f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5555 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.3, 0, 0.24, 0.26.
        /// </summary>
        public static PDFPantoneColor PANTONE5565
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.3f, 0f, 0.24f, 0.26f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5565 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.2, 0, 0.16, 0.17.
        /// </summary>
        public static PDFPantoneColor PANTONE5575
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.2f, 0f, 0.16f, 0.17f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5575 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.12, 0, 0.11, 0.1; the first and third values are now only 0.01 apart.
        /// </summary>
        public static PDFPantoneColor PANTONE5585
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.12f, 0f, 0.11f, 0.1f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5585 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.07, 0, 0.08, 0.07. This is the only 55x5 entry whose third value
        /// exceeds its first.
        /// </summary>
        public static PDFPantoneColor PANTONE5595
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.07f, 0f, 0.08f, 0.07f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5595 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

         /// <summary>
         /// Full tint yields 0.8, 0, 0.63, 0.75, opening the 560–566 run.
         /// </summary>
         public static PDFPantoneColor PANTONE560
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.8f, 0f, 0.63f, 0.75f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 560 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.85, 0, 0.54, 0.52.
        /// </summary>
        public static PDFPantoneColor PANTONE561
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.85f, 0f, 0.54f, 0.52f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 561 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Shares its first value, 0.85, with 561, but its fourth drops to 0.31, giving 0.85, 0,
        /// 0.5, 0.31.
        /// </summary>
        public static PDFPantoneColor PANTONE562
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.85f, 0f, 0.5f, 0.31f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 562 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.52, 0, 0.32, 0.01, so the fourth output at full tint is nearly zero.
        /// </summary>
        public static PDFPantoneColor PANTONE563
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.52f, 0f, 0.32f, 0.01f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 563 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The fourth value is 0, so at full tint only the first and third outputs are nonzero:
        /// 0.37 and 0.2.
        /// </summary>
        public static PDFPantoneColor PANTONE564
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.37f, 0f, 0.2f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 564 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.23, 0, 0.13, 0, again with a zero fourth value.
        /// </summary>
        public static PDFPantoneColor PANTONE565
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.23f, 0f, 0.13f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 565 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.14, 0, 0.1, 0, the smallest entry of 560–566.
        /// </summary>
        public static PDFPantoneColor PANTONE566
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.14f, 0f, 0.1f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 566 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Its fourth value of 0.94 is the largest fourth value in this file, giving 0.65, 0, 0.56,
        /// 0.94 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE5605
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.65f, 0f, 0.56f, 0.94f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5605 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.49, 0, 0.44, 0.64.
        /// </summary>
        public static PDFPantoneColor PANTONE5615
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.49f, 0f, 0.44f, 0.64f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5615 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// From here through 5665 the third value exceeds the first. Full tint yields 0.28, 0,
        /// 0.29, 0.48.
        /// </summary>
        public static PDFPantoneColor PANTONE5625
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.28f, 0f, 0.29f, 0.48f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5625 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.13, 0, 0.18, 0.33.
        /// </summary>
        public static PDFPantoneColor PANTONE5635
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.13f, 0f, 0.18f, 0.33f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5635 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.07, 0, 0.11, 0.23.
        /// </summary>
        public static PDFPantoneColor PANTONE5645
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.07f, 0f, 0.11f, 0.23f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5645 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.06, 0, 0.09, 0.16.
        /// </summary>
        public static PDFPantoneColor PANTONE5655
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.06f, 0f, 0.09f, 0.16f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5655 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The smallest entry of the 5605–5665 run: 0.05, 0, 0.07, 0.1 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE5665
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.05f, 0f, 0.07f, 0.1f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5665 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.82, 0, 0.64, 0.7, opening the 567–573 run.
        /// </summary>
        public static PDFPantoneColor PANTONE567
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.82f, 0f, 0.64f, 0.7f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 567 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.88, 0, 0.57, 0.36.
        /// </summary>
        public static PDFPantoneColor PANTONE568
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.88f, 0f, 0.57f, 0.36f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 568 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Its first value of 0.98 is the largest first value in this file, giving 0.98, 0, 0.57,
        /// 0.17 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE569
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.98f, 0f, 0.57f, 0.17f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 569 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// A zero fourth value again: full tint yields 0.48, 0, 0.29, 0.
        /// </summary>
        public static PDFPantoneColor PANTONE570
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.48f, 0f, 0.29f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 570 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.32, 0, 0.19, 0.
        /// </summary>
        public static PDFPantoneColor PANTONE571
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.32f, 0f, 0.19f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 571 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.23, 0, 0.14, 0.
        /// </summary>
        public static PDFPantoneColor PANTONE572
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.23f, 0f, 0.14f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 572 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The smallest entry of 567–573: 0.14, 0, 0.09, 0 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE573
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.14f, 0f, 0.09f, 0f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 573 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The 574–580 run puts the larger value in the third slot. Full tint yields 0.34, 0, 0.81,
        /// 0.71.
        /// </summary>
        public static PDFPantoneColor PANTONE574
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.34f, 0f, 0.81f, 0.71f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 574 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The third value reaches 1, the top of the 0–1 tint range, giving 0.48, 0, 1, 0.53 at
        /// full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE575
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.48f, 0f, 1f, 0.53f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 575 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Also has a third value of 1; only the first and fourth values differ from 575, giving
        /// 0.49, 0, 1, 0.39.
        /// </summary>
        public static PDFPantoneColor PANTONE576
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.49f, 0f, 1f, 0.39f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 576 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.24, 0, 0.46, 0.1.
        /// </summary>
        public static PDFPantoneColor PANTONE577
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.24f, 0f, 0.46f, 0.1f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 577 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.2, 0, 0.4, 0.06, keeping the third value at twice the first.
        /// </summary>
        public static PDFPantoneColor PANTONE578
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.2f, 0f, 0.4f, 0.06f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 578 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.17, 0, 0.34, 0.03, again with the third value at twice the first.
        /// </summary>
        public static PDFPantoneColor PANTONE579
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.17f, 0f, 0.34f, 0.03f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 579 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The smallest entry of 574–580: 0.12, 0, 0.26, 0.02 at full tint.
        /// </summary>
        public static PDFPantoneColor PANTONE580
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.12f, 0f, 0.26f, 0.02f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 580 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

         /// <summary>
         /// Opens the 57x3 run, where the third value dominates. Full tint yields 0.33, 0, 0.85,
         /// 0.82.
         /// </summary>
         public static PDFPantoneColor PANTONE5743
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.33f, 0f, 0.85f, 0.82f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5743 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.25, 0, 0.81, 0.67.
        /// </summary>
        public static PDFPantoneColor PANTONE5753
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.25f, 0f, 0.81f, 0.67f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5753 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.16, 0, 0.74, 0.57.
        /// </summary>
        public static PDFPantoneColor PANTONE5763
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.16f, 0f, 0.74f, 0.57f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5763 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.09, 0, 0.43, 0.38.
        /// </summary>
        public static PDFPantoneColor PANTONE5773
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.09f, 0f, 0.43f, 0.38f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5773 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.06, 0, 0.28, 0.27.
        /// </summary>
        public static PDFPantoneColor PANTONE5783
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.06f, 0f, 0.28f, 0.27f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5783 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.04, 0, 0.21, 0.18.
        /// </summary>
        public static PDFPantoneColor PANTONE5793
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.04f, 0f, 0.21f, 0.18f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5793 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.02, 0, 0.12, 0.11, the smallest values of the 57x3 run.
        /// </summary>
        public static PDFPantoneColor PANTONE5803
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.02f, 0f, 0.12f, 0.11f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5803 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Declared after 5803, so the getters do not follow numeric order. Lookups are by property
        /// name, so order has no effect. Full tint yields 0.32, 0, 1, 0.79.
        /// </summary>
        public static PDFPantoneColor PANTONE5747
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.32f, 0f, 1f, 0.79f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5747 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.27, 0, 0.95, 0.55.
        /// </summary>
        public static PDFPantoneColor PANTONE5757
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.27f, 0f, 0.95f, 0.55f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5757 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.15, 0, 0.68, 0.39.
        /// </summary>
        public static PDFPantoneColor PANTONE5767
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.15f, 0f, 0.68f, 0.39f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5767 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.1, 0, 0.49, 0.28.
        /// </summary>
        public static PDFPantoneColor PANTONE5777
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.1f, 0f, 0.49f, 0.28f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5777 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.07, 0, 0.31, 0.13.
        /// </summary>
        public static PDFPantoneColor PANTONE5787
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.07f, 0f, 0.31f, 0.13f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5787 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// Full tint yields 0.05, 0, 0.24, 0.09.
        /// </summary>
        public static PDFPantoneColor PANTONE5797
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.05f, 0f, 0.24f, 0.09f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5797 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// The last entry: 0.02, 0, 0.14, 0.03 at full tint. Because each read constructs a new
        /// color, two reads of this property compare unequal by reference, so a caller that uses
        /// the color often can hold one result instead of reading again.
        /// </summary>
        public static PDFPantoneColor PANTONE5807
        {
            get
            {
                Functions.PDFType2Function tintTransform = new Functions.PDFType2Function(true);

                tintTransform.C1 = new double[] { 0.02f, 0f, 0.14f, 0.03f };

                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 5807 C";
                cs.TintTransform = tintTransform;
                return new PDFPantoneColor(cs);
            }
        }
     }
}
