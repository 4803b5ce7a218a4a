using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.PDFA;

namespace App.Forms
{
	/// <summary>
	/// Collects PDF/A validation errors; the list starts empty.
	/// </summary>
	class ValidationState
	{
		private List<PDFAValidationError> pda_errors;
		private bool _generate_2DError;		
		private bool multipleRows;

		internal ValidationState()
		{
			pda_errors = new List<PDFAValidationError>();
		}

	
	}
}
