/*
 * Exposes named spot colors as static read-only properties, and each property builds a new
 * separation color every time it is read. A getter creates a Type 2 (exponential) PDF function and
 * sets its C1 array to the four alternate-space components reached at full tint. It then sets that
 * function as the tint transform of a new separation color space, whose colorant string names the
 * ink, and passes the space to the PDFPantoneColor constructor. Nothing is cached or shared
 * between getters, so each read allocates a new function, space and color, and changing one result
 * never touches a later read. The properties differ only in their C1 numbers and colorant text,
 * and their order in the class has no effect.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    public partial class PDFPantoneColor:PDFSeparationColor
    {
        /// <summary>
        /// Every getter follows the same three steps: configure the function, configure the space,
        /// then construct the color. The getter keeps no reference to the space, so the space must
        /// carry both its colorant and its transform before it reaches the constructor.
        /// </summary>
        public static PDFPantoneColor PANTONE296
        {
            get
            {
                // The bool argument is the same in every getter here. Its effect is decided inside
                // PDFType2Function, so keep it identical when adding entries unless that class has
                // been checked.
                PDFType2Function function = new PDFType2Function(true);
                // Under the PDF Type 2 rule C0 + t^N × (C1 − C0), a tint t of 1.0 yields C1
                // exactly for any N, so these four numbers are the full-strength alternate color.
                // Their count must match the number of components in the alternate space that the
                // separation space writes out. The array initializer widens the int 1 and the
                // float literals to double, so 0.46f is stored as about 0.4600000083.
                function.C1=new double[]{1,0.46f,0,0.7f};
                // A new space is made on each read, so setting Colorant or TintTransform here
                // never alters colors returned by earlier reads.
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                // Under the PDF Separation model, a device with a plate of exactly this colorant
                // name paints the tint on that plate and skips the tint transform. Other devices
                // fall back to the C1-based alternate color, so the spelling and spacing of this
                // string matter more than the property name.
                space.Colorant="PANTONE 296 C";
                // The PDF format requires a tint transform in every Separation color space, so
                // this assignment cannot be left out.
                space.TintTransform = function;

                // A fresh instance is returned on each read, so two reads of PANTONE296 give two
                // different objects unless PDFPantoneColor overrides equality.
                return new PDFPantoneColor(space);
            }
        }
        /// <summary>
        /// Like the other lighter entries, this one leaves the fourth component at 0, so at full
        /// tint only the first two outputs are nonzero: 0.41 and 0.02.
        /// </summary>
        public static PDFPantoneColor PANTONE2905
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // If the function's C0 is all zeros and N is 1, a 0.5 tint maps this array to
                // about [0.205, 0.01, 0, 0].
                function.C1=new double[]{0.41f,0.02f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                // The text is "PANTONE ", then the number, then " C", while the property name
                // drops the spaces and the trailing C. When adding an entry, edit the name and the
                // string together.
                space.Colorant="PANTONE 2905 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2915
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // Compared with PANTONE2905, the first two components rise from 0.41 to 0.59 and
                // from 0.02 to 0.07, while the last two stay at 0.
                function.C1=new double[]{0.59f,0.07f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2915 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2925
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // PANTONE299 also has 0.85 as its first value and differs only in the second
                // entry, 0.19 against 0.24 here.
                function.C1=new double[]{0.85f,0.24f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2925 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2935
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // This differs from PANTONE300 only in the second component (0.46 against 0.44)
                // and from PANTONE296 only in the fourth (0 against 0.7), so these three give
                // nearly the same full-tint alternate values.
                function.C1=new double[]{1,0.46f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2935 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        /// <summary>
        /// From here through PANTONE2965 the first component stays at 1 while the fourth steps up
        /// through 0.14, 0.37 and 0.64.
        /// </summary>
        public static PDFPantoneColor PANTONE2945
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // Every number in this class lies between 0 and 1 inclusive. Under PDF rules a
                // color component outside the alternate space's range is adjusted to the nearest
                // valid value, so new entries should stay in that range.
                function.C1=new double[]{1,0.45f,0,0.14f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2945 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2955
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first three components match PANTONE2945 ([1, 0.45, 0]); only the fourth
                // differs, 0.37 against 0.14.
                function.C1=new double[]{1,0.45f,0,0.37f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2955 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2965
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The second component drops to 0.38 here, unlike the 0.45 of the two entries
                // before it, and the fourth rises to 0.64.
                function.C1=new double[]{1,0.38f,0,0.64f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2965 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE297
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.01f is widened to double like the other floats, so the full-tint output is
                // about [0.49, 0.01, 0, 0].
                function.C1=new double[]{0.49f,0.01f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 297 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE298
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The second component, 0.07, is the same as in PANTONE2915, while the first is
                // 0.69 instead of 0.59.
                function.C1=new double[]{0.69f,0.07f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 298 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE299
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // With zero C0 and N of 1, a 0.4 tint gives about [0.34, 0.076, 0, 0].
                function.C1=new double[]{0.85f,0.19f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 299 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        /// <summary>
        /// Only the Colorant string ties this entry to its name. Swapping C1 arrays between two
        /// getters would compile and run, but each separation would then fall back to another ink's
        /// alternate color.
        /// </summary>
        public static PDFPantoneColor PANTONE300
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0.44f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 300 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE301
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // This is close to PANTONE2945: the same lead of 1 and 0.45, with a fourth
                // component of 0.18 instead of 0.14.
                function.C1=new double[]{1,0.45f,0,0.18f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 301 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE302
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.25 and 0.5 are double literals, not floats. Both are exact binary fractions,
                // so they hold their decimal value exactly, whereas a value like 0.46f brings
                // float rounding into the double.
                function.C1=new double[]{1,0.25,0,0.5};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 302 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE303
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.74 is the largest fourth component in this class. With zero C0 and N of 1, a
                // 0.2 tint gives about [0.2, 0.022, 0, 0.148].
                function.C1=new double[]{1,0.11f,0,0.74f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 303 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2975
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // Here the third slot, not the second, carries the small value: 0.05f in slot
                // three with slot two at 0.
                function.C1=new double[]{0.3f,0,0.05f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2975 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2985
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first component, 0.59, is the same as in PANTONE2915, but the small value
                // moves from slot two (0.07) to slot three (0.06).
                function.C1=new double[]{0.59f,0,0.06f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2985 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE2995
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.9 with a second component of 0.11; unlike the two entries before it, the third
                // slot is back at 0.
                function.C1=new double[]{0.9f,0.11f,0,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 2995 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3005
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The fourth component of 0.02 is kept as written rather than rounded to 0, so the
                // full-tint output still carries that small amount.
                function.C1=new double[]{1,0.34f,0,0.02f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3005 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3015
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.3f and 0.2f become doubles of about 0.3000000119 and 0.2000000030, so the
                // stored numbers differ slightly from the decimals shown.
                function.C1=new double[]{1,0.3f,0,0.2f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3015 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3025
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The second and fourth components are 0.17 and 0.51; with zero C0 and N of 1, a
                // 0.5 tint halves them to 0.085 and 0.255.
                function.C1=new double[]{1,0.17f,0,0.51f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3025 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3035
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The fourth component, 0.72, is the same as in PANTONE309, which differs only in
                // its third component (0.09 against 0.05).
                function.C1=new double[]{1,0,0.05f,0.72f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3035 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE304
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first component, 0.3, is the same as in PANTONE2975, with 0.08 instead of
                // 0.05 in the third slot.
                function.C1=new double[]{0.3f,0,0.08f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 304 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE305
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // With zero C0 and N of 1, a 0.5 tint gives about [0.255, 0, 0.045, 0].
                function.C1=new double[]{0.51f,0,0.09f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 305 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE306
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.75 is a double literal and an exact binary fraction, so it is stored as
                // exactly 0.75, next to the float 0.07f.
                function.C1=new double[]{0.75,0,0.07f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 306 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE307
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first component stays at 1 and the second drops to 0.16, with a fourth of
                // 0.27.
                function.C1=new double[]{1,0.16f,0,0.27f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 307 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE308
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // Position in the array, not the size of a value, decides which alternate
                // component each number drives, so the order of the four entries must be kept as
                // written.
                function.C1=new double[]{1,0.05f,0,0.47f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 308 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE309
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The third component, 0.09, is the only difference from PANTONE3035, whose third
                // is 0.05.
                function.C1=new double[]{1,0,0.09f,0.72f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 309 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE310
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // This differs from PANTONE3105 only in the third component, 0.1 against 0.12.
                function.C1=new double[]{0.43f,0,0.1f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 310 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE311
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first component, 0.63, is the same as in PANTONE3115, which has 0.18 instead
                // of 0.12 in the third slot.
                function.C1=new double[]{0.63f,0,0.12f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 311 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE312
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.96 stops just short of 1, and like every entry here whose first value is below
                // 1, this one has a fourth component of 0.
                function.C1=new double[]{0.96f,0,0.11f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 312 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE313
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // From PANTONE313 to PANTONE316 the first component stays at 1 and the second at
                // 0, while the third and fourth grow together: 0.08 and 0.13, 0.09 and 0.3, 0.12
                // and 0.43, 0.27 and 0.68.
                function.C1=new double[]{1,0,0.08f,0.13f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 313 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE314
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.09f,0.3f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 314 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE315
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // With zero C0 and N of 1, a 0.5 tint gives about [0.5, 0, 0.06, 0.215].
                function.C1=new double[]{1,0,0.12f,0.43f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 315 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE316
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.27 is the largest third component among the 31x entries.
                function.C1=new double[]{1,0,0.27f,0.68f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 316 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3105
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // This matches PANTONE310 except in the third slot, 0.12 here.
                function.C1=new double[]{0.43f,0,0.12f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3105 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3115
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The third component, 0.18, is larger than PANTONE311's 0.12, with the same first
                // value of 0.63.
                function.C1=new double[]{0.63f,0,0.18f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3115 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3125
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.83 is the highest first value among the 31x5 entries below 1.
                function.C1=new double[]{0.83f,0,0.21f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3125 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3135
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // From PANTONE3135 to PANTONE3165 the third component steps through 0.16, 0.19,
                // 0.24 and 0.28 while the fourth steps through 0.09, 0.23, 0.38 and 0.65.
                function.C1=new double[]{1,0,0.16f,0.09f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3135 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3145
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.19f,0.23f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3145 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3155
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.24f,0.38f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3155 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE3165
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // With zero C0 and N of 1, a 0.4 tint gives about [0.4, 0, 0.112, 0.26].
                function.C1=new double[]{1,0,0.28f,0.65f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 3165 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE317
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.18 is the smallest first component in this class.
                function.C1=new double[]{0.18f,0,0.08f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 317 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE318
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The third component doubles from PANTONE317's 0.08 to about 0.15, and the first
                // rises from 0.18 to 0.38.
                function.C1=new double[]{0.38f,0,0.15f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 318 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE319
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.52 and 0.19 follow PANTONE318, with the second and fourth slots still at 0.
                function.C1=new double[]{0.52f,0,0.19f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 319 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE320
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // PANTONE320 and PANTONE321 share a third component of 0.31 and differ only in the
                // fourth, 0.07 against 0.23.
                function.C1=new double[]{1,0,0.31f,0.07f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 320 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE321
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.31f,0.23f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 321 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE322
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The fourth components run 0.07, 0.23, 0.35 and 0.47 from PANTONE320 to
                // PANTONE323, while the third stays between 0.31 and 0.38.
                function.C1=new double[]{1,0,0.33f,0.35f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 322 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE323
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.38f,0.47f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 323 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE324
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.28 and 0.12; with zero C0 and N of 1, a 0.25 tint gives about [0.07, 0, 0.03,
                // 0].
                function.C1=new double[]{0.28f,0,0.12f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 324 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE325
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // The first and third components, 0.56 and 0.26, are roughly double those of
                // PANTONE324.
                function.C1=new double[]{0.56f,0,0.26f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 325 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE326
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.87 with 0.38 in the third slot; the fourth is 0 because the first value is
                // below 1.
                function.C1=new double[]{0.87f,0,0.38f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 326 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE327
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // From PANTONE327 to PANTONE330 the third component stays between 0.44 and 0.48
                // while the fourth climbs through 0.17, 0.32, 0.46 and 0.6.
                function.C1=new double[]{1,0,0.44f,0.17f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 327 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE328
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                function.C1=new double[]{1,0,0.45f,0.32f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 328 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE329
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // Here the third and fourth components are equal, both 0.46.
                function.C1=new double[]{1,0,0.46f,0.46f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 329 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        public static PDFPantoneColor PANTONE330
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // 0.48 is the largest third component in this class.
                function.C1=new double[]{1,0,0.48f,0.6f};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                space.Colorant="PANTONE 330 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
        /// <summary>
        /// Each property stands alone, so placing this entry after PANTONE330 has no effect on the
        /// result of any getter.
        /// </summary>
        public static PDFPantoneColor PANTONE3242
        {
            get
            {
                PDFType2Function function = new PDFType2Function(true);
                // In its first component, 0.37 falls between PANTONE318 (0.38) and PANTONE3105
                // (0.43). As everywhere here, all four values stay within 0 to 1.
                function.C1=new double[]{0.37f,0,0.18f,0};
                PDFSeparationColorSpace space = new PDFSeparationColorSpace();
                // The colorant text keeps the full number 3242 and the " C" suffix, matching the
                // pattern used by every other entry.
                space.Colorant="PANTONE 3242 C";
                space.TintTransform = function;

                return new PDFPantoneColor(space);
            }
        }
    }
}
