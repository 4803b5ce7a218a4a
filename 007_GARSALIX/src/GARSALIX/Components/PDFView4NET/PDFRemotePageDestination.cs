/*
 * Exposes the page number held in the first element of a PDF destination array, reading it as a
 * number and creating that number entry when it is missing.
 */
using GARSALIX.Components.PDFEngine.PDFObjects;
using System;

namespace GARSALIX.Components.PDFView4NET
{
    public class PDFRemotePageDestination : PDFDirectDestination
	{
		public PDFRemotePageDestination()
		{
		}

        internal PDFRemotePageDestination(PdfArray baseObject)
        {
            this.SetDestinationArray(baseObject);
        }       

        public int PageNumber
        {
            get
            {
                PdfNumber rdLong = this.GetDestinationArray()[0] as PdfNumber;
                return (int)rdLong.Value;
            }
            set
            {
                // Zero is accepted and only negative values throw. When slot 0 holds no PdfNumber,
                // a new one is stored there before the value is set, replacing whatever object was
                // in that slot.
                if (value < 0) throw new ArgumentOutOfRangeException("PageNumber", value, "PageNumber cannot be less than 0.");
                PdfNumber rdLong = this.GetDestinationArray()[0] as PdfNumber;
                if (rdLong == null)
                {
                    rdLong = new PdfNumber();
                    this.GetDestinationArray()[0] = rdLong;
                }
                rdLong.Value = value;
            }
        }
	}
}
