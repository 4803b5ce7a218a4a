/*
 * Supplies named spot colours as static properties of the partial PDFPantoneColor class, one for
 * each PANTONE number from 480 to 523 plus fourteen four-digit numbers such as 4975 and 5115. Each
 * getter builds a PDFType2Function and puts four component values into its C1 array. It then
 * attaches that function as the tint transform of a fresh PDFSeparationColorSpace whose Colorant
 * is the ink name, and wraps the space in a new PDFPantoneColor. Nothing is cached: every read of
 * a property runs its getter again and returns new, independent objects, so the getters share no
 * state and need no call order.
 */
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.PDFFile;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Predefined PANTONE spot colors.
    /// </summary>
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// Gets the PANTONE480 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE480
        {
            // Builds a new colour on each read instead of returning a stored one. Callers may
            // therefore change the returned object or its colour space without affecting later
            // reads of PANTONE480. The cost is at least four new objects per access, which matters
            // when a property is read inside a tight drawing loop.
            get
            {
                // Every getter in the class passes true here, so an added colour should pass true
                // as well to be built the same way as its neighbours.
                PDFType2Function tintTransform = new PDFType2Function(true);
                // C1 holds the four values the tint transform reaches at full tint. Under the PDF
                // Type 2 rule y = C0 + t^N × (C1 − C0), if C0 were all zeros and N were 1, a tint
                // of 0.5 would give about 0.075, 0.145, 0.165 and 0. The f suffix makes each
                // literal a float widened to double, so 0.15f is stored as about 0.15000000596,
                // not exactly 0.15.
                tintTransform.C1 = new double[]{0.15f, 0.29f, 0.33f, 0f};
                // A fresh colour space per call keeps each returned PDFPantoneColor from sharing a
                // Colorant or TintTransform with any other instance.
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // The colorant is the spot ink name carried by the separation. It writes the
                // number with a space and a trailing C, unlike the property name, and must stay in
                // step with the C1 values set just above it.
                cs.Colorant = @"PANTONE 480 C";
                // The function object is filled in before it is attached, so the colour space
                // never holds a tint transform whose C1 is still unset.
                cs.TintTransform = tintTransform;
                 
                // Because this wraps a new colour space, two reads of PANTONE480 return separate
                // instances. Code that needs one shared colour, for a cache or a reference
                // comparison, should keep the first result rather than read the property again.
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE481 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE481
        {
            // Built exactly like PANTONE480. Only the C1 numbers and the colorant name differ, and
            // those two lines are what to edit when correcting a colour.
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // All three nonzero values sit below PANTONE480's 0.15, 0.29 and 0.33, and the
                // fourth stays 0, so 480 to 482 form a descending run.
                tintTransform.C1 = new double[]{0.09f, 0.19f, 0.23f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 481 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE482 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE482
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Continues the descent to 0.05, 0.11 and 0.15, with each value 0.04 to 0.08 below
                // the matching one in PANTONE481.
                tintTransform.C1 = new double[]{0.05f, 0.11f, 0.15f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // The name text and the property number agree for every entry in this class, as
                // here with 482; a mismatch would put one ink's name on another's values.
                cs.Colorant = @"PANTONE 482 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE483 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE483
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // From 483 on, the first value is 0 and the fourth becomes nonzero. The fourth
                // value is what separates 483 (0.6), 484 (0.29) and 485 (0), while the middle two
                // barely change.
                tintTransform.C1 = new double[]{0f, 0.91f, 1f, 0.6f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 483 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE484 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE484
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Shares 0 and 1 with PANTONE483 in the first and third places and only moves the
                // second up from 0.91 to 0.95.
                tintTransform.C1 = new double[]{0f, 0.95f, 1f, 0.29f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 484 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE485 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE485
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Same first three values as PANTONE484; only the fourth falls from 0.29 to 0.
                tintTransform.C1 = new double[]{0f, 0.95f, 1f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 485 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE486 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE486
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Starts a run, 486 to 489, in which the first and fourth values stay 0 and the
                // middle two shrink together: the second goes 0.47, 0.35, 0.26, 0.15 and the third
                // 0.41, 0.28, 0.19, 0.11.
                tintTransform.C1 = new double[]{0f, 0.47f, 0.41f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 486 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE487 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE487
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.35f, 0.28f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 487 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE488 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE488
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.26f, 0.19f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 488 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE489 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE489
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Lowest of the 486 to 489 run. Under the Type 2 rule, with the same assumption as
                // at PANTONE480 (C0 zeros, N 1), a tint of 0.2 would give about 0, 0.03, 0.022 and
                // 0.
                tintTransform.C1 = new double[]{0f, 0.15f, 0.11f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 489 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE490 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE490
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Opens a run with a large fourth value, 0.72, which falls to 0.52 in 491 and 0.3
                // in 492. Meanwhile the third holds at 1 and then drops to 0.66.
                tintTransform.C1 = new double[]{0f, 0.74f, 1f, 0.72f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 490 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE491 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE491
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.79f, 1f, 0.52f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 491 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE492 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE492
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 0.7f is the float nearest 0.7 and widens to about 0.69999999 as a double, so an
                // exact comparison of this entry's second value with 0.7 is false.
                tintTransform.C1 = new double[]{0f, 0.7f, 0.66f, 0.3f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 492 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE493 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE493
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 493 to 496 keep the first value at 0 and lower the others toward 0, with the
                // second going 0.46, 0.33, 0.24, 0.16.
                tintTransform.C1 = new double[]{0f, 0.46f, 0.23f, 0.05f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 493 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE494 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE494
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.33f, 0.13f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 494 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE495 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE495
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.24f, 0.11f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 495 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE496 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE496
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // The fourth value is 0 here and in 494 and 495; only 493 in that run carries a
                // nonzero fourth, 0.05.
                tintTransform.C1 = new double[]{0f, 0.16f, 0.09f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 496 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE497 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE497
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 497 carries the largest fourth value between 490 and 503, 0.78. PANTONE4975
                // further down is close to it at 0, 0.73, 1, 0.8.
                tintTransform.C1 = new double[]{0f, 0.7f, 1f, 0.78f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 497 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE498 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE498
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 498 and 499 keep the third value at 1 and step the others down: the second from
                // 0.64 to 0.58 and the fourth from 0.6 to 0.49.
                tintTransform.C1 = new double[]{0f, 0.64f, 1f, 0.6f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 498 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE499 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE499
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.58f, 1f, 0.49f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 499 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE500 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE500
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 500 to 503 form a pale descending run, with the second value going 0.38, 0.27,
                // 0.18, 0.11 and the fourth 0.11, 0.03, 0.01, 0.
                tintTransform.C1 = new double[]{0f, 0.38f, 0.21f, 0.11f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 500 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE501 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE501
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.27f, 0.13f, 0.03f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 501 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE502 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE502
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Like every f literal in this class, 0.1f and 0.01f widen to doubles slightly
                // away from 0.1 and 0.01.
                tintTransform.C1 = new double[]{0f, 0.18f, 0.1f, 0.01f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 502 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE503 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE503
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // The last three-digit entry before the four-digit group; the next getter jumps
                // from 503 to 4975.
                tintTransform.C1 = new double[]{0f, 0.11f, 0.08f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 503 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE4975 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE4975
        {
            // The four-digit numbers are placed here, after 503, rather than in numeric order. The
            // position has no effect, since each property is reached by its own name.
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.73f, 1f, 0.8f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // The colorant keeps all four digits, in the same spaced form with trailing C as
                // the three-digit names.
                cs.Colorant = @"PANTONE 4975 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE4985 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE4985
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Across 4975 to 5035 the first value stays 0 and the fourth falls 0.8, 0.48,
                // 0.34, 0.23, 0.11, 0.07, 0.03, giving a seven-step ramp.
                tintTransform.C1 = new double[]{0f, 0.59f, 0.48f, 0.48f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 4985 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE4995 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE4995
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.48f, 0.38f, 0.34f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 4995 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5005 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5005
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.38f, 0.27f, 0.23f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5005 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5015 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5015
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.25f, 0.15f, 0.11f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5015 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5025 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5025
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.18f, 0.12f, 0.07f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5025 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5035 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5035
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // The last of the 4975 to 5035 ramp; after it the list goes back to three-digit
                // numbers at 504.
                tintTransform.C1 = new double[]{0f, 0.1f, 0.09f, 0.03f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5035 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE504 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE504
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 504 is the first entry whose first three values are all large: 0.65, 1 and 1.
                // 505 and 506 keep the pair of 1s and lower the first and fourth values.
                tintTransform.C1 = new double[]{0.65f, 1f, 1f, 0.35f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 504 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE505 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE505
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.5f, 1f, 1f, 0.25f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 505 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE506 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE506
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.45f, 1f, 1f, 0.15f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 506 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE507 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE507
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 507 to 510 bring the first value down toward 0 and keep the fourth at 0, with
                // the third always smaller than the second.
                tintTransform.C1 = new double[]{0.11f, 0.45f, 0.22f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 507 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE508 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE508
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.04f, 0.34f, 0.11f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 508 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE509 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE509
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 509 and 510 have both first and fourth values at 0, leaving only the middle
                // pair: 0.24 and 0.07, then 0.17 and 0.06.
                tintTransform.C1 = new double[]{0f, 0.24f, 0.07f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 509 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE510 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE510
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0f, 0.17f, 0.06f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 510 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE511 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE511
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 511 and 512 share 1 as the second value; the third drops from 0.45 to 0.15 and
                // the fourth from 0.3 to 0.1.
                tintTransform.C1 = new double[]{0.6f, 1f, 0.45f, 0.3f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 511 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE512 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE512
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.5f, 1f, 0.15f, 0.1f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 512 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE513 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE513
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // From 513 to 517 the third and fourth values are both 0. Only the first two vary,
                // ending at 517 where the first is also 0.
                tintTransform.C1 = new double[]{0.44f, 0.83f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 513 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE514 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE514
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.15f, 0.5f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 514 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE515 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE515
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.07f, 0.38f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 515 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE516 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE516
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.03f, 0.27f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 516 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE517 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE517
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // Only the second value is nonzero. Under the Type 2 rule, with C0 zeros and N 1
                // as assumed at PANTONE480, any tint t yields 0, 0.18 × t, 0, 0; for t = 0.5 the
                // second component is 0.09.
                tintTransform.C1 = new double[]{0f, 0.18f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 517 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5115 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5115
        {
            // The 5115 to 5175 group sits after 517, again outside numeric order, and is read by
            // name like every other entry.
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 5115 pairs a second value of 1 with a first of 0.75, a third of 0.7 and a
                // nonzero fourth of 0.15; from 5125 on, the fourth is 0.
                tintTransform.C1 = new double[]{0.75f, 1f, 0.7f, 0.15f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5115 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5125 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5125
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 5125 to 5175 shrink all three nonzero values together, with the second going
                // 0.86, 0.64, 0.44, 0.29, 0.17, 0.1.
                tintTransform.C1 = new double[]{0.65f, 0.86f, 0.49f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5125 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5135 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5135
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.47f, 0.64f, 0.28f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5135 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5145 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5145
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.3f, 0.44f, 0.13f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5145 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5155 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5155
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.17f, 0.29f, 0.08f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5155 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5165 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5165
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.08f, 0.17f, 0.05f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5165 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE5175 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE5175
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // With 0.05, 0.1 and 0.03, this is the lowest set in the 5115 to 5175 group and
                // closes it before the list resumes at 518.
                tintTransform.C1 = new double[]{0.05f, 0.1f, 0.03f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 5175 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE518 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE518
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 518 to 520 keep the second value at 1. Across them the third drops from 0.55 to
                // 0.3 to 0.12, and the fourth goes 0.25, 0.1, 0.
                tintTransform.C1 = new double[]{0.7f, 1f, 0.55f, 0.25f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 518 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE519 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE519
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.67f, 1f, 0.3f, 0.1f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 519 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE520 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE520
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 520 has its fourth value at 0, and 521 to 523 keep both the third and fourth at
                // 0.
                tintTransform.C1 = new double[]{0.64f, 1f, 0.12f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 520 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE521 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE521
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                // 521 to 523 vary only the first two values: 0.27 and 0.47, then 0.17 and 0.37,
                // then 0.1 and 0.26.
                tintTransform.C1 = new double[]{0.27f, 0.47f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 521 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE522 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE522
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.17f, 0.37f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 522 C";
                cs.TintTransform = tintTransform;
                 
                return new PDFPantoneColor(cs);
            }
        }
        
        /// <summary>
        /// Gets the PANTONE523 Color.
        /// </summary>
        public static PDFPantoneColor PANTONE523
        {
            // The final entry repeats the same pattern. To add another colour, copy a getter like
            // this one and change the property name, the C1 array and the Colorant together.
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true);
                tintTransform.C1 = new double[]{0.1f, 0.26f, 0f, 0f};
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = @"PANTONE 523 C";
                cs.TintTransform = tintTransform;
                 
                // Like all the others, this returns a fresh instance, and nothing in these getters
                // records it in any static list or table.
                return new PDFPantoneColor(cs);
            }
        }
    }
}
