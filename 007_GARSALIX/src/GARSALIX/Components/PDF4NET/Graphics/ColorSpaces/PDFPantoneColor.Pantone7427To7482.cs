/*
 * Builds a catalogue of named spot colors, each exposed as a static property that wraps a newly
 * built Separation color space in a PDFPantoneColor. Every entry pairs a colorant name string with
 * a PDFType2Function tint transform whose C1 array holds four output components. Under the PDF
 * Type 2 exponential function, the output for tint x is C0 + x^N × (C1 − C0), so C1 is the output
 * at full tint. The properties have expression bodies, so every read constructs a new color, color
 * space and function, and no state is shared between reads or between entries.
 */
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// The object initializer runs after the PDFSeparationColorSpace constructor, so Colorant
        /// and TintTransform are already set when the space reaches the PDFPantoneColor
        /// constructor. Here C1 is assigned only after PDFType2Function(true) has been constructed.
        /// If C0 is all zeros and N is 1, a tint of 0.5 gives about {0, 0.5, 0.325, 0.14}.
        /// </summary>
        public static PDFPantoneColor PANTONE7427 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7427 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.65f, 0.28f } }
        });

        /// <summary>
        /// Under PDF rules, a device that has a colorant with exactly this name paints it directly
        /// and otherwise falls back on the tint transform. The name string must therefore keep its
        /// exact spelling, spacing and trailing suffix.
        /// </summary>
        public static PDFPantoneColor PANTONE7428 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7428 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.8f, 0.45f, 0.55f } }
        });
        
        /// <summary>
        /// Only the second and third components are nonzero, so under zero C0 and N of 1 the tint
        /// moves only those outputs. At tint 0.5 they become about 0.09 and 0.015.
        /// </summary>
        public static PDFPantoneColor PANTONE7429 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7429 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.18f, 0.03f, 0 } }
        });

        /// <summary>
        /// The array is double[], so float literals such as 0.31f are widened to double and keep
        /// float precision. For example, 0.31f becomes about 0.3100000024 rather than exactly 0.31,
        /// while integer literals such as 0 convert exactly.
        /// </summary>
        public static PDFPantoneColor PANTONE7430 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7430 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.02f, 0.31f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7431 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7431 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.38f, 0.02f, 0.05f } }
        });

        public static PDFPantoneColor PANTONE7432 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7432 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.55f, 0.03f, 0.10f } }
        });

        /// <summary>
        /// 0.75 has no f suffix, so it is a double literal rather than a widened float. Mixing both
        /// forms with integers in one array compiles because int and float both convert implicitly
        /// to double.
        /// </summary>
        public static PDFPantoneColor PANTONE7433 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7433 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.75, 0.15f, 0.15f } }
        });

        public static PDFPantoneColor PANTONE7434 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7434 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.8f, 0.15f, 0.20f } }
        });

        /// <summary>
        /// A component of 1 is the top of the 0 to 1 range used for PDF color components. At full
        /// tint, this entry's second output reaches that maximum.
        /// </summary>
        public static PDFPantoneColor PANTONE7435 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7435 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.10f, 0.35f } }
        });

        public static PDFPantoneColor PANTONE7436 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7436 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.03f, 0.08f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7437 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7437 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.06f, 0.2f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7438 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7438 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.15f, 0.35f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7439 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7439 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.2f, 0.35f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7440 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7440 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.3f, 0.4f, 0, 0 } }
        });

        /// <summary>
        /// The literal 0.50 equals 0.5, just as 0.00 elsewhere equals 0; trailing zeros never
        /// change a double literal's value. Here, though, 0.36f is still a widened float beside the
        /// exact 0.50.
        /// </summary>
        public static PDFPantoneColor PANTONE7441 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7441 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.36f, 0.50, 0, 0 } }
        });

        /// <summary>
        /// The first component is a double literal and the second a float literal, so the two carry
        /// different precision even though both look like short decimals.
        /// </summary>
        public static PDFPantoneColor PANTONE7442 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7442 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.50, 0.7f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7443 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7443 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.06f, 0.05f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7444 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7444 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.2f, 0.17f, 0, 0 } }
        });
        
        /// <summary>
        /// Each read of this property returns a new instance, so two reads give two separate
        /// objects. Changing C1 on one of them does not alter what the next read returns.
        /// </summary>
        public static PDFPantoneColor PANTONE7445 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7445 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.3f, 0.2f, 0, 0.03f } }
        });

        public static PDFPantoneColor PANTONE7446 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7446 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.43f, 0.38f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7447 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7447 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.6f, 0.58f, 0, 0.19f } }
        });

        public static PDFPantoneColor PANTONE7448 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7448 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.32f, 0.42f, 0, 0.55f } }
        });

        /// <summary>
        /// Three of the four components are at least 0.72. At tint 0.25, with zero C0 and N of 1,
        /// the output is about {0.18, 0.25, 0.1925, 0.1}.
        /// </summary>
        public static PDFPantoneColor PANTONE7449 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7449 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.72f, 1, 0.77f, 0.4f } }
        });

        public static PDFPantoneColor PANTONE7450 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7450 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.2f, 0.10f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7451 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7451 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.4f, 0.21f, 0, 0 } }
        });

        /// <summary>
        /// Entries 7452 to 7454 share a first component of 0.5 and differ only in their later
        /// components. The numeric order of the names therefore follows no single component.
        /// </summary>
        public static PDFPantoneColor PANTONE7452 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7452 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.5, 0.32f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7453 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7453 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.5, 0.26f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7454 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7454 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.5, 0.24f, 0, 0.1f } }
        });

        public static PDFPantoneColor PANTONE7455 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7455 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.8f, 0.53f, 0, 0 } }
        });

        public static PDFPantoneColor PANTONE7456 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7456 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.55f, 0.35f, 0, 0.07f } }
        });

        public static PDFPantoneColor PANTONE7457 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7457 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.12f, 0, 0.02f, 0 } }
        });

        /// <summary>
        /// The 0.0 in the second slot is an exact double zero, so that output stays 0 at every tint
        /// when C0 is zero there.
        /// </summary>
        public static PDFPantoneColor PANTONE7458 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7458 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.4f, 0.0, 0.05f, 0.06f } }
        });

        public static PDFPantoneColor PANTONE7459 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7459 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.57f, 0.0, 0.06f, 0.13f } }
        });

        /// <summary>
        /// At tint 0.4, with zero C0 and N of 1, this entry gives {0.4, 0, 0, 0.02}, taking the
        /// last value as roughly 0.05 × 0.4.
        /// </summary>
        public static PDFPantoneColor PANTONE7460 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7460 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0, 0.00, 0.05f } }
        });

        public static PDFPantoneColor PANTONE7461 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7461 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.78f, 0.28f, 0, 0.00 } }
        });

        public static PDFPantoneColor PANTONE7462 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7462 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.5, 0, 0.1f } }
        });

        /// <summary>
        /// The first output is at its maximum of 1 and the last at 0.65f. At tint 0.2 these scale
        /// under linear interpolation to about 0.2 and 0.13, with the second near 0.086.
        /// </summary>
        public static PDFPantoneColor PANTONE7463 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7463 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.43f, 0, 0.65f } }
        });

        public static PDFPantoneColor PANTONE7464 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7464 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.25, 0, 0.1f, 0 } }
        });

        public static PDFPantoneColor PANTONE7465 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7465 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.5, 0, 0.25, 0 } }
        });

        public static PDFPantoneColor PANTONE7466 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7466 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.7f, 0, 0.23f, 0 } }
        });

        public static PDFPantoneColor PANTONE7467 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7467 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.95f, 0, 0.25, 0 } }
        });

        /// <summary>
        /// Compared with 7469 just below, this entry differs only in the second and fourth
        /// components (0.1 against 0.2, 0.28 against 0.40). The two shades share the same first and
        /// third outputs.
        /// </summary>
        public static PDFPantoneColor PANTONE7468 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7468 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.1f, 0, 0.28f } }
        });

        public static PDFPantoneColor PANTONE7469 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7469 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.2f, 0, 0.40f } }
        });

        public static PDFPantoneColor PANTONE7470 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7470 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.8f, 0.15f, 0, 0.45f } }
        });

        public static PDFPantoneColor PANTONE7471 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7471 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.28f, 0, 0.14f, 0 } }
        });

        public static PDFPantoneColor PANTONE7472 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7472 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.52f, 0, 0.25, 0 } }
        });

        /// <summary>
        /// Every entry keeps exactly four C1 values. PDF requires the tint transform's output count
        /// to match the components of the alternate color space paired with the separation, so
        /// changing the count for one entry needs a matching alternate space.
        /// </summary>
        public static PDFPantoneColor PANTONE7473 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7473 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.7f, 0.00, 0.38f, 0.08f } }
        });

        public static PDFPantoneColor PANTONE7474 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7474 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.9f, 0.00, 0.28f, 0.22f } }
        });

        /// <summary>
        /// Here 0.5 and 0.25 are exact double literals, while 0.30f is a widened float near
        /// 0.3000000119. At tint 0.5 the outputs are about {0.25, 0, 0.125, 0.15}.
        /// </summary>
        public static PDFPantoneColor PANTONE7475 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7475 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.5, 0.00, 0.25, 0.30f } }
        });

        public static PDFPantoneColor PANTONE7476 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7476 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0, 0.43f, 0.6f } }
        });

        /// <summary>
        /// The fourth component, 0.68f, is the largest in that slot among the 74xx entries that
        /// follow 7463. At full tint this entry's last output is about 0.68.
        /// </summary>
        public static PDFPantoneColor PANTONE7477 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7477 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.8f, 0, 0.10f, 0.68f } }
        });

        public static PDFPantoneColor PANTONE7478 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7478 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.18f, 0.00, 0.14f, 0 } }
        });

        /// <summary>
        /// Only the first and third components are set, at 0.55f and exactly 0.5. At tint 0.6 they
        /// give about 0.33 and 0.3, while the other two outputs stay 0.
        /// </summary>
        public static PDFPantoneColor PANTONE7479 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7479 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.55f, 0.00, 0.5, 0 } }
        });

        public static PDFPantoneColor PANTONE7480 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7480 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.6f, 0.00, 0.5, 0 } }
        });

        public static PDFPantoneColor PANTONE7481 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7481 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.6f, 0.00, 0.55f, 0 } }
        });

        /// <summary>
        /// This last entry's third component, 0.75, is a double literal like in 7433. At tint 0.5
        /// the outputs are about {0.4, 0, 0.375, 0}.
        /// </summary>
        public static PDFPantoneColor PANTONE7482 => new PDFPantoneColor(new PDFSeparationColorSpace
        {
            Colorant = "PANTONE 7482 C",
            TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.8f, 0.00, 0.75, 0 } }
        });
    }
}
