using System;

using GARSALIX.Components.PDF4NET.Cos;

namespace GARSALIX.Components.PDF4NET
{
    /// <summary>
    /// Represents a destination in an remote PDF document.
    /// </summary>
    public class PDFRemotePageDestination : PDFDirectDestination
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PDFRemotePageDestination"/> class.
        /// </summary>
        public PDFRemotePageDestination()
            : base()
        {
        }

        internal PDFRemotePageDestination(PDFArray rawDestination)
            : base()
        {
            this.RawDestination = rawDestination;
        }

        /// <summary>
        /// Gets or sets the page index of this PDF page
        /// </summary>
        /// <value>The page index.</value>
        public int PageNumber
        {
            get
            {
                // Slot 0 of the destination array holds the page index; when it is missing or not
                // a number, reading it throws.
                PDFNumber number = RawDestination.GetItem(0) as PDFNumber;
                return (int)number.Value;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("PageNumber", "PageNumber cannot be less than 0.");

                PDFNumber number = RawDestination.GetItem(0) as PDFNumber;

                // A missing or non-numeric slot 0 is replaced with a new number instead of
                // failing.
                if (number == null)
                {
                    number = new PDFNumber();
                    RawDestination[0] = number;
                }

                number.Value = value;
            }
        }
    }
}
