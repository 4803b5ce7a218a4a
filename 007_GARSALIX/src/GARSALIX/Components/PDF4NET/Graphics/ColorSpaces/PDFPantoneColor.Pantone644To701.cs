/*
 * Supplies ready-made spot colors numbered 644 through 701 as static properties of the partial
 * PDFPantoneColor class. Each getter does the same three steps. It builds a PDFType2Function whose
 * C1 array holds four output values, and attaches that function as the tint transform of a new
 * PDFSeparationColorSpace with a colorant string. It then passes the configured color space to the
 * PDFPantoneColor constructor. No state is shared between properties or between calls, because
 * every read allocates new objects. The number in each property name is repeated in its colorant
 * string, and the two have to agree because the colorant string is the separation name the color
 * space carries.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// Every read of this property builds a new color, so two reads return two distinct
        /// objects. Object.ReferenceEquals on them yields false, and changing one leaves the other
        /// and any later read untouched.
        /// </summary>
        public static PDFPantoneColor PANTONE644
        {
            // Nothing is read from outside the getter, so the result depends only on the constants
            // below. It has no null or range case to handle.
            get
            {
                // A PDF Type 2 function interpolates exponentially, y = C0 + x^N × (C1 − C0). At
                // full tint, x = 1, so the output equals C1 whatever C0 and N are. C1 is therefore
                // the color this transform gives a solid area of the ink.
                PDFType2Function fun = new PDFType2Function(true);
                // The four entries are the transform outputs at tint 1, each written between 0 and
                // 1. The f suffix makes every literal a float that is widened to double, so 0.42f
                // is stored as roughly 0.4199999869 rather than exactly 0.42.
                fun.C1 = new double[4] { 0.42f, 0.15f, 0.00f, 0.06f };
                // A new color space is created on every call, so the colorant name and transform
                // assigned below belong to this color alone and are never shared with another
                // property.
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                // In PDF a separation is identified by its colorant name, and separations with
                // equal names denote the same colorant. The number in this string must therefore
                // stay in step with the property name.
                tmpColorSpace.Colorant = "PANTONE 644 C";
                // The tint transform maps a single tint value to the four C1 components. It is set
                // before the space reaches the constructor, so the color is built from a fully
                // configured space.
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                // The new color is not stored anywhere before it is returned, so the caller holds
                // the only reference to it.
                return clr;
            }
        }
        /// <summary>
        /// Built exactly like PANTONE644, with only the C1 values and the colorant number changed.
        /// A slip in either one changes the color without raising any error at run time.
        /// </summary>
        public static PDFPantoneColor PANTONE645
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Compared with 644, the first, second and fourth entries all rise (0.42 to 0.55,
                // 0.15 to 0.24, 0.06 to 0.09), while the third stays 0.00.
                fun.C1 = new double[4] { 0.55f, 0.24f, 0.00f, 0.09f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                // The colorant number changes together with the property name. Reusing another
                // property's string would make two properties name the same colorant.
                tmpColorSpace.Colorant = "PANTONE 645 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE646
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Each nonzero entry is larger than in 645. This continues the 644 to 648
                // progression, in which the third entry is 0.00 throughout.
                fun.C1 = new double[4] { 0.65f, 0.30f, 0.00f, 0.11f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 646 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE647
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The 1.00 in the first entry is the top of the 0 to 1 range, so at full tint that
                // output component is at its maximum. It stays at 1.00 in 648.
                fun.C1 = new double[4] { 1.00f, 0.56f, 0.00f, 0.23f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 647 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE648
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Shares the first value 1.00 with 647. The two differ mainly in the fourth entry,
                // 0.52 against 0.23, and slightly in the second, 0.62 against 0.56.
                fun.C1 = new double[4] { 1.00f, 0.62f, 0.00f, 0.52f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 648 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        /// <summary>
        /// From 649 a new run starts with small values that grow again through 655.
        /// </summary>
        public static PDFPantoneColor PANTONE649
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // All four entries are 0.10 or less here, the lowest sum in the 644 to 655 span:
                // 0.10 + 0.04 + 0.00 + 0.01 = 0.15.
                fun.C1 = new double[4] { 0.10f, 0.04f, 0.00f, 0.01f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 649 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE650 
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second and fourth entries stay below a tenth, so at full tint most of the
                // output comes from the first component, 0.24.
                fun.C1 = new double[4] { 0.24f, 0.09f, 0.00f, 0.02f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 650 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE651
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Each nonzero entry is above its 650 counterpart: 0.38 against 0.24, 0.18 against
                // 0.09, and 0.06 against 0.02.
                fun.C1 = new double[4] { 0.38f, 0.18f, 0.00f, 0.06f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 651 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE652
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // As written, the second entry is half the first (0.25 of 0.50) and the fourth is
                // a fifth of it (0.10).
                fun.C1 = new double[4] { 0.50f, 0.25f, 0.00f, 0.10f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 652 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE653
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 653, 654 and 655 all have 1.00 in the first entry and differ mostly in the
                // fourth: 0.20, 0.38 and 0.52. Their second entries lie close together at 0.62,
                // 0.67 and 0.68.
                fun.C1 = new double[4] { 1.00f, 0.62f, 0.00f, 0.20f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 653 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE654
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Sits between 653 and 655 in both the second entry (0.67) and the fourth (0.38),
                // keeping the run ordered by value.
                fun.C1 = new double[4] { 1.00f, 0.67f, 0.00f, 0.38f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 654 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE655
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry, 0.52, matches 648. The two properties differ only in the
                // second entry, 0.68 against 0.62.
                fun.C1 = new double[4] { 1.00f, 0.68f, 0.00f, 0.52f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 655 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE656
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry is also 0.00 here, so at full tint only the first two outputs
                // are nonzero. That holds for every property from 656 through 660.
                fun.C1 = new double[4] { 0.14f, 0.03f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 656 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE657
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Rises from 656 in the first two entries only, 0.14 to 0.24 and 0.03 to 0.07. The
                // last two stay at 0.00.
                fun.C1 = new double[4] { 0.24f, 0.07f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 657 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE658
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry doubles from 657's 0.07 to 0.15, while the first moves from
                // 0.24 to 0.30.
                fun.C1 = new double[4] { 0.30f, 0.15f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 658 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE659
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.55 and 0.30 lead into the largest pair of this run, found in 660.
                fun.C1 = new double[4] { 0.55f, 0.30f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 659 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE660
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.90 and 0.57 are the largest values in the 656 to 660 run, and the last two
                // entries are still 0.00.
                fun.C1 = new double[4] { 0.90f, 0.57f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 660 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE661
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry returns at 0.09 beside a first entry of 1.00. 662 keeps the
                // 1.00 and raises the fourth entry to 0.18.
                fun.C1 = new double[4] { 1.00f, 0.69f, 0.00f, 0.09f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 661 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE662
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry, 0.71, is the highest among the properties whose first entry is
                // 1.00.
                fun.C1 = new double[4] { 1.00f, 0.71f, 0.00f, 0.18f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 662 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE663
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Starts a run in which the first two entries lie close together, 0.07 and 0.06
                // here, and grow to 0.76 and 0.78 by 669.
                fun.C1 = new double[4] { 0.07f, 0.06f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 663 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE664
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The third entry stays 0.00 and the fourth is still 0.00. It first becomes
                // nonzero, at 0.02, in 665.
                fun.C1 = new double[4] { 0.11f, 0.09f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 664 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE665
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry appears at 0.02 and then grows through 0.07, 0.14 and 0.30 to
                // 0.47 in 669.
                fun.C1 = new double[4] { 0.20f, 0.17f, 0.00f, 0.02f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 665 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE666
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first two entries differ by only 0.01 (0.31 and 0.30), the closest pair in
                // the 663 to 669 run.
                fun.C1 = new double[4] { 0.31f, 0.30f, 0.00f, 0.07f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 666 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE667
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The gap between the first two entries is 0.03 here (0.52 against 0.49), while
                // the fourth entry doubles from 666's 0.07 to 0.14.
                fun.C1 = new double[4] { 0.52f, 0.49f, 0.00f, 0.14f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 667 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE668
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.65 and 0.64 differ by 0.01, as in 666, while the fourth entry more than
                // doubles to 0.30.
                fun.C1 = new double[4] { 0.65f, 0.64f, 0.00f, 0.30f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 668 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE669
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry, 0.78, exceeds the first, 0.76. This is the only place in 663
                // to 669 where the second is the larger of the two.
                fun.C1 = new double[4] { 0.76f, 0.78f, 0.00f, 0.47f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 669 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE670
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first entry drops to 0.00 and the second carries the value, 0.13. The second
                // entry grows to 1.00 by 675.
                fun.C1 = new double[4] { 0.00f, 0.13f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 670 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE671
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first entry is small, 0.01, against a second of 0.20. Both grow together
                // through 674.
                fun.C1 = new double[4] { 0.01f, 0.20f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 671 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE672
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry rises to 0.34 while the last two entries stay 0.00, as they do
                // from 670 to 674.
                fun.C1 = new double[4] { 0.03f, 0.34f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 672 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE673
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.49 in the second entry is about eight times the first entry's 0.06.
                fun.C1 = new double[4] { 0.06f, 0.49f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 673 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE674
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.67 is the last second-entry value below the maximum before 675 reaches 1.00.
                fun.C1 = new double[4] { 0.09f, 0.67f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 674 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE675
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry reaches 1.00 here and in 676, and a fourth entry of 0.03
                // appears.
                fun.C1 = new double[4] { 0.17f, 1.00f, 0.00f, 0.03f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 675 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE676
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Keeps the second entry at 1.00 but lowers the first to 0.06 and raises the
                // fourth to 0.22.
                fun.C1 = new double[4] { 0.06f, 1.00f, 0.00f, 0.22f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 676 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE677
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Starts over at 0.02 and 0.13 in the first two entries. The second entry climbs
                // to 1.00 again at 683.
                fun.C1 = new double[4] { 0.02f, 0.13f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 677 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE678
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry grows from 0.13 to 0.21 and the other entries stay small or
                // zero.
                fun.C1 = new double[4] { 0.03f, 0.21f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 678 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE679
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry is still 0.00. It first becomes nonzero, at 0.02, in 680.
                fun.C1 = new double[4] { 0.05f, 0.27f, 0.00f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 679 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE680
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The fourth entry appears at 0.02 here and rises through 0.04 and 0.12 to 0.43 in
                // 683.
                fun.C1 = new double[4] { 0.10f, 0.43f, 0.00f, 0.02f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 680 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE681
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first entry, 0.21, is the second highest in this run. 682 tops it with 0.25.
                fun.C1 = new double[4] { 0.21f, 0.61f, 0.00f, 0.04f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 681 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE682
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.79 in the second entry is the last step before the 1.00 of 683.
                fun.C1 = new double[4] { 0.25f, 0.79f, 0.00f, 0.12f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 682 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE683
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.43 is the largest fourth entry from 677 to 683, while the first entry falls
                // back to 0.11.
                fun.C1 = new double[4] { 0.11f, 1.00f, 0.00f, 0.43f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 683 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE684
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 684 to 690 keep the first entry at or near zero, between 0.00 and 0.07. Both the
                // second and fourth entries rise, ending at 0.97 and 0.59 in 690.
                fun.C1 = new double[4] { 0.00f, 0.17f, 0.00f, 0.02f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 684 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE685
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first and third entries are both 0.00, so only the second (0.25) and fourth
                // (0.03) shape the full-tint output.
                fun.C1 = new double[4] { 0.00f, 0.25f, 0.00f, 0.03f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 685 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE686
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Same shape as 685 with slightly larger values: 0.30 and 0.05.
                fun.C1 = new double[4] { 0.00f, 0.30f, 0.00f, 0.05f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 686 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE687
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The first entry becomes nonzero again at 0.02, and the fourth jumps to 0.12.
                fun.C1 = new double[4] { 0.02f, 0.44f, 0.00f, 0.12f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 687 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE688
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Every nonzero entry grows from 687: 0.05, 0.57 and 0.19.
                fun.C1 = new double[4] { 0.05f, 0.57f, 0.00f, 0.19f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 688 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE689
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.77 and 0.34 continue the climb, and the first entry reaches its run maximum of
                // 0.07.
                fun.C1 = new double[4] { 0.07f, 0.77f, 0.00f, 0.34f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 689 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE690
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // With the first entry at 0.00 and the second at 0.97, nearly all of the output
                // comes from the second and fourth components. The fourth, 0.59, is the largest
                // value in any fourth entry in this range.
                fun.C1 = new double[4] { 0.00f, 0.97f, 0.00f, 0.59f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 690 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE691
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // From 691 onward the third entry is nonzero for the first time in this range. The
                // first entry stays 0.00 in every property from 690 to 701.
                fun.C1 = new double[4] { 0.00f, 0.15f, 0.08f, 0.01f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 691 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE692
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // Every nonzero entry is slightly above 691: 0.23, 0.10 and 0.02.
                fun.C1 = new double[4] { 0.00f, 0.23f, 0.10f, 0.02f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 692 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE693
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.30, 0.12 and 0.06 extend the run, in which the second, third and fourth
                // entries all grow together up to 697.
                fun.C1 = new double[4] { 0.00f, 0.30f, 0.12f, 0.06f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 693 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE694
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The third entry nearly doubles from 693, 0.12 to 0.21, and the fourth rises to
                // 0.10.
                fun.C1 = new double[4] { 0.00f, 0.36f, 0.21f, 0.10f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 694 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE695
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.50 in the second entry is the first value of a half or more in the 691 to 697
                // run.
                fun.C1 = new double[4] { 0.00f, 0.50f, 0.28f, 0.20f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 695 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE696
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.60, 0.36 and 0.32 put the third and fourth entries almost level with each
                // other.
                fun.C1 = new double[4] { 0.00f, 0.60f, 0.36f, 0.32f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 696 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE697
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.68, 0.47 and 0.42 are the largest second, third and fourth entries in the 691
                // to 697 run.
                fun.C1 = new double[4] { 0.00f, 0.68f, 0.47f, 0.42f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 697 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE698
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // From 698 to 701 the fourth entry is 0.00 and only the second and third are
                // nonzero, with the second always the larger.
                fun.C1 = new double[4] { 0.00f, 0.16f, 0.08f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 698 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE699
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // The second entry grows by 0.08 and the third by 0.02 compared with 698.
                fun.C1 = new double[4] { 0.00f, 0.24f, 0.10f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 699 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE700
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.36 and 0.14 keep the second entry at more than twice the third.
                fun.C1 = new double[4] { 0.00f, 0.36f, 0.14f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                tmpColorSpace.Colorant = "PANTONE 700 C";
                tmpColorSpace.TintTransform = fun;
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }
        public static PDFPantoneColor PANTONE701
        {
            get
            {
                PDFType2Function fun = new PDFType2Function(true);
                // 0.45 and 0.20 are the largest values in the 698 to 701 run. A property added
                // after this one needs its own colorant string and its own C1 array in the same
                // pattern.
                fun.C1 = new double[4] { 0.00f, 0.45f, 0.20f, 0.00f };
                PDFSeparationColorSpace tmpColorSpace = new PDFSeparationColorSpace();
                // As in every property here, the number in the colorant string, 701, matches the
                // one in the property name.
                tmpColorSpace.Colorant = "PANTONE 701 C";
                tmpColorSpace.TintTransform = fun;
                // Like every other getter, this one hands a new instance to the caller, so code
                // that uses the color many times can keep one reference instead of reading the
                // property again.
                PDFPantoneColor clr = new PDFPantoneColor(tmpColorSpace);
                return clr;
            }
        }

    }
}
