using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Serialization;
using App.Util;

namespace GARSALIX.Components.PDFEngine.PDFObjects
{
	/// <summary>
	/// Represents a double number type in a PDF.
	/// </summary>
	[Serializable]
	internal class PDFNumber : PdfObjectBase, ISerializable
	{
		private double _value;

		public PDFNumber()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="Value">The double value.</param>
		public PDFNumber(double Value)
		{
			_value = Value;
		}

		/// <devdoc>
		/// Constructor for deserialization
		/// </devdoc>
		protected PDFNumber(SerializationInfo info, StreamingContext context) 
		{
			if(info == null)
				throw new System.ArgumentNullException("info");
			// Key "Number" must match GetObjectData.
			this.Value = info.GetDouble("Number");
		}
		#region Properties

		/// <summary>
		/// Gets or sets the number.
		/// </summary>
		public double Value
		{
			get { return _value; }
			set { _value = value; }
		}
		#endregion

		#region Basic object overrides

		/// <overloads>
		/// Overloaded. 
		/// </overloads>
		/// 
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			// Invariant culture, at most six decimals, no exponent: 1.5 gives "1.5", 1/3 gives
			// "0.333333", 2.0 gives "2", 1e-7 gives "0".
			return _value.ToString("0.######",CultureInfo.InvariantCulture);
		}

		#endregion


		#region Cloning

		/// <devdoc>
		/// Returns a deep copy of the object.
		/// </devdoc>
		public override PDFObject Clone(Hashtable objCache)
		{
			// Copies the value only; objCache is unused.
			PDFNumber dNum=new PDFNumber();
			dNum.Value = this.Value;
			return dNum;
		}

		#endregion

		#region serialization support
		/// <summary>
		/// serialization support.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("Number",this.Value);
		}
		#endregion
	}
}
