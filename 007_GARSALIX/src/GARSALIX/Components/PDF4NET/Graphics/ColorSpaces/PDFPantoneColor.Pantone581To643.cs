/*
 * Defines a run of static PDFPantoneColor properties, and each one builds a spot color from
 * scratch every time it is read. Each getter creates a PDFType2Function and fills its C1 array
 * with four tint-transform output values. It then wraps that function in a new
 * PDFSeparationColorSpace along with the colorant name, and passes the color space to the
 * PDFPantoneColor constructor. Nothing is cached or shared between properties, or between two
 * reads of the same property, so every caller gets its own object graph. From one property to the
 * next, only the C1 numbers and the colorant string change.
 */
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.PDFFile;
using GARSALIX.Components.PDF4NET.Graphics.ColorSpaces;
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public partial class PDFPantoneColor: PDFSeparationColor
	{
		/// <summary>
		/// Getter for "PANTONE 581 C". Like every property here, it allocates a new function, color
		/// space and color on each read, so two reads never return the same instance by reference.
		/// </summary>
		public static PDFPantoneColor PANTONE581
		{
			get
			{
				// Every getter passes the same true argument. The function's other coefficients
				// keep whatever this constructor sets, and only C1 is assigned afterwards.
				PDFType2Function function = new PDFType2Function(true);
				// An exponential interpolation function outputs C0 + t^N × (C1 − C0) for tint t.
				// At full tint (t = 1) the result equals C1 whatever C0 and N are: here 0.02, 0,
				// 1.0, 0.72. The f-suffixed literals are floats widened to double, so each element
				// holds the nearest float value, e.g. .72f becomes about 0.7200000286 rather than
				// exactly 0.72.
				function.C1 = new double[] { .02f, 0.0f, 1.0f, .72f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				// The colorant string is the ink name carried by the separation color space. It
				// matches the property's number and ends with " C".
				separation.Colorant = "PANTONE 581 C";
				// This makes the function the separation's tint transform: the mapping from one
				// tint value to the four components whose full-tint values are listed in C1.
				separation.TintTransform = function;
				// Colorant and TintTransform are both assigned before the color space reaches the
				// constructor, so anything the constructor reads from it already holds the final
				// values.
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 582 C". Compared with 581, the first full-tint component rises from 0.02 to
		/// 0.13 and the fourth falls from 0.72 to 0.46.
		/// </summary>
		public static PDFPantoneColor PANTONE582
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// Writing 0.46f with a leading zero gives the same float as .46f. The mixed
				// spellings across these arrays do not change any value.
				function.C1 = new double[] { .13f, 0.0f, 1.0f, 0.46f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 582 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 583 C". At full tint the output is 0.23, 0, 1.0, 0.17, continuing the trend
		/// from 581 of a rising first component and a falling fourth.
		/// </summary>
		public static PDFPantoneColor PANTONE583
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .23f, 0.0f, 1.0f, .17f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 583 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 584 C". This is the first entry in the 581–587 run whose third full-tint
		/// component is below 1.0, at 0.79.
		/// </summary>
		public static PDFPantoneColor PANTONE584
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .12f, 0.0f, .79f, .06f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 584 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 585 C". At full tint: 0.11, 0, 0.66, 0.02.
		/// </summary>
		public static PDFPantoneColor PANTONE585
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// .0f is the same value as 0.0f, so the second component is zero, as in every
				// entry of the 581–587 run.
				function.C1 = new double[] { .11f, .0f, .66f, .02f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 585 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 586 C". Its fourth full-tint component is 0.0, so at t = 1 that output equals
		/// zero regardless of C0.
		/// </summary>
		public static PDFPantoneColor PANTONE586
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .09f, 0.0f, .53f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 586 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 587 C". This is the last of the three-digit 58x run; at full tint: 0.05, 0,
		/// 0.40, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE587
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .05f, 0.0f, .40f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 587 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5815 C". The four-digit names sit between 587 and 600 in the source. Order has
		/// no effect, because each color is reached through its own property.
		/// </summary>
		public static PDFPantoneColor PANTONE5815
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The trailing comma in an array initializer is legal C#. It adds no fifth
				// element, so C1 still has four components.
				function.C1 = new double[] { 0.0f, 0.0f, .91f, .79f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5815 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5825 C". At full tint: 0, 0.02, 0.87, 0.59.
		/// </summary>
		public static PDFPantoneColor PANTONE5825
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, .87f, .59f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5825 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5835 C". At full tint: 0, 0.02, 0.67, 0.4. Across 5815–5875 the third and
		/// fourth components shrink step by step.
		/// </summary>
		public static PDFPantoneColor PANTONE5835
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, .67f, .4f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5835 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5845 C". At full tint: 0, 0.01, 0.47, 0.3.
		/// </summary>
		public static PDFPantoneColor PANTONE5845
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .01f, .47f, .3f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5845 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5855 C". At full tint: 0, 0, 0.31, 0.18.
		/// </summary>
		public static PDFPantoneColor PANTONE5855
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				// The upper-case F suffix in 0.0F is the same float literal as 0.0f.
				function.C1 = new double[] { 0.0f, 0.0F, .31f, .18f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5855 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5865 C". At full tint: 0, 0, 0.25, 0.13.
		/// </summary>
		public static PDFPantoneColor PANTONE5865
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0F, .25f, .13f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5865 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 5875 C". Unlike the steady decrease before it, its third component (0.26) is
		/// slightly above that of 5865 (0.25).
		/// </summary>
		public static PDFPantoneColor PANTONE5875
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0F, .26f, .11f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 5875 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 600 C". Only the third full-tint component is non-zero, at 0.29. In 600–604 the
		/// first two stay at zero while the third climbs to 0.88.
		/// </summary>
		public static PDFPantoneColor PANTONE600
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .29f, .0f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 600 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 601 C". At full tint the third component is 0.40 and the others are 0.
		/// </summary>
		public static PDFPantoneColor PANTONE601
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .40f, .0f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 601 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 602 C". At full tint the third component is 0.50 and the others are 0.
		/// </summary>
		public static PDFPantoneColor PANTONE602
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .50f, .0f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 602 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 603 C". The fourth component becomes non-zero here, at 0.01, alongside 0.69 in
		/// the third.
		/// </summary>
		public static PDFPantoneColor PANTONE603
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .69f, .01f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 603 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 604 C". At full tint: 0, 0, 0.88, 0.03.
		/// </summary>
		public static PDFPantoneColor PANTONE604
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .88f, .03f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 604 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 605 C". This is the first entry from 600 onward with a non-zero second
		/// component (0.02), and the third reaches 1.0.
		/// </summary>
		public static PDFPantoneColor PANTONE605
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, 1.0f, .07f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 605 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 606 C". At full tint: 0, 0.04, 1.0, 0.12.
		/// </summary>
		public static PDFPantoneColor PANTONE606
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .04f, 1.0f, .12f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 606 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 607 C". A new light sequence starts here: the third component drops back to
		/// 0.18, and the fourth is 0.01.
		/// </summary>
		public static PDFPantoneColor PANTONE607
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .18f, .01f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 607 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 608 C". At full tint: 0, 0, 0.32, 0.02.
		/// </summary>
		public static PDFPantoneColor PANTONE608
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .32f, .02f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 608 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 609 C". At full tint: 0, 0, 0.46, 0.04.
		/// </summary>
		public static PDFPantoneColor PANTONE609
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .46f, .04f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 609 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 610 C". At full tint: 0, 0, 0.58, 0.06.
		/// </summary>
		public static PDFPantoneColor PANTONE610
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .58f, .06f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 610 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 611 C". At full tint: 0, 0.01, 0.92, 0.11.
		/// </summary>
		public static PDFPantoneColor PANTONE611
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .01f, .92f, .11f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 611 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 612 C". At full tint: 0, 0.02, 1.0, 0.2.
		/// </summary>
		public static PDFPantoneColor PANTONE612
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, 1.0f, .2f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 612 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 613 C". This closes the 607–613 sequence at 0, 0.04, 1.0, 0.3.
		/// </summary>
		public static PDFPantoneColor PANTONE613
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .04f, 1.0f, .3f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 613 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 614 C". This starts another sequence whose third and fourth components grow
		/// through 620. At full tint: 0, 0, 0.20, 0.04.
		/// </summary>
		public static PDFPantoneColor PANTONE614
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, 0.0f, .20f, .04f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 614 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 615 C". At full tint: 0, 0.01, 0.27, 0.06.
		/// </summary>
		public static PDFPantoneColor PANTONE615
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .01f, .27f, .06f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 615 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 616 C". At full tint: 0, 0.02, 0.35, 0.09.
		/// </summary>
		public static PDFPantoneColor PANTONE616
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, .35f, .09f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 616 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 617 C". At full tint: 0, 0.02, 0.48, 0.17.
		/// </summary>
		public static PDFPantoneColor PANTONE617
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .02f, .48f, .17f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 617 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 618 C". At full tint: 0, 0.03, 0.87, 0.30.
		/// </summary>
		public static PDFPantoneColor PANTONE618
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .03f, .87f, .30f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 618 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 619 C". At full tint: 0, 0.04, 1.0, 0.43.
		/// </summary>
		public static PDFPantoneColor PANTONE619
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .04f, 1.0f, .43f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 619 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 620 C". At full tint: 0, 0.05, 1.0, 0.53.
		/// </summary>
		public static PDFPantoneColor PANTONE620
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 0.0f, .05f, 1.0f, .53f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 620 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 621 C". From here through 643, the first component is non-zero in every entry.
		/// At full tint: 0.13, 0, 0.10, 0.02.
		/// </summary>
		public static PDFPantoneColor PANTONE621
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .13f, 0.0f, .10f, .02f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 621 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE622
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .24f, 0.0f, .19f, .04f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 622 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE623
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .32f, 0.0f, .24f, .10f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 623 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE624
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .44f, 0.0f, .35f, .20f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 624 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 625 C". In 621–627 the first, third and fourth components rise together, here
		/// 0.56, 0.44 and 0.33.
		/// </summary>
		public static PDFPantoneColor PANTONE625
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .56f, 0.0f, .44f, .33f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 625 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE626
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .76f, 0.0f, .64f, .62f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 626 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 627 C". This is the end of the 621 sequence, at 0.90, 0, 0.75, 0.83.
		/// </summary>
		public static PDFPantoneColor PANTONE627
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .90f, 0.0f, .75f, .83f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 627 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 628 C". The fourth component is 0 throughout 628–630, and the first climbs from
		/// 0.19 to 0.47.
		/// </summary>
		public static PDFPantoneColor PANTONE628
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .19f, 0.0f, .06f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 628 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE629
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .34f, 0.0f, .09f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 629 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE630
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .47f, 0.0f, .11f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 630 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 631 C". At full tint: 0.67, 0, 0.12, 0.02.
		/// </summary>
		public static PDFPantoneColor PANTONE631
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .67f, 0.0f, .12f, .02f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 631 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE632
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .92f, 0.0f, .15f, .05f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 632 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 633 C". This is the first entry in the file whose first component reaches 1.0.
		/// </summary>
		public static PDFPantoneColor PANTONE633
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 1.0f, 0.0f, .10f, .25f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 633 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE634
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 1.0f, 0.0f, .09f, .40f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 634 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 635 C". This starts a sequence that goes back to light values (0.32, 0, 0.08,
		/// 0) and climbs to 1.0 in the first component by 639.
		/// </summary>
		public static PDFPantoneColor PANTONE635
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .32f, 0.0f, .08f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 635 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE636
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .45f, 0.0f, .09f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 636 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE637
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .55f, 0.0f, .09f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 637 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE638
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .83f, 0.0f, .10f, 0.0f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 638 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE639
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 1.0f, 0.0f, .05f, .05f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 639 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 640 C". Here the third component falls to 0 while the first stays at 1.0 and
		/// the fourth is 0.22.
		/// </summary>
		public static PDFPantoneColor PANTONE640
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 1.0f, 0.0f, .0f, .22f, };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 640 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 641 C". The second component turns non-zero here (0.04), and it stays non-zero
		/// through 643.
		/// </summary>
		public static PDFPantoneColor PANTONE641
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { 1.0f, .04f, 0.0f, .3f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 641 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		public static PDFPantoneColor PANTONE642
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .16f, .04f, 0.0f, .02f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 642 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}

		/// <summary>
		/// "PANTONE 643 C", the last property here. At full tint: 0.25, 0.07, 0, 0.04. Every C1
		/// entry in these properties lies between 0 and 1 inclusive.
		/// </summary>
		public static PDFPantoneColor PANTONE643
		{
			get
			{
				PDFType2Function function = new PDFType2Function(true);
				function.C1 = new double[] { .25f, .07f, 0.0f, .04f };
				PDFSeparationColorSpace separation = new PDFSeparationColorSpace();
				separation.Colorant = "PANTONE 643 C";
				separation.TintTransform = function;
				return new PDFPantoneColor(separation);
			}
		}            
	}
}
