using System.Drawing;

using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
    /// <summary>
    /// Represents the special color PANTONE.
    /// </summary>
    /// <remarks>
    /// http://www.pantone.com/links/cms-files/adobe_separation_information_final.pdf
    /// </remarks>
    public partial class PDFPantoneColor : PDFSeparationColor
    {
        /// <summary>
        /// Returns an instance of the object PANTONE 1895 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1895
        {
            // A new object is built on every read, so each caller gets its own instance. Changing
            // one never affects what the next read returns, and two reads are never the same
            // reference.
            get
            {
                // C1 is the ink mix at full tint: four components, cyan, magenta, yellow and
                // black, each from 0 to 1. A Type 2 function computes C0 + t^N × (C1 − C0). If C0
                // is all zero and N is 1, a tint of 0.5 here yields 0, 0.14, 0.035, 0. The array
                // needs exactly four entries to give a CMYK mix. The f suffix makes each value a
                // float widened to double, so 0.28f is stored as about 0.28000000119, not as the
                // double 0.28. The bare 0 and 1 literals convert exactly.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.28f, 0.07f, 0 } };
                // The Colorant string is the ink name written into the document, and output
                // devices match separation plates by this name. It must stay exactly as spelled,
                // including the trailing " C", even though the property name leaves it out.
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1895 C", TintTransform = tintTransform };
                // Wrapping the space in the derived type lets this value go wherever a separation
                // color is accepted.
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1905 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1905
        {
            get
            {
                // At full tint this gives 0, 0.41, 0.09, 0. With the linear mapping above, a tint
                // of 0.25 gives 0, 0.1025, 0.0225, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.41f, 0.09f, 0 } };
                // When an entry is added by copying a block, the name string must change along
                // with the property name. Otherwise two properties would name the same plate with
                // different mixes.
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1905 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1915 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1915
        {
            get
            {
                // A tint of 0.5 gives 0, 0.355, 0.1, 0, so the magenta-to-yellow ratio holds at
                // every tint.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.71f, 0.2f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1915 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1925 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1925
        {
            get
            {
                // Magenta already sits at the top of the 0 to 1 range. Under the linear mapping no
                // tint can push it past 1. A tint of 0.8 gives 0, 0.8, 0.44, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.55f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1925 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1935 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1935
        {
            get
            {
                // Black is nonzero here, so even light tints add a little of it. A tint of 0.5
                // contributes 0.025 black.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.57f, 0.05f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1935 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1945 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1945
        {
            get
            {
                // A tint of 0.5 gives 0, 0.5, 0.28, 0.095.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.56f, 0.19f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1945 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 1955 C.
        /// </summary>
        public static PDFPantoneColor PANTONE1955
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.6f, 0.37f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 1955 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 196 C.
        /// </summary>
        public static PDFPantoneColor PANTONE196
        {
            get
            {
                // With C0 all zero, a tint of 0 lays down no ink in any component. A tint of 1
                // gives exactly this array.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.25f, 0.04f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 196 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 197 C.
        /// </summary>
        public static PDFPantoneColor PANTONE197
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.45f, 0.1f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 197 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 198 C.
        /// </summary>
        public static PDFPantoneColor PANTONE198
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.78f, 0.33f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 198 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 199 C.
        /// </summary>
        public static PDFPantoneColor PANTONE199
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.62f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 199 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 200 C.
        /// </summary>
        public static PDFPantoneColor PANTONE200
        {
            get
            {
                // A tint of 0.3 gives 0, 0.3, 0.189, 0.036.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.63f, 0.12f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 200 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 201 C.
        /// </summary>
        public static PDFPantoneColor PANTONE201
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.63f, 0.29f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 201 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 202 C.
        /// </summary>
        public static PDFPantoneColor PANTONE202
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.61f, 0.43f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 202 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 203 C.
        /// </summary>
        public static PDFPantoneColor PANTONE203
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.34f, 0.03f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 203 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 204 C.
        /// </summary>
        public static PDFPantoneColor PANTONE204
        {
            get
            {
                // A tint of 0.5 gives 0, 0.29, 0.015, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.58f, 0.03f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 204 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 205 C.
        /// </summary>
        public static PDFPantoneColor PANTONE205
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.84f, 0.09f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 205 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 206 C.
        /// </summary>
        public static PDFPantoneColor PANTONE206
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.38f, 0.03f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 206 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 207 C.
        /// </summary>
        public static PDFPantoneColor PANTONE207
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.43f, 0.19f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 207 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 208 C.
        /// </summary>
        public static PDFPantoneColor PANTONE208
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.36f, 0.37f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 208 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 209 C.
        /// </summary>
        public static PDFPantoneColor PANTONE209
        {
            get
            {
                // A tint of 0.6 gives 0, 0.6, 0.204, 0.318. Black overtakes yellow at every tint
                // because its full-tint value is larger.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.34f, 0.53f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 209 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 210 C.
        /// </summary>
        public static PDFPantoneColor PANTONE210
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.39f, 0.06f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 210 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 211 C.
        /// </summary>
        public static PDFPantoneColor PANTONE211
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.55f, 0.08f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 211 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 212 C.
        /// </summary>
        public static PDFPantoneColor PANTONE212
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.72f, 0.11f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 212 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 213 C.
        /// </summary>
        public static PDFPantoneColor PANTONE213
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.95f, 0.27f, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 213 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 214 C.
        /// </summary>
        public static PDFPantoneColor PANTONE214
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.34f, 0.08f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 214 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 215 C.
        /// </summary>
        public static PDFPantoneColor PANTONE215
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.35f, 0.27f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 215 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 216 C.
        /// </summary>
        public static PDFPantoneColor PANTONE216
        {
            get
            {
                // Magenta is 0.95 rather than 1, so even full tint leaves it below the range
                // ceiling. A tint of 0.5 gives 0, 0.475, 0.2, 0.245.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.95f, 0.4f, 0.49f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 216 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 217 C.
        /// </summary>
        public static PDFPantoneColor PANTONE217
        {
            get
            {
                // Only magenta is nonzero, so every tint prints on a single process plate. A tint
                // of 0.5 gives 0, 0.14, 0, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.28f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 217 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 218 C.
        /// </summary>
        public static PDFPantoneColor PANTONE218
        {
            get
            {
                // Cyan is nonzero here while yellow is zero. A tint of 0.5 gives 0.01, 0.305, 0,
                // 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.02f, 0.61f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 218 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 219 C.
        /// </summary>
        public static PDFPantoneColor PANTONE219
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.88f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 219 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 220 C.
        /// </summary>
        public static PDFPantoneColor PANTONE220
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.13f, 0.17f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 220 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 221 C.
        /// </summary>
        public static PDFPantoneColor PANTONE221
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.15f, 0.3f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 221 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 222 C.
        /// </summary>
        public static PDFPantoneColor PANTONE222
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.1f, 0.59f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 222 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 223 C.
        /// </summary>
        public static PDFPantoneColor PANTONE223
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.46f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 223 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 224 C.
        /// </summary>
        public static PDFPantoneColor PANTONE224
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.63f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 224 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 225 C.
        /// </summary>
        public static PDFPantoneColor PANTONE225
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.83f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 225 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 226 C.
        /// </summary>
        public static PDFPantoneColor PANTONE226
        {
            get
            {
                // A tint of 0.5 gives 0, 0.495, 0, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.99f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 226 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 227 C.
        /// </summary>
        public static PDFPantoneColor PANTONE227
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.07f, 0.19f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 227 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 228 C.
        /// </summary>
        public static PDFPantoneColor PANTONE228
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.04f, 0.41f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 228 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 229 C.
        /// </summary>
        public static PDFPantoneColor PANTONE229
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 1, 0.15f, 0.6f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 229 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 230 C.
        /// </summary>
        public static PDFPantoneColor PANTONE230
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0, 0.34f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 230 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 231 C.
        /// </summary>
        public static PDFPantoneColor PANTONE231
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.52f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 231 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 232 C.
        /// </summary>
        public static PDFPantoneColor PANTONE232
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.03f, 0.67f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 232 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 233 C.
        /// </summary>
        public static PDFPantoneColor PANTONE233
        {
            get
            {
                // A tint of 0.5 gives 0.055, 0.5, 0, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.11f, 1, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 233 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 234 C.
        /// </summary>
        public static PDFPantoneColor PANTONE234
        {
            get
            {
                // Cyan, magenta and black are all nonzero, with yellow zero. A tint of 0.5 gives
                // 0.03, 0.5, 0, 0.13.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.06f, 1, 0, 0.26f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 234 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 235 C.
        /// </summary>
        public static PDFPantoneColor PANTONE235
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.05f, 1, 0, 0.4f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 235 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 236 C.
        /// </summary>
        public static PDFPantoneColor PANTONE236
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.01f, 0.3f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 236 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 237 C.
        /// </summary>
        public static PDFPantoneColor PANTONE237
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.03f, 0.49f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 237 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 238 C.
        /// </summary>
        public static PDFPantoneColor PANTONE238
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.06f, 0.63f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 238 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 239 C.
        /// </summary>
        public static PDFPantoneColor PANTONE239
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.11f, 0.79f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 239 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 240 C.
        /// </summary>
        public static PDFPantoneColor PANTONE240
        {
            get
            {
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.18f, 0.94f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 240 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 241 C.
        /// </summary>
        public static PDFPantoneColor PANTONE241
        {
            get
            {
                // A tint of 0.5 gives 0.135, 0.5, 0, 0.01.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.27f, 1, 0, 0.02f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 241 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 242 C.
        /// </summary>
        public static PDFPantoneColor PANTONE242
        {
            get
            {
                // A tint of 0.2 gives 0.02, 0.2, 0, 0.098.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.1f, 1, 0, 0.49f } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 242 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 2365 C.
        /// </summary>
        public static PDFPantoneColor PANTONE2365
        {
            get
            {
                // The order of these static properties has no effect on the output, so the
                // four-digit names after the three-digit ones need no reordering. A tint of 0.5
                // gives 0.01, 0.135, 0, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.02f, 0.27f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 2365 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }

        /// <summary>
        /// Returns an instance of the object PANTONE 2375 C.
        /// </summary>
        public static PDFPantoneColor PANTONE2375
        {
            get
            {
                // A tint of 0.5 gives 0.05, 0.285, 0, 0.
                PDFType2Function tintTransform = new PDFType2Function(true) { C1 = new double[] { 0.1f, 0.57f, 0, 0 } };
                PDFSeparationColorSpace serpaColorSpace = new PDFSeparationColorSpace() { Colorant = "PANTONE 2375 C", TintTransform = tintTransform };
                return new PDFPantoneColor(serpaColorSpace);
            }
        }
    }
}
