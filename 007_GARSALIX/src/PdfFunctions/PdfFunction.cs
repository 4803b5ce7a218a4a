/*
 * Builds and evaluates PDF functions that map input numbers to output numbers. Create reads the
 * function dictionary, either directly or from a stream. It dispatches on /FunctionType to a
 * sampled, exponential or PostScript calculator implementation, then sets Domain and, when
 * present, Range on the result. Evaluate clips the inputs to the domain, computes the outputs and
 * clips them to the range. Input and output counts are half the lengths of those arrays.
 */
using System;
using System.IO;
using GARSALIX.Components.PDFEngine.PDFObjects;

namespace PdfFunctions
{
	/**
	 * Reads and implements PDF shading and colorspace functions.
	 **/
	internal abstract class PdfFunction
	{
		double[] domain;
		double[] range;
		internal double[] GetDomain() { return domain; }
		internal void SetDomain(double[] d) { domain = d; }
		internal double[] GetRange() { return range; }
		internal void SetRange(double[] r) { range = r; }
		/// <summary>
		/// The domain holds a min/max pair per input, so [0 1 0 1] means two inputs.
		/// </summary>
		internal int GetInputCount()
		{ 
			if (domain == null) { return 0; }
			else { return domain.Length / 2; }
		}
		internal int GetOutputCount()
		{ 
			if (range == null) { return 0; }
			else { return range.Length / 2; }
		}
	
		internal static PdfFunction Create(PdfObject function)
		{
			PdfFunction result = null;
			// A function may be a plain dictionary or a stream whose dictionary holds the keys.
			PdfDictionary CATALOG = function as PdfDictionary;
			if (CATALOG == null)
			{
				PdfStreamObject functionStream = function as PdfStreamObject;
				if (functionStream != null)
					CATALOG = functionStream.GetDictionary();
			}
			if (CATALOG != null)
			{
				// Types 0, 2 and 4 are handled. Any other value, including -1 for a missing key,
				// leaves result null.
				int fcnType = CATALOG.GetInt("/FunctionType", -1);
				if (fcnType == 0)
					result = SampledFunction.Create2(function);
				if (fcnType == 2)
					result = ExponentialFunction.Create3(function);
				if (fcnType == 4)
					result = PostScriptCalculatorFunction.FromStream(function);
			}
			if (result != null)
			{
				result.SetDomain((CATALOG["/Domain"] as PdfArray).ToDoubleArray());
				// Range is optional. When present it replaces any range the subtype set, such as
				// the infinite range from Create3.
				if (CATALOG["/Range"] != null)
					result.SetRange((CATALOG["/Range"] as PdfArray).ToDoubleArray());
					
			}

			return result;
		}
		/*
		 * Peform a single function evaluation.
		 */
		internal virtual double[] Evaluate(double[] input)
		{
			// The base version returns null; each subtype overrides it.
			return null;
		}
	}

	/**
	 * PDF Type 0 (sampled) function.
	 */
	internal class SampledFunction : PdfFunction
	{
		private int[] size;
		private int bitsPerSample;
		private int order;
		private double[] encode;
		private double[] decode;
		/// <summary>
		/// Encoded sample bytes are kept until the first Evaluate, when ReadSamples expands them
		/// into samples.
		/// </summary>
		private byte[] rawSamples;
		/// <summary>
		/// Normalized 0..1 values, laid out with the output index varying fastest, then the first
		/// input, then the next.
		/// </summary>
		private double[] samples;

		public SampledFunction(int[] size, int bitsPerSample, int order,
			double[] encode, double[] decode, byte[] rawSamples)
		{
			this.size = size;
			this.bitsPerSample = bitsPerSample;
			this.order = order;
			this.encode = encode;
			this.decode = decode;
			this.rawSamples = rawSamples;
		}

