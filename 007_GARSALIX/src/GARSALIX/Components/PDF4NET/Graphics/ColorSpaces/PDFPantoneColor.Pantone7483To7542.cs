/*
 * Exposes a fixed set of named spot colors as static read-only properties of PDFPantoneColor,
 * numbered 7483 to 7542. Every getter follows the same path: it builds a PDFType2Function whose C1
 * array holds four values, attaches it as the TintTransform of a new PDFSeparationColorSpace whose
 * Colorant is the matching "PANTONE nnnn C" string, and passes that color space to the
 * PDFPantoneColor constructor. No state is shared between properties or between reads, because
 * each access allocates new function, color space and color objects.
 */
using System.Drawing;
using GARSALIX.Components.PDF4NET.Functions;
namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// This class represents a pantone color.
	/// </summary>
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		#region Class properties
		#region PANTONE 7483 - 7542
		/// <summary>
		/// The pantone 7483 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7483
		{
			// The getter builds the color anew on every read, so two reads of PANTONE7483 return
			// distinct objects. A caller that compares colors by reference, or wants one shared
			// instance, has to keep the first result itself.
			get
			{
				// A PDF Type 2 function maps the single tint input t in [0, 1] by exponential
				// interpolation, C0 + t^N × (C1 − C0), so at t = 1 the output is exactly C1. Only
				// C1 differs between the colors here, and every getter in this file passes the
				// same constructor argument.
				PDFType2Function function = new PDFType2Function(true);
				// The four values, each between 0 and 1, give the output at full tint. They carry
				// single-precision rounding: 0.8500000238418579 is 0.85f widened to double, so an
				// equality test against the literal 0.85 would fail. Every array in this file has
				// four entries, and a new entry needs the same count so its function yields as
				// many outputs as the others.
				function.C1 = new double[] {0.8500000238418579,0,1,0.550000011920929};
				// The color space starts empty and is filled by the next two assignments. Both
				// must be set before the constructor call, because this object is the only input
				// the new color receives.
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				// The colorant string is the separation name written into the PDF, so it has to
				// match the property's number exactly. A misspelt name is still a valid separation
				// name, just a different one, so the mistake raises no error.
				colorSpace.Colorant = "PANTONE 7483 C" ;
				// Under PDF separation semantics, a consumer that cannot produce the named
				// colorant runs the tint through this function to get an approximation. That is
				// why each color needs its own C1 values.
				colorSpace.TintTransform = function;
				// Only the color space is passed in, so the separation name and tint function
				// above are all that distinguish this color from the rest of the file.
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7484 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7484
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second value is 0, as in PANTONE7483, but the first and third are swapped to
				// 1 and 0.85 and the fourth is 0.5 instead of 0.55.
				function.C1 = new double[] {1,0,0.8500000238418579,0.5};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7484 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7485 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7485
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// This begins a run through PANTONE7489 in which the second value stays 0 while
				// the first and third rise, starting here at 0.06 and 0.1.
				function.C1 = new double[] {0.05999999865889549,0,0.10000000149011612,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7485 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7486 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7486
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second step of that run: 0.2 and 0.3, so the third value is 1.5 times the first.
				function.C1 = new double[] {0.20000000298023224,0,0.30000001192092896,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7486 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7487 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7487
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third step: 0.3 and 0.45, which keeps the 1.5 ratio of the step before.
				function.C1 = new double[] {0.30000001192092896,0,0.44999998807907104,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7487 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7488 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7488
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Fourth step: 0.43 and 0.6. The fourth value is still 0, as it is for every entry
				// from PANTONE7485 to this one.
				function.C1 = new double[] {0.4300000071525574,0,0.6000000238418579,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7488 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7489 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7489
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Last step of the run and the first with a nonzero fourth value, about 0.07.
				function.C1 = new double[] {0.6000000238418579,0,0.800000011920929,0.07000000029802322};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7489 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7490 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7490
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Keeps the 0.8 third value of PANTONE7489 but lowers the first to 0.45 and raises
				// the fourth to 0.35.
				function.C1 = new double[] {0.44999998807907104,0,0.800000011920929,0.3499999940395355};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7490 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7491 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7491
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The third value is at the maximum of 1, as in PANTONE7483, and the fourth is
				// 0.4.
				function.C1 = new double[] {0.3199999928474426,0,1,0.4000000059604645};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7491 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7492 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7492
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Same fourth value, 0.07, as PANTONE7489, with lower first and third values of
				// 0.12 and 0.5.
				function.C1 = new double[] {0.11999999731779099,0,0.5,0.07000000029802322};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7492 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7493 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7493
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Compared with PANTONE7492, the first value rises slightly to 0.14, the third
				// drops to 0.36 and the fourth rises to 0.1.
				function.C1 = new double[] {0.14000000059604645,0,0.36000001430511475,0.10000000149011612};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7493 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7494 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7494
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Each value is at or above its counterpart in PANTONE7493: 0.25, 0, 0.4, 0.15.
				function.C1 = new double[] {0.25,0,0.4000000059604645,0.15000000596046448};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7494 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7495 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7495
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Same first value, 0.25, as PANTONE7494, while the third doubles from 0.4 to 0.8
				// and the fourth from 0.15 to 0.3.
				function.C1 = new double[] {0.25,0,0.800000011920929,0.30000001192092896};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7495 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7496 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7496
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third value 1, like PANTONE7491, but the first is 0.4 and the fourth 0.38.
				function.C1 = new double[] {0.4000000059604645,0,1,0.3799999952316284};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7496 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7497 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7497
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// This is one of only two entries in the file, with PANTONE7519, in which all four
				// values are nonzero. It is also the only entry from PANTONE7483 to PANTONE7498
				// with a nonzero second value, 0.3.
				function.C1 = new double[] {0.4000000059604645,0.30000001192092896,0.699999988079071,0.25};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7497 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7498 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7498
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value, 0.8, is the largest fourth value among the entries from
				// PANTONE7483 to PANTONE7498.
				function.C1 = new double[] {0.25,0,1,0.800000011920929};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7498 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7499 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7499
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// From here through PANTONE7518 the first value is 0 and the second is nonzero,
				// the reverse of the entries above.
				function.C1 = new double[] {0,0.019999999552965164,0.15000000596046448,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7499 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7500 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7500
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Identical to PANTONE7499 except the fourth value, about 0.03 instead of 0.
				function.C1 = new double[] {0,0.019999999552965164,0.15000000596046448,0.029999999329447746};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7500 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7501 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7501
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Every nonzero value is higher than in PANTONE7500: 0.04, 0.2, 0.06.
				function.C1 = new double[] {0,0.03999999910593033,0.20000000298023224,0.05999999865889549};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7501 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7502 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7502
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second value doubles from PANTONE7501's 0.04 to 0.08, and the third reaches
				// 0.35.
				function.C1 = new double[] {0,0.07999999821186066,0.3499999940395355,0.10000000149011612};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7502 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7503 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7503
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Same third value, 0.35, as PANTONE7502, with the second raised to 0.12 and the
				// fourth to 0.25.
				function.C1 = new double[] {0,0.11999999731779099,0.3499999940395355,0.25};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7503 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7504 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7504
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.25, third 0.45, fourth 0.4, so the fourth nearly matches the third.
				function.C1 = new double[] {0,0.25,0.44999998807907104,0.4000000059604645};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7504 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7505 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7505
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value, 0.55, is the highest of the run that started at PANTONE7499.
				function.C1 = new double[] {0,0.30000001192092896,0.699999988079071,0.550000011920929};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7505 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7506 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7506
		{
			// The fourth value is zero again, as in PANTONE7499. This starts a run through
			// PANTONE7512 in which no value decreases from one entry to the next.
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] {0,0.05000000074505806,0.15000000596046448,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7506 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7507 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7507
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Exactly twice PANTONE7506's second and third values. With a zero C0 and N of 1,
				// tint 0.5 of this color would give 0.05, 0.15, which is PANTONE7506 at full tint.
				function.C1 = new double[] {0,0.10000000149011612,0.30000001192092896,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7507 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7508 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7508
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The first entry in that run with a nonzero fourth value, about 0.04.
				function.C1 = new double[] {0,0.15000000596046448,0.4000000059604645,0.03999999910593033};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7508 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7509 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7509
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.2 and third 0.5, so the third stays at 2.5 times the second, as in
				// PANTONE7508's 0.15 and 0.4 once rounded.
				function.C1 = new double[] {0,0.20000000298023224,0.5,0.05000000074505806};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7509 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7510 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7510
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The third value, 0.72, is the last below 1 before the run tops out.
				function.C1 = new double[] {0,0.30000001192092896,0.7200000286102295,0.10999999940395355};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7510 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7511 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7511
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The third value reaches 1 and stays there in PANTONE7512.
				function.C1 = new double[] {0,0.44999998807907104,1,0.25};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7511 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7512 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7512
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Differs from PANTONE7511 by only 0.01 in the second value and about 0.08 in the
				// fourth.
				function.C1 = new double[] {0,0.46000000834465027,1,0.33000001311302185};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7512 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7513 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7513
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// This starts a new run through PANTONE7517 in which the second, third and fourth
				// values never decrease.
				function.C1 = new double[] {0,0.18000000715255737,0.2800000011920929,0.029999999329447746};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7513 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7514 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7514
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Each nonzero value rises from PANTONE7513: 0.18 to 0.24, 0.28 to 0.38, 0.03 to
				// 0.05.
				function.C1 = new double[] {0,0.23999999463558197,0.3799999952316284,0.05000000074505806};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7514 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7515 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7515
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.35, third 0.5, and the fourth more than doubles to 0.12.
				function.C1 = new double[] {0,0.3499999940395355,0.5,0.11999999731779099};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7515 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7516 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7516
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The third value jumps to 1 and the fourth to 0.35.
				function.C1 = new double[] {0,0.5199999809265137,1,0.3499999940395355};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7516 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7517 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7517
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third value still 1, with the second at 0.6 and the fourth at 0.44 closing the
				// run.
				function.C1 = new double[] {0,0.6000000238418579,1,0.4399999976158142};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7517 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7518 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7518
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value, 0.6, is higher than the third, 0.55, which ends the rising
				// pattern above.
				function.C1 = new double[] {0,0.4000000059604645,0.550000011920929,0.6000000238418579};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7518 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7519 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7519
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The first value is 0.5, the only nonzero first value between PANTONE7499 and
				// PANTONE7536.
				function.C1 = new double[] {0.5,0.6000000238418579,1,0.47999998927116394};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7519 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7520 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7520
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value is 0 and the second and third are close, at 0.16 and 0.19. This
				// starts a run through PANTONE7524 in which no value decreases.
				function.C1 = new double[] {0,0.1599999964237213,0.1899999976158142,0};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7520 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7521 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7521
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second value, 0.25, now exceeds the third, 0.2, unlike PANTONE7520.
				function.C1 = new double[] {0,0.25,0.20000000298023224,0.10000000149011612};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7521 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7522 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7522
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.4 and third 0.3, keeping the second above the third as in PANTONE7521.
				function.C1 = new double[] {0,0.4000000059604645,0.30000001192092896,0.1599999964237213};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7522 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7523 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7523
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Same second value, 0.4, as PANTONE7522, while the third and fourth rise by 0.05
				// and 0.04.
				function.C1 = new double[] {0,0.4000000059604645,0.3499999940395355,0.20000000298023224};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7523 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7524 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7524
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.55 and third 0.6, so the third is above the second again. The fourth is
				// 0.27.
				function.C1 = new double[] {0,0.550000011920929,0.6000000238418579,0.27000001072883606};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7524 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7525 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7525
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second and third are below PANTONE7524's, at 0.45 and 0.5, but the fourth is
				// higher at 0.3.
				function.C1 = new double[] {0,0.44999998807907104,0.5,0.30000001192092896};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7525 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7526 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7526
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third value 1, second 0.65, fourth 0.35.
				function.C1 = new double[] {0,0.6499999761581421,1,0.3499999940395355};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7526 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7527 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7527
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// This begins a run through PANTONE7533 in which each of the last three values
				// strictly grows. Here the fourth value, 0.07, already exceeds the third, 0.06.
				function.C1 = new double[] {0,0.019999999552965164,0.05999999865889549,0.07000000029802322};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7527 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7528 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7528
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third and fourth are both 0.1, and the second is 0.03.
				function.C1 = new double[] {0,0.029999999329447746,0.10000000149011612,0.10000000149011612};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7528 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7529 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7529
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value, 0.17, moves clearly ahead of the third, 0.12.
				function.C1 = new double[] {0,0.03999999910593033,0.11999999731779099,0.17000000178813934};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7529 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7530 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7530
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.08, third 0.21, fourth 0.32.
				function.C1 = new double[] {0,0.07999999821186066,0.20999999344348907,0.3199999928474426};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7530 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7531 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7531
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value reaches 0.5, while the second and third are 0.1 and 0.27.
				function.C1 = new double[] {0,0.10000000149011612,0.27000001072883606,0.5};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7531 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7532 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7532
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Second 0.17, third 0.5, fourth 0.65.
				function.C1 = new double[] {0,0.17000000178813934,0.5,0.6499999761581421};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7532 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7533 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7533
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Third and fourth are both 0.85, the largest values of the run that began at
				// PANTONE7527.
				function.C1 = new double[] {0,0.2199999988079071,0.8500000238418579,0.8500000238418579};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7533 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7534 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7534
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// This starts a three-entry run through PANTONE7536 in which each nonzero value
				// grows.
				function.C1 = new double[] {0,0.019999999552965164,0.07999999821186066,0.10000000149011612};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7534 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7535 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7535
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The fourth value doubles from PANTONE7534's 0.1 to 0.2, and the third rises from
				// 0.08 to 0.15.
				function.C1 = new double[] {0,0.029999999329447746,0.15000000596046448,0.20000000298023224};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7535 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7536 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7536
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The last entry with a zero first value before PANTONE7540. Its fourth value is
				// 0.32.
				function.C1 = new double[] {0,0.03999999910593033,0.2199999988079071,0.3199999928474426};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7536 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7537 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7537
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The first value is nonzero again and the second returns to 0, a pattern that
				// holds through PANTONE7539.
				function.C1 = new double[] {0.029999999329447746,0,0.10000000149011612,0.20000000298023224};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7537 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7538 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7538
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Every nonzero value is above PANTONE7537's: 0.09, 0.13, 0.3.
				function.C1 = new double[] {0.09000000357627869,0,0.12999999523162842,0.30000001192092896};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7538 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7539 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7539
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The first and third values drop to 0.02 and 0.09 while the fourth rises to 0.36.
				function.C1 = new double[] {0.019999999552965164,0,0.09000000357627869,0.36000001430511475};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7539 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7540 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7540
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Only the fourth value, 0.72, is nonzero, and no other entry in this file has
				// that shape.
				function.C1 = new double[] {0,0,0,0.7200000286102295};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7540 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7541 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7541
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second and third values are both 0, leaving a first value of 0.02 and a
				// fourth of 0.05.
				function.C1 = new double[] {0.019999999552965164,0,0,0.05000000074505806};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7541 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The pantone 7542 for default use.
		/// </summary>
		public static PDFPantoneColor PANTONE7542
		{
			// The last of the sixty getters here, built in the same three steps as every other
			// one.
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The second value is 0, as in PANTONE7537 to PANTONE7539. The first is 0.1, the
				// third 0.03 and the fourth 0.16.
				function.C1 = new double[] {0.10000000149011612,0,0.029999999329447746,0.1599999964237213};
				PDFSeparationColorSpace colorSpace = new PDFSeparationColorSpace();
				colorSpace.Colorant = "PANTONE 7542 C" ;
				colorSpace.TintTransform = function;
				return new PDFPantoneColor(colorSpace);
			}
		}

		#endregion PANTONE 7483 - 7542
		#endregion Class properties
	}
}
