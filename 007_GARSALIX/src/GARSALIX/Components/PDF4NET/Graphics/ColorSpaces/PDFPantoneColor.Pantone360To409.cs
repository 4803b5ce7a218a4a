/*
 * Supplies a run of read-only static properties on the partial PDFPantoneColor class, each
 * building one spot color from a colorant name and a four-value tint transform. Every getter takes
 * the same three steps: it makes a PDFType2Function and sets its C1 array, makes a
 * PDFSeparationColorSpace and gives it the colorant string and that function, then wraps the space
 * in a new PDFPantoneColor. No getter caches or shares anything with another, so each read
 * allocates fresh objects. The properties run from 360 C to 399 C, then 3935 C to 3995 C, then 400
 * C to 409 C.
 */
using System;

using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;

using GARSALIX.Components.PDF4NET.Functions;

namespace GARSALIX.Components.PDF4NET.Graphics.ColorSpaces
{
	/// <summary>
	/// Represent Pantone Color Space.
	/// </summary>
	/// <remarks>
	/// <para>At this time, this class do not implementation all Pantone colors</para>
	/// </remarks>
	public partial class PDFPantoneColor : PDFSeparationColor
	{
		#region statics funcitons
        
		/// <summary>
		/// Pantone Color: 360 C
		/// </summary>
    	public static PDFPantoneColor PANTONE360
        {
			// No backing field is used: this getter builds and returns a new PDFPantoneColor on
			// every read, so object.ReferenceEquals on two reads of PANTONE360 gives false, and a
			// caller that changes one result leaves the next read untouched.
			get
			{
				// Every getter in this file passes the same true argument to this constructor, so
				// changing it for one color alone would make that color the only one built
				// differently from its siblings.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// C1 holds four output values; under the PDF Type 2 definition the function
				// returns C1 at input 1.0, so a full tint maps to these four numbers in this
				// order. The literals carry the f suffix, so each is rounded to float before
				// widening into the Double array: 0.58f is stored as about 0.57999998, not exactly
				// 0.58.
				tintTransformFunc.C1 = new Double[]{ 0.58f, 0f, 0.8f, 0f};
				
				// The local is typed as the base PDFColorSpace, so the following lines cast it
				// back with as; since the object was just built as a PDFSeparationColorSpace, each
				// cast yields that same instance and never null.
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 360 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				// In a PDF Separation space the Colorant string names the ink, and a device
				// without an ink of exactly that name falls back to the tint transform, so the
				// exact text, including the space before C, is part of the color's identity.
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}
        }
	
