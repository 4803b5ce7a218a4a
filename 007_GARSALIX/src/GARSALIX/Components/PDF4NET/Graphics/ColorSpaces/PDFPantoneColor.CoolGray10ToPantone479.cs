/*
 * Supplies named Pantone spot colors as static read-only properties, and each getter builds a PDF
 * Separation color from scratch. Every getter takes the same path: it creates a Type 2
 * (exponential interpolation) function and puts four output values in its C1 array. It then
 * creates a Separation color space, gives it the ink name as Colorant and the function as
 * TintTransform, and wraps that space in a new PDFPantoneColor. No state is shared or cached
 * between getters, so two reads of one property yield two distinct objects with equal settings.
 * The properties are grouped into Cool Gray, Black and numbered Pantone regions.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Class containing static color functions
    /// </summary>
    public partial class PDFPantoneColor : PDFSeparationColor
    {

        #region PANTONE Cool Gray

        /// <summary>
        /// PANTONE Cool Gray 10
        /// </summary>
        public static PDFPantoneColor CoolGray10
        {
            // The getter has no backing field, so each read runs the whole construction below.
            // Callers may change the returned color freely, and two reads of CoolGray10 compare
            // unequal by reference even though their settings match.
            get
            {
                // The function is created and its C1 filled before the color space sees it, so the
                // space is never given a function without outputs. In a PDF Type 2 function, C1
                // holds the outputs produced at input 1.0, the full tint of the ink.
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Every f-suffixed literal is a float widened to double, so 0.02f lands near
                // 0.0199999996 and 0.6f near 0.6000000238 rather than on the exact decimals. The
                // bare 0 is an int and converts exactly. The array has four elements, which sets
                // how many values the function outputs.
                func.C1 = new double[] { 0, 0.02f, 0, 0.6f };
                // A new Separation space is made on each read, so no two returned colors share one
                // space object.
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // A PDF consumer matches this colorant name against the inks it can print and
                // renders through the tint transform when the ink is absent. The text, including
                // the trailing C, is what identifies the separation, so editing it yields a
                // different ink as far as the consumer is concerned.
                cs.Colorant = "PANTONE Cool Gray 10 C";
                // Both the colorant and the tint transform are set before the space goes into the
                // constructor, so the returned color wraps a fully configured space.
                cs.TintTransform = func;
                // PDFPantoneColor derives from PDFSeparationColor, so the result can be used
                // wherever a separation color is accepted.
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Cool Gray 11
        /// </summary>
        public static PDFPantoneColor CoolGray11
        {
            // Cool Gray 11 differs from Cool Gray 10 only in the fourth output and the colorant
            // text; the construction steps are the same.
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.68f widens to about 0.6800000072. If the function's C0 were all zeros and its
                // exponent 1, a tint of 0.5 would give about {0, 0.01, 0, 0.34}. Neither C0 nor
                // the exponent is set here, so the real mapping follows the function's own
                // defaults.
                func.C1 = new double[] { 0, 0.02f, 0, 0.68f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // The suffix " C" appears on every colorant string in this class, so any lookup by
                // colorant text must include it.
                cs.Colorant = "PANTONE Cool Gray 11 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        #endregion

        #region PANTONE Black

        /// <summary>
        /// PANTONE Black 2
        /// </summary>
        public static PDFPantoneColor Black2
        {
            // The Black region begins here. Its six getters, Black 2 through Black 7, repeat the
            // same construction with different C1 values and colorant names.
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // The first output is 0 and exact as a double, while 0.03f, 0.55f and 0.87f pass
                // through float rounding; for example, 0.87f widens to about 0.8700000048.
                func.C1 = new double[] { 0, 0.03f, 0.55f, 0.87f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 2 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Black 3
        /// </summary>
        public static PDFPantoneColor Black3
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // The first and third outputs are both 0.6f. This is the only Black entry where
                // those two are equal and non-zero.
                func.C1 = new double[] { 0.6f, 0, 0.6f, 0.91f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 3 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Black 4
        /// </summary>
        public static PDFPantoneColor Black4
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // The literal 1 is an int and converts to exactly 1.0, so the third output carries
                // no float rounding at all.
                func.C1 = new double[] { 0, 0.22f, 1, 0.89f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 4 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Black 5
        /// </summary>
        public static PDFPantoneColor Black5
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.40f is the same float as 0.4f, and the trailing zero has no effect; it widens
                // to about 0.4000000060.
                func.C1 = new double[] { 0, 0.40f, 0.22f, 0.87f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 5 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Black 6
        /// </summary>
        public static PDFPantoneColor Black6
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Black 6 is the only entry in the class whose first and fourth outputs are both
                // exactly 1, written as int literals; only 0.35f carries float rounding.
                func.C1 = new double[] { 1, 0.35f, 0, 1 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 6 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE Black 7
        /// </summary>
        public static PDFPantoneColor Black7
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // With two leading zeros, only the last two outputs of Black 7 are non-zero.
                func.C1 = new double[] { 0, 0, 0.15f, 0.82f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE Black 7 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        #endregion

        #region PANTONE
        /// <summary>
        /// PANTONE 448
        /// </summary>
        public static PDFPantoneColor PANTONE448
        {
            // The numbered region starts with PANTONE448. The property names put PANTONE before
            // the number because a C# identifier cannot begin with a digit.
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.65000f is the same float as 0.65f, about 0.6499999762 once widened; trailing
                // zeros in a literal change nothing.
                func.C1 = new double[] { 0.65000f, 0.58f, 1, 0.35f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 448 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 449
        /// </summary>
        public static PDFPantoneColor PANTONE449
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Compared with 448, the second and fourth outputs are lower (0.55 against 0.58,
                // and 0.28 against 0.35), while the third stays at exactly 1, as it does again in
                // 450.
                func.C1 = new double[] { 0.65f, 0.55f, 1, 0.28f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 449 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 450
        /// </summary>
        public static PDFPantoneColor PANTONE450
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // This array mixes literal kinds: 0.50 and 1d are double literals and hold 0.5 and
                // 1.0 exactly, while 0.6f and 0.22f go through float first. The initializer
                // accepts them together because float converts implicitly to double.
                func.C1 = new double[] { 0.6f, 0.50, 1d, 0.22f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 450 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 451
        /// </summary>
        public static PDFPantoneColor PANTONE451
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // From 451 through 454 the fourth output is 0.00f, exactly zero, and each of the
                // first three outputs shrinks step by step. For example, the third output goes
                // 0.58, 0.42, 0.27 and then 0.17.
                func.C1 = new double[] { 0.33f, 0.28f, 0.58f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 451 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 452
        /// </summary>
        public static PDFPantoneColor PANTONE452
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.24f, 0.18f, 0.42f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 452 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 453
        /// </summary>
        public static PDFPantoneColor PANTONE453
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.14f, 0.10f, 0.27f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 453 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 454
        /// </summary>
        public static PDFPantoneColor PANTONE454
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // PANTONE454 closes the 451 to 454 run with that run's smallest outputs, none of
                // them above 0.17.
                func.C1 = new double[] { 0.09f, 0.06f, 0.17f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 454 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4485
        /// </summary>
        public static PDFPantoneColor PANTONE4485
        {
            // The four-digit names 4485 through 4545 form a run whose first output is always 0.
            // The remaining three outputs fall from {0.26, 1, 0.69} at 4485 to {0.03, 0.19, 0.06}
            // at 4545.
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0f and 1f are exact in float, so they reach the double array as exactly 0.0 and
                // 1.0.
                func.C1 = new double[] { 0f, 0.26f, 1f, 0.69f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4485 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4495
        /// </summary>
        public static PDFPantoneColor PANTONE4495
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.2f widens to about 0.2000000030 and 0.95f to about 0.9499999881.
                func.C1 = new double[] { 0f, 0.2f, 0.95f, 0.46f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4495 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4505
        /// </summary>
        public static PDFPantoneColor PANTONE4505
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0f, 0.15f, 0.78f, 0.36f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4505 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4515
        /// </summary>
        public static PDFPantoneColor PANTONE4515
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.50f is exactly 0.5 in float, so this element carries no rounding even though
                // it uses the f suffix.
                func.C1 = new double[] { 0f, 0.09f, 0.50f, 0.24f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4515 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4525
        /// </summary>
        public static PDFPantoneColor PANTONE4525
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Element by element, the outputs for 4525 lie between those of 4515 and 4535.
                func.C1 = new double[] { 0f, 0.07f, 0.39f, 0.17f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4525 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4535
        /// </summary>
        public static PDFPantoneColor PANTONE4535
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.30f widens to about 0.3000000119.
                func.C1 = new double[] { 0f, 0.04f, 0.30f, 0.11f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4535 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4545
        /// </summary>
        public static PDFPantoneColor PANTONE4545
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // This is the lightest setting in the 4485 run, and its largest output is 0.19f.
                func.C1 = new double[] { 0f, 0.03f, 0.19f, 0.06f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4545 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 455
        /// </summary>
        public static PDFPantoneColor PANTONE455
        {
            // The getters 455 through 457 share a first output of 0 and a third output of 1f, and
            // differ only in the second and fourth outputs.
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0f, 0.17f, 1f, 0.65f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 455 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 456
        /// </summary>
        public static PDFPantoneColor PANTONE456
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0f, 0.15f, 1f, 0.43f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 456 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 457
        /// </summary>
        public static PDFPantoneColor PANTONE457
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 457 repeats 456's second output of 0.15f, so only the fourth output (0.28
                // against 0.43) separates the two.
                func.C1 = new double[] { 0f, 0.15f, 1f, 0.28f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 457 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 458
        /// </summary>
        public static PDFPantoneColor PANTONE458
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // From 458 through 461 the fourth output is exactly zero, and the first two
                // outputs stay at or below 0.1.
                func.C1 = new double[] { 0.1f, 0.1f, 0.73f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 458 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 459
        /// </summary>
        public static PDFPantoneColor PANTONE459
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.06f, 0.07f, 0.55f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 459 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 460
        /// </summary>
        public static PDFPantoneColor PANTONE460
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.04f, 0.05f, 0.44f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 460 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 461
        /// </summary>
        public static PDFPantoneColor PANTONE461
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // In 461 the first two outputs are the same float, 0.03f.
                func.C1 = new double[] { 0.03f, 0.03f, 0.35f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 461 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 462
        /// </summary>
        public static PDFPantoneColor PANTONE462
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 462 through 464 all have a third output of 1f and a fourth output between 0.35
                // and 0.45.
                func.C1 = new double[] { 0.50f, 0.58f, 1f, 0.45f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 462 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 463 
        /// </summary>
        public static PDFPantoneColor PANTONE463
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.3f, 0.56f, 1f, 0.37f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 463 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 464
        /// </summary>
        public static PDFPantoneColor PANTONE464
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.1f, 0.49f, 1f, 0.35f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 464 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 465
        /// </summary>
        public static PDFPantoneColor PANTONE465
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // From 465 through 468 the fourth output is zero, written as 0.0f or 0.00f; both
                // are exactly 0.
                func.C1 = new double[] { 0.2f, 0.32f, 0.58f, 0.0f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 465 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 466
        /// </summary>
        public static PDFPantoneColor PANTONE466
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.12f, 0.22f and 0.43f each lie between the matching outputs of 465 and 467.
                func.C1 = new double[] { 0.12f, 0.22f, 0.43f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 466 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 467
        /// </summary>
        public static PDFPantoneColor PANTONE467
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.09f, 0.15f, 0.34f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 467 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 468
        /// </summary>
        public static PDFPantoneColor PANTONE468
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.06f, 0.09f, 0.23f, 0.00f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 468 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4625
        /// </summary>
        public static PDFPantoneColor PANTONE4625
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 4625 through 4685 again keep the first output at 0, where 0.0f and 0f are the
                // same value. Across this run the fourth output falls from 0.79 to 0.04.
                func.C1 = new double[] { 0.0f, 0.6f, 1f, 0.79f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4625 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4635
        /// </summary>
        public static PDFPantoneColor PANTONE4635
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Apart from 4625's exact 1f, 0.96f is the largest third output in this run.
                func.C1 = new double[] { 0.0f, 0.48f, 0.96f, 0.44f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4635 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4645
        /// </summary>
        public static PDFPantoneColor PANTONE4645
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.0f, 0.37f, 0.68f, 0.28f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4645 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4655
        /// </summary>
        public static PDFPantoneColor PANTONE4655
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0.0f, 0.26f, 0.45f, 0.18f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                

                cs.Colorant = "PANTONE 4655 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4665
        /// </summary>
        public static PDFPantoneColor PANTONE4665
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // .32f is the same literal as 0.32f, since C# allows a real literal to begin at
                // the decimal point.
                func.C1 = new double[] { 0f, 0.18f, .32f, 0.10f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4665 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4675
        /// </summary>
        public static PDFPantoneColor PANTONE4675
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0f, 0.11f, 0.21f, 0.06f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4675 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4685
        /// </summary>
        public static PDFPantoneColor PANTONE4685
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 4685 ends the 4625 run with its smallest outputs, none of them above 0.14.
                func.C1 = new double[] { 0.0f, 0.07f, 0.14f, 0.04f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4685 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 469
        /// </summary>
        public static PDFPantoneColor PANTONE469
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 469 through 471 keep the first output at 0 and the third at 1, while the fourth
                // output drops through 0.62, 0.33 and 0.18.
                func.C1 = new double[] { 0.0f, 0.52f, 1f, 0.62f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
              

                cs.Colorant = "PANTONE 469 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 470
        /// </summary>
        public static PDFPantoneColor PANTONE470
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0f, 0.58f, 1f, 0.33f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 470 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 471
        /// </summary>
        public static PDFPantoneColor PANTONE471
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // Here 0 and 1 are int literals that are exact after conversion, alongside the
                // float literals 0.59f and 0.18f.
                func.C1 = new double[] { 0, 0.59f, 1, 0.18f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 471 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 472
        /// </summary>
        public static PDFPantoneColor PANTONE472
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 472 through 475 have zero for both the first and fourth outputs, so only the
                // middle two outputs are non-zero.
                func.C1 = new double[] { 0, 0.34f, 0.52f, 0 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 472 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 473
        /// </summary>
        public static PDFPantoneColor PANTONE473
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0, 0.23f, 0.36f, 0 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 473 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 474
        /// </summary>
        public static PDFPantoneColor PANTONE474
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0, 0.15f, 0.26f, 0f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 474 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 475
        /// </summary>
        public static PDFPantoneColor PANTONE475
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.00 has no suffix, so it is a double literal and exactly zero, like the int 0
                // elsewhere; 0.20f is about 0.2000000030 once widened.
                func.C1 = new double[] { 0, 0.11f, 0.20f, 0.00 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 475 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4695
        /// </summary>
        public static PDFPantoneColor PANTONE4695
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 4695 through 4755 again start with 0, and 4695's second output of 0.81f is the
                // largest second output in that run.
                func.C1 = new double[] { 0, 0.81f, 1, 0.77f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4695 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4705
        /// </summary>
        public static PDFPantoneColor PANTONE4705
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // The second and third outputs here (0.62 and 0.71) are close to each other,
                // whereas in 4695 the third output is exactly 1.
                func.C1 = new double[] { 0, 0.62f, 0.71f, 0.49f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4705 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4715
        /// </summary>
        public static PDFPantoneColor PANTONE4715
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0, 0.42f, 0.45f, 0.34f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4715 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4725
        /// </summary>
        public static PDFPantoneColor PANTONE4725
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // The literal .25 has no suffix, so it is a double and exactly 0.25, while .32f
                // and .35f go through float rounding. Mixing them is allowed because every element
                // ends up as a double.
                func.C1 = new double[] { 0,.32f, .35f, .25 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 4725 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4735
        /// </summary>
        public static PDFPantoneColor PANTONE4735
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0, .22f, .23f, .15f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4735 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4745
        /// </summary>
        public static PDFPantoneColor PANTONE4745
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                func.C1 = new double[] { 0,.17f, .18f, .10f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4745 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 4755
        /// </summary>
        public static PDFPantoneColor PANTONE4755
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.06f, the last element, is the smallest fourth output in the 4695 to 4755 run.
                func.C1 = new double[] { 0,.10f, .12f, 0.06f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 4755 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 476
        /// </summary>
        public static PDFPantoneColor PANTONE476
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 476 through 478 hold the third output at 1, with high second outputs between
                // 0.80 and 0.86.
                func.C1 = new double[] { 0.57f, 0.80f, 1, 0.45f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 476 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 477
        /// </summary>
        public static PDFPantoneColor PANTONE477
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.50 is a double literal and exact, and the 1 is an int converted to 1.0.
                func.C1 = new double[] { 0.50, 0.85f, 1, 0.35f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
              

                cs.Colorant = "PANTONE 477 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 478
        /// </summary>
        public static PDFPantoneColor PANTONE478
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 0.40f is the same float as 0.4f. Compared with 477, the first output drops by
                // 0.10 and the fourth by 0.05, while the second rises by 0.01.
                func.C1 = new double[] { 0.40f, 0.86f, 1, 0.30f };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                cs.Colorant = "PANTONE 478 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }

        /// <summary>
        /// PANTONE 479
        /// </summary>
        public static PDFPantoneColor PANTONE479
        {
            get
            {
                Functions.PDFType2Function func = new Functions.PDFType2Function(true);
                // 479 is the last getter. Unlike 476 through 478, its fourth output is the int 0
                // and its third output is below 1, at 0.57f.
                func.C1 = new double[] { 0.30f, 0.48f, 0.57f, 0 };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
               

                // Like every colorant here, this string is fixed at compile time, so each read of
                // this getter yields the same settings.
                cs.Colorant = "PANTONE 479 C";
                cs.TintTransform = func;
                return new PDFPantoneColor(cs);
            }
        }
        #endregion
    }
}
