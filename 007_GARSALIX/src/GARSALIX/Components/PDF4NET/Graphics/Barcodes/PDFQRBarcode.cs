using QRCharacterSet = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRCharacterSet;
using QRErrorCorrectionLevel = GARSALIX.Components.PDFView4NET.Graphics.Barcodes.QRErrorCorrectionLevel;
namespace GARSALIX.Components.PDF4NET.Graphics.Barcodes 
{
    /// <summary>
    /// Represents a PDF QR barcode.</summary>
	public class PDFQRBarcode : PDFBidimensionalBarcode 
	{
		private BarcodeInternals.QrCodeWriter encoder;
		private BarcodeInternals.CellMatrix matrix;
		private QRErrorCorrectionLevel errorCorrectionLevel;
		private QRCharacterSet characterSet;

        /// <summary>
        /// Initializes a new instance of the PDFQRBarcode class.</summary>
        public PDFQRBarcode()
            : base()
		{
			errorCorrectionLevel = QRErrorCorrectionLevel.L;
			characterSet = QRCharacterSet.ISO8859_1;
			// Data starts as a single space, not null as in the base class.
			data = " ";
			encoder = new BarcodeInternals.QrCodeWriter();
		}

		/// <summary>
		/// Gets or sets the error correction level.</summary>
		public QRErrorCorrectionLevel ErrorCorrectionLevel 
		{
			get 
			{
				return errorCorrectionLevel;
			}
			set 
			{
				errorCorrectionLevel = value;
			}
		}

		/// <summary>
		/// Gets or sets the character set.</summary>
		public QRCharacterSet CharacterSet 
		{
			get 
			{
				return characterSet;
			}
			set 
			{
				characterSet = value;
			}
		}
		
		/// <summary>
		/// Gets the actual height.</summary>
		/// <returns>
        /// Returns the actual height.</returns>
		protected override double GetActualHeight() 
		{
			// The matrix is rebuilt on each call, so reading Size encodes twice. Changing data or
			// the level between calls changes the result.
			if(alternateData != null)
				matrix = encoder.Encode(alternateData, errorCorrectionLevel);
			else
				matrix = encoder.Encode(Data, errorCorrectionLevel, characterSet);

			// Each module is an xDimension square, so both sides scale by xDimension; yDimension
			// is not used.
			return xDimension * matrix.Height();
		}
		
		/// <summary>
		/// Gets the actual width.</summary>
		/// <returns>
        /// Returns the actual width.</returns>
		protected override double GetActualWidth() 
		{
			if(alternateData != null)
				matrix = encoder.Encode(alternateData, errorCorrectionLevel);
			else
				matrix = encoder.Encode(Data, errorCorrectionLevel, characterSet);

			return xDimension * matrix.Width();
		}
		
		/// <summary>
        /// Renders the barcode.</summary>
		protected internal override void Render() 
		{
			if(alternateData != null)
				matrix = encoder.Encode(alternateData, errorCorrectionLevel);
			else
				matrix = encoder.Encode(Data, errorCorrectionLevel, characterSet);

			sbyte[][] barCodeModules = matrix.Cells();
			
			// The background is painted first so modules land on top of it. With a null backColor
			// the unset modules stay transparent.
			if(backColor != null) 
			{
				Renderer.FillRectangle(left, top, matrix.Width() * xDimension, matrix.Height() * xDimension, backColor);
			}

			for(int y = 0; y < barCodeModules.Length; y++) 
			{
				for(int x = 0; x < barCodeModules[y].Length; x++) 
				{
					// Only modules equal to 0 are painted with barColor; all other values show the
					// background.
					if(barCodeModules[y][x] == 0) 
					{
						Renderer.FillRectangle(left + x * xDimension, top + y * xDimension, xDimension, xDimension, barColor);
					}
				}
			}
		}
	}
}