		/// <summary>
		/// Pantone Color: 361 C
		/// </summary>
    	public static PDFPantoneColor PANTONE361
        {
			get
			{
				// A new function object per read means that changing C1 on the transform of one
				// returned color cannot show up in a later read of 361 C.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Same layout as 360 C, but with a larger first value and a third value of 1f; 1f
				// and 0f are exact in float, so only the fractional entries pick up rounding when
				// widened to double.
				tintTransformFunc.C1 = new Double[]{ 0.69f, 0f, 1f, 0f};
			
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 361 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 362 C
		/// </summary>
    	public static PDFPantoneColor PANTONE362
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Unlike 360 C and 361 C, the fourth position is nonzero here; with the Type 2
				// formula C0 + t^N·(C1 − C0), a C0 of zeros and an N of 1, a half tint would give
				// about {0.35, 0, 0.5, 0.045}.
				tintTransformFunc.C1 = new Double[]{ 0.7f, 0f, 1f, 0.09f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 362 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 363 C
		/// </summary>
    	public static PDFPantoneColor PANTONE363
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Against 362 C only the first and fourth values change (0.68 and 0.24); the
				// second stays 0f, as it does in every entry from 360 C through 3975 C.
				tintTransformFunc.C1 = new Double[]{ 0.68f, 0f, 1f, 0.24f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 363 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 364 C
		/// </summary>
    	public static PDFPantoneColor PANTONE364
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The fourth value rises to 0.42 while the third holds at 1f; across 360 C to 3975
				// C, every entry with a nonzero fourth value has 1f in the third position.
				tintTransformFunc.C1 = new Double[]{ 0.65f, 0f, 1f, 0.42f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 364 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 365 C
		/// </summary>
    	public static PDFPantoneColor PANTONE365
        {
			// All four values are at or below 0.29; when C0 is zeros and the exponent is positive,
			// a tint between 0 and 1 scales each output between 0 and its C1 value, so no tint of
			// 365 C can exceed 0.29 in any position.
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.12f, 0f, 0.29f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 365 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 366 C
		/// </summary>
    	public static PDFPantoneColor PANTONE366
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Like 365 C, this entry leaves the second and fourth positions at 0f; 0.2f widens
				// to about 0.2000000030 in the Double array.
				tintTransformFunc.C1 = new Double[]{ 0.2f, 0f, 0.44f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 366 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 367 C
		/// </summary>
    	public static PDFPantoneColor PANTONE367
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// With C0 of zeros and an exponent of 1, a quarter tint of 367 C traces to {0.08,
				// 0, 0.1475, 0}, each value being 0.25 times the matching C1 entry.
				tintTransformFunc.C1 = new Double[]{ 0.32f, 0f, 0.59f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 367 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 368 C
		/// </summary>
    	public static PDFPantoneColor PANTONE368
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Differs from 361 C only in the first value (0.57 against 0.69); both share 1f in
				// the third position and 0f in the second and fourth.
				tintTransformFunc.C1 = new Double[]{ 0.57f, 0f, 1f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 368 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 369 C
		/// </summary>
    	public static PDFPantoneColor PANTONE369
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// 0.07 in the fourth position pairs with 1f in the third, following the same rule
				// as 362 C through 364 C.
				tintTransformFunc.C1 = new Double[]{ 0.59f, 0f, 1f, 0.07f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 369 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 370 C
		/// </summary>
    	public static PDFPantoneColor PANTONE370
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The first value falls slightly (0.56) as the fourth rises to 0.27; at input 1.0
				// the function returns these values as stored after float rounding.
				tintTransformFunc.C1 = new Double[]{ 0.56f, 0f, 1f, 0.27f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 370 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 371 C
		/// </summary>
    	public static PDFPantoneColor PANTONE371
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The largest fourth value so far (0.56), set alongside a first value of 0.43; at
				// a half tint with C0 of zeros and N of 1, the fourth output would be 0.28.
				tintTransformFunc.C1 = new Double[]{ 0.43f, 0f, 1f, 0.56f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 371 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 372 C
		/// </summary>
    	public static PDFPantoneColor PANTONE372
        {
			get
			{
				// Back to the lighter shape with zeros in the second and fourth positions; 0.1f
				// widens to about 0.1000000015, not exactly 0.1.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.1f, 0f, 0.33f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 372 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 373 C
		/// </summary>
    	public static PDFPantoneColor PANTONE373
        {
			get
			{
				// The first and third values both grow from 372 C (0.1 to 0.16, 0.33 to 0.46)
				// while the other two stay 0f.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.16f, 0f, 0.46f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 373 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 374 C
		/// </summary>
    	public static PDFPantoneColor PANTONE374
        {
			get
			{
				// Each getter keeps its own local names, so copying a block to add a color only
				// needs the C1 values, the Colorant string and the property name changed together.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// 0.24 and 0.57 continue the rise started at 372 C; at a tint of 0.5 with C0 of
				// zeros and an exponent of 1, this yields {0.12, 0, 0.285, 0}.
				tintTransformFunc.C1 = new Double[]{ 0.24f, 0f, 0.57f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 374 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 375 C
		/// </summary>
    	public static PDFPantoneColor PANTONE375
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value 0.78 is the highest below 1f in this group; the second and
				// fourth remain 0f.
				tintTransformFunc.C1 = new Double[]{ 0.41f, 0f, 0.78f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 375 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 376 C
		/// </summary>
    	public static PDFPantoneColor PANTONE376
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Unlike its neighbours, this array uses d literals; 0.5, 0 and 1 are exact in
				// both float and double, so it stores the same values an f-suffixed array would.
				tintTransformFunc.C1 = new Double[]{ 0.5d, 0d, 1d, 0d};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 376 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 377 C
		/// </summary>
    	public static PDFPantoneColor PANTONE377
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// 0.24 in the fourth position matches 363 C, while the first value here is 0.45
				// instead of 0.68.
				tintTransformFunc.C1 = new Double[]{ 0.45f, 0f, 1f, 0.24f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 377 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 378 C
		/// </summary>
    	public static PDFPantoneColor PANTONE378
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The fourth value 0.6 exceeds the first value 0.34, which none of the entries
				// from 360 C to 377 C show; the third stays at 1f.
				tintTransformFunc.C1 = new Double[]{ 0.34f, 0f, 1f, 0.6f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 378 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 379 C
		/// </summary>
    	public static PDFPantoneColor PANTONE379
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// A small first value (0.09) against a third value of 0.58; with C0 of zeros and N
				// of 1, a tint of 0.1 gives about {0.009, 0, 0.058, 0}.
				tintTransformFunc.C1 = new Double[]{ 0.09f, 0f, 0.58f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 379 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 380 C
		/// </summary>
    	public static PDFPantoneColor PANTONE380
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value grows from 0.58 in 379 C to 0.72 here, with the first value
				// moving only from 0.09 to 0.13.
				tintTransformFunc.C1 = new Double[]{ 0.13f, 0f, 0.72f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 380 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 381 C
		/// </summary>
    	public static PDFPantoneColor PANTONE381
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// 0.91 is the third value here, close to the 1f that the next entry uses.
				tintTransformFunc.C1 = new Double[]{ 0.2f, 0f, 0.91f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 381 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		
		/// <summary>
		/// Pantone Color: 382 C
		/// </summary>
    	public static PDFPantoneColor PANTONE382
        {
			get
			{
				// The third value reaches 1f with the fourth still 0f, the same shape as 361 C and
				// 368 C but with a smaller first value (0.29).
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.29f, 0f, 1f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 382 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 383 C
		/// </summary>
    	public static PDFPantoneColor PANTONE383
        {
			get
			{
				// 0.19 in the fourth position again pairs with 1f in the third; 0.2f here widens
				// the same way as in 366 C.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.2f, 0f, 1f, 0.19f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 383 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 384 C
		/// </summary>
    	public static PDFPantoneColor PANTONE384
        {
			get
			{
				// The first value drops slightly to 0.18 as the fourth rises to 0.31.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.18f, 0f, 1f, 0.31f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 384 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 385 C
		/// </summary>
    	public static PDFPantoneColor PANTONE385
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The first value 0.03 is the smallest nonzero first value so far, and the fourth
				// is 0.58; a half tint with C0 of zeros and N of 1 gives about {0.015, 0, 0.5,
				// 0.29}.
				tintTransformFunc.C1 = new Double[]{ 0.03f, 0f, 1f, 0.58f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 385 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 386 C
		/// </summary>
    	public static PDFPantoneColor PANTONE386
        {
			get
			{
				// The set restarts with zeros in the second and fourth positions and a third value
				// of 0.56.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.06f, 0f, 0.56f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 386 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 387 C
		/// </summary>
    	public static PDFPantoneColor PANTONE387
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// 0.1 and 0.74 step up from 386 C; both first values are fractions that float
				// cannot hold exactly, so both pick up rounding in the Double array.
				tintTransformFunc.C1 = new Double[]{ 0.1f, 0f, 0.74f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 387 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 388 C
		/// </summary>
    	public static PDFPantoneColor PANTONE388
        {
			get
			{
				// A tint of 0 returns C0 under the Type 2 formula regardless of C1, so these
				// values only matter for tints above 0.
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				tintTransformFunc.C1 = new Double[]{ 0.14f, 0f, 0.79f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 388 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 389 C
		/// </summary>
    	public static PDFPantoneColor PANTONE389
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Shares the first value 0.2 with 366 C, 381 C and 383 C; the third value here is
				// 0.85.
				tintTransformFunc.C1 = new Double[]{ 0.2f, 0f, 0.85f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 389 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		
		/// <summary>
		/// Pantone Color: 390 C
		/// </summary>
    	public static PDFPantoneColor PANTONE390
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value returns to 1f with a small fourth value of 0.08.
				tintTransformFunc.C1 = new Double[]{ 0.22f, 0f, 1f, 0.08f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 390 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 391 C
		/// </summary>
    	public static PDFPantoneColor PANTONE391
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Continues from 390 C with the first value falling to 0.13 and the fourth rising
				// to 0.33.
				tintTransformFunc.C1 = new Double[]{ 0.13f, 0f, 1f, 0.33f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 391 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 392 C
		/// </summary>
    	public static PDFPantoneColor PANTONE392
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The fourth value 0.49 is about seven times the first value 0.07.
				tintTransformFunc.C1 = new Double[]{ 0.07f, 0f, 1f, 0.49f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 392 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
	
		/// <summary>
		/// Pantone Color: 393 C
		/// </summary>
    	public static PDFPantoneColor PANTONE393
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// A low first value (0.03) with a third of 0.55; the second and fourth stay 0f.
				tintTransformFunc.C1 = new Double[]{ 0.03f, 0f, 0.55f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 393 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 394 C
		/// </summary>
    	public static PDFPantoneColor PANTONE394
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Doubles the first value of 393 C (0.03 to 0.06) while the third rises to 0.76.
				tintTransformFunc.C1 = new Double[]{ 0.06f, 0f, 0.76f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 394 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		
		/// <summary>
		/// Pantone Color: 395 C
		/// </summary>
    	public static PDFPantoneColor PANTONE395
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Shares the third value 0.85 with 389 C, but with a smaller first value (0.08
				// against 0.2).
				tintTransformFunc.C1 = new Double[]{ 0.08f, 0f, 0.85f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 395 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		
		/// <summary>
		/// Pantone Color: 396 C
		/// </summary>
    	public static PDFPantoneColor PANTONE396
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value 0.94 is the highest below 1f in this file.
				tintTransformFunc.C1 = new Double[]{ 0.11f, 0f, 0.94f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 396 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 397 C
		/// </summary>
    	public static PDFPantoneColor PANTONE397
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Reaches 1f in the third position with the fourth at 0.11; the first value 0.1
				// matches 372 C and 387 C.
				tintTransformFunc.C1 = new Double[]{ 0.1f, 0f, 1f, 0.11f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 397 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 398 C
		/// </summary>
    	public static PDFPantoneColor PANTONE398
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The first value 0.07 equals that of 392 C, while the fourth value here is lower
				// (0.28 against 0.49).
				tintTransformFunc.C1 = new Double[]{ 0.07f, 0f, 1f, 0.28f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 398 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 399 C
		/// </summary>
    	public static PDFPantoneColor PANTONE399
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// This is the first entry with 0f in the first position; only the third (1f) and
				// fourth (0.43) are nonzero, and 0.43f widens to about 0.4300000072.
				tintTransformFunc.C1 = new Double[]{ 0f, 0f, 1f, 0.43f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 399 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3935 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3935
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The four-digit entries from 3935 C to 3995 C sit between 399 C and 400 C; each
				// property name carries the same number as its Colorant string.
				tintTransformFunc.C1 = new Double[]{ 0.01f, 0f, 0.68f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3935 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3945 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3945
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value 0.85 also appears in 389 C and 395 C, here with a first value of
				// only 0.03.
				tintTransformFunc.C1 = new Double[]{ 0.03f, 0f, 0.85f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3945 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3955 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3955
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The third value reaches 1f with the fourth still 0f; only the first value (0.06)
				// is fractional.
				tintTransformFunc.C1 = new Double[]{ 0.06f, 0f, 1f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3955 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 3965 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3965
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Differs from 3955 C only in the first value, 0.08 instead of 0.06.
				tintTransformFunc.C1 = new Double[]{ 0.08f, 0f, 1f, 0f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3965 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3975 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3975
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Like 399 C, the first position is 0f, here with a smaller fourth value (0.29
				// against 0.43).
				tintTransformFunc.C1 = new Double[]{ 0f, 0f, 1f, 0.29f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3975 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3985 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3985
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// This is the first entry in the file with a nonzero second value (0.03); the
				// first is 0f and the third is 1f.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.03f, 1f, 0.41f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3985 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 3995 C
		/// </summary>
    	public static PDFPantoneColor PANTONE3995
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Keeps 3985 C's first three values and raises only the fourth, from 0.41 to 0.64.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.03f, 1f, 0.64f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 3995 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 400 C
		/// </summary>
    	public static PDFPantoneColor PANTONE400
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// In 400 C through 409 C every entry has 0f in the first position and nonzero
				// values in the other three, and the third is never 1f, which breaks the pairing
				// seen earlier between a nonzero fourth value and a third value of 1f.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.03f, 0.06f, 0.16f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 400 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 401 C
		/// </summary>
    	public static PDFPantoneColor PANTONE401
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Each of the last three values rises from 400 C (0.03 to 0.05, 0.06 to 0.11, 0.16
				// to 0.23).
				tintTransformFunc.C1 = new Double[]{ 0f, 0.05f, 0.11f, 0.23f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 401 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		
		/// <summary>
		/// Pantone Color: 402 C
		/// </summary>
    	public static PDFPantoneColor PANTONE402
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// With C0 of zeros and N of 1, a half tint of 402 C traces to {0, 0.03, 0.07,
				// 0.155}.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.06f, 0.14f, 0.31f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 402 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 403 C
		/// </summary>
    	public static PDFPantoneColor PANTONE403
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The fourth value 0.43 matches 399 C, but here it sits beside a third value of
				// only 0.17 instead of 1f.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.07f, 0.17f, 0.43f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 403 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 404 C
		/// </summary>
    	public static PDFPantoneColor PANTONE404
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The fourth value 0.56 equals that of 371 C and exceeds the sum of the second and
				// third values (0.08 + 0.22 = 0.30).
				tintTransformFunc.C1 = new Double[]{ 0f, 0.08f, 0.22f, 0.56f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 404 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 405 C
		/// </summary>
    	public static PDFPantoneColor PANTONE405
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The largest fourth value in the 400 C series (0.72); its second value 0.1 equals
				// that of 408 C.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.1f, 0.33f, 0.72f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 405 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 406 C
		/// </summary>
    	public static PDFPantoneColor PANTONE406
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The 400 C series climbs again from here: the third and fourth values match 400 C
				// (0.06 and 0.16), while the second value is 0.05 instead of 0.03.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.05f, 0.06f, 0.16f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 406 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 407 C
		/// </summary>
    	public static PDFPantoneColor PANTONE407
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// Each value rises from 406 C; the third value 0.09 stays close to the second
				// value 0.08.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.08f, 0.09f, 0.26f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 407 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 408 C
		/// </summary>
    	public static PDFPantoneColor PANTONE408
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The second and third values differ by 0.01 (0.1 and 0.11) while the fourth rises
				// to 0.34.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.1f, 0.11f, 0.34f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 408 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
		
		/// <summary>
		/// Pantone Color: 409 C
		/// </summary>
    	public static PDFPantoneColor PANTONE409
        {
			get
			{
				PDFType2Function tintTransformFunc = new PDFType2Function(true);
				// The last entry in the file; with C0 of zeros and N of 1, a tint of 0.2 gives
				// about {0, 0.026, 0.03, 0.09}.
				tintTransformFunc.C1 = new Double[]{ 0f, 0.13f, 0.15f, 0.45f};
				
				PDFColorSpace result = new PDFSeparationColorSpace();
				(result as PDFSeparationColorSpace).Colorant = "PANTONE 409 C";
				(result as PDFSeparationColorSpace).TintTransform = tintTransformFunc;
				// As with every getter here, the returned color is new on each read and holds this
				// method's own function and separation space.
				return new PDFPantoneColor(result as PDFSeparationColorSpace);
			}	
        }
	
		
		#endregion
        
	}
}
