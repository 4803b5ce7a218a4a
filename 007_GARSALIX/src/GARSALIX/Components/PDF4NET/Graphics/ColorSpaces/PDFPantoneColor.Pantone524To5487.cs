/*
 * Exposes named spot colours as static read-only properties, and each read builds a PDF Separation
 * colour from scratch. A getter creates a PDFType2Function, sets its four-entry C1 array, and
 * attaches that function as the TintTransform of a new PDFSeparationColorSpace whose Colorant
 * holds the ink name. It then wraps that space in a new PDFPantoneColor. No state is shared
 * between getters or between two reads of the same getter, so the calls need no order and changing
 * one returned object leaves later reads untouched. Every C1 entry lies in the range 0 to 1.
 */
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		/// <summary>
		/// The property name is the colorant name without its spaces and trailing " C", so
		/// PANTONE524 writes "PANTONE 524 C". Under the PDF Type 2 (exponential) function rule,
		/// output = C0 + t^N × (C1 − C0). At full tint t = 1, t^N is 1 for any N, so the output
		/// equals C1 whatever C0 and N are: about 0.06, 0.15, 0, 0 here.
		/// </summary>
		public static PDFPantoneColor PANTONE524
		{
			get
			{
				// This getter sets C1 through an object initializer, which runs after the
				// constructor, so the function ends in the same state as with the separate
				// assignment statements the later getters use. The stored numbers are doubles such
				// as 0.15000000596046448 rather than exactly 0.15, so comparing a component with
				// == against the literal 0.15 gives false.
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true)
				{
					C1 = new double[]
					{
						0.059999998658895493,
						0.15000000596046448,
						0.0,
						0.0
					}
				};
				// Colorant is the separation name a PDF consumer uses to pick the ink, and the
				// string must read exactly "PANTONE 524 C": a separation with any other spelling
				// is a different colorant. TintTransform links the function above, so the space
				// carries both the ink name and how a tint maps to four output values.
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace
				{
					Colorant = "PANTONE 524 C",
					TintTransform = pDFType2Function
				};
				// Each read returns a new PDFPantoneColor over a new space and a new function. Two
				// reads of PANTONE524 are therefore different references, and ReferenceEquals
				// between them is false.
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.8, 1.0, 0.85, 0.25, the first entry in this listing with all four
		/// outputs nonzero. The listing is not in numeric order: this code follows 524, and 525
		/// comes only after 5245, so look entries up by name, not by position.
		/// </summary>
		public static PDFPantoneColor PANTONE5185
		{
			get
			{
				// Every getter in this file passes true to the constructor. C1 is set on the new
				// instance before the function is attached, so the space is never handed a
				// function whose C1 is unset.
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				// A fresh array is allocated on every read, so editing an element of a C1 array
				// taken from a returned colour cannot change what the next read produces.
				pDFType2Function.C1 = new double[]
				{
					0.800000011920929,
					1.0,
					0.85000002384185791,
					0.25
				};
				// The space is created with its parameterless constructor and filled by property
				// assignments. Both Colorant and TintTransform are set before the space reaches
				// the PDFPantoneColor constructor.
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5185 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				// Wrapping comes last, so anything the PDFPantoneColor constructor reads from the
				// space already sees the final ink name and function.
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.72, 0.9, 0.75, 0.15, and each entry is lower than the matching one in
		/// PANTONE5185 (0.8, 1.0, 0.85, 0.25).
		/// </summary>
		public static PDFPantoneColor PANTONE5195
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.72000002861022949,
					0.89999997615814209,
					0.75,
					0.15000000596046448
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5195 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// At tint 1 the function yields 0.5, 0.58, 0.5, 0. The fourth entry is exactly 0.0, so the
		/// fourth output is 0 at full tint.
		/// </summary>
		public static PDFPantoneColor PANTONE5205
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.5,
					0.57999998331069946,
					0.5,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5205 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.28, 0.35, 0.24, 0. Compared with PANTONE5205, the first entry falls
		/// from 0.5 to 0.28 and the fourth stays 0.
		/// </summary>
		public static PDFPantoneColor PANTONE5215
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.28000000119209290,
					0.34999999403953552,
					0.23999999463558197,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5215 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.17, 0.25, 0.15, 0. A double holds the second entry, 0.25, without
		/// rounding, while 0.17 is stored as 0.17000000178813934.
		/// </summary>
		public static PDFPantoneColor PANTONE5225
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.17000000178813934,
					0.25,
					0.15000000596046448,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5225 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.1, 0.15, 0.1, 0. The first and third entries are the same double,
		/// 0.10000000149011612, so they equal each other but neither equals the literal 0.1.
		/// </summary>
		public static PDFPantoneColor PANTONE5235
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.10000000149011612,
					0.15000000596046448,
					0.10000000149011612,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5235 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.06, 0.08, 0.07, 0, and each entry is at or below the matching one in
		/// PANTONE5235.
		/// </summary>
		public static PDFPantoneColor PANTONE5245
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.05999999865889549,
					0.07999999821186066,
					0.07000000029802322,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5245 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// A three-digit code listed after the four-digit run. Full tint gives 0.84, 1.0, 0.45,
		/// 0.05, with the second entry at 1.0, the top of the range.
		/// </summary>
		public static PDFPantoneColor PANTONE525
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.83999997377395630,
					1.0,
					0.44999998807907104,
					0.05000000074505806
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				// "PANTONE 525 C" and "PANTONE 5255 C" differ by one digit, so a slip in either
				// string would yield a separate ink name rather than an error.
				strucpdfColorSpace.Colorant = "PANTONE 525 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.76, 1.0, 0.07, 0. The second entry again reaches 1.0, while the fourth
		/// drops from PANTONE525's 0.05 to 0.
		/// </summary>
		public static PDFPantoneColor PANTONE526
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.75999999046325684,
					1.0,
					0.07000000029802322,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 526 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.73, 1.0, 0, 0, so two of the four outputs are 0.
		/// </summary>
		public static PDFPantoneColor PANTONE527
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.7300000190734863,
					1.0,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 527 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.41, 0.55, 0, 0: the same zero pattern as PANTONE527, with both nonzero
		/// entries lower.
		/// </summary>
		public static PDFPantoneColor PANTONE528
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.40999999642372131,
					0.55000001192092896,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 528 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.26, 0.4, 0, 0. The second entry is stored as 0.40000000596046448.
		/// </summary>
		public static PDFPantoneColor PANTONE529
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.25999999046325684,
					0.40000000596046448,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 529 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.18, 0.31, 0, 0. From PANTONE527 through PANTONE531 the last two
		/// entries stay 0 while the first two shrink at each step.
		/// </summary>
		public static PDFPantoneColor PANTONE530
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.18000000715255737,
					0.31000000238418579,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 530 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.1, 0.2, 0, 0. The stored second entry, 0.20000000298023224, is exactly
		/// twice the stored first entry, 0.10000000149011612.
		/// </summary>
		public static PDFPantoneColor PANTONE531
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.10000000149011612,
					0.20000000298023224,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 531 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.8, 0, 0.55. Here the third entry is the zero and the fourth is
		/// large, unlike the pattern of PANTONE527 to PANTONE531.
		/// </summary>
		public static PDFPantoneColor PANTONE5255
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.80000001192092896,
					0.0,
					0.55000001192092896
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5255 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.77, 0.7, 0, 0.4, and each nonzero entry is below PANTONE5255's.
		/// </summary>
		public static PDFPantoneColor PANTONE5265
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.76999998092651367,
					0.69999998807907104,
					0.0,
					0.40000000596046448
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5265 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.6, 0.47, 0, 0.3. The third output is 0 in every entry from PANTONE5255
		/// through PANTONE5315.
		/// </summary>
		public static PDFPantoneColor PANTONE5275
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.60000002384185791,
					0.46999999880790710,
					0.0,
					0.30000001192092896
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5275 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.31, 0.27, 0, 0.2. The first entry is the same stored double,
		/// 0.31000000238418579, as PANTONE530's second entry.
		/// </summary>
		public static PDFPantoneColor PANTONE5285
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.31000000238418579,
					0.27000001072883606,
					0.0,
					0.20000000298023224
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5285 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.2, 0.15, 0, 0.1. In stored form the first entry is exactly twice the
		/// fourth.
		/// </summary>
		public static PDFPantoneColor PANTONE5295
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.20000000298023224,
					0.15000000596046448,
					0.0,
					0.10000000149011612
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5295 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.14, 0.1, 0, 0.06, and each nonzero entry is below PANTONE5295's.
		/// </summary>
		public static PDFPantoneColor PANTONE5305
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.14000000059604645,
					0.10000000149011612,
					0.0,
					0.05999999865889549
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5305 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.06, 0.06, 0, 0.05. The first two entries are the same double, so they
		/// compare equal.
		/// </summary>
		public static PDFPantoneColor PANTONE5315
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.05999999865889549,
					0.05999999865889549,
					0.0,
					0.05000000074505806
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				// Of the colorant names from "PANTONE 5185 C" to this one, each differs from the
				// others, so no two of these getters produce the same separation name.
				strucpdfColorSpace.Colorant = "PANTONE 5315 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.8, 0.7, 0.25: all four outputs are nonzero, and the first is at
		/// the range maximum.
		/// </summary>
		public static PDFPantoneColor PANTONE532
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.80000001192092896,
					0.69999998807907104,
					0.25
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 532 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.83, 0.46, 0.13. The first entry stays at 1.0 in PANTONE532,
		/// PANTONE533 and PANTONE534.
		/// </summary>
		public static PDFPantoneColor PANTONE533
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.82999998331069946,
					0.46000000834465027,
					0.12999999523162842
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 533 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.8, 0.3, 0.05. The second entry is the same stored
		/// 0.80000001192092896 used in PANTONE532 and PANTONE5255.
		/// </summary>
		public static PDFPantoneColor PANTONE534
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.80000001192092896,
					0.30000001192092896,
					0.05000000074505806
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 534 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.42, 0.27, 0.07, 0. The fourth output is 0 in this entry and in each
		/// entry through PANTONE538.
		/// </summary>
		public static PDFPantoneColor PANTONE535
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.41999998688697815,
					0.27000001072883606,
					0.07000000029802322,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 535 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.31, 0.2, 0.05, 0, and each nonzero entry is below PANTONE535's.
		/// </summary>
		public static PDFPantoneColor PANTONE536
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.31000000238418579,
					0.20000000298023224,
					0.05000000074505806,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 536 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.22, 0.12, 0.03, 0. The third entry is stored as 0.029999999329447746,
		/// just under 0.03.
		/// </summary>
		public static PDFPantoneColor PANTONE537
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.21999999880790710,
					0.11999999731779099,
					0.029999999329447746,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 537 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.12, 0.07, 0.02, 0, and each nonzero entry is below the matching one in
		/// PANTONE537.
		/// </summary>
		public static PDFPantoneColor PANTONE538
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.11999999731779099,
					0.07000000029802322,
					0.019999999552965164,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 538 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.49, 0, 0.7. The third output returns to 0 and the fourth is large
		/// again.
		/// </summary>
		public static PDFPantoneColor PANTONE539
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.49000000953674316,
					0.0,
					0.69999998807907104
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 539 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.55, 0, 0.55. The second and fourth entries are the same stored
		/// double, 0.55000001192092896.
		/// </summary>
		public static PDFPantoneColor PANTONE540
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.55000001192092896,
					0.0,
					0.55000001192092896
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 540 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.57, 0, 0.38, the third of three consecutive entries whose first
		/// output is 1.0.
		/// </summary>
		public static PDFPantoneColor PANTONE541
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.56999999284744263,
					0.0,
					0.37999999523162842
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 541 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.62, 0.22, 0, 0.03. The fourth entry is the small stored value
		/// 0.029999999329447746.
		/// </summary>
		public static PDFPantoneColor PANTONE542
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.62000000476837158,
					0.21999999880790710,
					0.0,
					0.029999999329447746
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 542 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.41, 0.11, 0, 0, so two of the four outputs are zero.
		/// </summary>
		public static PDFPantoneColor PANTONE543
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.40999999642372131,
					0.10999999940395355,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 543 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.3, 0.06, 0, 0, and both nonzero entries are below PANTONE543's.
		/// </summary>
		public static PDFPantoneColor PANTONE544
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.30000001192092896,
					0.05999999865889549,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 544 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.22, 0.03, 0, 0. The second entry falls at each step from PANTONE542 to
		/// here: 0.22, 0.11, 0.06, 0.03.
		/// </summary>
		public static PDFPantoneColor PANTONE545
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.21999999880790710,
					0.029999999329447746,
					0.0,
					0.0
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 545 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.44, 0, 0.76. The run from here through PANTONE5455 keeps the
		/// third output at 0.
		/// </summary>
		public static PDFPantoneColor PANTONE5395
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.43999999761581421,
					0.0,
					0.75999999046325684
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5395 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.58, 0.17, 0, 0.46, and each nonzero entry is below PANTONE5395's.
		/// </summary>
		public static PDFPantoneColor PANTONE5405
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.57999998331069946,
					0.17000000178813934,
					0.0,
					0.46000000834465027
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5405 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.42, 0.08, 0, 0.4. The fourth entry is stored as 0.40000000596046448.
		/// </summary>
		public static PDFPantoneColor PANTONE5415
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.41999998688697815,
					0.07999999821186066,
					0.0,
					0.40000000596046448
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5415 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.3, 0.04, 0, 0.31. Here the fourth entry is larger than the first.
		/// </summary>
		public static PDFPantoneColor PANTONE5425
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.30000001192092896,
					0.03999999910593033,
					0.0,
					0.31000000238418579
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5425 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.13, 0.03, 0, 0.17. The fourth entry again exceeds the first.
		/// </summary>
		public static PDFPantoneColor PANTONE5435
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.12999999523162842,
					0.029999999329447746,
					0.0,
					0.17000000178813934
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5435 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.08, 0.01, 0, 0.13. The second entry is stored as 0.009999999776482582.
		/// </summary>
		public static PDFPantoneColor PANTONE5445
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.07999999821186066,
					0.009999999776482582,
					0.0,
					0.12999999523162842
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5445 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.06, 0, 0, 0.09, so only the first and fourth outputs are nonzero.
		/// </summary>
		public static PDFPantoneColor PANTONE5455
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.05999999865889549,
					0.0,
					0.0,
					0.09000000357627869
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5455 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.95, 0.09, 0, 0.83. The first entry is stored as 0.94999998807907104,
		/// just under 0.95.
		/// </summary>
		public static PDFPantoneColor PANTONE546
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.94999998807907104,
					0.09000000357627869,
					0.0,
					0.82999998331069946
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 546 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.19, 0, 0.75. The fourth entry, 0.75, is held in a double without
		/// rounding.
		/// </summary>
		public static PDFPantoneColor PANTONE547
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.18999999761581421,
					0.0,
					0.75
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 547 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0.24, 0, 0.64, and the fourth entry is below PANTONE547's 0.75.
		/// </summary>
		public static PDFPantoneColor PANTONE548
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.23999999463558197,
					0.0,
					0.6399999856948853
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 548 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.52, 0.06, 0, 0.25. Both 0.25 and the zero are stored exactly.
		/// </summary>
		public static PDFPantoneColor PANTONE549
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.51999998092651367,
					0.05999999865889549,
					0.0,
					0.25
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 549 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.38, 0.04, 0, 0.19, and each nonzero entry is below PANTONE549's.
		/// </summary>
		public static PDFPantoneColor PANTONE550
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.37999999523162842,
					0.03999999910593033,
					0.0,
					0.18999999761581421
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 550 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.27, 0.03, 0, 0.13. The fourth entry is stored as 0.12999999523162842.
		/// </summary>
		public static PDFPantoneColor PANTONE551
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.27000001072883606,
					0.029999999329447746,
					0.0,
					0.12999999523162842
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 551 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.15, 0, 0, 0.09. Like PANTONE5455, only the first and fourth outputs
		/// are nonzero.
		/// </summary>
		public static PDFPantoneColor PANTONE552
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.15000000596046448,
					0.0,
					0.0,
					0.09000000357627869
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 552 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 1.0, 0, 0.18, 0.83. From here to PANTONE5487 the second output is 0 and
		/// the third is nonzero.
		/// </summary>
		public static PDFPantoneColor PANTONE5463
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.0,
					0.18000000715255737,
					0.82999998331069946
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5463 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.82, 0, 0.28, 0.52, and each nonzero entry is below PANTONE5463's.
		/// </summary>
		public static PDFPantoneColor PANTONE5473
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.81999999284744263,
					0.0,
					0.2800000011920929,
					0.51999998092651367
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5473 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.62, 0, 0.21, 0.31. The fourth entry is the same stored
		/// 0.31000000238418579 seen in PANTONE530.
		/// </summary>
		public static PDFPantoneColor PANTONE5483
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.62000000476837158,
					0.0,
					0.20999999344348907,
					0.31000000238418579
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5483 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.43, 0, 0.14, 0.21. The fourth entry is the same stored double as
		/// PANTONE5483's third.
		/// </summary>
		public static PDFPantoneColor PANTONE5493
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.43000000715255737,
					0.0,
					0.14000000059604645,
					0.20999999344348907
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5493 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.29, 0, 0.1, 0.14, and each nonzero entry is below PANTONE5493's.
		/// </summary>
		public static PDFPantoneColor PANTONE5503
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.28999999165534973,
					0.0,
					0.10000000149011612,
					0.14000000059604645
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5503 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.18, 0, 0.07, 0.05. The first entry is the same stored double as
		/// PANTONE530's first.
		/// </summary>
		public static PDFPantoneColor PANTONE5513
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.18000000715255737,
					0.0,
					0.07000000029802322,
					0.05000000074505806
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5513 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.11, 0, 0.05, 0.03, the smallest values in the run that starts at
		/// PANTONE5463.
		/// </summary>
		public static PDFPantoneColor PANTONE5523
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.10999999940395355,
					0.0,
					0.05000000074505806,
					0.029999999329447746
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5523 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Listed after 5523 although its number is lower. Full tint gives 1.0, 0, 0.33, 0.94, with
		/// the fourth entry close to the range maximum.
		/// </summary>
		public static PDFPantoneColor PANTONE5467
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					1.0,
					0.0,
					0.33000001311302185,
					0.93999999761581421
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5467 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.55, 0, 0.27, 0.73, and each nonzero entry is below PANTONE5467's.
		/// </summary>
		public static PDFPantoneColor PANTONE5477
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.55000001192092896,
					0.0,
					0.27000001072883606,
					0.7300000190734863
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				strucpdfColorSpace.Colorant = "PANTONE 5477 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}

		/// <summary>
		/// Full tint gives 0.35, 0, 0.16, 0.54. As in every getter here, the result is a new object
		/// on each read.
		/// </summary>
		public static PDFPantoneColor PANTONE5487
		{
			get
			{
				GARSALIX.Components.PDF4NET.Functions.PDFType2Function pDFType2Function = new GARSALIX.Components.PDF4NET.Functions.PDFType2Function(true);
				pDFType2Function.C1 = new double[]
				{
					0.34999999403953552,
					0.0,
					0.15999999642372131,
					0.54000002145767212
				};
				GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace strucpdfColorSpace = new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFSeparationColorSpace();
				// "PANTONE 5487 C" is the last name set in this class, and like every other one it
				// ends in " C" after the number.
				strucpdfColorSpace.Colorant = "PANTONE 5487 C";
				strucpdfColorSpace.TintTransform = pDFType2Function;
				return new GARSALIX.Components.PDF4NET.Graphics.ColorSpaces.PDFPantoneColor(strucpdfColorSpace);
			}
		}
	}
}
