using System;
using System.Collections.Generic;

namespace GARSALIX.Components.PDF4NET.Measures
{
	/// <summary>
	/// Defines the PDFNumberFormat class that represents the display format for 
	/// distances, areas or angles.
	/// </summary>
	public class PDFNumberFormat
	{
		private Cos.PDFCosObject cosNumberFormat;

		/// <summary>
		/// Instantiates a new instance of the PDFNumberFormat class.
		/// </summary>
		public PDFNumberFormat()
		{
			cosNumberFormat = new Cos.PDFCosObject();
			cosNumberFormat.Dictionary["/Type"] = new Cos.PDFName("/NumberFormat");
		}

		/// <summary>
		/// Instantiates a new instance of the PDFNumberFormat class.
		/// </summary>
		internal PDFNumberFormat(Cos.PDFDictionary cosNumberFormat)
		{
			this.cosNumberFormat = new Cos.PDFCosObject(cosNumberFormat);
		}

		internal Cos.PDFCosObject CosNumberFormat
		{
			get
			{
				return cosNumberFormat;
			}
		}

		/// <summary>
		/// Gets or sets the preffered display unit for this number format.
		/// </summary>
		/// <exception cref="ArgumentNullException">Setting <see langword="null"/> value as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentNullException"/> exception. </exception>
		public string Unit
		{
			// Reads as null when no unit has been set.
			get { return cosNumberFormat.Dictionary.GetText("/U", null); }
			set
			{
				if(value == null)
					throw new ArgumentNullException("MeasureUnit");

				cosNumberFormat.Dictionary["/U"] = new Cos.PDFString(value); 
			}
		}

		/// <summary>
		/// Gets or sets the factor that tie this number format to others sharing the same X/Y/D axis.
		/// </summary>
		public double ConversionFactor
		{
			get { return cosNumberFormat.Dictionary.GetDouble("/C", 0); }
			set { cosNumberFormat.Dictionary["/C"] = new Cos.PDFNumber(value); }
		}

		/// <summary>
		/// Gets or sets the fraction display behavior for this number format.
		/// </summary>
		/// <remarks>
		/// Possible values: 
		/// "D" - Display decimal;
		/// "F" - Approximated with specified denominator;
		/// "R" - Round to the specified decimal place;
		/// "T" - Round down to the specified decimal place.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">Setting <see langword="null"/> value as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentOutOfRangeException"/> exception. </exception>
		public string FractionDisplay
		{
			get
			{
				string fractionDisplay = "D";
				// A missing entry defaults to "/D"; any unrecognised name also reads back as "D".
				string pdfFractionDisplay = cosNumberFormat.Dictionary.GetText("/F", "/D");
				switch (pdfFractionDisplay)
				{
					case "/F":
					case "/R":
					case "/T":
						fractionDisplay = pdfFractionDisplay.Substring(1);
						break;
				}
				return fractionDisplay;
			}
			set
			{
				// A null value fails every comparison and throws as out of range.
				if (value != "D" && value != "F" && value != "R" && value != "T")
					throw new ArgumentOutOfRangeException("FractionDisplay");
				cosNumberFormat.Dictionary["/F"] = new Cos.PDFName("/" + value);
			}
		}

		/// <summary>
		/// Gets or sets the fraction precision for this number format.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Setting any value that is not multiple of ten 
		/// as a parameter of this property setter  leads to throwing the <see cref="ArgumentOutOfRangeException"/> exception. </exception>
		public int Precision
		{
			// Precision and Denominator share the "/D" key, so setting one overwrites the other;
			// -1 means unset.
			get { return cosNumberFormat.Dictionary.GetInt("/D", -1); }
			set
			{
				// Zero and negative multiples of ten also pass this check.
				if (value % 10 != 0)
					throw new ArgumentOutOfRangeException("Precision");

				cosNumberFormat.Dictionary["/D"] = new Cos.PDFNumber(value);
			}
		}

		/// <summary>
		/// Gets or sets the denominator of this number format.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">Setting zero as a parameter of this property setter 
		/// leads to throwing the <see cref="ArgumentOutOfRangeException"/> exception. </exception>
		public int Denominator
		{
			get { return cosNumberFormat.Dictionary.GetInt("/D", -1); }
			set
			{
				// Only zero is rejected; negative denominators are stored as given.
				if (value == 0)
					throw new ArgumentOutOfRangeException("Denominator");

				cosNumberFormat.Dictionary["/D"] = new Cos.PDFNumber(value);
			}
		}

		/// <summary>
		/// Gets or sets the fraction reduction for this number format.
		/// </summary>
		public bool DoNotReduceFraction
		{
			get { return cosNumberFormat.Dictionary.GetBoolean("/FD", false); }
			set
			{
				cosNumberFormat.Dictionary["/FD"] = value ? new Cos.PDFBoolean(true) : new Cos.PDFBoolean(false);
			}
		}


		/// <summary>
		/// Gets or sets the thousands delimiter symbol for this number format.
		/// </summary>
		public string ThousandsSeparator
		{
			// A null value removes the entry; reading an absent entry yields null.
			get { return cosNumberFormat.Dictionary.GetText("/RT", null); }
			set 
			{ 
				if(value != null)
					cosNumberFormat.Dictionary["/RT"] = new Cos.PDFString(value);
				else
					cosNumberFormat.Dictionary["/RT"] = null;
			}
		}

		/// <summary>
		/// Gets or sets the decimal separator symbol for this number format.
		/// </summary>
		public string DecimalSeparator
		{
			get { return cosNumberFormat.Dictionary.GetText("/RD", null); }
			set 
			{ 
				if(value != null)
					cosNumberFormat.Dictionary["/RD"] = new Cos.PDFString(value);
				else
					cosNumberFormat.Dictionary["/RD"] = null;
			}
		}

		/// <summary>
		/// Gets or sets the unit prefix for this number format.
		/// </summary>
		public string UnitPrefix
		{
			get { return cosNumberFormat.Dictionary.GetText("/PS", null); }
			set 
			{ 
				if(value != null)
					cosNumberFormat.Dictionary["/PS"] = new Cos.PDFString(value);
				else
					cosNumberFormat.Dictionary["/PS"] = null;
			}
		}

		/// <summary>
		/// Gets or sets the unit suffix for this number format.
		/// </summary>
		public string UnitSuffix
		{
			get { return cosNumberFormat.Dictionary.GetText("/SS", null); }
			set 
			{
				if (value != null)
					cosNumberFormat.Dictionary["/SS"] = new Cos.PDFString(value); 
				else
					cosNumberFormat.Dictionary["/SS"] = null;
			}
		}

		/// <summary>
		/// Gets or sets the property that specifies whether the unit suffix should be displayed
		/// </summary>
		public bool DisplayUnitAsSuffix
		{
			// A missing entry counts as suffix; any value other than "/S" reads as prefix.
			get { return cosNumberFormat.Dictionary.GetText("/O", "/S") == "/S";  }
			set 
			{ 
				cosNumberFormat.Dictionary["/O"] = value ? new Cos.PDFName("/S") : new Cos.PDFName("/P");
			}
		}
	}
}
