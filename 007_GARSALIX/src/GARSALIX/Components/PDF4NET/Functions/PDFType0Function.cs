using System;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;


namespace GARSALIX.Components.PDF4NET.Functions
{
	#region PDFType0Function class

	/// <summary>
	/// Represents a sampled function PDF object.
	/// </summary>
	/// <remarks>
	/// Type 0(sampled) function is based on a sample table.
	/// This function type approximates an arbitrary function by mapping input values to output values specified in the sample table.
	/// <para>
	/// The larger the sample table, the more closely the function can approximate a desired output function.
	/// The accuracy is primarily limited by the resolution of the sample table.
	/// </para>
	/// </remarks>
	public class PDFType0Function: PDFFunction
	{
		#region Constructors / Destructor

		/// <summary>
		/// Initializes a new instance of the PDFType0Function class.
		/// </summary>
		/// <param name="rawFunction">Represents a PDF function object.</param>
		internal PDFType0Function(PDFCosObject rawFunction) : base(rawFunction)
		{
		}


        /// <summary>
        /// Creates a new PDFType0Function.
        /// </summary>
		public PDFType0Function() : base()
		{
			//Set the function type.
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 0);
		}

		/// <summary>
		/// Creates a new PDFType0Function.
		/// </summary>
		/// <param name="size">An array of m numbers specifying the number of samples in each input dimension of the sample table.</param>
		/// <param name="bitsPerSample">The number of bits used to represent each sample.</param>
		/// <param name="interpolationMode">A flag indicating whether to apply 
		/// linear interpolation between sample values like InterpolationModel.Linear if true;
		/// use the nearest neighbor value like InterpolationModel.Direct.
		/// </param>
		/// <param name="encode">An optional array of 2 x m numbers specifying the linear mapping of input values intoo the domain of the function's sample table.</param>
		/// <param name="decode">An optional array of 2 x n numbers specifying the linear mapping of sample values into the range appropriate for the function's output values.</param>
		/// <param name="samples">A table of sampled data</param>
		/// <exception cref="System.ArgumentNullException">
		/// <b>System.ArgumentNullException</b> is thrown if the <i>size</i> parameter is null.<br/>
		/// <b>System.ArgumentNullException</b> is thrown if the <i>samples</i> parameter is null.
		/// </exception>
		public PDFType0Function(int[] size, int bitsPerSample, InterpolationMode interpolationMode, double[] encode, double[] decode, byte[] samples) : this()
		{
			// Order follows the setters: Size and Samples throw on null, while null Encode and
			// Decode simply remove their entries.
			this.Size = size;
			this.BitsPerSample = bitsPerSample;
			this.InterpolationMode = interpolationMode;
			this.Encode = encode;
			this.Decode = decode;
			this.Samples = samples;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the sample table.
		/// </summary>
		/// <value>An array of sample table.</value>
		/// <exception cref="System.ArgumentNullException">
		/// <b>System.ArgumentNullException</b> is thrown if tries to assgin null to the property.
		/// </exception>
		public byte[] Samples
		{
			get
			{
				// Returns the raw stream bytes; evaluation reads DecodedStream instead.
				return base.RawFunction.Stream;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Samples", "Samples cannot be null.");
				}

				base.RawFunction.Stream = value;
			}
		}
		

