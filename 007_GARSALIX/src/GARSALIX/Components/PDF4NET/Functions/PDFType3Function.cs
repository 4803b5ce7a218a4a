using System;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET.Functions
{
	#region PDFType3Function class

	/// <summary>
	/// Represents PDF type-3 "Stitching" function.
	/// </summary>
	public class PDFType3Function: PDFFunction
	{
		#region Private atributes

		/// <summary>
		/// Built over the dictionary's /Functions array, so changes to the collection are written
		/// back to it.
		/// </summary>
		protected PDFFunctionCollection functions;
		protected float[] bounds;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the PDFType3Function.
		/// <param name="rawFunction">Represents a PDF function object.</param>
		/// </summary>
		internal PDFType3Function(PDFCosObject rawFunction) : base(rawFunction)
		{
			// Get the PDF functions.
			PDFArray rawFunctions = (PDFArray)this.RawFunction.Dictionary.GetArray("/Functions", (PDFArray)null);
			// An empty /Functions array is created when it is missing, so Functions is never null
			// after loading.
			if (rawFunctions == null)
			{ 
				// Create a new array.
				rawFunctions = new PDFArray();
				// And add into the dictionary.
				this.RawFunction.Dictionary.SetArray("/Functions", rawFunctions);
			}

			// Create the PDFFunctionCollection.
			this.functions = new PDFFunctionCollection(rawFunctions);
		}

		/// <summary>
		/// Runs the base constructor, which creates a fresh raw object before the /Functions array
		/// is attached to it.
		/// </summary>
		public PDFType3Function()
		{
			// Create a new array.
			PDFArray rawFunctions = new PDFArray();
			// And add into the dictionary.
			this.RawFunction.Dictionary.SetArray("/Functions", rawFunctions);
			// Create the PDFFunctionCollection.
			this.functions = new PDFFunctionCollection(rawFunctions);
			this.RawFunction.Dictionary.SetInteger("/FunctionType", 3);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the PDFType3Function collection.
		/// </summary>
		public PDFFunctionCollection Functions
		{
			get
			{
				return this.functions;
			}
		}


		/// <summary>
		/// Gets or sets the bounds of the array.
		/// </summary>
		/// <value>The array of bounds.
		/// null indicated no bounds array.
		/// </value>
		public double[] Bounds
		{
			get
			{
				double[] bounds = null;
				//Get the bounds array.
				PDFArray boundsArray = (PDFArray)this.RawFunction.Dictionary.GetArray("/Bounds", (PDFArray)null);
				if (boundsArray != null)
				{
					bounds = boundsArray.ToDoubleArray();
				}

				return bounds;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Bounds", "Bounds cannot be null.");
				}

				//Set the bounds array.
				this.RawFunction.Dictionary.SetArray("/Bounds", new PDFArray(value));
			}
		}


		/// <summary>
		/// Gets or sets the array of encode.
		/// </summary>
		/// <value>The array of encode.
		/// null indicated no encode array.
		/// </value>
		public double[] Encode
		{
			get
			{
				double[] encode = null;
				//Get the encode array.
				PDFArray encodeArray = (PDFArray)this.RawFunction.Dictionary.GetArray("/Encode",(PDFArray)null);
				if (encodeArray != null)
				{
					encode = encodeArray.ToDoubleArray();
				}

				return encode;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Encode", "Encode cannot be null.");
				}

				//Set the encode array.
				this.RawFunction.Dictionary.SetArray("/Encode", new PDFArray(value));
			}
		}

		#endregion
	}

	#endregion

}