		public static PdfFunction Create2(PdfObject function)
		{
			// Sampled data lives in a stream, and it is decoded through that stream's /Filter.
			PdfStreamObject functionStream = function as PdfStreamObject;
			byte[] samples = StreamFilters.StreamDecoder.Decode(functionStream.GetRawStream(),
				functionStream.GetDictionary().GetObjectText("/Filter", ""));
			int[] size = null;
			PdfArray sizeArray = functionStream.GetDictionary()["/Size"] as PdfArray;
			// /Size may be an array, or a single number for one input.
			if (sizeArray != null)
			{
				size = sizeArray.ToIntArray();
			}
			else
			{
				PdfNumber sizeNumber = functionStream.GetDictionary()["/Size"] as PdfNumber;
				size = new int[1];
				size[0] = (int)sizeNumber.Value;
			}
			int bitsPerSample = functionStream.GetDictionary().GetInt("/BitsPerSample", 1);
			int order = functionStream.GetDictionary().GetInt("/Order", 1);
			double[] encode = null;
			if (functionStream.GetDictionary()["/Encode"] != null)
				encode = (functionStream.GetDictionary()["/Encode"] as PdfArray).ToDoubleArray();
			else
			{
				//default value of the Encode is equal to Size:
				//[0, Size[i] - 1]
				encode = new double[size.Length * 2];
				for (int i = 0; i < size.Length; i++)
				{
					encode[2 * i + 1] = size[i] - 1;
				}
			}
			double[] decode = null;
			if (functionStream.GetDictionary()["/Decode"] != null)
				decode = (functionStream.GetDictionary()["/Decode"] as PdfArray).ToDoubleArray();
			else if (functionStream.GetDictionary()["/Range"] != null) 
				decode = (functionStream.GetDictionary()["/Range"] as PdfArray).ToDoubleArray();
			return new SampledFunction(size, 
				bitsPerSample, 
				order, 
				encode, 
				decode, 
				samples);
		}

