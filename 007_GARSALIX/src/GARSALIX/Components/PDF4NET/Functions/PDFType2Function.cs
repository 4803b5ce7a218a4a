using System;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;


namespace GARSALIX.Components.PDF4NET.Functions
{
	#region PDFType2Function class

	/// <summary>
	/// Represents an exponential interpolation function.
	/// </summary>
	public class PDFType2Function: PDFFunction
	{
		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the PDFType2Function class.
		/// </summary>
		/// <param name="rawFunction">Represents a PDF function object.</param>
		internal PDFType2Function(PDFCosObject rawFunction) : base(rawFunction)
		{
		}


		/// <summary>
		/// Creates a new PDFType2Function.
		/// </summary>
		public PDFType2Function() : base()
		{
			//Set the function type.
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 2);
		}


		/// <summary>
		/// Sets up a 1-input, 4-output function: C0 is all zeros, and C1 is not set, so its default
		/// applies.
		/// </summary>
		internal PDFType2Function(bool cmykInit)
			: this()
		{
			this.Domain = new double[] { 0, 1.0 };
			this.Range = new double[] { 0, 1, 0, 1, 0, 1, 0, 1 };
			this.Exponent = 1;
			this.C0 = new double[4];
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 2);
		}


		/// <summary>
		/// Create a PDFType2Function by specifying the color value array and color c1;
		/// </summary>
		/// <param name="c0">The input value array.</param>
		/// <param name="c1">The output value array.</param>
		/// <param name="exponent">The interpolation exponent.</param>
		public PDFType2Function(double[] c0, double[] c1, int exponent)
		{
			// This constructor leaves Domain and Range unset, and Evaluate3 needs Range.
			this.C0 = c0;
			this.C1 = c1;
			this.Exponent = exponent;
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 2);
		}

		#endregion

		
		#region Properties

		/// <summary>
		/// Gets or sets the C0 of the function,which is the input values.
		/// </summary>
		public double[] C0
		{
			get
			{
				double[] c0 = null;
				//Get the C0 array.
				PDFArray c0Array = this.RawFunction.Dictionary.GetArray("/C0",(PDFArray)null);
				if (c0Array != null)
				{
					c0 = c0Array.ToDoubleArray();
				}

				return c0;
			}

			set
			{
				if (value != null)
				{
					//Set the C0 array.
					this.RawFunction.Dictionary.SetArray("/C0", new PDFArray(value));
				}
				else
				{
					//Remove the C0 array.
					this.RawFunction.Dictionary.RemoveItem("/C0");
				}
			}
		}


		/// <summary>
		/// Gets or sets the C1 of the function,which is the output values.
		/// </summary>
		public double[] C1
		{
			get
			{
				double[] c1 = null;
				//Get the C1 array.
				PDFArray c1Array = this.RawFunction.Dictionary.GetArray("/C1",(PDFArray)null);
				if (c1Array != null)
				{
					c1 = c1Array.ToDoubleArray();
				}

				return c1;
			}

			set
			{
				if (value != null)
				{
					//Set the C1 array.
					this.RawFunction.Dictionary.SetArray("/C1", new PDFArray(value));
				}
				else
				{
					// Remove the C1 array.
					this.RawFunction.Dictionary.RemoveItem("/C1");
				}

			}
		}


		/// <summary>
		/// Gets or sets the exponent of the function.
		/// </summary>
		/// <value>The default exponent.
		/// 0 indicated no setting.
		/// </value>
		public double Exponent
		{
			get
			{
				//Get the N setting.
				return this.RawFunction.Dictionary.GetDouble("/N", (float)0);
			}
			set
			{
				//Set the N setting.
				this.RawFunction.Dictionary.SetNumber("/N", value);				
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Uses input[0] only. C0 and C1 must hold at least N values; with C0 0, C1 1 and N 2, the
		/// input 0.5 gives 0.25.
		/// </summary>
		internal double[] Evaluate3(double[] input)
		{
			int N = this.Range.Length/2;  //N = number of output dimensions from the output range.

			//Traverse all values array and return the values.
			double[] c0 = C0;			// Get the C0 and C1 here.
			if (c0 == null) c0 = new double[N];
			double[] c1 = C1;
			if (c1 == null) { c1 = new double[N]; for (int j=0; j<N; j++) c1[j] = 1.0; }
			double exponent = Exponent;	// Get the exponent here.
			double[] vY = new double[N];// Create the results.

			for (int i=0; i<N; i++) //Calculate by the number of output.
				vY[i] = c0[i] + Math.Pow(input[0], exponent) * (c1[i] - c0[i]);

			return vY;
	
		}

		#endregion
	}

	#endregion
}
