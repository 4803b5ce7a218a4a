using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
	/// <summary>
	/// Represents the base class for the viewing destination in a PDF document.
	/// </summary>
	public abstract class PDFDestination
	{

		private PDFArray rawDestination;


		/// <summary>
		/// Initializes a new instance of the PDFDestination class.
		/// </summary>
		public PDFDestination()
		{
			this.rawDestination = new PDFArray();
			this.rawDestination.Add(new PDFNull());
			this.rawDestination.Add(new PDFName("/XYZ"));
			this.rawDestination.Add(new PDFNumber(0d));
			this.rawDestination.Add(new PDFNumber(792d));
			this.rawDestination.Add(new PDFNumber(1d));
		}

		/// <summary>
		/// Gets or sets the raw destination object.
		/// </summary>
		internal PDFArray RawDestination
		{
            get
            {
                return this.rawDestination;
            }
            set
            {
                this.rawDestination = value;
            }
		}

		/// <summary>
		/// Gets the current destination.
		/// </summary>
		public PDFArray Destination
		{
			get
			{
				return this.rawDestination;
			}
		}
	}
}