		internal override double[] Evaluate(double[] input)
		{
			// Samples are read on the first evaluation and reused afterwards.
			if (samples == null)
				ReadSamples();
			int numInputs = GetInputCount();
			int numOutputs = GetOutputCount();
			int slots = Math.Max(numInputs, 1);
			int[] referToIndex0 = new int[slots];
			int[] referToIndex1 = new int[slots];
			int[] encodeOffset = new int[slots];
			double[] offsets = new double[slots];
			//linear interpolation between samples
			double[] result = new double[numOutputs];
			double[] domain = GetDomain();
			double[] range = GetRange();
			if (encode == null)
			{
				//default value of Encode eqals to 0 to (size[i]-1)
				encode = new double[2*numInputs];
				for (int i = 0; i < numInputs; i++)
				{
					encode[2*i] = 0;
					encode[2*i + 1] = size[i] - 1;
				}
			}
			if (decode == null)
			{
				decode = new double[2*numOutputs];
				for (int i = 0; i < numOutputs; i++)
				{
					decode[2*i] = range[2*i];
					decode[2*i + 1] = range[2*i + 1];
				}
			}

			for (int i = 0; i < numInputs; i++)
			{
				// Each input is clipped to its domain, mapped onto its encode interval and clipped
				// to valid sample indices. With Domain [0 1], Size 5 and Encode [0 4], input 0.3
				// maps to 1.2, giving neighbours 1 and 2 with fraction 0.2.
				double inputVal = (input[i] > domain[2*i + 1])?
					domain[2*i + 1] : 
					(input[i] < domain[2*i]) ? 
					domain[2*i] : input[i];
				inputVal = encodeInterpolation(inputVal, 
					domain[2*i], 
					domain[2*i + 1],
					encode[2*i], 
					encode[2*i + 1]);
				inputVal = (inputVal > size[i] - 1)?
					size[i] - 1 : 
					(inputVal < 0)?
					0 : inputVal;
				// At an exact index the floor and ceiling are equal, so interpolation returns that
				// sample.
				referToIndex0[i] = (int)System.Math.Floor(inputVal);
				referToIndex1[i] = (int)System.Math.Ceiling(inputVal);
				offsets[i] = inputVal - referToIndex0[i];
			}
			// Stride of each input in the sample table: numOutputs for the first input, then
			// multiplied by each earlier size. With 3 outputs and Size [4 5 6] the strides are [3
			// 12 60].
			encodeOffset[0] = numOutputs;
			for (int i = 1; i < numInputs; i++)
			{
				encodeOffset[i] = encodeOffset[i-1]*size[i-1];
			}
			
			for (int j = 0; j < numOutputs; j++)
			{
				if (numInputs == 1)
				{
					//get the 2(i.e. 2 ^ number of inputs) sample values
					double sample0 = samples[referToIndex0[0] * numOutputs + j];
					double sample1 = samples[referToIndex1[0] * numOutputs + j];
					double scaled = sample0 + (sample1 - sample0) * offsets[0];
					result[j] = encodeInterpolation(scaled, 
						0d, 
						1d, 
						decode[2*j], 
						decode[2*j + 1]);
					result[j] = (result[j] > range[2*j + 1]) ?
						(range[2*j + 1]) : 
						(result[j] < range[2 * j]) ? 
						(range[2*j]) : result[j];
				}
				else if (numInputs == 2)
				{
					// Two inputs use bilinear interpolation: first along input 0 at both input-1
					// neighbours, then between those two results along input 1.
					int dim1Offset = numOutputs;
					int dim2Offset = dim1Offset * size[0];
					//get the 4 (i.e. 2 ^ number of inputs) sample values
					double sample00 = samples[referToIndex0[0] * dim1Offset +
						referToIndex0[1] * dim2Offset + j];
					double sample10 = samples[referToIndex1[0] * dim1Offset +
						referToIndex0[1] * dim2Offset + j];
					double sample01 = samples[referToIndex0[0] * dim1Offset +
						referToIndex1[1] * dim2Offset + j];
					double sample11 = samples[referToIndex1[0] * dim1Offset +
						referToIndex1[1] * dim2Offset + j];
					double scaledOnInput0 = sample00 + (sample10 - sample00) * offsets[0];
					double scaledOnInput1 = sample01 + (sample11 - sample01) * offsets[0];
					double scaledOnBothInputs = scaledOnInput0 + 
						(scaledOnInput1 - scaledOnInput0) * offsets[1]; 
					result[j] = encodeInterpolation(scaledOnBothInputs, 
						0d, 
						1d, 
						decode[2*j], 
						decode[2*j + 1]);
					
					result[j] = (result[j] > range[2*j + 1]) ?
						(range[2*j + 1]) : 
						(result[j] < range[2 * j]) ? 
						(range[2*j]) : result[j];					
				}
				else
				{
					double  result2_0;
					
					// More than two inputs go through the recursive multilinear interpolation,
					// starting from the last input.
					result2_0 = getMDIndexedValue(samples, 
						encodeOffset, 
						referToIndex0, 
						referToIndex1, 
						offsets, 
						numInputs - 1, j);
					result[j] = encodeInterpolation(result2_0, 
						0d, 
						1d, 
						decode[2*j], 
						decode[2*j + 1]);
					
					result[j] = (result[j] > range[2*j + 1]) ?
						(range[2*j + 1]) : 
						(result[j] < range[2 * j]) ? 
						(range[2*j]) : result[j];					
				}
			}
			return result;
		}

