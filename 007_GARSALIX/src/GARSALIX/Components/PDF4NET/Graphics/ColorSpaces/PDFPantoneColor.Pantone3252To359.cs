using GARSALIX.Components.PDF4NET.Graphics.Shadings;
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
	/// Represents a color in a Pantone color space.
	/// </summary>
	public partial class PDFPantoneColor : PDFSeparationColor
	{
        #region Static properties

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3252 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3252
        {
            // Every read builds a new function, color space and color, so two reads of this
            // property never return the same instance. Compare results by colorant name, not by
            // reference. Changes made to one returned color do not reach later reads.
            get
            {
                // A PDF Type 2 (exponential) function computes C0 + tint^N × (C1 − C0) for each
                // component. Only C1 is set here, so the zero-tint end C0 and the exponent N are
                // whatever this constructor and its argument leave in place. With C0 at zero and N
                // at 1, a tint of 0.5 yields exactly half of each C1 value.
                PDFType2Function fp = new PDFType2Function(true);
				// The four entries are the CMYK fallback in cyan, magenta, yellow, black order,
				// each in 0 to 1. They are the exact mix shown at full tint. Magenta is zero in
				// every entry of this group, so none of these fallbacks adds any magenta. The f
				// suffix makes each literal a float, which is then widened to double. So 0.47f is
				// stored as about 0.4699999988 rather than 0.47. Only values that binary
				// represents exactly, such as 0.5 or 0.25, keep their written value.
				fp.C1 = new double[] { 0.47f, 0, 0.24f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				// This name is what separation output matches to an ink plate, so its spelling,
				// spacing and trailing " C" must stay exactly as written. The property name drops
				// the space and the suffix, so the two have to be kept in step by hand when an
				// entry is added or renamed.
				ss.Colorant = "PANTONE 3252 C";
				ss.TintTransform = fp;
                // The color wraps a space that carries both the ink name and its CMYK fallback.
                // Devices that have the named ink print the tint directly. Others render the tint
                // through the function above.
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3262 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3262
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// At half tint, with C0 zero and N 1, the fallback is cyan 0.355, magenta 0,
				// yellow 0.165, black 0.
				fp.C1 = new double[] { 0.71f, 0, 0.33f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3262 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3272 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3272
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Full cyan at full tint. Under the exponential formula, no tint in 0 to 1 can
				// push cyan above 1 as long as C0 stays within 0 to 1.
				fp.C1 = new double[] { 1, 0, 0.44f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3272 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3282 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3282
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// The 0.15f black widens to about 0.1500000060, not exactly 0.15.
				fp.C1 = new double[] { 1, 0, 0.46f, 0.15f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3282 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3292 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3292
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Entries later in the 32x2 run keep full cyan and raise yellow and black step by
				// step. A new entry placed in this run should follow the same pattern if its
				// fallback is to sit between its neighbours.
				fp.C1 = new double[] { 1, 0, 0.49f, 0.46f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3292 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3302 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3302
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Worked example at tint 0.25, with C0 zero and N 1: cyan 0.25, magenta 0, yellow
				// 0.135, black 0.1725.
				fp.C1 = new double[] { 1, 0, 0.54f, 0.69f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3302 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3245 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3245
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.34f, 0, 0.19f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3245 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3255 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3255
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.49f, 0, 0.28f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3255 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3265 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3265
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.69f, 0, 0.37f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3265 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3275 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3275
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Cyan is 0.95f here, not full. At half tint the fallback is cyan about 0.475,
				// yellow about 0.235, black 0, with C0 zero and N 1.
				fp.C1 = new double[] { 0.95f, 0, 0.47f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3275 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3285 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3285
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// The 0.5 is written without the f suffix, but it is the same stored value either
				// way, since 0.5 is exact in binary. The 0.07f is a widened float, so it is stored
				// slightly off 0.07.
				fp.C1 = new double[] { 1, 0, 0.5, 0.07f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3285 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3295 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3295
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.53f, 0.21f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3295 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3305 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3305
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Cyan is full and yellow and black are equal at 0.61f, so both fall back by the
				// same amount as tint drops.
				fp.C1 = new double[] { 1, 0, 0.61f, 0.61f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3305 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3248 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3248
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.43f, 0, 0.24f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3248 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3258 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3258
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.59f, 0, 0.33f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3258 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3268 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3268
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.9f, 0, 0.49f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3268 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3278 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3278
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.55f, 0.05f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3278 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3288 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3288
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.54f, 0.2f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3288 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3298 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3298
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.57f, 0.42f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3298 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3308 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3308
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Black 0.72f is the second highest in this group, after the 0.75 of 350 C.
				fp.C1 = new double[] { 1, 0, 0.6f, 0.72f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3308 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 331 C.
        /// </summary>
        public static PDFPantoneColor PANTONE331
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// The lightest cyan in the 33x run, 0.24f. At tint 0.1, with C0 zero and N 1: cyan
				// 0.024 and yellow 0.016.
				fp.C1 = new double[] { 0.24f, 0, 0.16f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 331 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 332 C.
        /// </summary>
        public static PDFPantoneColor PANTONE332
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.3f, 0, 0.2f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 332 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 333 C.
        /// </summary>
        public static PDFPantoneColor PANTONE333
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.43f, 0, 0.27f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 333 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 334 C.
        /// </summary>
        public static PDFPantoneColor PANTONE334
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// The small black of 0.03f widens to about 0.0299999993. At low tints with N 1, it
				// stays well under one percent; at tint 0.2, for example, it is about 0.006.
				fp.C1 = new double[] { 1, 0, 0.6f, 0.03f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 334 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 335 C.
        /// </summary>
        public static PDFPantoneColor PANTONE335
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Full cyan, with 0.65f yellow and 0.3f black. The 0.3f widens to about
				// 0.3000000119.
				fp.C1 = new double[] { 1, 0, 0.65f, 0.3f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 335 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 336 C.
        /// </summary>
        public static PDFPantoneColor PANTONE336
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.67f, 0.47f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 336 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 337 C.
        /// </summary>
        public static PDFPantoneColor PANTONE337
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.31f, 0, 0.2f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 337 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 338 C.
        /// </summary>
        public static PDFPantoneColor PANTONE338
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.47f, 0, 0.32f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 338 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 339 C.
        /// </summary>
        public static PDFPantoneColor PANTONE339
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.84f, 0, 0.56f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 339 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 340 C.
        /// </summary>
        public static PDFPantoneColor PANTONE340
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.66f, 0.09f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 340 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 341 C.
        /// </summary>
        public static PDFPantoneColor PANTONE341
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.67f, 0.29f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 341 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 342 C.
        /// </summary>
        public static PDFPantoneColor PANTONE342
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.71f, 0.43f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 342 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 343 C.
        /// </summary>
        public static PDFPantoneColor PANTONE343
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Cyan is just below full at 0.98f, unlike the full cyan of 340 C to 342 C.
				fp.C1 = new double[] { 0.98f, 0, 0.72f, 0.61f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 343 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3375 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3375
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// The 0.25 without a suffix matches 0.25f exactly, so the mixed suffixes in this
				// array change no stored value.
				fp.C1 = new double[] { 0.35f, 0, 0.25, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3375 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3385 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3385
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.45f, 0, 0.33f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3385 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3395 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3395
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.61f, 0, 0.45f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3395 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3405 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3405
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Cyan 0.85f and yellow 0.65f with no black. At half tint, with C0 zero and N 1,
				// this gives 0.425 and 0.325.
				fp.C1 = new double[] { 0.85f, 0, 0.65f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3405 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3415 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3415
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// From 3415 C on, the run keeps full cyan and raises yellow and black together.
				fp.C1 = new double[] { 1, 0, 0.77f, 0.22f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3415 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3425 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3425
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.78f, 0.42f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3425 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 3435 C.
        /// </summary>
        public static PDFPantoneColor PANTONE3435
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// At full tint this is cyan 1, yellow about 0.81, black about 0.66.
				fp.C1 = new double[] { 1, 0, 0.81f, 0.66f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 3435 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 344 C.
        /// </summary>
        public static PDFPantoneColor PANTONE344
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.27f, 0, 0.23f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 344 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 345 C.
        /// </summary>
        public static PDFPantoneColor PANTONE345
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.38f, 0, 0.32f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 345 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 346 C.
        /// </summary>
        public static PDFPantoneColor PANTONE346
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.55f, 0, 0.47f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 346 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 347 C.
        /// </summary>
        public static PDFPantoneColor PANTONE347
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Yellow 0.86f with black 0.03f. At half tint, with C0 zero and N 1: cyan 0.5,
				// yellow 0.43, black 0.015.
				fp.C1 = new double[] { 1, 0, 0.86f, 0.03f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 347 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 348 C.
        /// </summary>
        public static PDFPantoneColor PANTONE348
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 1, 0, 0.85f, 0.24f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 348 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 349 C.
        /// </summary>
        public static PDFPantoneColor PANTONE349
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Yellow 0.91f is close to full. At full tint the fallback is cyan 1, yellow about
				// 0.91, black about 0.42.
				fp.C1 = new double[] { 1, 0, 0.91f, 0.42f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 349 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 350 C.
        /// </summary>
        public static PDFPantoneColor PANTONE350
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// This mix carries 0.75 black, the highest black of any entry in this group, with
				// full yellow and no magenta. The 0.75 has no f suffix but holds the same value
				// 0.75f would, since 0.75 is exact in binary.
				fp.C1 = new double[] { 0.79f, 0, 1, 0.75 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 350 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 351 C.
        /// </summary>
        public static PDFPantoneColor PANTONE351
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Cyan 0.17f is the lowest cyan of any entry here. At full tint the fallback is
				// about 0.17 cyan and 0.16 yellow, with no black.
				fp.C1 = new double[] { 0.17f, 0, 0.16f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 351 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 352 C.
        /// </summary>
        public static PDFPantoneColor PANTONE352
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// As in 3375 C, the unsuffixed 0.25 stores the same value as 0.25f.
				fp.C1 = new double[] { 0.27f, 0, 0.25, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 352 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 353 C.
        /// </summary>
        public static PDFPantoneColor PANTONE353
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				fp.C1 = new double[] { 0.38f, 0, 0.36f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 353 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 354 C.
        /// </summary>
        public static PDFPantoneColor PANTONE354
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Yellow exceeds cyan here, 0.9f against 0.8f, and black is zero.
				fp.C1 = new double[] { 0.8f, 0, 0.9f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 354 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 355 C.
        /// </summary>
        public static PDFPantoneColor PANTONE355
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Full yellow with no black. The 1 is an int literal converted to double 1.0 in
				// the array initializer.
				fp.C1 = new double[] { 0.94f, 0, 1, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 355 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 356 C.
        /// </summary>
        public static PDFPantoneColor PANTONE356
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Same cyan and yellow pattern as 355 C, with 0.27f black added.
				fp.C1 = new double[] { 0.95f, 0, 1, 0.27f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 356 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 357 C.
        /// </summary>
        public static PDFPantoneColor PANTONE357
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Full yellow, with black 0.56f.
				fp.C1 = new double[] { 0.8f, 0, 1, 0.56f };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 357 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 358 C.
        /// </summary>
        public static PDFPantoneColor PANTONE358
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// Yellow is 0.38f against cyan 0.27f, so at any tint yellow stays ahead of cyan in
				// the fallback when C0 is zero.
				fp.C1 = new double[] { 0.27f, 0, 0.38f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 358 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        /// <summary> 
        /// Gets the Pantone color with the name PANTONE 359 C.
        /// </summary>
        public static PDFPantoneColor PANTONE359
        {
            get
            {
                PDFType2Function fp = new PDFType2Function(true);
				// At half tint, with C0 zero and N 1: cyan 0.18, magenta 0, yellow 0.245, black 0.
				fp.C1 = new double[] { 0.36f, 0, 0.49f, 0 };
				PDFSeparationColorSpace ss = new PDFSeparationColorSpace();
				ss.Colorant = "PANTONE 359 C";
				ss.TintTransform = fp;
                return new PDFPantoneColor(ss);
            }
        }

        #endregion
	}
}
