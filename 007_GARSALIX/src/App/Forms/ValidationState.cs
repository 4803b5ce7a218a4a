/*
 * Collects PDF/A violations for a document. Validate clears the shared error list and adds an
 * encryption error when a security manager is present and was not imported. It then walks the
 * object graph from the document's dictionary. CheckObject recurses through indirect objects,
 * arrays and dictionary values, testing each dictionary against the rules for the chosen format.
 * AddError keeps one entry per distinct message, so a rule broken many times still yields a single
 * error.
 */
using System.Collections.Generic;
using GARSALIX.Components.PDF4NET.PDFA;

namespace App.Forms
{
	class ValidationState
	{
		/// <summary>
		/// Reused across calls: Validate clears and returns this same list, so a list a caller got
		/// from an earlier call is emptied and refilled by the next one.
		/// </summary>
		private List<PDFAValidationError> pda_errors;
		private bool _generate_2DError;		
		private bool multipleRows;

		internal ValidationState()
		{
			pda_errors = new List<PDFAValidationError>();
		}

		/// <summary>
		/// Checks the objects that the document's catalog reaches against the PDF/A rules for
		/// the format: no encryption, no JavaScript, no launch actions, no LZW compression,
		/// embedded files only in PDF/A-3, and no transparency in PDF/A-1. One error is given
		/// for each rule that is broken.
		/// </summary>
		internal List<PDFAValidationError> Validate(GARSALIX.Components.PDF4NET.PDFDocument document, GARSALIX.Components.PDF4NET.PDFDocumentSaveFormat format)
		{
			pda_errors.Clear();
			if (document.SecurityManager != null && !document.SecurityManager.IsImported)
				AddError("Encryption is not allowed in PDF/A documents.");
			// The visited map is new for each run, so objects checked in an earlier run are
			// checked again.
			CheckObject(document.Dictionary, format, new Dictionary<object, bool>());
			return pda_errors;
		}

		/// <summary>
		/// Returns at once for null or already visited items, so shared and cyclic references are
		/// neither checked twice nor looped over. An indirect object is replaced by its dictionary,
		/// and each item of an array is checked. Any item that is not a dictionary stops there.
		/// </summary>
		private void CheckObject(GARSALIX.Components.PDF4NET.Cos.PDFObject item, GARSALIX.Components.PDF4NET.PDFDocumentSaveFormat format, Dictionary<object, bool> visited)
		{
			if (item == null || visited.ContainsKey(item))
				return;
			visited[item] = true;
			GARSALIX.Components.PDF4NET.Cos.PDFCosObject cosObject = item as GARSALIX.Components.PDF4NET.Cos.PDFCosObject;
			if (cosObject != null)
			{
				CheckObject(cosObject.Dictionary, format, visited);
				return;
			}
			GARSALIX.Components.PDF4NET.Cos.PDFArray array = item as GARSALIX.Components.PDF4NET.Cos.PDFArray;
			for (int i = 0; array != null && i < array.Length; i++)
				CheckObject(array[i], format, visited);
			GARSALIX.Components.PDF4NET.Cos.PDFDictionary dictionary = item as GARSALIX.Components.PDF4NET.Cos.PDFDictionary;
			if (dictionary == null)
				return;

			// Only PDFA1b counts as PDF/A-1 here, so the transparency tests below run for that
			// format alone.
			bool isPDFA1 = format == GARSALIX.Components.PDF4NET.PDFDocumentSaveFormat.PDFA1b;
			string action = dictionary.GetText("/S", "");
			if (action == "/JavaScript" || dictionary["/JavaScript"] != null || dictionary["/JS"] != null)
				AddError("JavaScript is not allowed in PDF/A documents.");
			if (action == "/Launch")
				AddError("Launch actions are not allowed in PDF/A documents.");
			// Example: a dictionary with /EmbeddedFiles under PDFA1b gives this error; under
			// PDFA3b or PDFA3u it passes.
			if (dictionary["/EmbeddedFiles"] != null && format != GARSALIX.Components.PDF4NET.PDFDocumentSaveFormat.PDFA3b &&
				format != GARSALIX.Components.PDF4NET.PDFDocumentSaveFormat.PDFA3u)
				AddError("Embedded files are allowed in PDF/A-3 documents only.");
			GARSALIX.Components.PDF4NET.Cos.PDFObject filter = dictionary["/Filter"];
			// The filter may be one name or an array of names. The array's ToString lists every
			// item, so Contains finds /LZWDecode in either form.
			if (filter != null && filter.ToString().Contains("/LZWDecode"))
				AddError("LZW compression is not allowed in PDF/A documents.");
			if (isPDFA1)
			{
				// The defaults make a missing key count as no soft mask and normal blending.
				// Example: /CA 0.5 gives 0.5 < 1, and /BM /Multiply is neither /Normal nor
				// /Compatible; either one reports transparency.
				string softMask = dictionary.GetText("/SMask", "/None");
				string blendMode = dictionary.GetText("/BM", "/Normal");
				if (softMask != "/None" || dictionary.GetDouble("/CA", 1) < 1 || dictionary.GetDouble("/ca", 1) < 1 ||
					(blendMode != "/Normal" && blendMode != "/Compatible") || action == "/Transparency")
					AddError("Transparency is not allowed in PDF/A-1 documents.");
			}

			// Parent links are not followed, so the walk moves through child entries only.
			foreach (string key in dictionary.Keys)
				if (key != "/Parent")
					CheckObject(dictionary[key], format, visited);
		}

		/// <summary>
		/// Scans linearly for the same description and drops a repeat, so each message appears at
		/// most once per run.
		/// </summary>
		private void AddError(string description)
		{
			foreach (PDFAValidationError error in pda_errors)
				if (error.Description == description)
					return;
			pda_errors.Add(new PDFAValidationError(description));
		}

	
	}
}