		private double getMDIndexedValue(double[] table,
			int[] encodeOffset,
			int[] referToIndex0,
			int[] referToIndex1,
			double[] offset,
			int index,
			int shiftTerm)
		{
			// shiftTerm carries the offset built up from the higher inputs. Each level adds its
			// stride times the lower and the upper index, and the two branches are blended with
			// this input's fraction, so n inputs read 2^n samples.
			int offset0 = referToIndex0[index] * encodeOffset[index] + shiftTerm;
			int offset1 = referToIndex1[index] * encodeOffset[index] + shiftTerm;
			double val0;
			double val1;
			//if we reach the sample values
			if (index == 0)
			{
				val0 = table[offset0];
				val1 = table[offset1];

			}
			else
			{
				val0 = getMDIndexedValue(table, encodeOffset, referToIndex0,
					referToIndex1, offset, index - 1, offset0);
				val1 = getMDIndexedValue(table, encodeOffset, referToIndex0,
					referToIndex1, offset, index - 1, offset1);
			}
			//linear interpolation between val0 and val1
			return val0 + (val1 - val0) * offset[index];
		}
		private void ReadSamples()
		{
			int i = 0;
			// The sample count is the number of outputs times every input size: 2 outputs with
			// Size [4 3] give 24 samples.
			long total = GetOutputCount();
			int range = GetInputCount();
			//the total number of sample values is the number of outputs
			//multiplied by the size of every input dimension
			for (i = 0; i < range; i++)
			{
				// Sizes below 1 and tables beyond int range are rejected before anything is
				// allocated.
				if (size[i] < 1)
					throw new InvalidDataException("Invalid sampled function size.");
				total = total * size[i];
				if (total > int.MaxValue)
					throw new InvalidDataException("Sampled function table is too large.");
			}
			long availableBits = (this.rawSamples == null ? 0L : (long)this.rawSamples.Length) * 8L;
			// The declared samples must fit in the data: 24 samples at 8 bits need 192 bits, or 24
			// bytes.
			if (bitsPerSample > 0 && total * bitsPerSample > availableBits)
				throw new InvalidDataException("Sampled function data is shorter than its declared size.");

			samples = new double[(int)total];

			MemoryStream sampleStream = new MemoryStream(this.rawSamples);
			BinaryReader sampleReader = new BinaryReader(sampleStream);

			// pad and padBits are passed by reference to BitPiping, so each sub-byte or 12-bit
			// read continues from where the previous one stopped.
			byte pad = 0;
			int padBits = 8;
			double aSample = 0;
			uint uint32Prev = 0;
			//2 ^ 24 - 1
			double _0xFFFFFF = 16777215; 
			//2 ^ 16 - 1
			double _0xFFFF = 65535;
			//2 ^ 32 - 1
			double _0xFFFFFFFF = 4294967295; 
			//2 ^ 4 - 1
			double _0xF = 15;
			//2 ^ 2 - 1
			double _0x3 = 3;
			//2 ^ 12 - 1
			double _0xFFF = 4095;
			
			//every value needs to be treated as a sample
			for (i = 0; i < total; i++) 
			{
				// Each sample is divided by 2^bits - 1 to land in 0..1, and 1-bit samples are
				// already 0 or 1. Widths of 8 or more bytes read big-endian bytes straight from
				// the stream. For widths not listed nothing is read and the previous value is
				// stored again.
				switch(bitsPerSample) 
				{
					case 1:
						int tmpInt;
						StreamFilters.BitReader.BitPiping(1, sampleReader, ref pad, ref padBits, out tmpInt);
						aSample = tmpInt;
						break;
					case 2:
						StreamFilters.BitReader.BitPiping(2, sampleReader, ref pad, ref padBits, out tmpInt);
						aSample = tmpInt / _0x3;
						break;
					case 4:
						StreamFilters.BitReader.BitPiping(4, sampleReader, ref pad, ref padBits, out tmpInt);
						aSample = tmpInt / _0xF;
						break;
					case 8:
						aSample = sampleStream.ReadByte() / 255d;
						break;
					case 12:
						StreamFilters.BitReader.BitPiping(12, sampleReader, ref pad, ref padBits, out tmpInt);
						aSample = tmpInt / _0xFFF;						
						break;
					case 16:
						// Big-endian: bytes 0x01, 0x00 give 256, scaled to 256/65535.
						uint32Prev = (uint)(sampleStream.ReadByte() << 8);
						uint32Prev = uint32Prev | (uint)sampleStream.ReadByte();
						aSample = uint32Prev / _0xFFFF;						
						break;
					case 24:
						uint32Prev = (uint)(sampleStream.ReadByte() << 16);
						uint32Prev = uint32Prev | (uint)(sampleStream.ReadByte() << 8);
						uint32Prev = uint32Prev | (uint)sampleStream.ReadByte();
						aSample = uint32Prev / _0xFFFFFF;						
						break;
					case 32:
						uint32Prev = (uint)(sampleStream.ReadByte() << 24);
						uint32Prev = uint32Prev | (uint)(sampleStream.ReadByte() << 16);
						uint32Prev = uint32Prev | (uint)(sampleStream.ReadByte() << 8);
						uint32Prev = uint32Prev | (uint)sampleStream.ReadByte();
						aSample = uint32Prev / _0xFFFFFFFF;						
						break;
					default:
						break;
				}
				samples[i] = aSample;
			}
			
		}	
		private double encodeInterpolation(double x,
			double min_a, 
			double max_a,
			double min_b, 
			double max_b)
		{
			// A zero-width source interval returns min_b, which avoids dividing by zero; equal
			// target ends also return min_b.
			if (min_a == max_a)
				return min_b;
			if (min_b == max_b)
				return min_b;
			// Linear map between intervals: 1.2 from [0,4] onto [0,1] gives 0.3.
			return min_b + (x - min_a) * (max_b - min_b) / 
				   (max_a - min_a);
		}
	}

