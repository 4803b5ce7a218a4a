/*
 * Supplies a run of ready-made spot colors as static properties of the partial PDFPantoneColor
 * class. Each getter builds a PDFType2Function whose C1 array holds four output components, makes
 * it the tint transform of a new PDFSeparationColorSpace named by a colorant string, and wraps
 * that space in a new PDFPantoneColor. Nothing is cached or shared: every read builds all three
 * objects again. In every property here the first C1 component is 0 and only the other three vary.
 * The number in each property name matches the number in its colorant string.
 */
using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		/// <summary>
		/// Each read builds a new color, so two reads of PANTONE702 are distinct objects and
		/// ReferenceEquals on them is false.
		/// </summary>
		public static PDFPantoneColor PANTONE702
		{
			// If the function's C0 is all zeros and its exponent is 1, a 50% tint interpolates to
			// about 0, 0.345, 0.17, 0.025, which is half of each C1 entry.
			get
			{
				// Under the PDF Type 2 (exponential) function rules, C1 is the output at input 1,
				// that is, at full tint. Its four entries must match the component count of the
				// separation's alternate space. The f-suffixed literals are float values widened
				// into the double array, so 0.69f is stored a few billionths below 0.69, while 0.0
				// stays exact.
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.69f, 0.34f, 0.05f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				// The colorant string is the separation's name in the output, so any change to its
				// spelling names a different colorant.
				separationColorSpace.Colorant = "PANTONE 702 C";
				// The tint transform is attached before the space is passed on, so the color
				// receives a space with both its name and its transform already set.
				separationColorSpace.TintTransform = tintTransform;
				// The space and function are local to this getter, and no other code in this file
				// keeps a reference to them.
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Under the same zero-C0, exponent-1 reading, a half tint of 703 gives 0, 0.415, 0.27,
		/// 0.08.
		/// </summary>
		public static PDFPantoneColor PANTONE703
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.83f, 0.54f, 0.16f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 703 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.45, 0.36, 0.145, which has the largest fourth component in the
		/// 702–704 group.
		/// </summary>
		public static PDFPantoneColor PANTONE704
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.9f, 0.72f, 0.29f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 704 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The values are very light. Half tint gives 0, 0.045, 0.03, 0, and the last entry stays
		/// exactly 0 because 0.0 is a double literal.
		/// </summary>
		public static PDFPantoneColor PANTONE705
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.09f, 0.06f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 705 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.085, 0.05, 0. The zero fourth component stays zero at every tint.
		/// </summary>
		public static PDFPantoneColor PANTONE706
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.17f, 0.1f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 706 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.15, 0.07, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE707
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.3f, 0.14f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 707 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.23, 0.11, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE708
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.46f, 0.22f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 708 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.33, 0.19, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE709
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.66f, 0.38f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 709 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.395, 0.29, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE710
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.79f, 0.58f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 710 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second component is the double literal 1.0, so it is exact and reaches the top of
		/// the usual 0–1 range at full tint. Half tint gives 0, 0.5, 0.4, 0.01.
		/// </summary>
		public static PDFPantoneColor PANTONE711
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 1.0, 0.8f, 0.02f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 711 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.07, 0.155, 0. Here the third component is larger than the second,
		/// the reverse of 702–711.
		/// </summary>
		public static PDFPantoneColor PANTONE712
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.14f, 0.31f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 712 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.095, 0.205, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE713
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.19f, 0.41f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 713 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.135, 0.275, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE714
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.27f, 0.55f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 714 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.18, 0.355, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE715
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.36f, 0.71f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 715 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.225, 0.455, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE716
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.45f, 0.91f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 716 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.265, 0.5, 0.01.
		/// </summary>
		public static PDFPantoneColor PANTONE717
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.53f, 1.0, 0.02f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 717 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.28, 0.5, 0.04.
		/// </summary>
		public static PDFPantoneColor PANTONE718
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.56f, 1.0, 0.08f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 718 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third value 0.25 has no f suffix, so it is an exact double, while 0.1f is widened
		/// from float. Half tint gives 0, 0.05, 0.125, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE719
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.1f, 0.25, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 719 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.075, 0.18, 0.005.
		/// </summary>
		public static PDFPantoneColor PANTONE720
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.15f, 0.36f, 0.01f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 720 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.12, 0.26, 0.015.
		/// </summary>
		public static PDFPantoneColor PANTONE721
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.24f, 0.52f, 0.03f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 721 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.18, 0.38, 0.045.
		/// </summary>
		public static PDFPantoneColor PANTONE722
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.36f, 0.76f, 0.09f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 722 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.215, 0.485, 0.085.
		/// </summary>
		public static PDFPantoneColor PANTONE723
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.43f, 0.97f, 0.17f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 723 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.255, 0.5, 0.18.
		/// </summary>
		public static PDFPantoneColor PANTONE724
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.51f, 1.0, 0.36f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 724 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.265, 0.5, 0.24.
		/// </summary>
		public static PDFPantoneColor PANTONE725
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.53f, 1.0, 0.48f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 725 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.04, 0.115, 0.01.
		/// </summary>
		public static PDFPantoneColor PANTONE726
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.08f, 0.23f, 0.02f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 726 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.075, 0.17, 0.025.
		/// </summary>
		public static PDFPantoneColor PANTONE727
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.15f, 0.34f, 0.05f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 727 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.105, 0.24, 0.05.
		/// </summary>
		public static PDFPantoneColor PANTONE728
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.21f, 0.48f, 0.1f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 728 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.155, 0.31, 0.09.
		/// </summary>
		public static PDFPantoneColor PANTONE729
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.31f, 0.62f, 0.18f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 729 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.19, 0.39, 0.145.
		/// </summary>
		public static PDFPantoneColor PANTONE730
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.38f, 0.78f, 0.29f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 730 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.26, 0.5, 0.27.
		/// </summary>
		public static PDFPantoneColor PANTONE731
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.52f, 1.0, 0.54f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 731 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.275, 0.5, 0.32, which has the
		/// largest fourth component among 702–732.
		/// </summary>
		public static PDFPantoneColor PANTONE732
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.55f, 1.0, 0.64f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 732 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The four-digit series starts here and follows the same build steps. Half tint gives 0,
		/// 0.02, 0.09, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7401
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.04f, 0.18f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7401 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.03, 0.15, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7402
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.06f, 0.3f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7402 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third value 0.5 is an exact double literal. Half tint gives 0, 0.05, 0.25, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7403
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.1f, 0.5, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7403 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.045, 0.395, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7404
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.09f, 0.79f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7404 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.05, 0.495, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7405
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.1f, 0.99f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7405 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.09, 0.5, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7406
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.18f, 1.0, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7406 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.11, 0.425, 0.055.
		/// </summary>
		public static PDFPantoneColor PANTONE7407
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.22f, 0.85f, 0.11f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7407 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second value 0.25 is an exact double. Half tint gives 0, 0.125, 0.475, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7408
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.25, 0.95f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7408 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.15, 0.475, 0. It shares its third C1 value 0.95f with 7408.
		/// </summary>
		public static PDFPantoneColor PANTONE7409
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.3f, 0.95f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7409 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.15, 0.275, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7410
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.3f, 0.55f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7410 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.175, 0.345, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7411
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.35f, 0.69f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7411 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.21, 0.5, 0.035.
		/// </summary>
		public static PDFPantoneColor PANTONE7412
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.42f, 1.0, 0.07f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7412 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.265, 0.5, 0.02.
		/// </summary>
		public static PDFPantoneColor PANTONE7413
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.53f, 1.0, 0.04f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7413 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The third component is an exact 1.0. Half tint gives 0, 0.23, 0.5, 0.055.
		/// </summary>
		public static PDFPantoneColor PANTONE7414
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.46f, 1.0, 0.11f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7414 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.09, 0.075, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7415
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.18f, 0.15f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7415 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second and third components are equal at 0.6f, so they stay equal at every tint. At
		/// half tint both are 0.3.
		/// </summary>
		public static PDFPantoneColor PANTONE7416
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.6f, 0.6f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7416 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Both 0.75 values are exact double literals. Half tint gives 0, 0.375, 0.375, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7417
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.75, 0.75, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7417 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.35, 0.3, 0.025.
		/// </summary>
		public static PDFPantoneColor PANTONE7418
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.7f, 0.6f, 0.05f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7418 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.3, 0.225, 0.09.
		/// </summary>
		public static PDFPantoneColor PANTONE7419
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.6f, 0.45f, 0.18f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7419 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.4, 0.21, 0.1.
		/// </summary>
		public static PDFPantoneColor PANTONE7420
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.8f, 0.42f, 0.2f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7420 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second component is an exact 1.0. Half tint gives 0, 0.5, 0.15, 0.305, which has the
		/// largest fourth component in the four-digit series.
		/// </summary>
		public static PDFPantoneColor PANTONE7421
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 1.0, 0.3f, 0.61f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7421 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.045, 0.025, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7422
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.09f, 0.05f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7422 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.275, 0.115, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7423
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.55f, 0.23f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7423 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second value 0.75 is an exact double. Half tint gives 0, 0.375, 0.15, 0.
		/// </summary>
		public static PDFPantoneColor PANTONE7424
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.75, 0.3f, 0.0 }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7424 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// Half tint gives 0, 0.45, 0.15, 0.035.
		/// </summary>
		public static PDFPantoneColor PANTONE7425
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 0.9f, 0.3f, 0.07f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7425 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}

		/// <summary>
		/// The second component is an exact 1.0. Half tint gives 0, 0.5, 0.225, 0.09.
		/// </summary>
		public static PDFPantoneColor PANTONE7426
		{
			get
			{
				PDFType2Function tintTransform = new PDFType2Function(true)
				{
					C1 = new double[4] { 0.0, 1.0, 0.45f, 0.18f }
				};
				PDFSeparationColorSpace separationColorSpace = new PDFSeparationColorSpace();
				separationColorSpace.Colorant = "PANTONE 7426 C";
				separationColorSpace.TintTransform = tintTransform;
				return new PDFPantoneColor(separationColorSpace);
			}
		}
	}
}
