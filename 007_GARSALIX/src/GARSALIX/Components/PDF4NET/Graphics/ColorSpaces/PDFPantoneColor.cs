/*
 * Supplies a catalogue of named separation colors. Each static property builds a fresh
 * PDFPantoneColor around a new PDFSeparationColorSpace, whose Colorant string names the separation
 * and whose TintTransform is a PDFType2Function holding a four-entry C1 array. Under the PDF Type
 * 2 (exponential interpolation) function rules, C1 is the function's output when the tint input is
 * 1, so that array is what a full-strength tint maps to. Outputs at lower tints also depend on C0
 * and the exponent, which this code does not set. FromName is a small string lookup that forwards
 * to two of the properties, and no state is shared because every read allocates new objects.
 */
using GARSALIX.Components.PDF4NET.Functions;
using GARSALIX.Components.PDF4NET.PDFFile;
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    #region PDFColor
    public partial class PDFPantoneColor : PDFSeparationColor
    {

        /// <summary>
        /// Protected, so outside code gets instances only through the static properties or
        /// FromName, while a subclass can still wrap its own PDFSeparationColorSpace. The color
        /// space goes straight to PDFSeparationColor's constructor with nothing checked or changed
        /// here.
        /// </summary>
        protected PDFPantoneColor(PDFSeparationColorSpace separation)
            : base(separation)
        {
        }

        /// <summary>
        /// Returns the color whose Colorant exactly equals the argument. The string switch compares
        /// ordinally and case-sensitively, so "pantone yellow c" or a name with an extra space
        /// returns null. A null argument also takes the default branch instead of throwing. Only
        /// two names are recognised, so even a name this class defines elsewhere, such as "PANTONE
        /// Orange 021 C", yields null, and callers must check the result before use.
        /// </summary>
        public static PDFPantoneColor FromName(string pantoneName)
        {
            switch (pantoneName)
            {
                // Each case string is identical to the Colorant set by the property it returns, so
                // passing Yellow.Colorant back in gives a new, equivalent Yellow. Renaming a
                // Colorant without updating its case here would break that round trip.
                case "PANTONE Yellow C": return Yellow;
                case "PANTONE Yellow 012 C": return Yellow012;
                // Every name not listed above ends here, which covers all the other colors in this
                // class.
                default: return null;
            }
        }

        /// <summary>
        /// A getter, not a cached field: each read constructs a new color and color space, so
        /// Yellow == Yellow is false under reference equality, and changes made to one returned
        /// instance never reach later reads.
        /// </summary>
        public static PDFPantoneColor Yellow
        {
            get
            {
                // The object initializers run after the PDFSeparationColorSpace and
                // PDFType2Function(true) constructors, so Colorant, TintTransform and C1 replace
                // whatever those constructors set. The f suffix makes 0.01f a float that is
                // widened to the double 0.00999999977648258…, and that widened value, not exactly
                // 0.01, is what C1 holds.
                return new PDFPantoneColor(new PDFSeparationColorSpace(){
                        Colorant = "PANTONE Yellow C", 
                        TintTransform = new PDFType2Function(true) {C1 = new double[] {0,0.01f,1,0}}
                    });
            }
        }
        /// <summary>
        /// Same shape as Yellow, with only the Colorant and the second C1 entry differing. This is
        /// the second of the two names FromName resolves.
        /// </summary>
        public static PDFPantoneColor Yellow012
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace(){
                        Colorant = "PANTONE Yellow 012 C", 
                        TintTransform = new PDFType2Function(true) {C1 = new double[] {0,0.04f,1,0}}
                    });
            }
        }
        /// <summary>
        /// Not reachable through FromName, so callers must read this property directly. At tint 1
        /// the function outputs {0, 0.53, 1, 0}, subject to the float widening of 0.53f.
        /// </summary>
        public static PDFPantoneColor Orange021
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace() { 
                    Colorant = "PANTONE Orange 021 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.53f, 1, 0 } }
                });
            }
        }
        /// <summary>
        /// Mixes literal kinds: 0.75 is a double literal stored as the nearest double to 0.75,
        /// which is exact, while 0.9f passes through float first and lands on about 0.899999976.
        /// The entries therefore differ in how closely they match their decimal text.
        /// </summary>
        public static PDFPantoneColor WarmRed
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Warm Red C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.75, 0.9f, 0 } }
                });
            }
        }
        /// <summary>
        /// Each property owns its own new array, so editing one color's C1 entries never alters
        /// another color, even where the values look alike.
        /// </summary>
        public static PDFPantoneColor Red032
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Red 032 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.9f, 0.86f, 0 } }
                });
            }
        }
        /// <summary>
        /// All four C1 slots are used here. Under the Type 2 rules the number of function outputs
        /// follows C1's length, and every array in this class has four entries.
        /// </summary>
        public static PDFPantoneColor RubineRed
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Rubine Red C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.15f, 0.04f } }
                });
            }
        }
        /// <summary>
        /// Built the same way as the properties above. Its first C1 entry is nonzero while the
        /// fourth is 0.
        /// </summary>
        public static PDFPantoneColor RhodamineRed
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Rhodamine Red C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.03f, 0.89f, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Shares its third and fourth C1 entries, both 0, with RhodamineRed. Only the first two
        /// entries differ.
        /// </summary>
        public static PDFPantoneColor Purple
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Purple C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.38f, 0.88f, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Violet is a single, separately built instance per read, like every other property here.
        /// </summary>
        public static PDFPantoneColor Violet
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Violet C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.98f, 1, 0, 0 } }
                });
            }
        }        
        /// <summary>
        /// The fourth C1 entry, 0.05f, is set alongside a first entry of 1. Integer entries such as
        /// 1 and 0 convert to double exactly.
        /// </summary>
        public static PDFPantoneColor Blue072
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Blue 072 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.88f, 0, 0.05f } }
                });
            }
        }
        /// <summary>
        /// Same first and third entries as Blue072, with different second and fourth values.
        /// </summary>
        public static PDFPantoneColor ReflexBlue
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Reflex Blue C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.73f, 0, 0.02f } }
                });
            }
        }
        /// <summary>
        /// The Colorant "PANTONE Process Blue C" is a separate name from ProcessCyan's "PANTONE
        /// Process Cyan C". A separation is identified by its colorant name, so these two never
        /// share a separation in output.
        /// </summary>
        public static PDFPantoneColor ProcessBlue
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Process Blue C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0.1f, 0, 0.1f } }
                });
            }
        }
        /// <summary>
        /// Only the first and third C1 entries are nonzero at tint 1, giving {1, 0, 0.59, 0} after
        /// widening.
        /// </summary>
        public static PDFPantoneColor Green
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Green C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0, 0.59f, 0 } }
                });
            }
        }
        /// <summary>
        /// "PANTONE Black C" differs from ProcessBlack's "PANTONE Process Black C" and
        /// HexachromeBlack's Colorant. Because the separation name identifies the colorant, these
        /// are three distinct separations even though each name mentions black.
        /// </summary>
        public static PDFPantoneColor Black
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Black C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.13f, 0.49f, 0.98f } }
                });
            }
        }
        /// <summary>
        /// Built only from integer literals, so the values are exact. ProcessCyan, ProcessMagenta,
        /// ProcessYellow and ProcessBlack each put 1 in a different slot, so at tint 1 the four
        /// yield the four unit vectors.
        /// </summary>
        public static PDFPantoneColor ProcessYellow
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Process Yellow C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0, 1, 0 } }
                });
            }
        }
        /// <summary>
        /// Unit vector with 1 in the second slot, following the pattern of the other three Process
        /// colors.
        /// </summary>
        public static PDFPantoneColor ProcessMagenta
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Process Magenta C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Unit vector with 1 in the first slot.
        /// </summary>
        public static PDFPantoneColor ProcessCyan
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Process Cyan C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 1, 0, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Unit vector with 1 in the fourth slot, distinct from Black's mixed array.
        /// </summary>
        public static PDFPantoneColor ProcessBlack
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Process Black C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0, 0, 1 } }
                });
            }
        }
        /// <summary>
        /// The six Hexachrome properties share a prefix in both identifier and Colorant, and
        /// FromName resolves none of them. This one's C1 is close to ProcessYellow's, but its
        /// values 0.01f and 0.98f replace the exact 0 and 1.
        /// </summary>
        public static PDFPantoneColor HexachromeYellow
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Yellow C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.01f, 0.98f, 0 } }
                });
            }
        }
        /// <summary>
        /// Nearly the same C1 as Orange021, 0.52f against 0.53f, but it is a separate separation
        /// because its Colorant differs.
        /// </summary>
        public static PDFPantoneColor HexachromeOrange
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Orange C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.52f, 1, 0 } }
                });
            }
        }
        /// <summary>
        /// Only the second entry is nonzero, set to 0.97f and not to 1 as in ProcessMagenta.
        /// </summary>
        public static PDFPantoneColor HexachromeMagenta
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Magenta C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.97f, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Only the first entry is nonzero, set to 0.98f.
        /// </summary>
        public static PDFPantoneColor HexachromeCyan
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Cyan C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.98f, 0, 0, 0 } }
                });
            }
        }
        /// <summary>
        /// Two nonzero entries, in the first and third slots.
        /// </summary>
        public static PDFPantoneColor HexachromeGreen
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Green C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.93f, 0, 1, 0 } }
                });
            }
        }
        /// <summary>
        /// Unlike ProcessBlack, three small entries of 0.01f sit alongside the 1, so the tint-1
        /// output is not a unit vector.
        /// </summary>
        public static PDFPantoneColor HexachromeBlack
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE Hexachrome Black C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.01f, 0.01f, 1 } }
                });
            }
        }
        /// <summary>
        /// Numbered colors keep their digits in both the identifier and the Colorant, so PANTONE100
        /// carries "PANTONE 100 C". The letter prefix is needed because a C# identifier cannot
        /// start with a digit.
        /// </summary>
        public static PDFPantoneColor PANTONE100
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 100 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0, 0.51f, 0 } }
                });
            }
        }
        /// <summary>
        /// Same first, second and fourth entries as PANTONE100, differing only in the third, 0.79f
        /// against 0.51f.
        /// </summary>
        public static PDFPantoneColor PANTONE101
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 101 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0, 0.79f, 0 } }
                });
            }
        }
        /// <summary>
        /// Continues the 100–102 run, where the third entry rises 0.51, 0.79, 0.95 and the other
        /// entries stay 0.
        /// </summary>
        public static PDFPantoneColor PANTONE102
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 102 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0, 0.95f, 0 } }
                });
            }
        }
        /// <summary>
        /// 103, 104 and 105 share the leading entries {0, 0.03, 1} and differ only in the fourth:
        /// 0.18, 0.3 and 0.5. 105 writes 0.5 as an exact double literal, whereas 0.3f widens to
        /// about 0.300000012.
        /// </summary>
        public static PDFPantoneColor PANTONE103
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 103 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.03f, 1, 0.18f } }
                });
            }
        }
        public static PDFPantoneColor PANTONE104
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 104 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.03f, 1, 0.3f } }
                });
            }
        }
        /// <summary>
        /// The unsuffixed 0.5 is the only double literal in this array; the float 0.03f beside it
        /// is widened.
        /// </summary>
        public static PDFPantoneColor PANTONE105
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 105 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.03f, 1, 0.5 } }
                });
            }
        }
        /// <summary>
        /// From here the numbered colors return to a zero fourth entry, up to 109.
        /// </summary>
        public static PDFPantoneColor PANTONE106
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 106 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.02f, 0.69f, 0 } }
                });
            }
        }
        /// <summary>
        /// Same structure as PANTONE106, with a larger second and third entry.
        /// </summary>
        public static PDFPantoneColor PANTONE107
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 107 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.04f, 0.79f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE108
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 108 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.06f, 0.95f, 0 } }
                });
            }
        }
        /// <summary>
        /// The third entry reaches the integer 1 here, which is exact, while 0.1f is widened to
        /// about 0.100000001.
        /// </summary>
        public static PDFPantoneColor PANTONE109
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 109 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.1f, 1, 0 } }
                });
            }
        }
        /// <summary>
        /// 110, 111 and 112 all keep a third entry of 1 and grow the fourth entry from 0.07 through
        /// 0.27 to 0.38.
        /// </summary>
        public static PDFPantoneColor PANTONE110
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 110 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.12f, 1, 0.07f } }
                });
            }
        }
        public static PDFPantoneColor PANTONE111
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 111 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.11f, 1, 0.27f } }
                });
            }
        }
        public static PDFPantoneColor PANTONE112
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 112 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.1f, 1, 0.38f } }
                });
            }
        }
        /// <summary>
        /// 113, 114 and 115 each have a zero first and fourth entry.
        /// </summary>
        public static PDFPantoneColor PANTONE113
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 113 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.07f, 0.66f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE114
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 114 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.08f, 0.73f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE115
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 115 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.09f, 0.8f, 0 } }
                });
            }
        }
        /// <summary>
        /// 116 through 119 repeat the 110–112 pattern: a third entry of 1 with a rising fourth
        /// entry.
        /// </summary>
        public static PDFPantoneColor PANTONE116
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 116 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.16f, 1, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE117
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 117 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.18f, 1, 0.15f } }
                });
            }
        }
        public static PDFPantoneColor PANTONE118
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 118 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.18f, 1, 0.27f } }
                });
            }
        }
        /// <summary>
        /// The second entry, 0.12f, is lower here than in 118 even though the fourth is higher.
        /// </summary>
        public static PDFPantoneColor PANTONE119
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 119 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.12f, 1, 0.49f } }
                });
            }
        }
        /// <summary>
        /// 120 through 123 return to a zero fourth entry with the second and third entries
        /// increasing.
        /// </summary>
        public static PDFPantoneColor PANTONE120
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 120 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.09f, 0.58f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE121
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 121 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.11f, 0.69f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE122
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 122 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.17f, 0.8f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE123
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 123 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.24f, 0.94f, 0 } }
                });
            }
        }
        /// <summary>
        /// 124, 125 and 126 keep a third entry of 1 and a nonzero fourth entry.
        /// </summary>
        public static PDFPantoneColor PANTONE124
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 124 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.28f, 1, 0.06f } }
                });
            }
        }
        public static PDFPantoneColor PANTONE125
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 125 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.26f, 1, 0.26f } }
                });
            }
        }
        /// <summary>
        /// 0.25 has no f suffix, but 0.25 is exactly representable in both float and double, so the
        /// literal kind makes no difference to the stored value.
        /// </summary>
        public static PDFPantoneColor PANTONE126
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 126 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.25, 1, 0.37f } }
                });
            }
        }
        /// <summary>
        /// Four-digit numbers follow the same naming, so PANTONE1205 carries "PANTONE 1205 C". The
        /// order of properties in the source has no effect, because each one stands alone.
        /// </summary>
        public static PDFPantoneColor PANTONE1205
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 1205 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.05f, 0.31f, 0 } }
                });
            }
        }
        /// <summary>
        /// Same first and fourth entries as PANTONE1205, with larger second and third values.
        /// </summary>
        public static PDFPantoneColor PANTONE1215
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 1215 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.09f, 0.45f, 0 } }
                });
            }
        }
        public static PDFPantoneColor PANTONE1225
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 1225 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.17f, 0.62f, 0 } }
                });
            }
        }
        /// <summary>
        /// Like every property in this class, it is not resolved by FromName, must be read directly
        /// and returns a new instance on each access.
        /// </summary>
        public static PDFPantoneColor PANTONE1235
        {
            get
            {
                return new PDFPantoneColor(new PDFSeparationColorSpace()
                {
                    Colorant = "PANTONE 1235 C",
                    TintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.29f, 0.91f, 0 } }
                });
            }
        }

    }
    #endregion

}
