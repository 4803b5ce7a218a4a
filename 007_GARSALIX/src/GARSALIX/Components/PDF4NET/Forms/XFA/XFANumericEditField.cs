/*
 * Stores a numeric field value as any boxed .NET numeric primitive, or null. The Float, Int and
 * Decimal properties read it by checking each runtime type in turn and converting it, and all
 * three setters go through SetInternalValue. GetFormattedValue turns the XFA picture clause into a
 * .NET numeric format string for the prevailing locale. GetCanonicalValue writes an
 * invariant-culture string, and SetCanonicalValue parses one back using the declared valueType.
 */
using System;
using System.Globalization;

namespace GARSALIX.Components.PDF4NET.Forms.XFA
{
	/// <summary>XFA numeric edit field.</summary>
	public class XFANumericEditField : XFAField
	{
		internal XFANumericEditField()
		{
			// Because valueType starts as Float, SetCanonicalValue parses input as a double until
			// valueType is changed, and the empty picture makes GetFormattedValue use its default
			// pattern.
			valueType = XFAContentType.Float;
			picture = "";
		}

		/// <summary>The field value as float.</summary>
		public double FloatValue
		{
			get
			{
				// A null value reads as 0, and so does a non-numeric one, through the final
				// return.
				if (internalValue == null)
					return 0.0;
				if (internalValue is byte)
					return (byte)internalValue;
				if (internalValue is decimal)
					return Convert.ToDouble((decimal)internalValue);
				if (internalValue is double)
					return (double)internalValue;
				if (internalValue is float)
					return (float)internalValue;
				if (internalValue is int)
					return (int)internalValue;
				if (internalValue is long)
					return (long)internalValue;
				if (internalValue is sbyte)
					return (sbyte)internalValue;
				if (internalValue is short)
					return (short)internalValue;
				if (internalValue is uint)
					return (uint)internalValue;
				if (internalValue is ushort)
					return (ushort)internalValue;
				if (internalValue is ulong)
					return (ulong)internalValue;
				return 0.0;
			}

			set
			{
				SetInternalValue(value);
			}
		}

		/// <summary>The field value as int.</summary>
		public int IntValue
		{
			get
			{
				if (internalValue == null)
					return 0;
				if (internalValue is byte)
					return (byte)internalValue;
				// Convert.ToInt32 rounds a decimal to the nearest integer with ties to even, so
				// 2.5m gives 2, while the double and float casts below truncate toward zero, so
				// 2.9 gives 2.
				if (internalValue is decimal)
					return Convert.ToInt32((decimal)internalValue);
				if (internalValue is double)
					return (int)((double)internalValue);
				if (internalValue is float)
					return (int)((float)internalValue);
				if (internalValue is int)
					return (int)internalValue;
				if (internalValue is long)
					return (int)((long)internalValue);
				if (internalValue is sbyte)
					return (sbyte)internalValue;
				if (internalValue is short)
					return (short)internalValue;
				if (internalValue is uint)
					return (int)((uint)internalValue);
				if (internalValue is ushort)
					return (ushort)internalValue;
				if (internalValue is ulong)
					return (int)((ulong)internalValue);
				return 0;
			}

			set
			{
				SetInternalValue(value);
			}
		}

		/// <summary>The field value as decimal.</summary>
		public decimal DecimalValue
		{
			get
			{
				if (internalValue == null)
					return new decimal(0);
				if (internalValue is byte)
					return Convert.ToDecimal((byte)internalValue);
				if (internalValue is decimal)
					return Convert.ToDecimal((decimal)internalValue);
				// Convert.ToDecimal throws for a double NaN, an infinity or a value outside the
				// decimal range.
				if (internalValue is double)
					return Convert.ToDecimal((double)internalValue);
				if (internalValue is float)
					return Convert.ToDecimal((float)internalValue);
				if (internalValue is int)
					return Convert.ToDecimal((int)internalValue);
				if (internalValue is long)
					return Convert.ToDecimal((long)internalValue);
				if (internalValue is sbyte)
					return Convert.ToDecimal((sbyte)internalValue);
				if (internalValue is short)
					return Convert.ToDecimal((short)internalValue);
				if (internalValue is uint)
					return Convert.ToDecimal((uint)internalValue);
				if (internalValue is ushort)
					return Convert.ToDecimal((ushort)internalValue);
				if (internalValue is ulong)
					return Convert.ToDecimal((ulong)internalValue);
				return new decimal(0);
			}

			set
			{
				SetInternalValue(value);
			}
		}

