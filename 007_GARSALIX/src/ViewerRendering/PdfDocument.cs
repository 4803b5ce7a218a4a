namespace ViewerRendering
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Drawing.Printing;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using GARSALIX.Components.PDFEngine.PDFObjects;
	using GARSALIX.Components.PDFView4NET;
	using GARSALIX.Components.PDFView4NET.Printing;
	using PdfCore;
	using TextLayout;
	using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

	/// <summary>
	/// Рендерер, позволяющий выводить документ на печать
	/// </summary>

	internal class PdfDocument : IDisposable
	{
		private bool passwordRequested;
		internal event EventHandler<PasswordRequestEventArgs> PasswordRequired;
		private Stream fileStream;
		private bool useRawPageContent;
		private string fileName;
		private bool compressStreams;
		private bool linearize;
		private bool repairDamaged;
		private bool isLicensed;
		private PdfCore.PdfDocument pdfFile;
		private Hashtable resourceCache;
		private int renderingPage;
		private PdfPage[] pages;
		// printing parameters
		private int printIndex;
		private Dictionary<int, int> pageIndexes = new Dictionary<int, int>();
		private int lastPageIndex = -1;
		private int[] printPages;

		internal PdfDocument()
		{
			passwordRequested = false;

		}


		/// <summary>
		/// creates PDFRenderer object
		/// </summary>
		/// <param name="document">doc</param>
		/// <param name="sourceName">filename</param>
		/// <param name="stream">file stream</param>
		internal PdfDocument(PdfCore.PdfDocument document, String sourceName, Stream stream)
		{
			passwordRequested = false;

			pdfFile = document;
			pages = new PdfPage[document.PageCount];
			resourceCache = new Hashtable();
			fileName = sourceName;
			fileStream = stream;

			isLicensed = false;

			resolution = 600;
		}

		/// <summary>
		/// Loads a PDF document from a stream
		/// </summary>
		/// <param name="sourceName">source name</param>
		/// <param name="stream">the source of the document</param>
		/// <param name="data">the PDF document contents</param>
		/// <returns>loaded render</returns>
		internal PdfDocument Open(String sourceName, Stream stream, byte[] data)
		{
			PdfCore.PdfDocument doc = new PdfCore.PdfDocument();
			doc.PasswordRequired += new EventHandler<PasswordRequestEventArgs>(OnPasswordRequired);

			bool parseDocSuccess = doc.Parse(stream, data);

			doc.PasswordRequired -= new EventHandler<PasswordRequestEventArgs>(OnPasswordRequired);

			if (parseDocSuccess)
			{
				doc.StripUnusedEntries(false, this.compressStreams, this.repairDamaged, this.linearize);

				PdfDocument renderer = new PdfDocument(doc, sourceName, stream);

				return renderer;
			}

			if (passwordRequested)
			{
				passwordRequested = false;

				return null;
			}

			return null;
		}


		/// <summary>
		/// Without a subscriber the request is cancelled at once, so parsing fails instead of
		/// waiting for a password.
		/// </summary>
		internal void OnPasswordRequired(Object sender, PasswordRequestEventArgs e)
		{
			if (PasswordRequired != null)
			{
				passwordRequested = true;
				PasswordRequired(this, e);
			}
			else
			{
				passwordRequested = false;
				e.Cancel = true;
			}
		}


		internal bool UseRawPageContent
		{
			set
			{
				useRawPageContent = value;
			}
		}


		internal string FileName
		{
			set
			{
				fileName = value;
			}
		}


		internal bool CompressStreams
		{
			set
			{
				compressStreams = value;
			}
		}


		internal bool Linearize
		{
			set
			{
				linearize = value;
			}
		}


		internal bool RepairDamaged
		{
			set
			{
				repairDamaged = value;
			}
		}


		internal bool IsLicensed
		{
			get
			{
				return isLicensed;
			}
		}


		internal PdfCore.PdfDocument PdfFile
		{
			get
			{
				return pdfFile;
			}
		}


		internal Hashtable ResourceCache
		{
			get
			{
				return resourceCache;
			}
		}


		internal List<TextRun> ExtractTextRuns(int pageNumber)
		{
			if (pages[pageNumber] == null)
			{
				PdfStreamObject page = pdfFile.GetPage(pageNumber);
				pages[pageNumber] = new PdfPage(page.GetDictionary());
			}

			return pages[pageNumber].ExtractTextRuns(resourceCache);
		}

		/// <summary>
		/// Method extracts text from the specified page
		/// </summary>
		/// <param name="pageNumber">page number</param>
		/// <returns>text from the page</returns>
		internal String ExtractText(int pageNumber)
		{
			StringBuilder sbtext = new StringBuilder();

			PDFMatrix lastTextMatrix = null;
			double lastWidth = 0;
			List<TextRun> textRuns = ExtractTextRuns(pageNumber);

			PDFMatrix pageMatrix = new PDFMatrix();

			double[] cropBox = pages[pageNumber].CropBox;
			// Positions are compared after the page rotation is applied, so lines on rotated pages
			// are detected along the reading direction.
			PageGeometry.ApplyPageRotation(cropBox[0], cropBox[1], cropBox[2], cropBox[3], pages[pageNumber].GetRotation(), pageMatrix);

			for (int i = 0; i < textRuns.Count; i++)
			{
				// calculate next run position in page coordinates

				if (lastTextMatrix != null)
				{
					PDFMatrix t1 = new PDFMatrix(pageMatrix);
					t1.Multiply(lastTextMatrix);
					PDFMatrix t2 = new PDFMatrix(pageMatrix);
					t2.Multiply(textRuns[i].TextMatrix);

					if (Math.Abs(t1.TY - t2.TY) > Math.Abs((double)0.9f * textRuns[i].FontSize)) sbtext.Append(Environment.NewLine); // next line
					else if (Math.Abs(t2.TX - (t1.TX + lastWidth)) > 0.2 * textRuns[i].ScaledFontSize) sbtext.Append(" ");
				}

				sbtext.Append(textRuns[i].Text);

				lastTextMatrix = textRuns[i].TextMatrix;
				lastWidth = textRuns[i].Bounds.Width;
			}

			return sbtext.ToString();
		}


		/// <summary>
		/// Method searches text spans for the specified string
		/// </summary>
		/// <param name="pageNumber">page number</param>
		/// <param name="text">text to find</param>
		/// <returns>array of found text regions</returns>
		internal List<TextRunSet> SearchText(int pageNumber, String text)
		{
			List<TextRun> textRuns = ExtractTextRuns(pageNumber);
			return SearchText(textRuns, pageNumber, text);
		}


		/// <summary>
		/// Method searches text spans for the specified string
		/// </summary>
		/// <param name="textRuns">list of found text regions</param>
		/// <param name="pageNumber">page number</param>
		/// <param name="text">text to find</param>
		/// <returns>array of found text regions</returns>
		internal List<TextRunSet> SearchText(List<TextRun> textRuns, int pageNumber, String text)
		{
			text = text.ToLower();

			List<TextRunSet> matches = FindMatches(text, pageNumber, textRuns);
			BuildMatchRuns(matches, textRuns, text);

			return matches;
		}


		/// <summary>
		/// Returns one TextRunSet per match. Start is the index of the first run, and End is, in
		/// spite of its name, the character offset of the match inside that run. Runs are compared
		/// after normalizing and lower-casing, and the query has both dash variants mapped to '-'.
		/// </summary>
		private List<TextRunSet> FindMatches(String text, int pageNumber, List<TextRun> textRuns)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new List<TextRunSet>();
			}
			List<TextRunSet> bounds = new List<TextRunSet>();

			text = text.Replace('\u0096', '-');
			text = text.Replace('–', '-');

			PDFMatrix lastTextMatrix = null;
			double lastWidth = 0;

			PDFMatrix pageMatrix = new PDFMatrix();
			double[] cropBox = pages[pageNumber].CropBox;
			PageGeometry.ApplyPageRotation(cropBox[0], cropBox[1], cropBox[2], cropBox[3], pages[pageNumber].GetRotation(), pageMatrix);

			int si = 0;
			TextRunSet pt = null;

			for (int i = 0; i < textRuns.Count; i++)
			{
				bool br = false;

				if (lastTextMatrix != null)
				{
					PDFMatrix t1 = new PDFMatrix(pageMatrix);
					t1.Multiply(lastTextMatrix);
					PDFMatrix t2 = new PDFMatrix(pageMatrix);
					t2.Multiply(textRuns[i].TextMatrix);

					// These are the same line and word break tests as in ExtractText, except the
					// word gap threshold is 0.25 of the scaled font size.
					if (Math.Abs(t1.TY - t2.TY) > Math.Abs((double)0.9f * textRuns[i].FontSize)) br = true; // next line
					else if (Math.Abs(t2.TX - (t1.TX + lastWidth)) > Math.Abs(0.25 * textRuns[i].ScaledFontSize)) br = true;
				}

				// At a run break the query must have whitespace at the same point. Whitespace
				// there is skipped and the match goes on into the next run. Without it any partial
				// match is dropped and the search starts over.
				if (br)
				{
					bool ws = false;
					while (si < text.Length && (text[si] == ' ' || text[si] == '\r' || text[si] == '\n' || text[si] == '\t'))
					{
						si++;
						ws = true;
					}

					if (!ws)
					{
						pt = null;
						si = 0;
					}
					// The break stood for the whitespace that ends the query: the match is complete.
					else if (si == text.Length)
					{
						if (pt != null) bounds.Add(pt);
						pt = null;
						si = 0;
					}
				}

				if (si < text.Length)
				{
					String runText = textRuns[i].GetNormalizedText().ToLower();
					for (int runPos = 0; runPos < runText.Length; runPos++)
					{
						if (runText[runPos] == text[si])
						{
							if (pt == null)
							{
								pt = new TextRunSet();
								pt.Start = i;
								pt.End = runPos;
							}

							bool fi = true;
							// Compares as much of the query as this run still holds. A query
							// longer than the rest of the run is continued in the next run through
							// si.
							int actualN = Math.Min(runText.Length - runPos, text.Length - si);

							for (int j = 0; j < actualN; j++)
							{
								if (runText[runPos + j] != text[si + j])
								{
									fi = false;
									pt = null;
									si = 0;

									break;
								}
							}

							if (fi)
							{
								runPos = runPos + actualN - 1;

								// The whole rest of the query fit in this run, so the match is
								// complete. The state is reset so later matches are found too, and
								// matches never overlap.
								if (actualN == text.Length - si)
								{
									bounds.Add(pt);
									pt = null;
									si = 0;
								}
								else si = si + actualN;
							}

						}
						else
						{
							// After a failed partial match the current character is checked again
							// as the possible first character of a new match.
							if (pt != null) runPos--;

							si = 0;
							pt = null;
						}
					}
				}

				lastTextMatrix = textRuns[i].TextMatrix;
				lastWidth = textRuns[i].Bounds.Width;
			}

			return bounds;

		}



		/// <summary>
		/// Turns each match into run slices. It starts at End inside the Start run and takes slices
		/// until the query length is used up. When a slice is not found in the remaining query, it
		/// is shortened one character at a time until it is.
		/// </summary>
		private void BuildMatchRuns(List<TextRunSet> matches, List<TextRun> textRuns, String text)
		{
			for (int i = 0; i < matches.Count; i++)
			{
				int ns = text.Length;
				String st = text.ToLower();
				int runStart = matches[i].End;

				for (int j = matches[i].Start; j < textRuns.Count; j++)
				{
					TextRun tr = textRuns[j].Slice(runStart, ns);

					if (tr != null)
					{
						int ji1 = st.IndexOf(tr.Text.ToLower());

						if (ji1 == -1)
						{
							String newTr = tr.Text.ToLower();
							while (ji1 == -1 && newTr.Length > 0)
							{
								newTr = newTr.Substring(0, newTr.Length - 1);
								ji1 = st.IndexOf(newTr);
							}

							if (newTr.Length > 0)
							{
								ns = newTr.Length;
								tr = textRuns[j].Slice(runStart, ns);
							}
						}
						st = st.Substring(ji1 + tr.Text.Length);


						tr.SourceRunIndex = j;
						matches[i].TextRuns.Add(tr);
					}

					// The characters this run supplied come off the remainder. Later runs are
					// sliced from their start.
					ns -= textRuns[j].Text.Length - runStart;
					runStart = 0;

					if (ns <= 0 || st.Trim().Length == 0)
					{
						break;
					}
				}
			}

		}

		/// <summary>
		/// Method gets page size in inches
		/// </summary>
		/// <param name="pageNumber">page number (base 0)</param>
		/// <param name="dpi">rendering resolution (DPI)</param>
		/// <returns>page dimensions</returns>
		internal PDFSize GetPageSizeAtDpi(int pageNumber, double dpi)
		{
			// Rounds to the nearest whole pixel. A 612x792 point page at 150 DPI gives 1275x1650.
			PDFSize pageSize = GetPageSize(pageNumber);

			return new PDFSize((int)(pageSize.Width * dpi / 72 + 0.5), (int)(pageSize.Height * dpi / 72 + 0.5));
		}


		/// <summary>
		/// Method gets cached page or parses specified page.
		/// </summary>
		/// <param name="pageNumber">the page to get</param>
		/// <returns>cached page</returns>
		internal PdfPage GetOrLoadPage(int pageNumber)
		{
			if (pages[pageNumber] == null)
			{
				PdfStreamObject page = pdfFile.GetPage(pageNumber);
				pages[pageNumber] = new PdfPage(page.GetDictionary());
			}
			return pages[pageNumber];
		}

		/// <summary>
		/// Method inserts a new PDF page into the current page collection.
		/// </summary>
		/// <param name="position">the position of page insertion.</param>
		/// <param name="page">the page to insert</param>
		internal void InsertPage(int position, PdfStreamObject page)
		{
			// Cached pages at or after position move up by one, and the new page fills the gap.
			int offset = 0;

			PdfPage[] newPages = new PdfPage[pages.Length + 1];

			for (int i = 0; i < pages.Length; i++)
			{
				if (i == position) offset = 1;
				newPages[i + offset] = pages[i];
			}

			newPages[position] = new PdfPage(page.GetDictionary());

			pages = newPages;
		}

		/// <summary>
		/// Method deletes PDF page from the current page collection.
		/// </summary>
		/// <param name="pageNumber">the page number (base 0)</param>
		internal void RemovePage(int pageNumber)
		{
			int offset = 0;
			PdfPage[] newPages = new PdfPage[pages.Length - 1];
			for (int i = 0; i < pages.Length; i++) if (i != pageNumber) newPages[i - offset] = pages[i];
				else offset = 1;
			pages = newPages;
		}

		/// <summary>
		/// Method moves PDF page in the pages collection to another position
		/// </summary>
		/// <param name="pageNumber">the page to be moved (base 0)</param>
		/// <param name="positions">the number of positions to move</param>
		internal void MovePage(int pageNumber, int positions)
		{
			// A move that would leave the array, or a zero move, is ignored. The pages in between
			// shift by one toward the old slot. Moving index 1 by +2 in A B C D gives A C D B.
			if (pageNumber + positions >= pages.Length || pageNumber + positions < 0 || positions == 0) return;

			if (positions > 0)
			{
				PdfPage tmp = pages[pageNumber];
				for (int i = pageNumber; i < pageNumber + positions; i++)
				{
					pages[i] = pages[i + 1];
				}
				pages[pageNumber + positions] = tmp;
			}

			else
			{
				PdfPage tmp = pages[pageNumber];
				for (int i = pageNumber; i > pageNumber + positions; i--)
				{
					pages[i] = pages[i - 1];
				}
				pages[pageNumber + positions] = tmp;
			}

		}


		/// <summary>
		/// Drops the cached page of that index (and its metafile), so the next use reads it again
		/// from the page dictionary. An index outside the pages, such as -1, does nothing.
		/// The page's objects are read from the file first, so a copy of its dictionary holds them.
		/// </summary>
		internal void RefreshPage(int pageNumber)
		{
			if (pageNumber >= 0 && pageNumber < pdfFile.PageCount) pdfFile.GetPage(pageNumber);
			if (pageNumber < 0 || pageNumber >= pages.Length || pages[pageNumber] == null) return;
			if (pages[pageNumber].GetMetafile() != null) pages[pageNumber].GetMetafile().Dispose();
			pages[pageNumber] = null;
		}

		/// <summary>
		/// With clear set, empties the shared resource cache, so a drawing or conversion that
		/// follows loads fonts, images and forms again from the current objects.
		/// </summary>
		internal void InitializeDocumentCache(bool clear)
		{
			if (clear) resourceCache.Clear();
		}


		private void OnPageRenderingError(Object sender, PageRenderingEventArgs e)
		{
			if (PageRenderingError != null)
			{
				e.PageNumber = renderingPage;
				PageRenderingError(this, e);
			}
		}


		/// <summary>
		/// Method renders the specified page on the given <see cref="System.Drawing.Graphics">canvas</see>
		/// </summary>
		/// <param name="pageNumber">page to render</param>
		/// <param name="canvas">canvas</param>
		internal void RenderPageMetafile(int pageNumber, Graphics canvas)
		{
			// Replaces the page's cached metafile, disposing the old one, with a new EMF+ dual
			// recording made against the canvas device context. The HDC is held until the end and
			// released last.
			renderingPage = pageNumber;
			GetOrLoadPage(pageNumber);

			PageRenderer rend = new PageRenderer(pages[pageNumber], pdfFile, null, resourceCache);

			double dpiX = canvas.DpiX;
			double dpiY = canvas.DpiY;
			IntPtr hdc = canvas.GetHdc();

			if (pages[pageNumber].GetMetafile() != null)
			{
				pages[pageNumber].GetMetafile().Dispose();
				pages[pageNumber].SetMetafile(null);
			}

			PDFSize size = GetPageSize(pageNumber);
			RectangleF rect = new RectangleF(0, 0, (float)((double)size.Width * dpiX / 72), (float)((double)size.Height * dpiY / 72));
			Metafile mfd = new Metafile(hdc, rect, MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
			Graphics mg1 = Graphics.FromImage(mfd);
			mg1.PageUnit = GraphicsUnit.Point;
			mg1.SmoothingMode = SmoothingMode.AntiAlias;
			mg1.PixelOffsetMode = PixelOffsetMode.Half;
			mg1.Clear(Color.White);
			GraphicsState savedState = null;
			if (!isLicensed)
			{
				savedState = mg1.Save();

			}

			rend.RenderPrintContent(mg1, PDFPrintContent.Page, false, 0);
			RenderPageContent(rend, hdc, dpiX, pageNumber, null);
			if (!isLicensed)
			{
				mg1.Restore(savedState);
				DrawEvaluationNotice(mg1, 10, 10);
			}

			mg1.Dispose();
			pages[pageNumber].SetMetafile(mfd);

			canvas.ReleaseHdc();
		}

		/// <summary>
		/// Method renders the specified page on the given <see cref="System.Drawing.Graphics">canvas</see> via multithreading
		/// </summary>
		/// <param name="renderer">page renderer</param>
		/// <param name="hdc">device context handle of canvas</param>
		/// <param name="dpi">canvas DPI</param>
		/// <param name="pageNumber">page number to render</param>
		/// <param name="annotations">previous page content</param>
		internal void RenderPageContent(PageRenderer renderer, IntPtr hdc, double dpi, int pageNumber, List<PdfDictionary> annotations)
		{
			// A null list renders every annotation on the page. Otherwise only the given
			// annotations are prepared and turned into metafiles, and in that case the renderer
			// must not be null.
			if (annotations == null)
			{
				pages[pageNumber].EnsureAnnotationAppearances(resourceCache);
				if (renderer == null) renderer = new PageRenderer(pages[pageNumber], pdfFile, null, resourceCache);
				renderer.RenderAnnotationMetafiles(hdc, dpi);
			}
			else
			{
				for (int i = 0; i < annotations.Count; i++)
				{
					pages[pageNumber].EnsureAnnotationAppearance(annotations[i], resourceCache);
					renderer.CreateAnnotationMetafile(hdc, dpi, annotations[i]);
				}
			}
		}

		/// <summary>
		/// Method renders the specified page on the given <see cref="System.Drawing.Graphics">canvas</see>
		/// </summary>
		/// <param name="pageNumber">page number to render</param>
		/// <param name="canvas">canvas (<see cref="System.Drawing.Graphics">Graphics</see>)</param>
		/// <param name="offsetX">X offset in pixels or points</param>
		/// <param name="offsetY">Y offset in pixels or points</param>
		/// <param name="inPixels">whether the offset is measured in pixels or points</param>
		/// <param name="content">printPage</param>
		internal void RenderPage(int pageNumber, Graphics canvas, double offsetX, double offsetY, bool inPixels, PDFPrintContent content)
		{
			RenderPageFull(pageNumber, canvas, offsetX, offsetY, inPixels, content, false, false, 0);
		}


		/// <summary>
		/// useRawPageContent chooses the page object taken directly from the file over an extracted
		/// copy. Offsets are given in pixels and converted to points using the canvas DPI. The
		/// canvas transform and unit are restored before the notice is drawn on unlicensed copies.
		/// </summary>
		internal void RenderPageFull(int pageNumber, Graphics canvas, double offsetX, double offsetY, bool inPixels, PDFPrintContent content, bool forPrinting, bool downscaleLargeImages, double penAdjust)
		{
			renderingPage = pageNumber;

			PdfStreamObject page = null;

			if (useRawPageContent)
				page = pdfFile.GetPage(pageNumber);
			else
				page = pdfFile.ExtractPage(pageNumber);

			PdfPage pp = new PdfPage(page.GetDictionary());

			GraphicsState savedState = canvas.Save();

			if (offsetX != 0 || offsetY != 0)
			{
				offsetX = offsetX * 72 / canvas.DpiX;
				offsetY = offsetY * 72 / canvas.DpiY;
				canvas.TranslateTransform((float)offsetX, (float)offsetY);
			}

			GraphicsUnit graphicsUnit = canvas.PageUnit;
			canvas.PageUnit = GraphicsUnit.Point;
			PdfDictionary acroForm = pdfFile.Root.GetDictionary().GetSubDictionary("/AcroForm", null);
			if (acroForm != null) acroForm.GetBool("/NeedAppearances", false);
			PageRenderer renderer = new PageRenderer(pp, pdfFile, acroForm, resourceCache);

			// must remove properties
			PdfDictionary resources = pp.GetPageObject().GetSubDictionary("/Resources", null);
			// /Properties is removed from the page resources before rendering.
			if (resources != null) resources["/Properties"] = null;

			renderer.SubstituteFonts = substituteFonts;
			renderer.PageRenderingError += new EventHandler<PageRenderingEventArgs>(OnPageRenderingError);
			renderer.RenderPrintContentDownscaled(canvas, content, forPrinting, downscaleLargeImages, penAdjust);
			renderer.PageRenderingError -= new EventHandler<PageRenderingEventArgs>(OnPageRenderingError);
			renderer = null;

			canvas.PageUnit = graphicsUnit;
			canvas.Restore(savedState);

			if (!isLicensed) DrawEvaluationNotice(canvas, offsetX, offsetY);
		}

		/// <summary>
		/// Method gets <see cref="System.Drawing.Bitmap">Bitmap</see> of the specified page
		/// </summary>
		/// <param name="pageNumber">page to get</param>
		/// <param name="dpi">resolution(dpi)</param>
		/// <param name="content">what should be printed (page, anotations, form fields)</param>
		/// <param name="forPrinting">whether the page is rendered for printing</param>
		/// <param name="penAdjust">pen width adjustment</param>
		/// <param name="angle">rotation angle</param>
		/// <returns>a new <see cref="System.Drawing.Bitmap">Bitmap</see> object</returns>
		internal Bitmap CreateRotatedBitmap(int pageNumber, double dpi, PDFPrintContent content, bool forPrinting, double penAdjust, int angle)
		{
			// The bitmap is sized from the page size at the given DPI, with width and height
			// swapped for 90 and 270. Its resolution is set to 96 first, so the scale of dpi/96
			// combined with point units maps page points onto pixels. At 300 DPI a Letter page
			// becomes 2550x3300 pixels. The real DPI is set afterwards.
			Bitmap input = null;

			PDFSize size = GetPageSize(pageNumber);

			double width;
			if (angle == 90 || angle == 270)
			{
				width = size.Width; size.Width = size.Height; size.Height = (float)width;
			}

			input = new Bitmap((int)((double)size.Width * dpi / 72 + 0.5), (int)((double)size.Height * dpi / 72 + 0.5), PixelFormat.Format24bppRgb);
			input.SetResolution(96f, 96f);
			Graphics gr = Graphics.FromImage(input);
			gr.ScaleTransform((float)dpi / 96f, (float)dpi / 96f, MatrixOrder.Prepend);
			gr.Clear(Color.White);
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.PageUnit = GraphicsUnit.Point;


			switch (angle)
			{
				// Each rotation adds a translation that brings the rotated content back into the
				// visible bitmap area. 180 is not handled and draws the page upright.
				case 90:
				case -270:
					gr.TranslateTransform(0, (float)size.Height, MatrixOrder.Prepend);
					gr.RotateTransform(270, MatrixOrder.Prepend);
					break;
				case -90:
				case 270:
					gr.TranslateTransform((float)size.Width, 0, MatrixOrder.Prepend);
					gr.RotateTransform(90, MatrixOrder.Prepend);
					break;
				case 180:
				case -180:
					break;
				default: break;
			}


			RenderPageFull(pageNumber, gr, 0, 0, true, content, forPrinting, false, penAdjust);
			gr.Dispose();

			input.SetResolution((float)dpi, (float)dpi);

			return input;
		}


		/// <summary>
		/// Method renders the specified page on the given <see cref="System.Drawing.Graphics">canvas</see>
		/// </summary>
		/// <param name="pageNumber">page number to render</param>
		/// <param name="canvas">canvas (<see cref="System.Drawing.Graphics">Graphics</see>)</param>
		/// <param name="encrypted">whether page is encrypted</param>
		internal void DrawPageDirect(int pageNumber, Graphics canvas, bool encrypted)
		{
			// Encrypted pages are extracted into a throwaway page and their resources are released
			// afterwards. Other pages use the shared cache. Rendering uses a private resource
			// table, not resourceCache.
			PdfPage page = null;
			if (encrypted)
			{
				PdfStreamObject pp = pdfFile.ExtractPage(pageNumber);
				page = new PdfPage(pp.GetDictionary());
			}
			else
			{
				if (pages[pageNumber] == null)
				{
					PdfStreamObject pp = pdfFile.GetPage(pageNumber);
					pages[pageNumber] = new PdfPage(pp.GetDictionary());
				}
				page = pages[pageNumber];
			}

			GraphicsState gs = canvas.Save();
			GraphicsUnit unit = canvas.PageUnit;
			canvas.PageUnit = GraphicsUnit.Point;

			Hashtable ht = new Hashtable();
			PageRenderer renderer = new PageRenderer(page, pdfFile, null, ht);
			renderer.RenderPage(canvas);
			renderer = null;

			if (encrypted) page.GetPageObject().Clear();

			page = null;
			ht.Clear();
			ht = null;

			canvas.PageUnit = unit;
			canvas.Restore(gs);

		}

		/// <summary>
		/// Method gets <see cref="System.Drawing.Bitmap">Bitmap</see> of the specified page
		/// </summary>
		/// <param name="pageNumber">page to get</param>
		/// <param name="dpi">resolution(dpi)</param>
		/// <param name="encrypted">typeOfEncrypt</param>
		/// <returns>a new <see cref="System.Drawing.Bitmap">Bitmap</see> object</returns>
		internal Bitmap CreatePageBitmap(int pageNumber, double dpi, bool encrypted)
		{
			Bitmap input = null;

			PDFSize size = GetPageSizeAtDpi(pageNumber, dpi);
			input = new Bitmap((int)(size.Width), (int)(size.Height), PixelFormat.Format32bppArgb);
			input.SetResolution((float)dpi, (float)dpi);


			Graphics gr = Graphics.FromImage(input);
			gr.Clear(Color.White);
			gr.SmoothingMode = SmoothingMode.AntiAlias;
			gr.PageUnit = GraphicsUnit.Point;

			DrawPageDirect(pageNumber, gr, encrypted);

			gr.Dispose();

			return input;
		}

		private void DrawEvaluationNotice(Graphics canvas, double x, double y)
		{
			Font registrationFont = new Font("Verdana", 16, FontStyle.Bold, GraphicsUnit.Point);

			Version displayVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			String versionString = String.Format("{0}.{1}.{2}.{3}", displayVersion.Major, displayVersion.Minor, displayVersion.Build, displayVersion.Revision);

			canvas.DrawString("PDFView4NET " + versionString + " evaluation version ", registrationFont, Brushes.Red, (float)x, (float)y);
			registrationFont.Dispose();
		}

		/// <summary>
		/// Builds printPages, the sequence of zero-based page indexes that OnPrintPage walks
		/// through. An entry of -1 stands for a blank sheet side. If the list ends up empty, the
		/// job is cancelled before any page is sent.
		/// </summary>
		private void OnBeginPrint(Object sender, PrintEventArgs e)
		{
			printIndex = 0;
			// Settings made without printer settings print on the print document's, the default printer's.
			PrinterSettings printerSettings = printSettings.PrinterSettings ?? ((PrintDocument)sender).PrinterSettings;

			string printRanges = printSettings.PrintRanges;
			if (printRanges == null || printRanges.Length == 0)
			{
				if (printerSettings.PrintRange == PrintRange.AllPages)
				{
					printPages = new int[PageCount];
					for (int i = 0; i < printPages.Length; i++)
						printPages[i] = i;
				}

				if (printerSettings.PrintRange == PrintRange.CurrentPage || printerSettings.PrintRange == PrintRange.Selection)
				{
					printPages = new int[1];
					printPages[0] = 0;
				}

				if (printerSettings.PrintRange == PrintRange.SomePages)
				{
					int fromPage = printerSettings.FromPage;
					int toPage = printerSettings.ToPage;

					if (fromPage > toPage)
					{
						int temp = fromPage;
						fromPage = toPage;
						toPage = temp;
					}

					// The SomePages range from the printer dialog is turned into the same text
					// form, so it goes through the shared parser below and gets the same bounds
					// filtering.
					printRanges = fromPage + "-" + toPage;
				}
			}

			// A range string holds one-based pages separated by commas, with dashes for spans.
			// "1-3,5" gives indexes 0,1,2,4, and "5-3" is swapped to 3..5. "2-" splits into a
			// single part and prints page 2 alone. Numbers outside 1..PageCount and unparsable
			// parts are dropped, and duplicates are kept, so "1,1" prints page 1 twice.
			if (!string.IsNullOrEmpty(printRanges))
			{
				string[] ranges = printRanges.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

				List<int> rangePages = new List<int>();
				for (int i = 0; i < ranges.Length; i++)
				{
					string[] r = ranges[i].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
					if (r.Length > 0)
					{
						if (r.Length == 1)
						{
							int no = -1;
							if (int.TryParse(r[0], out no))
							{
								if (no >= 1 && no <= PageCount) rangePages.Add(no - 1);
							}
						}
						else
						{
							int from = -1;
							int to = -1;
							if (int.TryParse(r[0], out from) && int.TryParse(r[r.Length - 1], out to))
							{
								if (from > to)
								{
									int swap = from;
									from = to;
									to = swap;
								}

								for (int j = from; j <= to; ++j)
								{
									if (j >= 1 && j <= PageCount) rangePages.Add(j - 1);
								}
							}
						}
					}
				}

				printPages = rangePages.ToArray();
			}

			if (printPages.Length == 0)
			{
				e.Cancel = true;
				return;
			}

			// When the driver cannot make this many copies itself, the page list is repeated and
			// the driver is asked for one copy. With 3 pages and 2 copies this gives 0,1,2,0,1,2.
			if (printerSettings.Copies > printerSettings.MaximumCopies)
			{
				int needed = printerSettings.Copies;
				int[] newPrintPages = null;
				// In duplex mode an odd page count would make each following copy start on the
				// back of the previous copy's last sheet. A -1 blank is appended after each copy
				// instead: 3 pages and 2 copies give 0,1,2,-1,0,1,2,-1.
				if (printerSettings.CanDuplex && printerSettings.Duplex != Duplex.Simplex && (printPages.Length % 2) == 1)
				{
					newPrintPages = new int[(printPages.Length + 1) * needed];
					for (int i = 0; i < needed; i++)
					{
						Array.Copy(printPages, 0, newPrintPages, i * (printPages.Length + 1), printPages.Length);
						newPrintPages[(i + 1) * (printPages.Length + 1) - 1] = -1;
					}
				}
				else
				{
					newPrintPages = new int[printPages.Length * needed];
					for (int i = 0; i < newPrintPages.Length; i++)
						newPrintPages[i] = printPages[i % printPages.Length];
				}

				printerSettings.Copies = 1;
				printPages = newPrintPages;
			}

			// make sure that pages to be printed have been parsed
			for (int i = 0; i < printPages.Length; i++)
			{
				if (printPages[i] != -1 && pages[printPages[i]] == null)
				{
					PdfStreamObject pg = pdfFile.GetPage(printPages[i]);
					pages[printPages[i]] = new PdfPage(pg.GetDictionary());
				}
			}
		}
		private PDFPrintSettings printSettings;
		private PDFPrintContent printContent;
		#region Custom printing

		private void OnQueryPageSettings(Object sender, QueryPageSettingsEventArgs e)
		{
			// Set paper source and size

			if (printSettings.PaperSize != null)
				e.PageSettings.PaperSize = printSettings.PaperSize;
			if (printSettings.PaperSource != null)
				e.PageSettings.PaperSource = printSettings.PaperSource;

			if (QueryPageSettings != null)
				QueryPageSettings(sender, e);
		}

		/// <summary>
		/// Prints one physical sheet. This can hold several document pages, using Rows x Columns
		/// cells. printIndex moves on by one for each cell filled and by one for each -1 blank
		/// side, and HasMorePages stays true until the list is used up or a progress handler
		/// cancels.
		/// </summary>
		private void OnPrintPage(Object sender, PrintPageEventArgs e)
		{
			if (printPages.Length == 0)
			{
				e.HasMorePages = false;
				return;
			}

			bool cancel = false;

			if (printPages[printIndex] != -1)
			{
				e.Graphics.PageUnit = GraphicsUnit.Point;

				if (BeforePrintPage != null) BeforePrintPage(this, e);

				// bounds are returned in hundredths of an inch

				// Mono reports an empty printable area: the whole paper is printable then.
				RectangleF printArea = e.PageSettings.PrintableArea.IsEmpty ? new RectangleF(0, 0, e.PageSettings.PaperSize.Width, e.PageSettings.PaperSize.Height) : e.PageSettings.PrintableArea;
				// PrintableArea is reported in portrait orientation, so width and height are
				// swapped for landscape to match PageBounds.
				if (e.PageSettings.Landscape)
				{
					float temp = printArea.Width;
					printArea.Width = printArea.Height;
					printArea.Height = temp;
				}

				// Converts hundredths of an inch to points (1/72 inch). For example, 850 becomes
				// 612 and 1100 becomes 792.
				printArea.X = 72 * printArea.X / 100;
				printArea.Y = 72 * printArea.Y / 100;
				printArea.Width = 72 * printArea.Width / 100;
				printArea.Height = 72 * printArea.Height / 100;

				RectangleF pageBounds = new RectangleF();
				pageBounds.X = 72 * e.PageBounds.X / 100;
				pageBounds.Y = 72 * e.PageBounds.Y / 100;
				pageBounds.Width = 72 * e.PageBounds.Width / 100;
				pageBounds.Height = 72 * e.PageBounds.Height / 100;

				int rows = 1;
				int columns = 1;
				double pageWidth = pageBounds.Width;
				double pageHeight = pageBounds.Height;

				PageScaling pageScaling = printSettings.PageScaling;

				// In multi-page mode each cell becomes a page area at origin 0,0. Two rows and two
				// columns on a 612x792 printable area give 306x396 cells. The proportional or
				// plain fit mode is then applied inside each cell.
				if (printSettings.PageScaling == PageScaling.MultiplePagesPerSheet || printSettings.PageScaling == PageScaling.MultiplePagesPerSheetProportional)
				{
					rows = printSettings.Rows;
					columns = printSettings.Columns;
					pageHeight = printArea.Height / printSettings.Rows;
					pageWidth = printArea.Width / printSettings.Columns;
					printArea.Width = (float)pageWidth;
					printArea.Height = (float)pageHeight;
					printArea.X = 0;
					printArea.Y = 0;
					pageBounds = printArea;

					if (printSettings.PageScaling == PageScaling.MultiplePagesPerSheet)
						pageScaling = PageScaling.FitToPrinterMargins;
					else
						pageScaling = PageScaling.FitToPrinterMarginsProportional;
				}

				PDFSize pageSize = GetPageSize(printPages[printIndex]);
				bool rotatedLayout = false;

				// Only a mismatch in orientation between the document page and the cell switches
				// to the rotated layout, and only when AutoRotate is set.
				if ((pageSize.Width < pageSize.Height && pageWidth > pageHeight) || (pageSize.Width > pageSize.Height && pageWidth < pageHeight))
				{
					if (printSettings.AutoRotate)
					{
						// Rows are filled from the bottom up here, because the cell contents are
						// turned by 90 degrees and the order has to read correctly on the rotated
						// sheet.
						for (int i = rows - 1; i >= 0; i--)
						{
							for (int j = 0; j < columns; j++)
							{
								System.Drawing.Drawing2D.GraphicsState saveStateRot = e.Graphics.Save();

								// the printer's origin of a rotating page seems to change: it no longer coincides with the paper's edge

								e.Graphics.TranslateTransform(j * (float)pageWidth, i * (float)pageHeight, MatrixOrder.Prepend);

								// update size after rotation
								pageSize = GetPageSize(printPages[printIndex]);

								PrintPageContent(e.Graphics, printPages[printIndex], pageSize, pageBounds, printArea, pageScaling,
									printSettings.AutoRotate, printSettings.DownscaleLargeImages, printSettings.PenAdjust, printSettings.BitmapTransparentColor);

								printIndex++;

								e.Graphics.Restore(saveStateRot);

								// Setting the outer counter past its end also ends the outer loop
								// once the last listed page has been placed, leaving the remaining
								// cells empty.
								if (printIndex >= printPages.Length)
								{
									i = -1;
									break;
								}
							}
						}

						rotatedLayout = true;
					}
				}

				if (!rotatedLayout)
				{
					for (int i = 0; i < rows; i++)
					{
						for (int j = 0; j < columns; j++)
						{
							System.Drawing.Drawing2D.GraphicsState saveState = e.Graphics.Save();
							e.Graphics.TranslateTransform(j * (float)pageWidth, i * (float)pageHeight, MatrixOrder.Prepend);
							pageSize = GetPageSize(printPages[printIndex]);
							PrintPageContent(e.Graphics, printPages[printIndex], pageSize, pageBounds, printArea, pageScaling,
								printSettings.AutoRotate, printSettings.DownscaleLargeImages, printSettings.PenAdjust, printSettings.BitmapTransparentColor);

							printIndex++;

							e.Graphics.Restore(saveState);

							if (printIndex >= printPages.Length)
							{
								i = rows;
								break;
							}
						}
					}
				}

				if (AfterPrintPage != null) AfterPrintPage(this, e);

				// Progress reports the one-based number of the last page printed, how many list
				// entries are done, and the total number of entries, blanks included.
				PrintProgressEventArgs pass = new PrintProgressEventArgs(printPages[printIndex - 1] + 1, printIndex, printPages.Length);
				if (PrintProgress != null)
				{
					PrintProgress(this, pass);
					cancel = pass.Cancel;
				}
			}
			else
			{
				// A blank duplex side draws nothing. Returning with HasMorePages still true makes
				// the driver emit an empty side.
				printIndex++;
			}

			e.HasMorePages = printIndex < printPages.Length && !cancel;
		}


		private void PrintPageContent(Graphics graphics, int pageNumber, PDFSize pageSize, RectangleF pageBounds, RectangleF printArea, PageScaling pageScaling, bool autoRotate, bool downscaleLargeImages, double penAdjust, Color transparentColor)
		{
			// A bitmap resolution of 0.5 or below selects vector output. Any higher value
			// rasterizes each page at that DPI.
			if (printSettings.BitmapPrintResolution <= 0.5)
			{
				PrintPageVector(graphics, pageNumber, pageSize, pageBounds, printArea, pageScaling, autoRotate, downscaleLargeImages, penAdjust);
				return;
			}

			PrintPageBitmap(graphics, pageNumber, pageSize, pageBounds, printArea, pageScaling, autoRotate, penAdjust, transparentColor);

		}

		private void PrintPageVector(Graphics graphics, int pageNumber, PDFSize pageSize, RectangleF pageBounds, RectangleF printArea, PageScaling pageScaling, bool autoRotate, bool downscaleLargeImages, double penAdjust)
		{
			// The rotation is chosen from the shape of the page bounds, not the cell. A landscape
			// page on a portrait sheet is turned 90 degrees, and the printable area is rotated
			// with it so the margins stay on the same paper edges.
			if (autoRotate)
			{
				double pageProportions = pageSize.Width / pageSize.Height;
				double printAreaProportions = pageBounds.Width / pageBounds.Height;
				double printAreaWidth = pageBounds.Width;

				if (pageProportions > 1 && printAreaProportions < 1)
				{
					double temp = printArea.Y;
					double temp1 = printAreaWidth - printArea.X - printArea.Width;
					double temp2 = printArea.Height;
					double temp3 = printArea.Width;
					printArea = new RectangleF((float)temp, (float)temp1, (float)temp2, (float)temp3);

					graphics.TranslateTransform((float)temp3, 0, MatrixOrder.Prepend);
					graphics.RotateTransform(90);
				}

				if (pageProportions < 1 && printAreaProportions > 1)
				{
					double temp = 0;
					double temp1 = 0;
					double temp2 = printArea.Height;
					double temp3 = printArea.Width;
					printArea = new RectangleF((float)temp, (float)temp1, (float)temp2, (float)temp3);

					graphics.TranslateTransform(0, (float)temp2, MatrixOrder.Prepend);
					graphics.RotateTransform(-90);
				}
			}

			// The default scaling prints at actual size and cancels the printer's hard-margin
			// offset, so page coordinates start at the paper corner.
			if (pageScaling == default(PageScaling))
				graphics.TranslateTransform(-printArea.Left, -printArea.Top, MatrixOrder.Prepend);

			// Plain fit scales X and Y separately and can distort the page. The proportional
			// variant uses the smaller of the two factors, so a 612x792 page in a 306x396 cell is
			// scaled by 0.5.
			if (pageScaling == PageScaling.FitToPrinterMargins)
				graphics.ScaleTransform((float)(printArea.Width / pageSize.Width), (float)(printArea.Height / pageSize.Height));

			if (pageScaling == PageScaling.FitToPrinterMarginsProportional)
			{
				double scaleX = printArea.Width / pageSize.Width;
				double scaleY = printArea.Height / pageSize.Height;
				double scale = scaleX < scaleY ? scaleX : scaleY;

				graphics.ScaleTransform((float)scale, (float)scale);
			}

			// The Reduce modes only shrink the page. An axis that already fits keeps a factor of
			// 1, so small pages are never enlarged.
			if (pageScaling == PageScaling.ReduceToPrinterMargins)
			{
				double scaleX = printArea.Width >= pageSize.Width ? 1 : printArea.Width / pageSize.Width;
				double scaleY = printArea.Height >= pageSize.Height ? 1 : printArea.Height / pageSize.Height;

				graphics.ScaleTransform((float)scaleX, (float)scaleY);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMarginsProportional)
			{
				double scaleX = printArea.Width >= pageSize.Width ? 1 : printArea.Width / pageSize.Width;
				double scaleY = printArea.Height >= pageSize.Height ? 1 : printArea.Height / pageSize.Height;
				double scale = scaleX < scaleY ? scaleX : scaleY;

				graphics.ScaleTransform((float)scale, (float)scale);
			}


			RenderPageFull(printPages[printIndex], graphics, 0, 0, false, printContent, true, downscaleLargeImages, penAdjust);

		}


		private void PrintPageBitmap(Graphics graphics, int pageNumber, PDFSize pageSize, RectangleF pageBounds, RectangleF printArea, PageScaling pageScaling, bool autoRotate, double penAdjust, Color transparentColor)
		{
			int angle = 0;
			// Rotation is done inside the bitmap, not on the printer Graphics, so the page size is
			// swapped here to match the rotated image before the target rectangle is worked out.
			double pageProportions = pageSize.Width / pageSize.Height;
			double printAreaProportions;
			if (autoRotate)
			{
				printAreaProportions = pageBounds.Width / pageBounds.Height;
				if ((pageProportions > 1 && printAreaProportions < 1)) angle = 90;
				if ((pageProportions < 1 && printAreaProportions > 1)) angle = 270;
			}

			double width;
			if (angle == 90 || angle == 270)
			{
				width = pageSize.Width; pageSize.Width = pageSize.Height; pageSize.Height = (float)width;
				pageProportions = pageSize.Width / pageSize.Height;
			}

			Bitmap bm1 = CreateRotatedBitmap(printPages[printIndex], printSettings.BitmapPrintResolution, printContent, true, penAdjust, angle);


			// Color.Empty means no colour is keyed out. Any other colour becomes transparent so it
			// does not cover what is behind it on the sheet.
			if (!transparentColor.Equals(Color.Empty))
			{
				bm1.MakeTransparent(transparentColor);
			}

			RectangleF dr = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);

			// translate to top left
			if (pageScaling == default(PageScaling))
				graphics.TranslateTransform(-printArea.Left, -printArea.Top, MatrixOrder.Prepend);

			if (pageScaling == PageScaling.FitToPrinterMargins)
			{
				dr = new RectangleF(0, 0, printArea.Width, printArea.Height);
			}

			if (pageScaling == PageScaling.FitToPrinterMarginsProportional)
			{
				double scaleX = printArea.Width / pageSize.Width;
				double scaleY = printArea.Height / pageSize.Height;

				// The limiting side fills the area and the other side follows the aspect ratio. A
				// 0.5 ratio page in a 400x400 area gives a 200x400 rectangle.
				if (scaleX < scaleY)
					dr = new RectangleF(0, 0, printArea.Width, (float)(printArea.Width / pageProportions));
				else
					dr = new RectangleF(0, 0, (float)(printArea.Height * pageProportions), printArea.Height);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMargins)
			{
				double scaleX = printArea.Width >= pageSize.Width ? 1 : printArea.Width / pageSize.Width;
				double scaleY = printArea.Height >= pageSize.Height ? 1 : printArea.Height / pageSize.Height;

				if (scaleX < 1 || scaleY < 1)
					dr = new RectangleF(0, 0, printArea.Width, printArea.Height);
				else
					dr = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMarginsProportional)
			{
				double scaleX = printArea.Width >= pageSize.Width ? 1 : printArea.Width / pageSize.Width;
				double scaleY = printArea.Height >= pageSize.Height ? 1 : printArea.Height / pageSize.Height;

				if (scaleX < 1 || scaleY < 1)
				{
					if (scaleX < scaleY)
						dr = new RectangleF(0, 0, printArea.Width, (float)(printArea.Width / pageProportions));
					else
						dr = new RectangleF(0, 0, (float)(printArea.Height * pageProportions), printArea.Height);
				}
				else
					dr = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);
			}

			// The destination rectangle is in points, so the unit is forced to points while
			// drawing and then put back.
			GraphicsUnit savedUnit = graphics.PageUnit;
			graphics.PageUnit = GraphicsUnit.Point;
			graphics.DrawImage(bm1, dr);
			graphics.PageUnit = savedUnit;

			bm1.Dispose();
		}

		#endregion //custom printing


		/// <summary>
		/// Event raised when printing process is progressed
		/// </summary>
		public event EventHandler<PrintProgressEventArgs> PrintProgress;

		/// <summary>
		/// Event raised before page is printed on the printer
		/// </summary>
		public event EventHandler<PrintPageEventArgs> BeforePrintPage;

		/// <summary>
		/// Event raised after page is printed on the printer
		/// </summary>
		public event EventHandler<PrintPageEventArgs> AfterPrintPage;

		private event EventHandler<QueryPageSettingsEventArgs> QueryPageSettings;

		internal event EventHandler<PageRenderingEventArgs> PageRenderingError;

		/// <summary>
		/// Serial number of PDFView4NET
		/// </summary>
		public string SerialNumber
		{
			// The license state is set only here. Until it is validated, every rendering path
			// draws the evaluation notice.
			set
			{
				isLicensed = global::Masks.LicenseValidator.Validate(value, "GARSALIX.Components.PDFView4NET.License.PDFView4NET.5.0.WinForms.lic", "GARSALIX.Components.PDFView4NET.License.GARSALIX.Components.PDFView4NET.5.0.plsk");
			}
		}


		/// <summary>
		/// Number of pages in the document
		/// </summary>
		public int PageCount
		{
			get
			{
				return pdfFile.PageCount;
			}
		}



		/// <summary>
		/// Close the document and clear resources. Must be called before renderer goes out of scope.
		/// </summary>
		public void Dispose()
		{
			pdfFile.DocumentId.ToString();
			pdfFile.Dispose();
			for (int i = 0; i < pages.Length; i++) if (pages[i] != null) pages[i].Dispose();
			resourceCache.Clear();
			// The stream is closed only when a file name was set. A caller-supplied stream with no
			// name stays open for its owner.
			if (fileName != null && fileName.Length > 0)
			{
				fileStream.Close();
				fileStream = null;
			}
		}

		/// <summary>
		/// Method prints specific parts of the document to be specified printer, using document name 
		/// as a default document name and printer settings stored in the registry 
		/// </summary>
		/// <param name="settings">basic printer settings</param>
		/// <param name="content">what to print</param>
		public void Print(PDFPrintSettings settings, PDFPrintContent content)
		{
			printSettings = settings != null ? settings : new PDFPrintSettings();

			printContent = content;

			PrintDocument d = new PrintDocument();
			// StandardPrintController sends pages without the default progress dialog.
			d.PrintController = new StandardPrintController();

			if (printSettings.PrinterSettings != null)
			{
				d.PrinterSettings = printSettings.PrinterSettings;
			}

			d.DocumentName = string.IsNullOrEmpty(printSettings.DocumentName) ? Path.GetFileName(this.fileName) : printSettings.DocumentName;

			d.BeginPrint += new PrintEventHandler(OnBeginPrint);
			d.QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
			d.PrintPage += new PrintPageEventHandler(OnPrintPage);

			// Print returns only after all BeginPrint, QueryPageSettings and PrintPage callbacks
			// have run.
			d.Print();

			d.BeginPrint -= new PrintEventHandler(OnBeginPrint);
			d.PrintPage -= new PrintPageEventHandler(OnPrintPage);

			d.Dispose();
		}

		private System.Collections.Generic.Dictionary<string, string> substituteFonts;

		/// <summary>
		/// Fonts drawn instead of ones that are not installed (key: the font named, value: the
		/// font used), handed to the page renderer of each page drawn.
		/// </summary>
		internal System.Collections.Generic.Dictionary<string, string> SubstituteFonts
		{
			set
			{
				substituteFonts = value;
			}
		}

		/// <summary>
		/// Method gets page size in inches
		/// </summary>
		/// <param name="pageNumber">page number (base 0)</param>
		/// <returns>page dimensions</returns>
		public PDFSize GetPageSize(int pageNumber)
		{
			// Size is in points and comes from the CropBox. For /Rotate 90, 270 or -90 the width
			// and height are swapped, so this is the size as displayed.
			if (pageNumber < 0 || pageNumber >= PageCount) throw new ArgumentOutOfRangeException("pageNumber", pageNumber, "The page number cannot be less than 0 or greater than PageCount");

			PdfPage page = new PdfPage(pdfFile.Pages[pageNumber].GetDictionary());
			double[] pRect = page.CropBox;
			PDFSize size = new PDFSize(pRect[2] - pRect[0], pRect[3] - pRect[1]);

			if (page.GetRotation() == 90 || page.GetRotation() == 270 || page.GetRotation() == -90)
			{
				size.Width = (float)(pRect[3] - pRect[1]);
				size.Height = (float)(pRect[2] - pRect[0]);
			}
			return size;
		}
		private int resolution;

		/// <summary>
		/// Method renders the specified page on the given <see cref="System.Drawing.Graphics">canvas</see>
		/// </summary>
		/// <param name="pageNumber">page number to render</param>
		/// <param name="canvas">canvas (<see cref="System.Drawing.Graphics">Graphics</see>)</param>
		/// <param name="offsetX">X offset in pixels or points</param>
		/// <param name="offsetY">Y offset in pixels or points</param>
		/// <param name="content">printPage</param>
		public void DrawPage(int pageNumber, Graphics canvas, double offsetX, double offsetY, PDFPrintContent content)
		{
			RenderPage(pageNumber, canvas, offsetX, offsetY, true, content);
		}


		/// <summary>
		/// Method gets <see cref="System.Drawing.Bitmap">Bitmap</see> of the specified page
		/// </summary>
		/// <param name="pageNumber">page to get</param>
		/// <param name="dpi">resolution(dpi)</param>
		/// <returns>a new <see cref="System.Drawing.Bitmap">Bitmap</see> object</returns>
		public Bitmap CreateBitmap(int pageNumber, double dpi)
		{
			return CreateBitmapWithContent(pageNumber, dpi, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
		}

		/// <summary>
		/// Method gets <see cref="System.Drawing.Bitmap">Bitmap</see> of the specified page
		/// </summary>
		/// <param name="pageNumber">page to get</param>
		/// <param name="dpi">resolution(dpi)</param>
		/// <param name="content">what should be printed (page, anotations, form fields)</param>
		/// <returns>a new <see cref="System.Drawing.Bitmap">Bitmap</see> object</returns>
		public Bitmap CreateBitmapWithContent(int pageNumber, double dpi, PDFPrintContent content)
		{
			return CreateRotatedBitmap(pageNumber, dpi, content, false, 0, 0);
		}
	}
}