		/// <summary>
		/// Gets or sets the size of each dimension of the sample table.
		/// </summary>
		/// <value>An array indicating the number of samples in each dimension.
		/// null indicates no setting.
		/// </value>
		/// <exception cref="System.ArgumentNullException">
		/// <b>System.ArgumentNullException</b> is thrown if tries to assgin null to the property.
		/// </exception>
		/// <remarks>
		/// The size of array shuld be equal to the number of dimensions of the domain.
		/// </remarks>
		public int[] Size
		{
			get
			{
				int[] size = null;
				//Get the size array.
				PDFArray sizeArray = this.RawFunction.Dictionary.GetArray("/Size", (PDFArray)null);
				if (sizeArray != null)
				{
					size = sizeArray.ToIntArray();
				}

				return size;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Size", "Size cannot be null.");
				}

				//Set the size array.
				this.RawFunction.Dictionary.SetArray("/Size", new PDFArray(value));
			}
		}


		/// <summary>
		/// Gets or sets the Encode array.
		/// </summary>
		/// <value>A array which specifies the encode.
		/// null indicates no setting.
		/// </value>
		public double[] Encode
		{
			get
			{
				double[] encode = null;
				//Get the Encode array.
				PDFArray encodeArray = this.RawFunction.Dictionary.GetArray("/Encode",(PDFArray)null);
				if (encodeArray != null)
				{
					encode = encodeArray.ToDoubleArray();
				}

				return encode;
			}
			set
			{
				if (value != null)
				{
					//Set the Encode array.
					this.RawFunction.Dictionary.SetArray("/Encode", new PDFArray(value));
				}
				else
				{
					//Remove the Encode.
					this.RawFunction.Dictionary.RemoveItem("/Encode");
				}
			}
		}


		/// <summary>
		/// Gets or sets the Decode array.
		/// </summary>
		/// <value>The Decode array of double type pair.
		/// null indicates no setting.
		/// </value>
		public double[] Decode
		{
			get
			{
				double[] decode = null;
				//Get the Decode array.
				PDFArray decodeArray = this.RawFunction.Dictionary.GetArray("/Decode",(PDFArray)null);
				if (decodeArray != null)
				{
					decode = decodeArray.ToDoubleArray();
				}

				return decode;
			}
			set
			{
				if (value != null)
				{
					//Set the Decode array.
					this.RawFunction.Dictionary.SetArray("/Decode", new PDFArray(value));
				}
				else
				{
					//Remove the decode.
					this.RawFunction.Dictionary.RemoveItem("/Decode");
				}
			}
		}


		/// <summary>
		/// Gets or sets the number of bits used to represent each sample.
		/// </summary>
		/// <value>Indicates the bits per sample.
		/// 0 indicated no setting.
		/// </value>
		public int BitsPerSample
		{
			get
			{
				//Get the BitsPerSample.
				return this.RawFunction.Dictionary.GetInt("/BitsPerSample", 0);
			}

			set
			{
				//Set the BitsPerSample.
				this.RawFunction.Dictionary.SetInteger("/BitsPerSample", value);
			}
		}
	

		/// <summary>
		/// Gets or sets the interpolation model.
		/// </summary>
		public InterpolationMode InterpolationMode
		{
			get
			{
				// Get the interpolation model.
				return (InterpolationMode)this.RawFunction.Dictionary.GetInt("/Order", (int)InterpolationMode.Linear);
			}
			set
			{
				// Set the interpolation model.
				this.RawFunction.Dictionary.SetInteger("/Order", (int)value);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Changes the caller's array: each input is clamped into the Domain in place. Domain,
		/// Range, Encode, Decode and Size must all be present, or this throws.
		/// </summary>
		internal double[] Evaluate2(double[] input)
		{
			int M = this.Domain.Length/2; //M = number of input dimensions represented by this Type 0 function.
			int N = this.Range.Length/2;  //N = number of output dimensions from the output range.
			double[] vEncode = new double[M]; //The input varible of float array in position 0.
			double[] vW= new double[N];       //The output varible of float array in position 0.
			double[] vY= new double[N];       //The output of float array with same length of input array.

			int i;

			for(i=0; i<M; i++) //Calculate the input parameter.
			{
				// Clamp into the Domain first, then map to the sample index space; Domain [0,1]
				// with Encode [0,9] turns 0.5 into 4.5.
				input[i] = Math.Min(Math.Max(input[i], this.Domain[2*i]), this.Domain[2*i+1]);
				vEncode[i] = Interpolate(input[i], this.Domain[2*i], this.Domain[2*i+1], this.Encode[2*i], this.Encode[2*i+1]);
				// Keeps the encoded index within 0 to Size-1 so the bit offset stays inside the
				// table.
				vEncode[i] = Math.Min(Math.Max(vEncode[i], 0.0), (double)this.Size[i]-1);
			}

			// Find the stream's position of bits per element here.
			int p = 0;
			int q = N;
			for (i = 0; i < M; i++)
			{
				// Stride per dimension: N samples for the first dimension, times each earlier Size
				// for the rest. With N=3 and Size [4,5], index (2,1) is at bit (3*2 + 12*1) * bps.
				if (i == 0) q = N;
				else q *= this.Size[i - 1];
                // Rounds to the nearest sample, so interpolation between neighbours does not
                // happen here.
                p += (q * (int)Math.Round(vEncode[i]) * this.BitsPerSample);
			}

			int[] sizes = this.Size;

			// Find the default output results here.
			for (int k = 0; k < N; k++) // Repeat the N output
			{
				double factor = 1; //Adjust factor.
				int tscale=2; //Set the scale to 2 by default.
				// The scale factor is used only with one input, or when inputs match outputs one
				// to one; otherwise it stays 1.
				if (M == 1) //Select only one of the values
				{
					factor = input[0];
					tscale = sizes[0];
				}
				else if (M==N) // If the output count is equal to input count.
				{
					factor = input[k];
					tscale = sizes[k];
				}

				// Advances p by one sample, so the N outputs are read one after another from the
				// same base offset.
				vW[k] = Interpolate(ref p, factor, tscale);
				// Maps the raw sample range 0 to 2^bps - 1 onto Decode; with bps 8 and Decode
				// [0,1], the sample 255 becomes 1.0.
				vW[k] = Interpolate(vW[k], 0, (1 << this.BitsPerSample) - 1, this.Decode[2 * k], this.Decode[2 * k + 1]);

				vY[k] = Math.Min(Math.Max(vW[k], this.Range[2*k]), this.Range[2*k+1]);
			}
			return vY; // Return the output array of samples.
		}


		/// <summary>
		/// Linear interpolates a value.
		/// </summary>
		private double Interpolate(double x, double xMin, double xMax, double yMin, double yMax)
		{
			// xMax equal to xMin divides by zero and yields infinity or NaN; no exception is
			// thrown.
			double mCoef = (yMax-yMin)/(xMax-xMin);
			double bCoef = yMax-mCoef*xMax;
			
			return mCoef*x + bCoef;
		}


		private uint Interpolate(ref int bitPosition, double adjustFactor, int scaleSize)
		{
			uint vvalue = 0;
			int bitDepth = this.BitsPerSample; // Get the bits per sample.

			// Read the sample from stream.
			byte[] stream = this.RawFunction.DecodedStream;

			string bit = "";

			byte mask_bit = 0;
			// 1-based byte index: bit 19 gives byte 3 (index 2 in the array) with a bitGap of 3.
			int bytePosition = bitPosition / 8 + 1;
			int bitGap = bitPosition - (bytePosition - 1) * 8;


			// Parse each bit of the file.
			if (bitDepth == 8) // Get the value directly from the 8 bits sample table.
			{
				for (int i = 0; i < (bitDepth / 8); i++) // i = bit counter.
				{
					// Reads past the end of the stream count as zero bytes instead of throwing.
					if (bytePosition + i - 1 < stream.Length)
						mask_bit = stream[bytePosition + i - 1];
					else
						mask_bit = 0;
					if ((mask_bit & 0x80) == 0x80)
						vvalue += 0x80;
					if ((mask_bit & 0x40) == 0x40)
						vvalue += 0x40;
					if ((mask_bit & 0x20) == 0x20)
						vvalue += 0x20;
					if ((mask_bit & 0x10) == 0x10)
						vvalue += 0x10;
					if ((mask_bit & 0x08) == 0x08)
						vvalue += 0x08;
					if ((mask_bit & 0x04) == 0x04)
						vvalue += 0x04;
					if ((mask_bit & 0x02) == 0x02)
						vvalue += 0x02;
					if ((mask_bit & 0x01) == 0x01)
						vvalue += 0x01;
				}
			}
			else // Parse the value from a sample that is told by bits per sample, which value is between 1 and 32.
			{
				// Gathers bps/8 + 1 bytes so a sample that starts at bitGap within a byte still
				// fits; with 4 bits and gap 4, one byte covers bits 4 to 7.
				for (int i = 0; i <= (bitDepth / 8); i++) // i = bit counter.
				{
					if (bytePosition + i - 1 < stream.Length)
						mask_bit = stream[bytePosition + i - 1];
					else
						mask_bit = 0;
					bit += ((mask_bit & 0x80) == 0x80) ? "1" : "0";
					bit += ((mask_bit & 0x40) == 0x40) ? "1" : "0";
					bit += ((mask_bit & 0x20) == 0x20) ? "1" : "0";
					bit += ((mask_bit & 0x10) == 0x10) ? "1" : "0";
					bit += ((mask_bit & 0x08) == 0x08) ? "1" : "0";
					bit += ((mask_bit & 0x04) == 0x04) ? "1" : "0";
					bit += ((mask_bit & 0x02) == 0x02) ? "1" : "0";
					bit += ((mask_bit & 0x01) == 0x01) ? "1" : "0";
				}

				// Most significant bit first: for 4 bits the weights are 8, 4, 2, 1.
				uint weight = (uint)0x01 << (bitDepth - 1); // Calculate the result here.
				for (int i = bitGap; i < bitGap + bitDepth; i++)
				{
					if (bit[i] == '1') vvalue += weight;
					weight >>= 1;
				}
			}
			// The adjust factor is ignored when the dimension has more than half as many samples
			// as the bit depth can count.
			if (scaleSize > (1 << bitDepth) / 2) adjustFactor = 1.0;
			bitPosition = bitPosition + bitDepth;	// Recalculate the position here.

			// Adding 0.5 before the uint cast rounds a non-negative product to the nearest
			// integer.
			return (uint)(vvalue * adjustFactor + 0.5);
		}

		#endregion
	}

	#endregion

}
