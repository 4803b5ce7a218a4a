/*
 * Builds a fixed catalog of named spot inks as static properties on the partial PDFPantoneColor
 * class: PANTONE 410 C through 447 C, then Warm Gray 1–11 C and Cool Gray 1–9 C. Each getter
 * follows the same three steps. It creates a Type 2 function whose C1 array holds the four
 * alternate-space components used at full tint. It puts that function and the ink's colorant name
 * into a new separation color space. It then wraps the color space in a new PDFPantoneColor. No
 * state is shared, because every read builds fresh objects, so a caller may change a returned
 * color without affecting later reads.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Defines the known pantone colors
    /// </summary>
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        #region Pantone colors definition

        /// <summary>
        /// Gets the Pantone 410 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE410
        {
            // Every read runs this body again, so two reads of PANTONE410 give two distinct
            // PDFPantoneColor objects with separate color spaces and functions; callers that want
            // one shared instance have to keep the reference themselves.
            get
            {
                // The tint transform turns the single tint value of a separation into components
                // of the alternate space; the boolean is passed unchanged to PDFType2Function, and
                // its meaning lies in that class.
                PDFType2Function tintFn = new PDFType2Function(true);
                // A PDF Type 2 function computes f(x) = C0 + x^N·(C1 − C0), so at full tint (x =
                // 1) it returns exactly C1 whatever N is; these four numbers are therefore the
                // alternate color at 100% of this ink. The f suffix makes each literal a float
                // that is widened to double, so the stored values carry float rounding: 0.18f
                // becomes about 0.18000000715.
                tintFn.C1 = new double [] { 0, 0.18f, 0.21f, 0.56f };

                // A new color space per call binds the ink name to its tint transform; nothing
                // outside this getter holds it.
                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                // The colorant string is the ink's full name, with the "PANTONE" prefix and " C"
                // suffix that the property name leaves out; it is a literal, so renaming the
                // property does not change it.
                colorspace.Colorant = "PANTONE 410 C";
                // tintFn is local, so once it is assigned here this color space is the only holder
                // of the function; C1 is already set, so the transform is complete when attached.
                colorspace.TintTransform = tintFn;

                // Nothing runs after the constructor call, so the returned color's content is
                // fixed by the colorant and C1 set above.
                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 411 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE411
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Full tint gives 0, 0.27, 0.36, 0.72; against 410's 0, 0.18, 0.21, 0.56, each
                // nonzero component grows, the fourth by the most (0.16).
                tintFn.C1 = new double [] { 0, 0.27f, 0.36f, 0.72f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                // The number inside the colorant string must match the property name by hand,
                // since the string is not built from it.
                colorspace.Colorant = "PANTONE 411 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 412 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE412
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // The fourth component reaches 0.98, nearly full, and the third doubles from 411's
                // 0.36 to 0.66; the first component stays 0 for 410 through 416.
                tintFn.C1 = new double[] { 0, 0.30f, 0.66f, 0.98f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 412 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 413 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE413
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 413 starts a run where the second component is also 0, through 419; only the
                // third (0.09) and fourth (0.20) are nonzero at full tint.
                tintFn.C1 = new double[] { 0, 0, 0.09f, 0.20f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 413 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 414 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE414
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 414 raises 413's third component from 0.09 to 0.10 and its fourth from 0.20 to
                // 0.3; the int literal 0 and float literals convert implicitly in a double[]
                // initializer.
                tintFn.C1 = new double[] { 0, 0, 0.10f, 0.3f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 414 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 415 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE415
        {
            // As with every getter here, reading the property is the only way to get this color;
            // no backing field caches it.
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 415 the third component is 0.12 and the fourth 0.41, continuing the rise
                // from 414.
                tintFn.C1 = new double[] { 0, 0, 0.12f, 0.41f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 415 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 416 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE416
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 416 ends the sub-run with first two components at 0: third 0.16, fourth 0.5.
                tintFn.C1 = new double[] { 0, 0, 0.16f, 0.5f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 416 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 417 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE417
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 417 is the first in this run with a nonzero first component (0.01); the second
                // stays 0, third 0.25, fourth 0.65.
                tintFn.C1 = new double[] { 0.01f, 0, 0.25f, 0.65f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 417 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 418 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE418
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 418 moves the first component to 0.03, the third to 0.31 and the fourth to 0.75.
                tintFn.C1 = new double[] { 0.03f, 0, 0.31f, 0.75f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 418 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 419 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE419
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // The int literal 1 converts exactly to 1.0, so 419's fourth component is at its
                // maximum; the first jumps to 0.29 from 418's 0.03.
                tintFn.C1 = new double[] { 0.29f, 0, 0.36f, 1 };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 419 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 420 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE420
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 420 begins a run where only the fourth component is nonzero (0.15), running
                // through 427; the first three stay 0 at every tint.
                tintFn.C1 = new double[] { 0, 0, 0, 0.15f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 420 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 421 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE421
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 421 differs from 420 only in the fourth component: 0.26 against 0.15.
                tintFn.C1 = new double[] { 0, 0, 0, 0.26f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 421 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 422 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE422
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 422 the fourth component is 0.33; the other three stay 0.
                tintFn.C1 = new double[] { 0, 0, 0, 0.33f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 422 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 423 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE423
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 423 the fourth component is 0.44.
                tintFn.C1 = new double[] { 0, 0, 0, 0.44f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 423 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 424 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE424
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 424 the fourth component is 0.61.
                tintFn.C1 = new double[] { 0, 0, 0, 0.61f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 424 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone 425 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE425
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 425 the fourth component is 0.77.
                tintFn.C1 = new double[] { 0, 0, 0, 0.77f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 425 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 426 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE426
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 426 the fourth component is 0.99, the largest of the single-component run
                // 420–427.
                tintFn.C1 = new double[] { 0, 0, 0, 0.99f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 426 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 427 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE427
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 427's fourth component is 0.11, below 420's 0.15, so the run does not rise with
                // the ink number at this point.
                tintFn.C1 = new double[] { 0, 0, 0, 0.11f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 427 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 428 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE428
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 428 returns a nonzero first component (0.02) beside a fourth of 0.18; the second
                // and third stay 0 through 430.
                tintFn.C1 = new double[] { 0.02f, 0, 0, 0.18f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 428 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 429 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE429
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 429 the first component is 0.03 and the fourth 0.32.
                tintFn.C1 = new double[] { 0.03f, 0, 0, 0.32f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 429 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 430 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE430
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 430 the first component is 0.05 and the fourth 0.45.
                tintFn.C1 = new double[] { 0.05f, 0, 0, 0.45f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 430 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone 431 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE431
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 431 adds a small second component (0.01) to a first of 0.11 and fourth of 0.64;
                // the third stays 0 through 433.
                tintFn.C1 = new double[] { 0.11f, 0.01f, 0, 0.64f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 431 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 432 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE432
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 432 doubles the first two components of 431 (0.23, 0.02) and raises the fourth
                // to 0.77.
                tintFn.C1 = new double[] { 0.23f, 0.02f, 0, 0.77f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 432 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 433 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE433
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 433 the first component is 0.33, the second 0.03 and the fourth 0.95.
                tintFn.C1 = new double[] { 0.33f, 0.03f, 0, 0.95f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 433 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 434 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE434
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 434 reverses the pattern before it: the fourth component is 0f and the first
                // three carry the color (0.07, 0.09, 0.1); this holds through 437.
                tintFn.C1 = new double[] { 0.07f, 0.09f, 0.1f, 0f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 434 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 435 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE435
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 435 the first three components are 0.13, 0.15, 0.15 and the fourth is 0.
                tintFn.C1 = new double[] { 0.13f, 0.15f, 0.15f, 0 };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 435 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 436 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE436
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 436 uses 0.24, 0.25 and 0.26 for the first three components; 0.0f and 0f both
                // give 0.0.
                tintFn.C1 = new double[] { 0.24f, 0.25f, 0.26f, 0.0f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 436 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 437 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE437
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 437 keeps the fourth component at 0 and nearly doubles 436's first three, to
                // 0.46, 0.45, 0.49.
                tintFn.C1 = new double[] { 0.46f, 0.45f, 0.49f, 0.0f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 437 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 438 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE438
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // The third component is 1f, the maximum, and stays at 1 for 438 through 440; the
                // fourth component appears again at 0.10.
                tintFn.C1 = new double[] { 0.75f, 0.68f, 1f, 0.10f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 438 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone 439 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE439
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 439 raises 438's first two components to 0.80 and 0.73 and its fourth to 0.20,
                // with the third still 1.
                tintFn.C1 = new double[] { 0.80f, 0.73f, 1f,0.20f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 439 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 440 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE440
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 440 the first two components are 0.82 and 0.76, the third stays 1 and the
                // fourth rises to 0.3.
                tintFn.C1 = new double[] { 0.82f, 0.76f, 1f, 0.3f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 440 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone 441 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE441
        {
            // The body is the same three steps as the other getters; only the C1 values and the
            // colorant string differ.
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 441 starts a run with the second component at 0 through 447: first 0.06, third
                // 0.07, fourth 0.09.
                tintFn.C1 = new double[] { 0.06f, 0, 0.07f, 0.09f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 441 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 442 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE442
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 442 the components are 0.08, 0, 0.09 and 0.19.
                tintFn.C1 = new double[] { 0.08f, 0, 0.09f, 0.19f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 442 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 443 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE443
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 443 gives the first and third components the same value (0.12) and a fourth of
                // 0.3.
                tintFn.C1 = new double[] { 0.12f, 0, 0.12f, 0.3f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 443 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 444 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE444
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 444 again keeps the first and third equal (0.15) and raises the fourth to 0.42.
                tintFn.C1 = new double[] { 0.15f, 0, 0.15f, 0.42f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 444 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 445 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE445
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 445 keeps the first and third equal at 0.20, with a fourth of 0.65.
                tintFn.C1 = new double[] { 0.20f, 0, 0.20f, 0.65f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 445 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone 446 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE446
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For 446 the first component is 0.21, the third 0.23 and the fourth 0.75.
                tintFn.C1 = new double[] { 0.21f, 0, 0.23f, 0.75f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 446 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone 447 C color space
        /// </summary>
        public static PDFPantoneColor PANTONE447
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // 447's first component (0.16) is lower than 446's 0.21, while the third (0.31)
                // and fourth (0.82) are higher.
                tintFn.C1 = new double[] { 0.16f, 0, 0.31f, 0.82f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE 447 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        #region Grays
        /// <summary>
        /// Gets the Pantone Warm Gray 1 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray1
        {
            // The gray properties below build their colors the same way as the numbered inks; only
            // the names and component values set them apart.
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Literals such as .02f drop the leading zero and equal 0.02f; the first component
                // is 0 for every warm gray, and the other three rise from Warm Gray 1 to 11.
                tintFn.C1 = new double[] { 0, .02f, .03f, .06f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                // The colorant puts spaces in "Warm Gray 1" where the property name WarmGray1 has
                // none, so the two cannot be turned into each other by simple concatenation.
                colorspace.Colorant = "PANTONE Warm Gray 1 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 2 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray2
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Warm Gray 2 keeps Warm Gray 1's second component (0.02) and raises the third to
                // 0.05 and the fourth to 0.09.
                tintFn.C1 = new double[] { 0, .02f, .05f, .09f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 2 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 3 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray3
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 3 the components are 0, 0.04, 0.08 and 0.17.
                tintFn.C1 = new double[] { 0, .04f, .08f, .17f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 3 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 4 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray4
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Warm Gray 4 keeps the second component at 0.04, with a third of 0.09 and a
                // fourth of 0.24.
                tintFn.C1 = new double[] { 0, .04f, .09f, .24f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 4 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 5 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray5
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 5 the components are 0, 0.05, 0.10 and 0.29.
                tintFn.C1 = new double[] { 0, 0.05f, 0.10f, 0.29f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 5 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone Warm Gray 6 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray6
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 6 the components are 0, 0.06, 0.12 and 0.31.
                tintFn.C1 = new double[] { 0, 0.06f, 0.12f, 0.31f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 6 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 7 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray7
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 7 the components are 0, 0.08, 0.14 and 0.38.
                tintFn.C1 = new double[] { 0, 0.08f, 0.14f, 0.38f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 7 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 8 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray8
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 8 the components are 0, 0.09, 0.16 and 0.43.
                tintFn.C1 = new double[] { 0, 0.09f, 0.16f, 0.43f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 8 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone Warm Gray 9 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray9
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Warm Gray 9 the components are 0, 0.11, 0.20 and 0.47.
                tintFn.C1 = new double[] { 0, 0.11f, 0.20f, 0.47f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 9 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 10 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray10
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Warm Gray 10 roughly doubles Warm Gray 6's second and third components (0.14,
                // 0.28), with a fourth of 0.55.
                tintFn.C1 = new double[] { 0, 0.14f, 0.28f, 0.55f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 10 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Warm Gray 11 C color space
        /// </summary>
        public static PDFPantoneColor WarmGray11
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Warm Gray 11 is the last warm gray: 0, 0.17, 0.34, 0.62 at full tint.
                tintFn.C1 = new double[] { 0, 0.17f, 0.34f, 0.62f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Warm Gray 11 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 1 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray1
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // The 0.00f literals are plain zeros; Cool Gray 1 through 7 have only the fourth
                // component nonzero, here 0.06, the same as Warm Gray 1's fourth.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.06f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                // Cool gray colorant names follow the warm gray pattern: "PANTONE Cool Gray n C"
                // with spaces.
                colorspace.Colorant = "PANTONE Cool Gray 1 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 2 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray2
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 2 only the fourth component is set, at 0.10.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.10f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 2 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 3 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray3
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 3 the fourth component is 0.17, equal to Warm Gray 3's fourth,
                // though the warm gray also has nonzero second and third components.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.17f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 3 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 4 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray4
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 4 the fourth component is 0.24.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.24f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 4 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 5 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray5
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 5 the fourth component is 0.29.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.29f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 5 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone Cool Gray 6 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray6
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 6 the fourth component is 0.31.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.31f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 6 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 7 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray7
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // For Cool Gray 7 the fourth component is 0.37, one hundredth below Warm Gray 7's
                // 0.38.
                tintFn.C1 = new double[] { 0, 0.00f, 0.00f, 0.37f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 7 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }
        /// <summary>
        /// Gets the Pantone Cool Gray 8 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray8
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Cool Gray 8 is the first cool gray with a nonzero second component (0.01),
                // beside a fourth of 0.43; the third stays 0.
                tintFn.C1 = new double[] { 0, 0.01f, 0.00f, 0.43f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 8 C";
                colorspace.TintTransform = tintFn;

                return new PDFPantoneColor(colorspace);
            }
        }

        /// <summary>
        /// Gets the Pantone Cool Gray 9 C color space
        /// </summary>
        public static PDFPantoneColor CoolGray9
        {
            get
            {
                PDFType2Function tintFn = new PDFType2Function(true);
                // Cool Gray 9 keeps the second component at 0.01 and raises the fourth to 0.51,
                // the largest among the cool grays.
                tintFn.C1 = new double[] { 0, 0.01f, 0.00f, 0.51f };

                PDFSeparationColorSpace colorspace = new PDFSeparationColorSpace();
                colorspace.Colorant = "PANTONE Cool Gray 9 C";
                colorspace.TintTransform = tintFn;

                // As in every getter, the new PDFPantoneColor is returned directly with no
                // caching, so the last property behaves like the first.
                return new PDFPantoneColor(colorspace);
            }
        }
        #endregion

        #endregion
    }
}
