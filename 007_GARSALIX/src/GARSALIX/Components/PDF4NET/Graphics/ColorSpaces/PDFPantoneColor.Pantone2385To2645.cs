/*
 * Builds ready-made spot colors. Each static property getter describes one named ink and wraps it
 * in a new PDFPantoneColor. Inside a getter, a PDFType2Function gets a four-value C1 array. That
 * function becomes the TintTransform of a fresh PDFSeparationColorSpace whose Colorant is the ink
 * name, and the space is passed to the PDFPantoneColor constructor. The getters share no state and
 * cache nothing, so every read allocates new objects and no call order is needed.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// This color class is useful for the constructor an instance
	/// of Pantone color.
	/// </summary>
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		/// <summary>
		/// Every read builds the color from scratch. Two reads of PANTONE2385 therefore give
		/// different objects, each with its own function and its own C1 array, and comparing them
		/// by reference gives false. Keep the result in a variable when the same color is needed
		/// many times.
		/// </summary>
		public static PDFPantoneColor PANTONE2385 
		{
			get
			{
				// This object is the tint transform. In a PDF type 2 (exponential) function the
				// output at tint 1.0 is C0 + 1^N·(C1 − C0), which is exactly C1 whatever C0 and
				// exponent it holds. So C1 alone fixes what full-strength ink maps to. The
				// constructor flag is passed as true in every getter here.
				PDFType2Function tf		= new PDFType2Function(true);
				// C1 has four components, and every getter in this class supplies four, with the
				// third always 0. Entries marked F are float literals widened to double, so 0.19F
				// is stored as about 0.1899999976 rather than 0.19. The integer entries 0 and 1
				// convert exactly.
				tf.C1							= new double[]{0.19F, 0.79F, 0, 0};

				// A new separation space per call keeps each returned color independent of every
				// other. The space ties the ink name to the function that turns a tint into the
				// four components.
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				// The name follows the pattern PANTONE, number, C. In each getter the number
				// matches the property name, so changing one without the other would return a
				// color whose ink name differs from the property used to get it.
				colorSpace.Colorant						= "PANTONE 2385 C";
				// tf is attached only after its C1 is filled in, so the space receives a fully set
				// up function.
				colorSpace.TintTransform				= tf;

				// Both the name and the transform are set before the space reaches the
				// constructor, so nothing depends on changing it afterwards.
				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2395
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// Compared with 2385 (0.19, 0.79), both leading components rise, to 0.27 and 0.95,
				// while the last two stay 0.
				tf.C1							= new double[]{0.27F, 0.95F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2395 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2405
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// The second component is the integer literal 1, so it reaches the array as
				// exactly 1.0. The 0.34F beside it goes through float and is stored as about
				// 0.3400000036.
				tf.C1							= new double[]{0.34F, 1, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2405 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2415
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 0.08 is the first nonzero fourth component in this file. Several later entries
				// also use that slot.
				tf.C1							= new double[]{0.33F, 1, 0, 0.08F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2415 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}


		public static PDFPantoneColor PANTONE2425
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// The first pair follows the 2415 pattern (first below 0.4, second at 1), while
				// the fourth component rises from 0.08 to 0.26.
				tf.C1							= new double[]{0.37F, 1, 0, 0.26F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2425 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// Three-digit and four-digit numbers share one naming scheme, so PANTONE243 and
		/// PANTONE2385 differ only in digit count. The colorant string carries the same digits as
		/// the property.
		/// </summary>
		public static PDFPantoneColor PANTONE243
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.05F, 0.29F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 243 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE244
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.09F, 0.38F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 244 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE245
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.14F, 0.53F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 245 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE246
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// At tint 1.0, PANTONE 246 yields 0.29, 0.9, 0, 0, each after float rounding,
				// taken straight from C1.
				tf.C1							= new double[]{0.29F, 0.9F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 246 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE247
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.36F, 1, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 247 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE248
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// The fourth component 0.02F is small but nonzero. Widened from float it becomes
				// about 0.0199999996.
				tf.C1							= new double[]{0.4F, 1, 0, 0.02F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 248 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE249
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 248 and 249 share 0.4 and 1 in the first two slots. Only the fourth differs,
				// 0.02 against 0.28, so these two colors differ in that component alone.
				tf.C1							= new double[]{0.4F, 1, 0, 0.28F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 249 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE250
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// PANTONE 250 starts with small leading values, 0.05 and 0.18, followed by zeros.
				tf.C1							= new double[]{0.05F, 0.18F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 250 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}


		public static PDFPantoneColor PANTONE251
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.13F, 0.39F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 251 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE252
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.24F, 0.56F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 252 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE253
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.43F, 0.95F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 253 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE254
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 0.5F can be represented exactly in both float and double, so unlike most entries
				// it is stored without rounding.
				tf.C1							= new double[]{0.5F, 1, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 254 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE255
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// Compared with 254 (0.5, 1, 0, 0), 255 keeps the second component at 1 and adds
				// 0.25 in the fourth. 0.25 is also exact in binary, while 0.51F is rounded.
				tf.C1							= new double[]{0.51F, 1, 0, 0.25F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 255 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE256
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.07F, 0.2F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 256 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE257
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.14F, 0.34F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 257 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE258
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.43F, 0.76F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 258 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE259
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.55F, 1, 0, 0.15F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 259 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE260
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 260 holds 0.52, 1, 0, 0.26. Then 261 and 262 lower the first component to 0.48
				// and 0.45 while the fourth climbs to 0.4 and 0.55.
				tf.C1							= new double[]{0.52F, 1, 0, 0.26F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 260 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE261
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.48F, 1, 0, 0.4F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 261 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE262
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 0.55 is the largest fourth component in this file.
				tf.C1							= new double[]{0.45F, 1, 0, 0.55F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 262 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		/// <summary>
		/// The 2562 to 2622 run keeps a final 2 in both the property name and the colorant string
		/// while the middle digits step up. The 2563 to 2623 and 2567 to 2627 runs below follow the
		/// same layout.
		/// </summary>
		public static PDFPantoneColor PANTONE2562
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.19F, 0.35F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2562 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2572
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.3F, 0.47F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2572 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2582
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.46F, 0.72F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2582 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2592
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.6F, 0.9F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2592 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2602
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// Here the fourth component is 0.03, and the second stays at the exact integer 1.
				tf.C1							= new double[]{0.63F, 1, 0, 0.03F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2602 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2612
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.64F, 1, 0, 0.14F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2612 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2622
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// Among entries with a nonzero fourth component, this is the only one whose second
				// component is below 1. The values are 0.98 and 0.46.
				tf.C1							= new double[]{0.57F, 0.98F, 0, 0.46F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2622 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2563
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.22F, 0.33F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2563 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2573
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.3F, 0.43F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2573 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2583
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.46F, 0.63F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2583 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2593
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.61F, 0.89F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2593 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2603
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// At full tint the output is 0.69, 1, 0, 0.02. The second value is the exact
				// integer 1, while the first is rounded to about 0.6899999976.
				tf.C1							= new double[]{0.69F, 1, 0, 0.02F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2603 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2613
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.63F, 1, 0, 0.15F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2613 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2623
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.59F, 1, 0, 0.32F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2623 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2567
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// The 2567 run begins with 0.29 and 0.36. The two leading values here are closer
				// together than in the 2562 and 2563 runs above.
				tf.C1							= new double[]{0.29F, 0.36F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2567 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2577
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.4F, 0.45F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2577 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2587
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.59F, 0.66F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2587 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2597
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 0.85 is the largest first component up to this point. PANTONE 267 below reaches
				// 0.89, the largest in this file.
				tf.C1							= new double[]{0.85F, 1, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2597 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2607
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// Compared with 2597 (0.85, 1, 0, 0), 2607 lowers the first component to 0.81 and
				// sets the fourth to 0.07.
				tf.C1							= new double[]{0.81F, 1, 0, 0.07F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2607 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2617
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.79F, 1, 0, 0.15F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2617 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2627
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.77F, 1, 0, 0.31F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2627 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE263
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// PANTONE 263 has the smallest leading pair of this last group, 0.1 and 0.14. 0.1F
				// widens to about 0.1000000015.
				tf.C1							= new double[]{0.1F, 0.14F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 263 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE264
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.26F, 0.28F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 264 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE265
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.54F, 0.56F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 265 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE266
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 0.79F and 0.9F both go through float rounding; neither can be represented
				// exactly in binary.
				tf.C1							= new double[]{0.79F, 0.9F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 266 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE267
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.89F, 1, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 267 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE268
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				tf.C1							= new double[]{0.82F, 1, 0, 0.12F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 268 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE269
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// 269 pairs a first component of 0.78 with 1 and a fourth of 0.33, close to 268's
				// 0.82 and 0.12 but with more in the fourth slot.
				tf.C1							= new double[]{0.78F, 1, 0, 0.33F};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 269 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2635
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// This is one of two entries, with 2645 below, whose second component is smaller
				// than its first: 0.27 against 0.28.
				tf.C1							= new double[]{0.28F, 0.27F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2635 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}

		public static PDFPantoneColor PANTONE2645
		{
			get
			{
				PDFType2Function tf		= new PDFType2Function(true);
				// The last getter follows the same four steps. Adding a color means repeating this
				// block with a new property name, a matching colorant string and a four-value C1
				// array.
				tf.C1							= new double[]{0.4F, 0.36F, 0, 0};
				PDFSeparationColorSpace colorSpace	= new PDFSeparationColorSpace();
				colorSpace.Colorant						= "PANTONE 2645 C";
				colorSpace.TintTransform				= tf;

				return new PDFPantoneColor(colorSpace);
			}
		}
	}
}
