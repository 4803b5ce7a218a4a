using System;
using GARSALIX.Components.PDF4NET.Cos;


namespace GARSALIX.Components.PDF4NET.Functions
{
	#region PDFFunction Base Class

	/// <summary>
	/// Represents a PDF function abstract class.
	/// </summary>
	public abstract class PDFFunction
	{
		#region Private fields

		//This is the raw pdf function which will be the raw cos object.
		private PDFCosObject rawFunction; //Represents the raw pdf function.

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the PDFFunction object with the specified PDFCosObject.
		/// </summary>
		internal PDFFunction(PDFCosObject rawFunction)
		{
			this.rawFunction = rawFunction;
		}


		/// <summary>
		/// Initializes the PDFFunction object with a new PDFCosObject.
		/// </summary>
		public PDFFunction()
		{
			//Create the object
			rawFunction = new PDFCosObject();
		}

		#endregion

		#region Properties

		internal PDFCosObject RawFunction
		{
			get
			{
				return this.rawFunction;
			}

			set
			{
				this.rawFunction = value;
			}
		}

		/// <summary>
		/// Domain holds a min and max per input, so an array of 4 numbers gives 2 inputs; with no
		/// /Domain it is 0.
		/// </summary>
		internal int InputValueCount
		{
			get
			{
				if (Domain == null) return 0;
				return Domain.Length / 2;
			}
		}

		/// <summary>
		/// Range holds a min and max per output, so 8 numbers give 4 outputs; with no /Range it is
		/// 0.
		/// </summary>
		internal int OutputValueCount
		{
			get
			{
				if (Range == null) return 0;
				return Range.Length / 2;
			}
		}

		/// <summary>Gets the function dictionary.</summary>
		public PDFDictionary Dictionary
		{
			get
			{
				return this.RawFunction.Dictionary;
			}
		}


		/// <summary>
		/// Gets or sets the function Domain.
		/// </summary>
		/// <exception cref="ArgumentNullException"><b>ArgumentNullException</b> is thrown if the passed in array is null when settings the property.</exception>
		public double[] Domain
		{
			get
			{
				double[] domain = null;
				//Get the domain array.
				PDFArray domainArray = this.RawFunction.Dictionary.GetArray("/Domain",(PDFArray)null);
				if (domainArray != null)
				{
					domain = domainArray.ToDoubleArray();
				}

				return domain;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("Domain", "Domain cannot be null.");
				}

				//Set the domain array.
				this.RawFunction.Dictionary.SetArray("/Domain", new PDFArray(value));
			}
		}


