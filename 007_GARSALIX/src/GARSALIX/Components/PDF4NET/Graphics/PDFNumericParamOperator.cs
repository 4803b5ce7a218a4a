using System;
using System.Text;
using System.Globalization;
using System.IO;

namespace GARSALIX.Components.PDF4NET.Graphics
{
	///<summary>
	/// A PDF drawing operator with numbers parameters
	///</summary>
	public class PDFNumericParamOperator : PDFGraphicOperator
	{
		private double[] parameters;


		/// <summary>
		/// Initializes a new instance of <see cref="PDFNumericParamOperator"/> class.
		/// </summary>
		public PDFNumericParamOperator() : base() { }

		public PDFNumericParamOperator(string name) : base(name) { }


		/// <summary>
		/// Gets or sets array of operator's numeric parameters.
		/// </summary>
		public double[] Parameters
		{
			get
			{
				return this.parameters;
			}
			set
			{
				this.parameters = value;
			}
		}


        internal override void WriteOperator(Stream stream)
        {
			for (int index = 0; index < this.parameters.Length; index++)
			{
				// Uses the invariant culture so the decimal separator is always '.', with at most
				// nine fraction digits. For example, 1.5 is written as "1.5" and 2.0 as "2".
				string result = this.parameters[index].ToString("0.#########", CultureInfo.InvariantCulture);
				byte[] encoded = System.Text.Encoding.ASCII.GetBytes(result + " ");
				stream.Write(encoded, 0, encoded.Length);
			}

            base.WriteOperator(stream);
        }


		///<summary>
		/// Returns a <see cref="System.String"/> that represents PDFNumericParamOperator.
		///</summary>
		///<returns>Returns a <see cref="System.String"/> that represents PDFNumericParamOperator.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder();

			for (int index = 0; index < this.parameters.Length; index++)
			{
				// Shows one fewer fraction digit than WriteOperator, so ToString can differ from
				// the written bytes in the ninth decimal.
				result.AppendFormat(CultureInfo.InvariantCulture, "{0:0.########} ", this.parameters[index]);
			}

			result.Append(Name);

			return result.ToString();
		}
	}
}
