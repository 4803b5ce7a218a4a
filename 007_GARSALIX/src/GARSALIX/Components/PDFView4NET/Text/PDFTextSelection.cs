using System;
using System.Collections.Generic;
using System.Text;

namespace GARSALIX.Components.PDFView4NET.Text
{
	/// <summary>
	/// Represents the current text selection.
	/// </summary>
	public class PDFTextSelection
	{
		#region Private Variables
		private PDFPage page;
		private PDFTextRunSelectionCollection selectedTextRuns;
		private string text;
		#endregion

		#region Constructors
		internal PDFTextSelection(List<PDFTextRunSelection> selectedTextRuns, PDFPage page)
		{
			this.selectedTextRuns = new PDFTextRunSelectionCollection(selectedTextRuns);
			this.page = page;
			// The text is extracted once at construction; the page must be set before Extract
			// runs.
			this.text = Extract();
		}
		#endregion

		#region Internal Properties

		internal PDFPage Page
		{
			get { return page; }
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Gets an array of PDFTextRunSelection objects representing the collection of PDFTextRun objects selected.
		/// </summary>
		public PDFTextRunSelectionCollection SelectedTextRuns
		{
			get { return selectedTextRuns; }
		}

		/// <summary>
		/// Gets the text in the text selection.
		/// </summary>
		public string Text
		{
			get { return text; }
		}
		#endregion

		#region Internal Methods

		private string Extract()
		{
			StringBuilder sb = new StringBuilder();
			PDFMatrix lastTextMatrix = null;
			double lastTextRunWidth = 0;
			double[] cropBox = page.GetCropBoxValues();
			int rotation = (int)page.Rotation;
			PDFMatrix pageRotation = new PDFMatrix();
			ViewerRendering.PageGeometry.ApplyPageRotation(cropBox[0], cropBox[1], cropBox[2], cropBox[3], rotation, pageRotation);
			// A copy of the page rotation matrix: the runs are compared in the rotated view, as
			// the page's ExtractText compares them.
			PDFMatrix invPageRotation = new PDFMatrix(pageRotation);

			for (int i = 0; i < selectedTextRuns.Count; i++)
			{
				if (lastTextMatrix != null)
				{
					PDFMatrix temp1 = new PDFMatrix(invPageRotation);
					temp1.Multiply(lastTextMatrix);

					PDFMatrix temp2 = new PDFMatrix(invPageRotation);
					temp2.Multiply(SelectedTextRuns[i].TextRun.TextMatrix);

					// A vertical jump of more than 0.9 times the font size starts a new line.
					// Otherwise, a horizontal gap of more than 0.25 times the scaled font size
					// from where the previous run ended adds a space.
					if (Math.Abs(temp1.TY - temp2.TY) > Math.Abs(0.9 * SelectedTextRuns[i].TextRun.FontSize))
						sb.Append(Environment.NewLine);
					else if (Math.Abs(temp2.TX - (temp1.TX + lastTextRunWidth)) > 0.25 * SelectedTextRuns[i].TextRun.ScaledFontSize)
						sb.Append(" ");
				}
				sb.Append(SelectedTextRuns[i].ToString());
				lastTextMatrix = SelectedTextRuns[i].TextRun.TextMatrix;
				// The run's advance, as ExtractText takes it: the source run's box lies along the
				// run, while the PDFTextRun box is turned to the page axes.
				lastTextRunWidth = SelectedTextRuns[i].TextRun.GetSourceRun().Bounds.Width;
			}
			return sb.ToString();
		}

		#endregion
	}
}