		protected override void SetInternalValue(object internalValue)
		{
			if (access == XFAContentAccess.ReadOnly || access == XFAContentAccess.Protected)
				return;
			// Any numeric primitive or null is accepted. The XML node is updated before the
			// AcroForm field is synchronized, and any other type throws.
			if (internalValue is byte || internalValue is decimal || internalValue is double || internalValue is float || internalValue is int || internalValue is long || internalValue is sbyte || internalValue is short || internalValue is uint || internalValue is ulong || internalValue is ushort || internalValue is float || internalValue is double || internalValue is byte || internalValue is decimal || internalValue is short || internalValue is int || internalValue is long || internalValue is sbyte || internalValue is ushort || internalValue is uint || internalValue is ulong || internalValue == null)
			{
				this.internalValue = internalValue;
				UpdateXmlNode();
				SynchronizeAcroFormField();
				return;
			}
			throw new ArgumentException("The field accepts only int, double and decimal values.", "Value");
		}

		protected internal override string GetFormattedValue()
		{
			try
			{
				// An unknown locale name throws here, and the catch falls back to the base
				// formatting.
				CultureInfo locale = new CultureInfo(PrevailingLocale);
				// The default pattern has no grouping and up to six decimals, so 1234.5 prints as
				// "1234.5".
				string picClause = "###0.######";

				if (picture.Length > 0)
				{
					picClause = picture.ToUpper();
					// If there are parentheses, only the text between the last "(" and the next
					// ")" is used, so "NUM(Z,ZZ9.99)" becomes "Z,ZZ9.99".
					int i = picClause.LastIndexOf("(");
					
					if (i != -1)
					{
						int j = picClause.IndexOf(")", i);
						if (j != -1)
							picClause = picClause.Substring(i + 1, j - i - 1);
					}

					// The picture is mapped onto .NET symbols: Z and 8 become optional "#", 9
					// becomes required "0", S is dropped and V becomes the decimal point. So
					// "Z,ZZ9.99" becomes "#,##0.00", and 1234.5 prints as "1,234.50" in en-US.
					picClause = picClause.Replace("Z", "#");
					picClause = picClause.Replace("8", "#");
					picClause = picClause.Replace("9", "0");
					picClause = picClause.Replace("S", "");
					picClause = picClause.Replace("V", ".");

					if (picClause.IndexOf("$") != -1)
					{
						picClause = picClause.Replace("$$", "$");
						// The invariant culture's generic sign "¤" is not put in, so a literal "$"
						// remains in the pattern.
						if (locale.NumberFormat.CurrencySymbol != "¤")
							picClause = picClause.Replace("$", locale.NumberFormat.CurrencySymbol);
					}
				}

				// Formatting always goes through DecimalValue, so double values are first
				// converted to decimal.
				return DecimalValue.ToString(picClause, locale);
			}
			catch
			{
				// Any failure in building the pattern or formatting gives the base class's
				// formatted value.
				return base.GetFormattedValue();
			}
		}

		protected internal override string GetCanonicalValue()
		{
			// Floating values keep at most six decimals, so 3.14159265 becomes "3.141593", while 0
			// becomes "0" because of the final "0" in the pattern.
			if (internalValue is double || internalValue is float || internalValue is double)
                return FloatValue.ToString("###0.######", CultureInfo.InvariantCulture);
            else if (internalValue is decimal || internalValue is decimal)
                return DecimalValue.ToString("###0.######", CultureInfo.InvariantCulture);
            else if (internalValue is byte || internalValue is int || internalValue is long || internalValue is sbyte || internalValue is short || internalValue is uint || internalValue is ulong || internalValue is ushort || internalValue is byte || internalValue is short || internalValue is int || internalValue is long || internalValue is sbyte || internalValue is ushort || internalValue is uint || internalValue is ulong)
                return IntValue.ToString(CultureInfo.InvariantCulture);
            
			// A null value has an empty canonical form.
			return "";
		}

		protected internal override void SetCanonicalValue(string canonicalValue)
		{
			try
			{
				// Only the branch for the current valueType runs. A string that does not parse,
				// such as "1.5" for Integer, leaves the current value unchanged.
				if (valueType == XFAContentType.Integer)
				{
					int i = 0;
					if (Int32.TryParse(canonicalValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
						IntValue = i;
				}

				if (valueType == XFAContentType.Float)
				{
					double d = 0.0;
					if (Double.TryParse(canonicalValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						FloatValue = d;
				}

				if (valueType == XFAContentType.Decimal)
				{
					decimal d = new decimal(0);
					// NumberStyles.Any with the invariant culture also accepts thousands
					// separators and a sign in parentheses, so "(1,234.5)" parses as -1234.5.
					if (decimal.TryParse(canonicalValue, NumberStyles.Any, CultureInfo.InvariantCulture, out d))
						DecimalValue = d;
				}
			}
			catch
			{
				// Only an exception thrown while setting clears the value; a failed TryParse does
				// not.
				Value = null;
			}
		}

	}
}
