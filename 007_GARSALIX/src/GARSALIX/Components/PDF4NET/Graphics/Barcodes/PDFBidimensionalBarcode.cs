using System.Text;

namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes 
{
	/// <summary>
	/// Represents an abstract PDF bidimensional barcode.</summary>
	public abstract class PDFBidimensionalBarcode : PDFBarcode 
	{
		protected byte[] alternateData;

		/// <summary>
        /// Initializes a new instance of the PDFBidimensionalBarcode class.</summary>
		public PDFBidimensionalBarcode() 
		{
			// data starts null, so GetData returns null until Data or AlternateData is set.
			data = null;
			xDimension = 0.864F;
			yDimension = 9;
		}

		/// <summary>
		/// Gets or sets the string content of barcode through a byte array.</summary>
		public byte[] AlternateData 
		{
			get 
			{
				return alternateData;
			}
			set 
			{
				alternateData = value;
			}
		}

		/// <summary>
		/// Gets the list of all byte that represents the data.
		/// </summary>
		/// <returns>
        /// Returns the list of byte.</returns>
		protected byte[] GetData() 
		{
			// AlternateData takes precedence when both are set.
			if(alternateData != null)
				return alternateData;

			if(data != null)
				return System.Text.Encoding.GetEncoding(1252).GetBytes(data);

			return null;
		}

		/// <summary>
		/// Validates the data content.
		/// </summary>
		/// <returns>
		/// Returns a value indicating whether the data is valid or not.
		/// </returns>
		/// <param name="rawData">
        /// The raw data to validate.</param>
		protected internal override bool ValidateData(string rawData) 
		{
			// Any string is accepted, so the Data setter never throws here.
			return true;
		}
	}
}