		/// <summary>
		/// Gets or sets the function Range.
		/// </summary>
		public double[] Range
		{
			get
			{
		        double[] range = null;
				//Get the Range array.
				PDFArray rangeArray = this.RawFunction.Dictionary.GetArray("/Range",(PDFArray)null);
				if (rangeArray != null)
				{
					range = rangeArray.ToDoubleArray();
				}

				return range;
			}

			set
			{
				// Range is optional: null removes the /Range entry, while Domain rejects null.
				if (value != null)
				{
					//Set the Range array.
					this.RawFunction.Dictionary.SetArray("/Range", new PDFArray(value));
				}
				else
				{
					//Remove the range.
					this.RawFunction.Dictionary.RemoveItem("/Range");
				}
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Returns null for a missing /FunctionType (read as -1) or for any type other than 0, 2, 3
		/// or 4; callers must check.
		/// </summary>
		internal static PDFFunction CreateFunction(PDFCosObject functionObject)
		{
			PDFFunction function = null; //This is the function object which represent the PDF function object.

			//Create the function object according to the function type here.
			//Get the function type.
			int functionType = functionObject.Dictionary.GetInt("/FunctionType", -1);

			switch (functionType)
			{
				case 0:	// Type 0 function -Sampled functions;
					function = new PDFType0Function(functionObject);
					break;
				case 2: // Type 2 function -Exponential interpolation functions;
					function = new PDFType2Function(functionObject);
					break;
				case 3: // Type 3 function -Stitching functions;
					function = new PDFType3Function(functionObject);
					break;
				case 4: // Type 4 function -PostScript calculator functions;
					function = new PDFType4Function(functionObject);
					break;
			}

			return function;
		}

		#endregion
	}

	#endregion

	#region PDFFunctionCollection class

	/// <summary>
	/// Represents a PDF function collection object.
	/// </summary>
	public class PDFFunctionCollection:System.Collections.ObjectModel.Collection<PDFFunction>
	{
		#region Private fields

		/// <summary>
		/// Mirror of the items: insert, set, remove and clear on the collection are repeated on this
		/// raw array so the two stay in step.
		/// </summary>
		PDFArray rawFunctions;			// Represents pdf functions.

		#endregion

		#region Constructors / Destructor

		/// <summary>
		/// Initializes the PDFFunctionCollection.
		/// </summary>
		/// <param name="rawFunctions">Represents a PDF function objects array.</param>
		internal PDFFunctionCollection(PDFArray rawFunctions)
		{
			this.rawFunctions = rawFunctions;

			// Entries that are neither a PDFCosObject nor a PDFDictionary are skipped, so list
			// indices can drift from raw-array indices.
			for (int i = 0; i < rawFunctions.Length; i++)
			{
				PDFCosObject functionObject = rawFunctions.GetItem(i) as PDFCosObject;
				if (functionObject == null)
				{
					// Check for dictionary.
					PDFDictionary functionDictionary = rawFunctions.GetItem(i) as PDFDictionary;
					if (functionDictionary != null)
					{
						// Create the function object.
						functionObject = new PDFCosObject(functionDictionary);
					}
				}

				// Add the pdf function object.
				if (functionObject != null)
				{
					PDFFunction function = PDFFunction.CreateFunction(functionObject);
					// Calls base.InsertItem directly so the loaded raw objects are not inserted a
					// second time into the array they came from.
					base.InsertItem(this.Count,function);
				}
			}
		}


		#endregion

		#region Overrides

		/// <summary>
		/// This method is invoked when inserting a PDFFunction item into the collection.
		/// </summary>
		protected override void InsertItem(int index, PDFFunction newItem)
		{
			base.InsertItem(index, newItem);

			// Skips the raw insert when the object is already in the array, so a duplicate
			// function is kept once in the raw array.
			if (this.rawFunctions.IndexOf(newItem.RawFunction) == -1) // If the item isn't exists in the array.
			{
				// Add the function raw object to the function raw array.
				this.rawFunctions.Insert(index, newItem.RawFunction);
			}
		}

		/// <summary>
		/// This method is invoked when setting a new PDFFunction item in the collection.
		/// </summary>
		protected override void SetItem(int index, PDFFunction newItem)
		{
            // Replacing an item also replaces the old raw function object in the raw array.
            PDFFunction oldItem = this[index];
            base.SetItem(index, newItem);

            int rawIndex = this.rawFunctions.IndexOf(oldItem.RawFunction);
            if (rawIndex != -1)
            {
                this.rawFunctions.Remove(oldItem.RawFunction);
                this.rawFunctions.Insert(rawIndex, newItem.RawFunction);
            }
		}

		/// <summary>
		/// This method is invoked when removing the PDFFunction from collection.
		/// </summary>
		protected override void RemoveItem(int index)
		{
			// Read before the base removal, which drops the item and moves the following indices
			// down.
			PDFFunction removedItem = this[index];

            // Call the base method.
			base.RemoveItem(index);

			//Remove the raw function.
			this.rawFunctions.Remove(removedItem.RawFunction);
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		protected override void ClearItems()
		{
			// Clears both lists; the raw array belongs to the function dictionary, so its
			// /Functions array is left empty.
			base.ClearItems();
			
			//Clear the raw array.
			this.rawFunctions.Clear();
		}
	
		#endregion
	}

	#endregion
}
