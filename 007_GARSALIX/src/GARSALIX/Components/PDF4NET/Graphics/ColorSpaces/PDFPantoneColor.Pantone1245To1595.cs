/*
 * Supplies ready-made spot colors for a run of Pantone coated inks as static read-only properties,
 * one per ink. Each getter takes the same three steps: it builds an exponential-interpolation (PDF
 * Type 2) function whose C1 array holds four output values, sets that function as the tint
 * transform of a new separation color space named after the ink, and wraps that space in a new
 * PDFPantoneColor. Nothing is cached or shared between calls. Every read allocates new function,
 * space and color objects, so a caller can change one result without affecting another. Only the
 * C1 numbers and the colorant string differ from one property to the next.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		/// <summary>
		/// Full-tint outputs are 0, 0.28, 1.0, 0.18. This is the pattern every other property in
		/// the class copies, so the steps below are explained here once.
		/// </summary>
		public static PDFPantoneColor PANTONE1245
		{
            get
            {
                // Every getter here passes true to this constructor, so all colors share whatever
                // setup that flag selects. Only C1 is set afterwards.
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                // Under the PDF Type 2 rule, output = C0 + t^N·(C1 − C0), so C1 is the output at
                // full tint t = 1. The array's length must match the number of components the
                // separation's alternate space takes. For illustration only: if C0 held four zeros
                // and N were 1, a 0.5 tint would give 0, 0.14, 0.5, 0.09. Literals such as
                // 0.28000000119209290 are stored exactly as written, so testing them with ==
                // against 0.28 gives false.
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.28000000119209290,
                    1.0,
                    0.18000000715255737
                };
                // A new space is created on every read, so changing Colorant or TintTransform on a
                // returned color does not leak into the next caller's copy.
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // This string is the ink name written for the separation. PDF treats separations
                // with the same name as the same colorant, so it must match exactly, including the
                // space and the trailing " C".
                cs.Colorant = "PANTONE 1245 C";
                // PDF requires a tint transform for a separation space. Without this assignment, a
                // viewer lacking the named ink would have no way to compute the alternate
                // appearance.
                cs.TintTransform = pdfType2Function;
                // Returns a new color bound to the space built above. The class never keeps a
                // reference to it.
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Compared with PANTONE1245, the second output drops from 0.28 to 0.27 and the fourth
		/// rises from 0.18 to 0.34. The first and third are unchanged.
		/// </summary>
		public static PDFPantoneColor PANTONE1255
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                // Full-tint outputs are 0, 0.27, 1.0, 0.34. In the zero-C0, N = 1 illustration, a
                // 0.5 tint gives 0, 0.135, 0.5, 0.17.
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.27000001072883606,
                    1.0,
                    0.3400000035762787
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1255 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Shares its first three outputs with PANTONE1255. Only the fourth differs, at 0.51, so
		/// the fourth value climbs 0.18, 0.34, 0.51 across 1245, 1255 and 1265.
		/// </summary>
		public static PDFPantoneColor PANTONE1265
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.27000001072883606,
                    1.0,
                    0.5099999904632568
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1265 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// This is the first ink here whose third output is below 1.0 and whose fourth is zero: 0,
		/// 0.07, 0.5, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE127
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                // The empty line before the first element has no effect; the array still holds
                // exactly four values.
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.07000000029802322,
                    0.5,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 127 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.11, 0.65, 0. Only the second and third outputs are non-zero,
		/// just as for PANTONE127.
		/// </summary>
		public static PDFPantoneColor PANTONE128
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.10999999940395355,
                    0.6499999761581421,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 128 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Continues the 127–129 progression: the second output rises 0.07, 0.11, 0.16 and the
		/// third rises 0.5, 0.65, 0.77, while the fourth stays zero.
		/// </summary>
		public static PDFPantoneColor PANTONE129
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.1599999964237213,
                    0.7699999809265137,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 129 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The third output reaches 1.0 while the fourth is still zero: 0, 0.30, 1.0, 0. In the
		/// zero-C0, N = 1 illustration, a 0.5 tint gives 0, 0.15, 0.5, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE130
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.30000001192092896,
                    1.0,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 130 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Like PANTONE130, but with a small fourth output of 0.09 and a second output of 0.32.
		/// </summary>
		public static PDFPantoneColor PANTONE131
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.3199999928474426,
                    1.0,
                    0.09000000357627869
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 131 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Has the same first three outputs as PANTONE1245 (0, 0.28, 1.0); only the fourth differs,
		/// at 0.30 instead of 0.18.
		/// </summary>
		public static PDFPantoneColor PANTONE132
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.28000000119209290,
                    1.0,
                    0.30000001192092896
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 132 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// The fourth output of 0.56 equals that of PANTONE147, while the second is lower, at 0.20.
		/// </summary>
		public static PDFPantoneColor PANTONE133
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.20000000298023224,
                    1.0,
                    0.5600000023841858
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 133 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Its second output of 0.11 matches PANTONE128, but its third is lower, at 0.45.
		/// </summary>
		public static PDFPantoneColor PANTONE134
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.10999999940395355,
                    0.44999998807907104,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 134 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.19, 0.60, 0. The fourth output stays zero, as in every ink
		/// from 134 to 137.
		/// </summary>
		public static PDFPantoneColor PANTONE135
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    0.0,
                    0.1899999976158142,
                    0.6000000238418579,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 135 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.27, 0.76, 0. Its third output equals that of PANTONE142.
		/// </summary>
		public static PDFPantoneColor PANTONE136
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.27000001072883606,
                    0.7599999904632568,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 136 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.35, 0.90, 0. Its second and third outputs match PANTONE143 in
		/// the second value only.
		/// </summary>
		public static PDFPantoneColor PANTONE137
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.3499999940395355,
                    0.8999999761581421,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 137 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The fourth output is small but non-zero (0.01). A check for "fourth output is zero"
		/// would therefore not match this ink, even though it is close.
		/// </summary>
		public static PDFPantoneColor PANTONE138
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.41999998688697815,
                    1.0,
                    0.009999999776482582
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 138 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.37, 1.0, 0.23. In the zero-C0, N = 1 illustration, a 0.5 tint
		/// gives 0, 0.185, 0.5, 0.115.
		/// </summary>
		public static PDFPantoneColor PANTONE139
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.3700000047683716,
                    1.0,
                    0.23000000417232513
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 139 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Shares its second output (0.27) and full third output with PANTONE1255 and PANTONE1265.
		/// Its fourth output, 0.54, lies just above 1265's 0.51.
		/// </summary>
		public static PDFPantoneColor PANTONE140
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.27000001072883606,
                    1.0,
                    0.5400000214576721
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 140 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.14, 0.47, 0. Its third output of 0.47 is also used by
		/// PANTONE149.
		/// </summary>
		public static PDFPantoneColor PANTONE1345
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.14000000059604645,
                    0.4699999988079071,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1345 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The 1345–1375 group has zero fourth outputs throughout. Its second output rises 0.14,
		/// 0.20, 0.29, 0.40 across the group.
		/// </summary>
		public static PDFPantoneColor PANTONE1355
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.20000000298023224,
                    0.5600000023841858,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1355 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.29, 0.72, 0. The 0.72 third output recurs as PANTONE1575's
		/// third value.
		/// </summary>
		public static PDFPantoneColor PANTONE1365
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.28999999165534973,
                    0.7200000286102295,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1365 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Its second output of 0.40 is the largest in the 1345–1375 group, and its third output of
		/// 0.90 equals PANTONE137's.
		/// </summary>
		public static PDFPantoneColor PANTONE1375
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4000000059604645,
                    0.8999999761581421,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1375 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The first of the 1385–1405 group, where the third output is held at 1.0 and the fourth
		/// grows 0.07, 0.37, 0.63.
		/// </summary>
		public static PDFPantoneColor PANTONE1385
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4399999976158142,
                    1.0,
                    0.07000000029802322
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1385 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.41, 1.0, 0.37. Its fourth output equals the second output of
		/// PANTONE139.
		/// </summary>
		public static PDFPantoneColor PANTONE1395
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4099999964237213,
                    1.0,
                    0.3700000047683716
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1395 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The fourth output of 0.63 is among the largest here, below only PANTONE161 (0.64) and
		/// PANTONE1545 (0.72). In the zero-C0, N = 1 illustration, a 0.5 tint gives 0, 0.18, 0.5,
		/// 0.315.
		/// </summary>
		public static PDFPantoneColor PANTONE1405
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.36000001430511475,
                    1.0,
                    0.6299999952316284
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1405 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.19, 0.51, 0. Its second output of 0.19 matches PANTONE135.
		/// </summary>
		public static PDFPantoneColor PANTONE141
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.1899999976158142,
                    0.5099999904632568,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 141 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.28, 0.76, 0. Its second output equals that of PANTONE1245,
		/// but its third is below 1.0 and its fourth is zero.
		/// </summary>
		public static PDFPantoneColor PANTONE142
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.28000000119209290,
                    0.7599999904632568,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 142 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.35, 0.85, 0. It shares its 0.35 second output with PANTONE137
		/// and PANTONE150.
		/// </summary>
		public static PDFPantoneColor PANTONE143
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.3499999940395355,
                    0.8500000238418579,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 143 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Reaches the full third output with a zero fourth: 0, 0.48, 1.0, 0. In the zero-C0, N = 1
		/// illustration, a 0.5 tint gives 0, 0.24, 0.5, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE144
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.47999998927116394,
                    1.0,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 144 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.47, 1.0, 0.08. It is the second of the 144–147 run, where the
		/// fourth output grows 0, 0.08, 0.33, 0.56.
		/// </summary>
		public static PDFPantoneColor PANTONE145
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4699999988079071,
                    1.0,
                    0.07999999821186066
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 145 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.43, 1.0, 0.33. Its second output of 0.43 recurs in
		/// PANTONE157.
		/// </summary>
		public static PDFPantoneColor PANTONE146
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4300000071525574,
                    1.0,
                    0.33000001311302185
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 146 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.28, 1.0, 0.56. Its fourth output matches PANTONE133 and its
		/// second matches PANTONE1245.
		/// </summary>
		public static PDFPantoneColor PANTONE147
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.28000000119209290,
                    1.0,
                    0.5600000023841858
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 147 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.16, 0.37, 0. These are among the lowest values in the class;
		/// only PANTONE155 has a smaller non-zero third output.
		/// </summary>
		public static PDFPantoneColor PANTONE148
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.1599999964237213,
                    0.3700000047683716,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 148 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.23, 0.47, 0. The third output of 0.47 is shared with
		/// PANTONE1345.
		/// </summary>
		public static PDFPantoneColor PANTONE149
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.23000000417232513,
                    0.4699999988079071,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 149 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.35, 0.70, 0. In the zero-C0, N = 1 illustration, a 0.4 tint
		/// gives 0, 0.14, 0.28, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE150
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.3499999940395355,
                    0.699999988079071,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 150 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.48, 0.95, 0. Its second output equals PANTONE144's, with a
		/// slightly lower third.
		/// </summary>
		public static PDFPantoneColor PANTONE151
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.47999998927116394,
                    0.949999988079071,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 151 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Like PANTONE138, it has a fourth output of 0.01 rather than zero. Its second output is
		/// higher, at 0.51.
		/// </summary>
		public static PDFPantoneColor PANTONE152
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5099999904632568,
                    1.0,
                    0.009999999776482582
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 152 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.46, 1.0, 0.18. Its fourth output equals PANTONE1245's.
		/// </summary>
		public static PDFPantoneColor PANTONE153
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.46000000834465027,
                    1.0,
                    0.18000000715255737
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 153 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Has the same second and third outputs as PANTONE153. The fourth rises to 0.34, the same
		/// value PANTONE1255 uses.
		/// </summary>
		public static PDFPantoneColor PANTONE154
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.46000000834465027,
                    1.0,
                    0.3400000035762787
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 154 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.27, 0.54, 0. Here 0.54 is the third output, whereas
		/// PANTONE140 uses the same number as its fourth.
		/// </summary>
		public static PDFPantoneColor PANTONE1485
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.27000001072883606,
                    0.5400000214576721,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1485 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.33, 0.67, 0. In the zero-C0, N = 1 illustration, a 0.5 tint
		/// gives 0, 0.165, 0.335, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE1495
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.33000001311302185,
                    0.6700000166893005,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1495 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.42, 0.77, 0. It shares its 0.77 third output with PANTONE129.
		/// </summary>
		public static PDFPantoneColor PANTONE1505
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.41999998688697815,
                    0.7699999809265137,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1505 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The first of the 1525–1545 group, which keeps the third output at 1.0 while the fourth
		/// climbs 0.10, 0.38, 0.72.
		/// </summary>
		public static PDFPantoneColor PANTONE1525
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5799999833106995,
                    1.0,
                    0.10000000149011612
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1525 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.53, 1.0, 0.38. Its second output is shared with PANTONE1545.
		/// </summary>
		public static PDFPantoneColor PANTONE1535
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5299999713897705,
                    1.0,
                    0.3799999952316284
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1535 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Its fourth output of 0.72 is the largest fourth value in this class. In the zero-C0, N =
		/// 1 illustration, a 0.25 tint gives 0, 0.1325, 0.25, 0.18.
		/// </summary>
		public static PDFPantoneColor PANTONE1545
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5299999713897705,
                    1.0,
                    0.7200000286102295
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1545 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Its third output of 0.28 is the smallest non-zero third value here. In the zero-C0, N =
		/// 1 illustration, a 0.5 tint gives 0, 0.06, 0.14, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE155
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.11999999731779099,
                    0.2800000011920929,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 155 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.22, 0.42, 0. Its second output equals PANTONE1555's.
		/// </summary>
		public static PDFPantoneColor PANTONE156
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.2199999988079071,
                    0.41999998688697815,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 156 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.43, 0.70, 0. It shares its second output with PANTONE146 and
		/// its third with PANTONE150.
		/// </summary>
		public static PDFPantoneColor PANTONE157
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.4300000071525574,
                    0.699999988079071,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 157 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.61, 0.97, 0. The third output is just below 1.0, and the
		/// fourth stays zero.
		/// </summary>
		public static PDFPantoneColor PANTONE158
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.6100000143051147,
                    0.9700000286102295,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 158 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Its second output of 0.66 is the largest second value in this class. In the zero-C0, N =
		/// 1 illustration, a 0.2 tint gives 0, 0.132, 0.2, 0.014.
		/// </summary>
		public static PDFPantoneColor PANTONE159
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.6600000262260437,
                    1.0,
                    0.07000000029802322
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 159 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.62, 1.0, 0.32. It is close to PANTONE131 in its fourth output
		/// but about twice as high in its second.
		/// </summary>
		public static PDFPantoneColor PANTONE160
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.6200000047683716,
                    1.0,
                    0.3199999928474426
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 160 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.52, 1.0, 0.64. Its fourth output is second only to
		/// PANTONE1545's.
		/// </summary>
		public static PDFPantoneColor PANTONE161
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5199999809265137,
                    1.0,
                    0.6399999856948853
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 161 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// The first of the 1555–1585 group. Its second output rises 0.22, 0.34, 0.45, 0.56 across
		/// the group, while the fourth output stays zero.
		/// </summary>
		public static PDFPantoneColor PANTONE1555
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.2199999988079071,
                    0.3400000035762787,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1555 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.34, 0.49, 0. In the zero-C0, N = 1 illustration, a 0.5 tint
		/// gives 0, 0.17, 0.245, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE1565
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.3400000035762787,
                    0.49000000953674316,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1565 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.45, 0.72, 0. Its third output matches PANTONE1365's.
		/// </summary>
		public static PDFPantoneColor PANTONE1575
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.44999998807907104,
                    0.7200000286102295,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1575 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
			
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.56, 0.90, 0. Its third output matches PANTONE137 and
		/// PANTONE1375.
		/// </summary>
		public static PDFPantoneColor PANTONE1585
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                // The leading integer literal 0 converts implicitly to the double 0.0, so this
                // array holds the same first value as every other C1 here.
                pdfType2Function.C1 = new double[]
                {
                    
                    0,
                    0.5600000023841858,
                    0.8999999761581421,
                    0.0
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                cs.Colorant = "PANTONE 1585 C";
                cs.TintTransform = pdfType2Function;
                return new PDFPantoneColor(cs);
            }
		}
		/// <summary>
		/// Full-tint outputs are 0, 0.59, 1.0, 0.05. Its fourth output is a small non-zero value,
		/// like those of PANTONE138 and PANTONE152.
		/// </summary>
		public static PDFPantoneColor PANTONE1595
		{
            get
            {
                PDFType2Function pdfType2Function = new PDFType2Function(true);
                pdfType2Function.C1 = new double[]
                {
                    
                    0.0,
                    0.5899999737739563,
                    1.0,
                    0.05000000074505806
                };
                PDFSeparationColorSpace cs = new PDFSeparationColorSpace();
                // As for every ink here, the name is the digits from the property name followed by
                // " C"; a new ink added to the class needs both kept in step.
                cs.Colorant = "PANTONE 1595 C";
                cs.TintTransform = pdfType2Function;
                // As in every other getter, the returned color is new on each read, so repeated
                // reads allocate and compare unequal by reference.
                return new PDFPantoneColor(cs);
            }
		}
		
	}
}