	/**
	 * PDF Type 2 (Exponential Interpolation) function.
	 * function(x) = C0_j + x ^ N * (C1_j - C0_j), 0 <= j < number of outputs
	 */
	internal class ExponentialFunction : PdfFunction
	{
		private double[] c0;
		private double[] c1;
		private double n;
		public ExponentialFunction(double[] c0, double[] c1, double n)
		{
			this.c0 = c0;
			this.c1 = c1;
			this.n = n;
		}
	
		public static PdfFunction Create3(PdfObject function)
		{
			PdfDictionary CATALOG = function as PdfDictionary;
			if (CATALOG == null)
			{
				PdfStreamObject functionStream = function as PdfStreamObject;
				if (functionStream != null)
					CATALOG = functionStream.GetDictionary();
			}
			
			// Defaults are N = 1, C0 = [0] and C1 = [1], so with none of these keys the function
			// returns its input unchanged.
			double n = CATALOG.GetNumber("/N", 1);
			double[] c0 = null;
			if (CATALOG["/C0"] != null)
				c0 = (CATALOG["/C0"] as PdfArray).ToDoubleArray();
			else
			{
				c0 = new double[1];
				c0[0] = 0.0;
			}
			double[] c1 = null;
			if (CATALOG["/C1"] != null)
				c1 = (CATALOG["/C1"] as PdfArray).ToDoubleArray();
			else
			{
				c1 = new double[1];
				c1[0] = 1;
			}
			// One unbounded min/max pair per C0 entry, which sets the output count to C0's length
			// unless Create replaces it with /Range.
			double[] range = new double[c0.Length*2];
			for (int i = 0; i < range.Length; i++) 
			{
				range[i] = (i % 2 == 0) ? double.NegativeInfinity : double.PositiveInfinity;
			}
				
			ExponentialFunction Type2Result = new ExponentialFunction(c0, c1, n);
			Type2Result.SetRange(range);
			return Type2Result;
		}

		internal override double[] Evaluate(double[] input)
		{
			int numOutputs = GetOutputCount();
			double[] c0 = this.c0, c1 = this.c1;
			if (c0 == null)
				c0 = new double[numOutputs];
			if (c1== null)
				c1 = new double[numOutputs];
			double[] range = GetRange();
			if (range == null)
			{
				range = new double[numOutputs*2];
				for (int i = 0; i < range.Length; i+=2)
				{
					range[i] = 0;
					range[i+1] = 1;
				}
			}
			
			double[] Domain = GetDomain();
			double _n = n;
			//clip the input to the Domain
			double x = input[0] > Domain[1] ? Domain[1] :
				input[0] < Domain[0] ? Domain[0] : input[0];
			// With C0 [0], C1 [1], N 2 and x 0.5 the result is 0.25.
			double nnx = Math.Pow(x, _n);
			
			double[] result = new double[numOutputs];
			for (int i = 0; i < numOutputs; i++)
			{
				//function(x) = C0_j + x ^n * (C1_j - C0_j), 0<= j < numOutputs
				result[i] = c0[i] + nnx * (c1[i] - c0[i]);
				// Each output is clipped to its range; the default infinite range leaves it
				// unchanged.
				result[i] = result[i] > range[2 * i  + 1] ? 
					range[2 * i + 1] :
					result[i] < range[2 * i] ?
					range[2 * i] : result[i];
			}

			return result;
		}	
	}
}
