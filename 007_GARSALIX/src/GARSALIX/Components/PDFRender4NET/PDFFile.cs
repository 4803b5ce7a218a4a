using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using LibTiff = BitMiracle.LibTiff.Classic.Tiff;
using TiffCompression = BitMiracle.LibTiff.Classic.Compression;

using GARSALIX.Components.PDFRender4NET.Exceptions;
using GARSALIX.Components.PDFRender4NET.Printing;

using GARSALIX.Components.PDFEngine.PDFObjects;

using App.CharTables;
using App.Utilities;
using Encoding.Tables;
using ErrorCorrection;
using PDFPrintContent = GARSALIX.Components.PDFView4NET.Printing.PDFPrintContent;
using PageScaling = GARSALIX.Components.PDFView4NET.Printing.PageScaling;
using PageRenderingErrorEventArgs = GARSALIX.Components.PDFView4NET.PageRenderingErrorEventArgs;
using PasswordRequestEventArgs = PdfCore.PasswordRequestEventArgs;
using PdfDocument = ViewerRendering.PdfDocument;

namespace GARSALIX.Components.PDFRender4NET
{
	/// <summary>
	/// Represents a PDF document that can be rendered, converted to images and printed.
	/// </summary>
	public class PDFFile : IDisposable
	{
		private bool m_IsPasswordViolated = false;
		private EventHandler<PasswordRequestEventArgs> m_PDFPasswordEvent = null;

		private Stream m_Stream = null;
		private bool m_IsPasswordSet = false;
		private string m_FileName;
		private bool m_TranslateTransform = false;
		private bool m_CenterTransform = false;
		private bool m_ResizeTransform = false;
		private bool m_PrintLicensed = false;

		private PdfDocument m_PDFDocument = null;
		private Hashtable m_ImageStreams;
		private int m_CurrentPageNumber;

		private int m_CurrentPage = 0;
		private int[] m_PagesToPrint;
		private PDFPrintSettings m_PrintSettings;
		private PDFPrintContent m_PrintContent;

		private EventHandler<PrintProgressEventArgs> m_PrintProgressEvent;
		private EventHandler<System.Drawing.Printing.PrintPageEventArgs> m_BeforePrintPage;
		private EventHandler<System.Drawing.Printing.PrintPageEventArgs> m_AfterPrintPage;
		private EventHandler<System.Drawing.Printing.QueryPageSettingsEventArgs> m_OnQueryPageSettings;
		private EventHandler<PageRenderingErrorEventArgs> m_OnPageRenderingError;

		internal PDFFile() {
			m_IsPasswordViolated = false;
		}

		internal PDFFile(PdfDocument p_PDFDocument, string p_FileName, Stream p_Stream) {
			m_PDFDocument = p_PDFDocument;
			// Rendering errors of the engine reach this file's PageRenderingError event.
			m_PDFDocument.PageRenderingError += (sender, e) => OnPageRenderingError(sender, new PageRenderingErrorEventArgs(e.PageNumber, (GARSALIX.Components.PDFView4NET.PDFPageRenderingError)e.PageRenderingError, e.ErrorMessage));
			m_ImageStreams = new Hashtable();
			m_FileName = p_FileName;
			m_Stream = p_Stream;
			m_PrintLicensed = false;
			bitmapConversionThreshold = 600;
		}

		
		/// <summary>
		/// Opens the specified PDF file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		public static PDFFile Open(string fileName) {
			return Open(fileName, null);
		}

		public static PDFFile Open(string fileName, byte[] userPassword) {
			FileStream l_Stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			return new PDFFile().TryOpen(fileName, l_Stream, userPassword);
		}

		public static PDFFile Open(Stream stream)
		{
			return new PDFFile().TryOpen("", stream, null);
		}

		public static PDFFile Open(Stream stream, byte[] userPassword) {
			return new PDFFile().TryOpen("", stream, userPassword);
		}

        internal PDFFile TryOpen(string p_FileName, Stream p_Stream, byte[] p_UserPassword) {
            var l_Engine = new PdfDocument();
            l_Engine.PasswordRequired += new EventHandler<PasswordRequestEventArgs>(HandlePasswordRequest);
            var l_PDFDocument = l_Engine.Open(p_FileName, p_Stream, p_UserPassword);
            l_Engine.PasswordRequired -= new EventHandler<PasswordRequestEventArgs>(HandlePasswordRequest);
            bool l_IsValid = l_PDFDocument != null;

            if (l_IsValid) {
                return new PDFFile(l_PDFDocument, p_FileName, p_Stream);
            } else {
                // The handler path sets this flag when a user password callback ran and the open
                // still failed. In that case null is returned instead of throwing, and the flag is
                // reset for the next attempt.
                if (m_IsPasswordViolated) {
                    m_IsPasswordViolated = false;
                    return null;
                }

                // Only file-based opens close the stream here; caller-supplied streams, which have
                // an empty name, are left open for the caller.
                if (p_FileName != null && p_FileName.Length > 0)
                    p_Stream.Close();

                throw new InvalidPasswordException("Invalid PDF password.");
            }
        }

		/// <summary>
		/// Handles a password request by executing the user provided event handler
		/// should one be defined.
		/// </summary>
		internal void HandlePasswordRequest(object sender, PasswordRequestEventArgs e) {
			// With no user handler, DefinePassword(true) is called on the request; otherwise the
			// user's handler receives it.
			if (m_PDFPasswordEvent != null) {
				m_IsPasswordViolated = true;
				m_PDFPasswordEvent.Invoke(this, e);
			} else {
				m_IsPasswordViolated = false;
				e.Cancel = true;
			}
		}

		private void OnPageRenderingError(object sender, PageRenderingErrorEventArgs e) {
			if (m_OnPageRenderingError != null) {
				// The error is tagged with the page currently being drawn, because the render
				// context does not know the page index.
				e.PageNumber = this.m_CurrentPageNumber;
				m_OnPageRenderingError.Invoke(this, e);
			}
		}


		/// <summary>
		/// Renders the specified pagenumber.
		/// </summary>
		/// <param name="p_PageNumber">The p_ pagenumber.</param>
		/// <param name="p_Graphics">The graphics object to render to.</param>
		internal void DrawPage(int p_PageNumber, Graphics p_Graphics, double x, double y, bool p_Rotated, PDFPrintContent printContent)
		{
			DrawPageContent(p_PageNumber, p_Graphics, x, y, p_Rotated, printContent, false, false, 0);
		}

		internal void DrawPageContent(int p_PageNumber, Graphics p_Graphics, double x, double y, bool p_Rotated, PDFPrintContent printContent, bool printing, bool downscaleLargeImages, double penAdjust)
		{
			m_CurrentPageNumber = p_PageNumber;
			m_PDFDocument.SubstituteFonts = substituteFonts;
			// The engine document draws the page content in points at the position, converted from
			// device units, and restores the graphics unit and transform.
			m_PDFDocument.RenderPageFull(p_PageNumber, p_Graphics, x, y, true, printContent, printing, downscaleLargeImages, penAdjust);
			if (x != 0 || y != 0)
			{
				x = x * 72 / p_Graphics.DpiX;
				y = y * 72 / p_Graphics.DpiY;
			}

            if (!m_PrintLicensed)
			{
				// add watermark caption 'evaluation version'
				DrawWatermark(p_Graphics, x, y);
			}
		}

		internal Bitmap RenderPageBitmap(int p_PageNumber, double resolution, PDFPrintContent printContent, bool printing, double penAdjust, int rotateAngleValue)
		{
			Bitmap l_Bitmap = null;
			// The page size is in points (1/72 inch), so the scale is the pixels per point. For
			// example, at 144 dpi a 612x792 page becomes a 1224x1584 bitmap; the 0.5 rounds the
			// size to the nearest pixel.
			double l_Scale = resolution / 72;
			PDFSize l_PageSize = GetPageSize(p_PageNumber);

			// set the bitmap size here
			if (rotateAngleValue == 90 || rotateAngleValue == 270)
			{
				var l_TempWidth = l_PageSize.Width;
				l_PageSize.Width = l_PageSize.Height;
				l_PageSize.Height = (float)l_TempWidth;
			}
            l_Bitmap = new Bitmap((int)(l_PageSize.Width * l_Scale + 0.5), (int)(l_PageSize.Height * l_Scale + 0.5), PixelFormat.Format24bppRgb);
            // The bitmap is kept at 96 dpi while drawing, so the point-unit transform combined
            // with resolution/96 maps one point to resolution/72 pixels. The real dpi is set only
            // after drawing.
            l_Bitmap.SetResolution(96, 96);
            System.Drawing.Graphics l_Graphics = System.Drawing.Graphics.FromImage(l_Bitmap);
            l_Graphics.ScaleTransform((float)resolution / 96f, (float)resolution / 96f, MatrixOrder.Prepend);
            l_Graphics.Clear(Color.White);
            l_Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            l_Graphics.PageUnit = GraphicsUnit.Point;

            // set 0 any position of the rotated page
            switch (rotateAngleValue)
            {
                case 90:
                case -270:
                    {
                        // The translate is prepended before the rotate, so the rotated page
                        // content lands back inside the bitmap instead of at negative coordinates.
                        l_Graphics.TranslateTransform(0, (float)l_PageSize.Height, MatrixOrder.Prepend);
                        l_Graphics.RotateTransform(270, MatrixOrder.Prepend);
                        break;
                    }
                case 270:
                case -90:
                    {
                        l_Graphics.TranslateTransform((float)l_PageSize.Width, 0, MatrixOrder.Prepend);
                        l_Graphics.RotateTransform(90, MatrixOrder.Prepend);
                        break;
                    }


            }
			DrawPageContent(p_PageNumber, l_Graphics, 0, 0, true, printContent, printing, false, penAdjust);
			l_Graphics.Dispose();
			l_Bitmap.SetResolution((float)resolution, (float)resolution);

			return l_Bitmap;
		}

		private void DrawWatermark(Graphics graphics, double x, double y)
		{
			Font l_Font = new Font("Verdana", 16, FontStyle.Bold, GraphicsUnit.Point);

			Version l_ExecutingAssemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			string l_ExecutingAssemblyVersionString = string.Format("{0}.{1}.{2}.{3}", l_ExecutingAssemblyVersion.Major, l_ExecutingAssemblyVersion.Minor,
															 l_ExecutingAssemblyVersion.Build, l_ExecutingAssemblyVersion.Revision);
			
			graphics.DrawString("PDFView4NET " + l_ExecutingAssemblyVersionString + " evaluation version ", l_Font, System.Drawing.Brushes.Red, (float)x, (float)y);

			l_Font.Dispose();
		}

		#region Printing members

		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			m_CurrentPage = 0;
			// Settings made without printer settings print on the print document's, the default printer's.
			PrinterSettings l_PrinterSettings = m_PrintSettings.PrinterSettings ?? ((PrintDocument)sender).PrinterSettings;

			string l_Ranges = m_PrintSettings.PrintRanges;
			if (l_Ranges == null || l_Ranges.Length == 0)
			{
				if (l_PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.AllPages)
				{
					m_PagesToPrint = new int[PageCount];
					for (int i = 0; i < m_PagesToPrint.Length; i++)
						m_PagesToPrint[i] = i;
				}
				if (l_PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.CurrentPage ||
					l_PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
				{
					m_PagesToPrint = new int[1];
					m_PagesToPrint[0] = 0;
				}
				if (l_PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages)
				{
					int l_FromPage = l_PrinterSettings.FromPage;
					int l_ToPage = l_PrinterSettings.ToPage;

					// A reversed From/To pair is normalized, so printing pages 5 to 2 prints 2
					// through 5.
					if (l_FromPage > l_ToPage)
					{
						int l_Temp = l_FromPage;
						l_FromPage = l_ToPage;
						l_ToPage = l_Temp;
					}

					l_Ranges = l_FromPage + "-" + l_ToPage;
				}
			}

			// Range text such as "1,3-5" becomes zero-based indices. Out-of-range or unparsable
			// entries are silently dropped, and duplicates are kept and printed again.
			if (!string.IsNullOrEmpty(l_Ranges))
			{
				string[] l_ConsecutiveRanges = l_Ranges.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				List<int> l_PagesToPrint = new List<int>();
				for (int i = 0; i < l_ConsecutiveRanges.Length; i++)
				{
					string[] l_PagesInRange = l_ConsecutiveRanges[i].Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
					if (l_PagesInRange.Length > 0)
						if (l_PagesInRange.Length == 1)
						{
							int l_Page = -1;
							if (Int32.TryParse(l_PagesInRange[0], out l_Page) && l_Page >= 1 && l_Page <= this.PageCount)
								l_PagesToPrint.Add(l_Page - 1);
						}
						else
						{
							int l_Page1 = -1;
							int l_Page2 = -1;
							if (Int32.TryParse(l_PagesInRange[0], out l_Page1) && Int32.TryParse(l_PagesInRange[l_PagesInRange.Length - 1], out l_Page2))
							{
								if (l_Page1 > l_Page2)
								{
									int l_Temp = l_Page1;
									l_Page1 = l_Page2;
									l_Page2 = l_Temp;
								}

								for (int j = l_Page1; j <= l_Page2; j++)
									if (j >= 1 && j <= this.PageCount)
										l_PagesToPrint.Add(j - 1);
							}
						}
				}

				m_PagesToPrint = l_PagesToPrint.ToArray();
			}
			// If no page survives parsing, the print job is cancelled before any sheet is
			// produced.
			if (m_PagesToPrint.Length == 0)
			{
				e.Cancel = true;
				return;
			}

			// When the printer cannot produce the requested copies itself, the page list is
			// repeated and the driver copy count is set to 1, so copies are rendered page by page.
			if (l_PrinterSettings.Copies > l_PrinterSettings.MaximumCopies) {
				short l_NumberOfCopies = l_PrinterSettings.Copies;
				int[] l_PagesToPrintCopied = null;

				if (l_PrinterSettings.CanDuplex && l_PrinterSettings.Duplex != Duplex.Simplex &&
					(m_PagesToPrint.Length & 1) == 1) {
					// With duplex on and an odd page count, each copy is padded to an even length
					// with a -1 blank slot so that the next copy starts on a fresh sheet. For
					// example, 3 pages and 2 copies give [p0,p1,p2,-1,p0,p1,p2,-1].
					l_PagesToPrintCopied = new int[(m_PagesToPrint.Length + 1) * l_NumberOfCopies];

					for (int i = 0; i < l_NumberOfCopies; i++) {
						Array.Copy(m_PagesToPrint, 0, l_PagesToPrintCopied, i * (m_PagesToPrint.Length + 1), m_PagesToPrint.Length);
						l_PagesToPrintCopied[(i + 1) * (m_PagesToPrint.Length + 1) - 1] = -1;
					}

				} else {
					l_PagesToPrintCopied = new int[m_PagesToPrint.Length * l_NumberOfCopies];

					for (int i = 0; i < l_PagesToPrintCopied.Length; i++)
						l_PagesToPrintCopied[i] = m_PagesToPrint[i % m_PagesToPrint.Length];
				}

				l_PrinterSettings.Copies = 1;
				m_PagesToPrint = l_PagesToPrintCopied; 
			}

			for (int i = 0; i < m_PagesToPrint.Length; i++) {
				// The -1 entries are blank duplex padding and have no page to preload.
				if (m_PagesToPrint[i] != -1)
					m_PDFDocument.GetOrLoadPage(m_PagesToPrint[i]);
			}
		}

		private void OnQueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			if (m_PrintSettings.PaperSize != null)
				e.PageSettings.PaperSize = m_PrintSettings.PaperSize;

			if (m_PrintSettings.PaperSource != null)
				e.PageSettings.PaperSource = m_PrintSettings.PaperSource;

			if (m_OnQueryPageSettings != null)
				m_OnQueryPageSettings.Invoke(sender, e);
		}

		private void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			if (m_PagesToPrint.Length == 0)
			{
				e.HasMorePages = false;
				return;
			}
            
			bool l_PrintCanceled = false;
			// A -1 slot prints nothing but still consumes one physical page, so duplex copies stay
			// aligned.
			if (m_PagesToPrint[m_CurrentPage] != -1)
			{
				e.Graphics.PageUnit = GraphicsUnit.Point;
				if (m_BeforePrintPage != null)
					m_BeforePrintPage(this, e);

				// write padding correction
				// Mono reports no printable area: the whole paper is printable there.
				RectangleF l_PrintMargins = e.PageSettings.PrintableArea.IsEmpty ? new RectangleF(0, 0, e.PageSettings.PaperSize.Width, e.PageSettings.PaperSize.Height) : e.PageSettings.PrintableArea;
				// PrintableArea is reported in portrait orientation, so width and height are
				// swapped to match a landscape page.
				if (e.PageSettings.Landscape)
				{
					float l_Temp = l_PrintMargins.Width;
					l_PrintMargins.Width = l_PrintMargins.Height;
					l_PrintMargins.Height = l_Temp;
				}

				// convert print margins to 1/72 in
				l_PrintMargins.X = 72 * l_PrintMargins.X / 100f;
				l_PrintMargins.Y = 72 * l_PrintMargins.Y / 100f;
				l_PrintMargins.Width = 72 * l_PrintMargins.Width / 100f;
				l_PrintMargins.Height = 72 * l_PrintMargins.Height / 100f;

				RectangleF l_PageMargins = new RectangleF();
				l_PageMargins.X = 72 * e.PageBounds.X / 100f;
				l_PageMargins.Y = 72 * e.PageBounds.Y / 100f;
				l_PageMargins.Width = 72 * e.PageBounds.Width / 100f;
				l_PageMargins.Height = 72 * e.PageBounds.Height / 100f;

				int l_Rows = 1;
				int l_Columns = 1;

				double l_Width = l_PageMargins.Width;
				double l_Height = l_PageMargins.Height;

				PageScaling l_PageScaling = m_PrintSettings.PageScaling;
				if (m_PrintSettings.PageScaling == PageScaling.MultiplePagesPerSheet ||
					m_PrintSettings.PageScaling == PageScaling.MultiplePagesPerSheetProportional)
				{
					
					l_Rows = m_PrintSettings.Rows;
					l_Columns = m_PrintSettings.Columns;

					// In multi-page mode each cell is a slice of the printable area. For example,
					// 540x720 points split into 2 rows and 2 columns gives 270x360 cells. Each
					// cell is then treated as a page with zero margins and is fitted into that
					// cell.
					l_Height = l_PrintMargins.Height / m_PrintSettings.Rows;
					l_Width = l_PrintMargins.Width / m_PrintSettings.Columns;

					l_PrintMargins.Width = (float)l_Width;
					l_PrintMargins.Height = (float)l_Height;
					l_PrintMargins.X = 0;
					l_PrintMargins.Y = 0;

					l_PageMargins = l_PrintMargins;

					if (m_PrintSettings.PageScaling == PageScaling.MultiplePagesPerSheet)
						l_PageScaling = PageScaling.FitToPrinterMargins;
					else
						l_PageScaling = PageScaling.FitToPrinterMarginsProportional;
				}

				PDFSize l_PageSize = GetPageSize(m_PagesToPrint[m_CurrentPage]);
				// When the page and the cell differ in orientation and AutoRotate is on, cells are
				// filled from the bottom row upward. This keeps the reading order correct once
				// each page is turned by 90 degrees.
				if (((l_PageSize.Width < l_PageSize.Height && l_Width > l_Height) ||
					(l_PageSize.Width > l_PageSize.Height && l_Width < l_Height)) && m_PrintSettings.AutoRotate) {
					// take print area rotation into account
					for (int i = l_Rows - 1; i >= 0; i--) {
						for (int j = 0; j < l_Columns; j++) {
							System.Drawing.Drawing2D.GraphicsState l_GraphicsState = e.Graphics.Save();
							e.Graphics.TranslateTransform((float)(j * l_Width), (float)(i * l_Height), MatrixOrder.Prepend);

							l_PageSize = GetPageSize(m_PagesToPrint[m_CurrentPage]);
							RenderPage(e.Graphics, m_PagesToPrint[m_CurrentPage], l_PageSize, l_PageMargins, l_PrintMargins,
									   l_PageScaling, m_PrintSettings.AutoRotate, m_PrintSettings.DownscaleLargeImages,
									   m_PrintSettings.PenAdjust, m_PrintSettings.BitmapTransparentColor);

							m_CurrentPage += 1;
							e.Graphics.Restore(l_GraphicsState);

							if (m_CurrentPage >= m_PagesToPrint.Length) {
								// Setting the row index to -1 ends the outer loop as well once the
								// page list is exhausted, leaving the remaining cells on the sheet
								// empty.
								i = -1;
								break;
							}
						}
					}
				}
				else
				{
					for (int i = 0; i < l_Rows; i++)
					{
						for (int j = 0; j < l_Columns; j++)
						{
							System.Drawing.Drawing2D.GraphicsState l_GraphicsState = e.Graphics.Save();
							e.Graphics.TranslateTransform((float)(j * l_Width), (float)(i * l_Height), MatrixOrder.Prepend);

							l_PageSize = GetPageSize(m_PagesToPrint[m_CurrentPage]);
							RenderPage(e.Graphics, m_PagesToPrint[m_CurrentPage], l_PageSize, l_PageMargins, l_PrintMargins,
									   l_PageScaling, m_PrintSettings.AutoRotate, m_PrintSettings.DownscaleLargeImages,
									   m_PrintSettings.PenAdjust, m_PrintSettings.BitmapTransparentColor);

							m_CurrentPage += 1;
							e.Graphics.Restore(l_GraphicsState);

							if (m_CurrentPage >= m_PagesToPrint.Length)
							{
								// Setting the row index to the row count ends the outer loop as
								// well once the page list is exhausted, leaving the remaining
								// cells on the sheet empty.
								i = l_Rows;
								break;
							}
						}
					}
				}

				if (m_AfterPrintPage != null)
					m_AfterPrintPage(this, e);

				// The progress report gives the 1-based number of the last rendered page, the
				// count of slots consumed and the total slot count, which includes any padding.
				PrintProgressEventArgs l_PrintProgressArgs = new PrintProgressEventArgs(m_PagesToPrint[m_CurrentPage - 1] + 1,
																						 m_CurrentPage, m_PagesToPrint.Length);
				if (m_PrintProgressEvent != null)
				{
					m_PrintProgressEvent.Invoke(this, l_PrintProgressArgs);
					l_PrintCanceled = l_PrintProgressArgs.Cancel;
				}
			}
			else
				m_CurrentPage++;

			
				e.HasMorePages = m_CurrentPage < m_PagesToPrint.Length && !l_PrintCanceled;


		}

		private void RenderPage(System.Drawing.Graphics graphics,
			int pageNumber,
			PDFSize pageSize,
			RectangleF pageMargins,
			RectangleF printMargins,
			PageScaling pageScaling,
			bool autoRotate,
			bool downscaleLargeImages,
			double penAdjust,
			System.Drawing.Color transparentColor)
		{
			// A bitmap print resolution of 0.5 or less selects direct vector rendering. Larger
			// values rasterize each page at that resolution first.
			if (m_PrintSettings.BitmapPrintResolution <= 0.5)
			{
				RenderPage(graphics, pageNumber, pageSize, pageMargins, printMargins, pageScaling, autoRotate,
						downscaleLargeImages, penAdjust);
				return;
			}

			Render(graphics, pageNumber, pageSize, pageMargins, printMargins, pageScaling, autoRotate, penAdjust, transparentColor);
		}

		private void RenderPage(System.Drawing.Graphics graphics, int pageNumber, PDFSize pageSize,
			RectangleF pageMargins, RectangleF printMargins, PageScaling pageScaling, bool autoRotate,
			bool downscaleLargeImages,
			double penAdjust)
		{
			if (autoRotate)
			{
				var l_PageAspect = pageSize.Width / pageSize.Height;
				var l_PrintAspect = pageMargins.Width / pageMargins.Height;
				var l_Temp = pageMargins.Width;

				if (l_PageAspect > 1 && l_PrintAspect < 1)
				{
					// rotate to 90
					var l_TempX = printMargins.Y;
					// Rotating by 90 degrees moves the printable rectangle into the rotated frame.
					// The new Y is measured from the far edge of the original width.
					var l_TempY = l_Temp - printMargins.X - printMargins.Width;
					var l_TempWidth = printMargins.Height;
					var l_TempHeight = printMargins.Width;
					printMargins = new RectangleF((float)l_TempX, (float)l_TempY, (float)l_TempWidth, (float)l_TempHeight);
					graphics.TranslateTransform((float)l_TempHeight, 0, MatrixOrder.Prepend);
					graphics.RotateTransform(90);
				}

				if (l_PageAspect < 1 && l_PrintAspect > 1)
				{
					// rotate to 270
					var l_TempX = 0d;
					var l_TempY = 0d;
					var l_TempWidth = printMargins.Height;
					var l_TempHeight = printMargins.Width;
					printMargins = new RectangleF((float)l_TempX, (float)l_TempY, (float)l_TempWidth, (float)l_TempHeight);
					graphics.TranslateTransform(0, (float)l_TempWidth, MatrixOrder.Prepend);
					graphics.RotateTransform(-90);
				}
			}

			if (pageScaling == PageScaling.None)
				graphics.TranslateTransform(-printMargins.Left, -printMargins.Top, MatrixOrder.Prepend);

			if (pageScaling == PageScaling.FitToPrinterMargins)
				graphics.ScaleTransform((float)(printMargins.Width / pageSize.Width), (float)(printMargins.Height / pageSize.Height));

			if (pageScaling == PageScaling.FitToPrinterMarginsProportional)
			{
				double l_ScaleWidth = printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height / pageSize.Height;
				double l_Scale = (l_ScaleWidth < l_ScaleHeight) ? l_ScaleWidth : l_ScaleHeight;

				graphics.ScaleTransform((float)l_Scale, (float)l_Scale);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMargins)
			{
				double l_ScaleWidth = printMargins.Width >= pageSize.Width ? 1 : printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height >= pageSize.Height ? 1 : printMargins.Height / pageSize.Height;

				graphics.ScaleTransform((float)l_ScaleWidth, (float)l_ScaleHeight);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMarginsProportional)
			{
				double l_ScaleWidth = printMargins.Width >= pageSize.Width ? 1 : printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height >= pageSize.Height ? 1 : printMargins.Height / pageSize.Height;
				double l_Scale = (l_ScaleWidth < l_ScaleHeight) ? l_ScaleWidth : l_ScaleHeight;

				graphics.ScaleTransform((float)l_Scale, (float)l_Scale);
			}

			DrawPageContent(this.m_PagesToPrint[this.m_CurrentPage], graphics, 0, 0, false, m_PrintContent, true, downscaleLargeImages, penAdjust);
		}

		private void Render(System.Drawing.Graphics graphics,
			int pageNumber,
			PDFSize pageSize,
			RectangleF pageMargins,
			RectangleF printMargins,
			PageScaling pageScaling,
			bool autoRotate,
			double penAdjust,
			System.Drawing.Color transparentColor)
		{
			int l_RotationAngle = 0;
			double l_PageAspect = pageSize.Width / pageSize.Height;
			double l_PrintAspect;

			if (autoRotate)
			{
				l_PrintAspect = pageMargins.Width / pageMargins.Height;

				if (l_PageAspect > 1 && l_PrintAspect < 1)
					l_RotationAngle = 90;
				if (l_PageAspect < 1 && l_PrintAspect > 1)
					l_RotationAngle = 270;
			}

			if (l_RotationAngle == 90 || l_RotationAngle == 270)
			{
				var l_TempWidth = pageSize.Width;
				pageSize.Width = pageSize.Height;
				pageSize.Height = (float)l_TempWidth;
				l_PageAspect = pageSize.Width / pageSize.Height;
			}

			Bitmap l_Bitmap = RenderPageBitmap(this.m_PagesToPrint[this.m_CurrentPage], this.m_PrintSettings.BitmapPrintResolution, this.m_PrintContent, true, penAdjust, l_RotationAngle);
			// Color.Empty means no transparency. Any other color is made transparent before the
			// bitmap is drawn.
			if (!transparentColor.Equals(Color.Empty))
				l_Bitmap.MakeTransparent(transparentColor);

			RectangleF l_ImageBounds = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);
			if (pageScaling == PageScaling.None)
				graphics.TranslateTransform(-printMargins.Left, -printMargins.Top, MatrixOrder.Prepend);

			if (pageScaling == PageScaling.FitToPrinterMargins)
				l_ImageBounds = new RectangleF(0, 0, printMargins.Width, printMargins.Height);

			if (pageScaling == PageScaling.FitToPrinterMarginsProportional)
			{
				double l_ScaleWidth = printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height / pageSize.Height;

				// The smaller scale factor decides which side fills the printable area; the other
				// side follows the page aspect ratio. For example, a 612x792 page in a 540x540
				// area gives a 417x540 image.
				if (l_ScaleWidth < l_ScaleHeight)
					l_ImageBounds = new RectangleF(0, 0, printMargins.Width, (float)((double)printMargins.Width / l_PageAspect));
				else
					l_ImageBounds = new RectangleF(0, 0, (float)(printMargins.Height * l_PageAspect), printMargins.Height);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMargins)
			{
				double l_ScaleWidth = printMargins.Width >= pageSize.Width ? 1 : printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height >= pageSize.Height ? 1 : printMargins.Height / pageSize.Height;

				if (l_ScaleWidth < 1 || l_ScaleHeight < 1)
					l_ImageBounds = new RectangleF(0, 0, printMargins.Width, printMargins.Height);
				else
					l_ImageBounds = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);
			}

			if (pageScaling == PageScaling.ReduceToPrinterMarginsProportional)
			{
				double l_ScaleWidth = printMargins.Width >= pageSize.Width ? 1 : printMargins.Width / pageSize.Width;
				double l_ScaleHeight = printMargins.Height >= pageSize.Height ? 1 : printMargins.Height / pageSize.Height;

				if (l_ScaleWidth < 1 || l_ScaleHeight < 1)
				{
					if (l_ScaleWidth < l_ScaleHeight)
						l_ImageBounds = new RectangleF(0, 0, printMargins.Width, (float)(printMargins.Width / l_PageAspect));
					else
						l_ImageBounds = new RectangleF(0, 0, (float)(printMargins.Height * l_PageAspect), printMargins.Height);
				}
				else
					l_ImageBounds = new RectangleF(0, 0, (float)pageSize.Width, (float)pageSize.Height);
			}

			GraphicsUnit l_OldUnit = graphics.PageUnit;
			graphics.PageUnit = GraphicsUnit.Point;
			graphics.DrawImage(l_Bitmap, l_ImageBounds);
			graphics.PageUnit = l_OldUnit;

			l_Bitmap.Dispose();
		}


		#endregion

		#region Public API

		/// <summary>
		/// Define event which fires whenever print job progress is changed
		/// </summary>
		public event EventHandler<PrintProgressEventArgs> PrintProgress {
			add {
				EventHandler<PrintProgressEventArgs> l_Handler = m_PrintProgressEvent;
				EventHandler<PrintProgressEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					// Handlers are combined through a CompareExchange retry loop, so concurrent
					// add or remove calls never lose a subscriber.
					EventHandler<PrintProgressEventArgs> l_Changed = (EventHandler<PrintProgressEventArgs>)System.Delegate.Combine(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PrintProgressEventArgs>>(ref m_PrintProgressEvent, l_Changed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}

			remove {
				EventHandler<PrintProgressEventArgs> l_Handler = m_PrintProgressEvent;
				EventHandler<PrintProgressEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<PrintProgressEventArgs> l_Removed = (EventHandler<PrintProgressEventArgs>)System.Delegate.Remove(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PrintProgressEventArgs>>(ref m_PrintProgressEvent, l_Removed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}
		}

		/// <summary>
		/// Define event which fires before every printed page
		/// </summary>
		public event EventHandler<System.Drawing.Printing.PrintPageEventArgs> BeforePrintPage {
			add {
				EventHandler<PrintPageEventArgs> l_Handler = m_BeforePrintPage;
				EventHandler<System.Drawing.Printing.PrintPageEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<System.Drawing.Printing.PrintPageEventArgs> l_Changed = (EventHandler<System.Drawing.Printing.PrintPageEventArgs>)System.Delegate.Combine(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<System.Drawing.Printing.PrintPageEventArgs>>(ref m_BeforePrintPage, l_Changed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}

			remove {
				EventHandler<PrintPageEventArgs> l_Handler = m_BeforePrintPage;
				EventHandler<System.Drawing.Printing.PrintPageEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<System.Drawing.Printing.PrintPageEventArgs> l_Removed = (EventHandler<System.Drawing.Printing.PrintPageEventArgs>)System.Delegate.Remove(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<System.Drawing.Printing.PrintPageEventArgs>>(ref m_BeforePrintPage, l_Removed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}
		}

		/// <summary>
		/// Define event which fires after every printed page
		/// </summary>
		public event EventHandler<System.Drawing.Printing.PrintPageEventArgs> AfterPrintPage {
			add {
				EventHandler<PrintPageEventArgs> l_Handler = m_AfterPrintPage;
				EventHandler<PrintPageEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<PrintPageEventArgs> l_Changed = (EventHandler<PrintPageEventArgs>)System.Delegate.Combine(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PrintPageEventArgs>>(ref m_AfterPrintPage, l_Changed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}

			remove {
				EventHandler<PrintPageEventArgs> l_Handler = m_AfterPrintPage;
				EventHandler<PrintPageEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<PrintPageEventArgs> l_Removed = (EventHandler<PrintPageEventArgs>)System.Delegate.Remove(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PrintPageEventArgs>>(ref m_AfterPrintPage, l_Removed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}
		}

		/// <summary>
		/// Define event which fires on query print page.
		/// </summary>
		public event EventHandler<System.Drawing.Printing.QueryPageSettingsEventArgs> QueryPageSettings {
			add {
				EventHandler<QueryPageSettingsEventArgs> l_Handler = m_OnQueryPageSettings;
				EventHandler<QueryPageSettingsEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<QueryPageSettingsEventArgs> l_Changed = (EventHandler<QueryPageSettingsEventArgs>)System.Delegate.Combine(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<QueryPageSettingsEventArgs>>(ref m_OnQueryPageSettings, l_Changed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}

			remove {
				EventHandler<QueryPageSettingsEventArgs> l_Handler = m_OnQueryPageSettings;
				EventHandler<QueryPageSettingsEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<QueryPageSettingsEventArgs> l_Removed = (EventHandler<QueryPageSettingsEventArgs>)System.Delegate.Remove(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<QueryPageSettingsEventArgs>>(ref m_OnQueryPageSettings, l_Removed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}
		}

		/// <summary>
		/// Define event which fires on page rendering error
		/// </summary>
		public event EventHandler<PageRenderingErrorEventArgs> PageRenderingError {
			add {
				EventHandler<PageRenderingErrorEventArgs> l_Handler = m_OnPageRenderingError;
				EventHandler<PageRenderingErrorEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<PageRenderingErrorEventArgs> l_Changed = (EventHandler<PageRenderingErrorEventArgs>)System.Delegate.Combine(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PageRenderingErrorEventArgs>>(ref m_OnPageRenderingError, l_Changed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}

			remove {
				EventHandler<PageRenderingErrorEventArgs> l_Handler = m_OnPageRenderingError;
				EventHandler<PageRenderingErrorEventArgs> l_ChangedHandler;

				do
				{
					l_ChangedHandler = l_Handler;
					EventHandler<PageRenderingErrorEventArgs> l_Removed = (EventHandler<PageRenderingErrorEventArgs>)System.Delegate.Remove(l_ChangedHandler, value);
					l_Handler = System.Threading.Interlocked.CompareExchange<EventHandler<PageRenderingErrorEventArgs>>(ref m_OnPageRenderingError, l_Removed, l_ChangedHandler);
				} while ((object)l_Handler != (object)l_ChangedHandler);
			}
		}

		/// <summary>
		/// Sets the serial number that is validated against the product license
		/// </summary>
		public string SerialNumber {
			set {
				// A valid serial number enables licensed output, which suppresses the evaluation
				// watermark on every render.
				m_PrintLicensed = global::Masks.LicenseValidator.Validate(value, "GARSALIX.Components.PDFRender4NET.License.PDFRender4NET.5.0.WinForms.lic", "GARSALIX.Components.PDFRender4NET.License.GARSALIX.Components.PDFRender4NET.5.0.plsk");
			}
		}

		/// <summary>
		/// Gets a number of pages in the PDF file
		/// </summary>
		/// <value>Number of pages in the PDF file</value>
		public int PageCount {
			get
			{
				return m_PDFDocument.PdfFile.PageCount;
			}
		}

		Dictionary<string, string> substituteFonts = null;
		/// <summary>
		/// Gets or sets substitute fonts which are used when specified font is not installed to current system;
		/// </summary>
		/// <remarks>Key in dictionary is a font that you want to change and value is a font which will be used instead.
		/// If key font is used for some text element and is not installed, you can substitute it with other font using this property.</remarks>
		public Dictionary<string, string> SubstituteFonts { 
			get {
				return this.substituteFonts;
			}
			set {
				this.substituteFonts = value;
			}
		}

		int bitmapConversionThreshold = 600;
		/// <summary>
		/// Gets or sets a color value at which threshold is applied to convert 32-bit color image into 1-bit black And white image while bitmap 1-bit conversion takes place (GetBWPageImage method).
		/// </summary>
		/// <remarks>Threshold is calculated ar R+G+B&gt;600 by default. User can set value in range from 0 to 765.</remarks>
		public int BWConversionThreshold { 
			get {
				return this.bitmapConversionThreshold;
			}
			set {
				this.bitmapConversionThreshold = value;
			}
		}


		/// <summary>
		/// Close opened .pdf file
		/// </summary>
		public void Dispose()
		{
			m_PDFDocument.Dispose();

			m_ImageStreams.Clear();

			// Only a stream the component opened from a file name is closed; caller-supplied
			// streams stay open.
			if (m_FileName != null && m_FileName.Length > 0)
			{
				m_Stream.Close();
				m_Stream = null;
			}
		}


		public void Print(PDFPrintSettings settings) {
			Print(settings, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
		}
		/// <summary>
		/// Print loaded Pdf file.
		/// </summary>
		/// <param name="settings">Provides settings of pdf printing</param>
		/// <param name="printContent">Desired content of printout</param>
		public void Print(PDFPrintSettings settings, PDFPrintContent printContent)
		{
			m_PrintSettings = (settings != null) ? settings : new PDFPrintSettings();
			m_PrintContent = printContent;

			PrintDocument l_PrintDocument = new PrintDocument();
			l_PrintDocument.PrintController = new StandardPrintController();
			if (m_PrintSettings.PrinterSettings != null)
				l_PrintDocument.PrinterSettings = m_PrintSettings.PrinterSettings;

			l_PrintDocument.DocumentName = string.IsNullOrEmpty(this.m_PrintSettings.DocumentName) ?
				System.IO.Path.GetFileName(this.m_FileName) : this.m_PrintSettings.DocumentName;
			l_PrintDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
			l_PrintDocument.QueryPageSettings += new QueryPageSettingsEventHandler(OnQueryPageSettings);
			l_PrintDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
			l_PrintDocument.Print();

			l_PrintDocument.BeginPrint -= new PrintEventHandler(OnBeginPrint);
			l_PrintDocument.PrintPage -= new PrintPageEventHandler(OnPrintPage);
			l_PrintDocument.Dispose();
		}

		/// <summary>
		/// Gets a size for the given page
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0</param>
		/// <returns>Size of the page</returns>
		public PDFSize GetPageSize(int pageNumber)
		{
			if (pageNumber < 0 || pageNumber >= this.PageCount)
				throw new ArgumentOutOfRangeException("pageNumber", pageNumber,
					"The page number cannot be less than 0 or greater than PageCount");

			// The engine gives the size as displayed, with width and height swapped for /Rotate 90,
			// 270 or -90.
			GARSALIX.Components.PDFView4NET.PDFSize l_Size = m_PDFDocument.GetPageSize(pageNumber);
			PDFSize l_FileSize = new PDFSize(l_Size.Width, l_Size.Height);

			return l_FileSize;
		}

		/// <summary>
		/// Renders the specified Pdf page to the given graphics.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0</param>
		/// <param name="g">Graphics canvas</param>
		public void RenderPage(int pageNumber, Graphics g)
		{
			RenderPage(pageNumber, g, 0, 0);
		}

		/// <summary>
		/// Renders the specified Pdf page to the given graphics.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="g">Graphics object to render to.</param>
		/// <param name="printContent">Page printout type</param>
		public void RenderPage(int pageNumber, Graphics g, PDFPrintContent printContent)
		{
			RenderPage(pageNumber, g, 0, 0, printContent);
		}

		/// <summary>
		/// Renders the specified Pdf page to the given graphics with specified position.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="g">Graphics object to render to.</param>
		/// <param name="x">Horizontal position.</param>
		/// <param name="y">Vertical position.</param>
		public void RenderPage(int pageNumber, Graphics g, double x, double y)
		{
			RenderPage(pageNumber, g, x, y, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
		}

		/// <summary>
		/// Renders the specified Pdf page to the given graphics with specified position.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="g">Graphics object to render to.</param>
		/// <param name="x">Horizontal position.</param>
		/// <param name="y">Vertical position.</param>
		/// <param name="printContent">Page printout type</param> 
		public void RenderPage(int pageNumber, Graphics g, double x, double y, PDFPrintContent printContent)
		{
			DrawPage(pageNumber, g, x, y, true, printContent);
		}



		/// <summary>
		/// Gets a Bitmap with the Pdf page rendered into it.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		/// <returns>Bitmap with the Pdf page rendered</returns>
		public Bitmap GetPageImage(int pageNumber, double resolution)
		{
			return GetPageImage(pageNumber, resolution, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
		}

		/// <summary>
		/// Gets a Bitmap with the Pdf page rendered into it.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		/// <param name="printContent">Content to print</param>
		/// <returns>Bitmap with the Pdf page rendered</returns>
		public Bitmap GetPageImage(int pageNumber, double resolution, PDFPrintContent printContent)
		{
			return RenderPageBitmap(pageNumber, resolution, printContent, false, 0, 0);
		}

		/// <summary>
		/// Gets a black And white Bitmap with the Pdf page rendered into it.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		/// <returns>Bitmap with the Pdf page rendered</returns>
		public Bitmap GetBWPageImage(int pageNumber, double resolution)
		{
			return GetBWPageImage(pageNumber, resolution, PDFPrintContent.Page | PDFPrintContent.Annotations | PDFPrintContent.FormFields);
		}

		/// <summary>
		/// Gets a black And white Bitmap with the Pdf page rendered into it.
		/// </summary>
		/// <param name="pageNumber">Page number, page numbering starts with 0.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		/// <param name="printContent">Page printout type</param>
		/// <returns>Bitmap with the Pdf page rendered</returns>
		public Bitmap GetBWPageImage(int pageNumber, double resolution, PDFPrintContent printContent)
		{
			Bitmap l_Bitmap = GetPageImage(pageNumber, resolution, printContent);

			Rectangle lockBounds = new Rectangle(0, 0, l_Bitmap.Width, l_Bitmap.Height);
			// Locking as 32bppArgb makes GDI+ convert the 24bpp render into four bytes per pixel,
			// which the loop below relies on when it steps the source index by 4.
			BitmapData lockData = l_Bitmap.LockBits(lockBounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int l_LockDataAllocationSize = lockData.Stride * lockData.Height;
			byte[] l_LockData = new byte[l_LockDataAllocationSize];  
			Marshal.Copy(lockData.Scan0, l_LockData, 0, l_LockDataAllocationSize);
			l_Bitmap.UnlockBits(lockData);
			l_Bitmap.Dispose();


			// A new 1bpp bitmap uses the default two-entry palette, black at index 0 and white at
			// index 1, so a set bit is a white pixel.
			Bitmap l_BW_Bitmap = new Bitmap(lockBounds.Width, lockBounds.Height, PixelFormat.Format1bppIndexed);
			BitmapData bwLockData = l_BW_Bitmap.LockBits(lockBounds, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
			l_LockDataAllocationSize = bwLockData.Stride * bwLockData.Height;
			byte[] pixels = new byte[l_LockDataAllocationSize];

			int l_SourceIndex = 0;
			int l_DestinationIndex = 0;
			int l_PixelThresholdSum = 0;
			byte l_PackedPixelThreshold = 0;
			// Bits are packed most significant first, so the leftmost pixel of each group of eight
			// lands in bit 0x80, matching the 1bpp indexed layout.
			int l_BitMask = 0x80;

			int l_SizeY = lockBounds.Height;
			int l_SizeX = lockBounds.Width;

			int conversionThreshold = bitmapConversionThreshold;

			for (int yslot = 0; yslot < l_SizeY; yslot++)
			{
				// Both indices restart from the row start using each bitmap's own stride, so
				// stride padding bytes are never read as pixels or shifted into the next row.
				l_SourceIndex = yslot * lockData.Stride;
				l_DestinationIndex = yslot * bwLockData.Stride;
				l_PackedPixelThreshold = 0;
				l_BitMask = 0x80;

				for (int xslot = 0; xslot < l_SizeX; xslot++)
				{
					// Sums the first three bytes of each 32bpp pixel (blue, green, red); alpha is
					// ignored. The default threshold of 600 means a pixel becomes white only when
					// the average channel exceeds 200, e.g. 210+205+190=605 is white,
					// 200+200+200=600 is black.
					l_PixelThresholdSum = l_LockData[l_SourceIndex] + l_LockData[l_SourceIndex + 1] + l_LockData[l_SourceIndex + 2];
					if (l_PixelThresholdSum > conversionThreshold)
						l_PackedPixelThreshold += (byte)l_BitMask;

					// After the eighth pixel the packed byte is full and is stored; the mask
					// restarts at 0x80 for the next byte.
					if (l_BitMask == 1)
					{
						pixels[l_DestinationIndex] = l_PackedPixelThreshold;
						l_DestinationIndex++;
						l_PackedPixelThreshold = 0;
						l_BitMask = 0x80;
					}
					else
						l_BitMask >>= 1;

					l_SourceIndex += 4;
				}

				// adds last PackedPixelThreshold if needed
				if (l_BitMask != 0x80)
					pixels[l_DestinationIndex] = l_PackedPixelThreshold;
			}
			Marshal.Copy(pixels, 0, bwLockData.Scan0, l_LockDataAllocationSize);
			l_BW_Bitmap.UnlockBits(bwLockData);

			l_BW_Bitmap.SetResolution((float)resolution, (float)resolution);
			return l_BW_Bitmap;
		}

		/// <summary>
		/// Gets a TIFF image consisting of all Pdf pages rendered into it and saves it to given file.
		/// </summary>
		/// <param name="file">Then name of file to save to.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public void GetPageImagesAsMultipageTiff(string file, double resolution)
		{
			using (FileStream l_Stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				GetPageImagesAsMultipageTiff(l_Stream, resolution);
				l_Stream.Flush();
				l_Stream.Close();
			}
		}

		/// <summary>
		/// Gets a TIFF image consisting of all Pdf pages rendered into it and saves it to
		/// given stream.
		/// </summary>
		/// <param name="stream">Stream to save TIFF in</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public void GetPageImagesAsMultipageTiff(Stream stream, double resolution)
		{
			WriteMultipageTiff(stream, resolution, GetPageImage);
		}

		/// <summary>
		/// Gets a TIFF image consisting of all Pdf pages rendered into it and returns it
		/// in a memory stream.
		/// </summary>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public MemoryStream GetPageImagesAsMultipageTiff(double resolution)
		{
			MemoryStream memoryStream = new MemoryStream();
			GetPageImagesAsMultipageTiff(memoryStream, resolution);
			// The returned stream is positioned at its end after writing; callers must rewind it
			// before reading.
			return memoryStream;
		}
		 

		/// <summary>
		/// Gets a black And white TIFF image consisting of all Pdf pages rendered into it and saves it to given file.
		/// </summary>
		/// <param name="file">Then name of file to save to.</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public void GetBWPageImagesAsMultipageTiff(string file, double resolution)
		{
			using (FileStream l_Stream = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				GetBWPageImagesAsMultipageTiff(l_Stream, resolution);
				l_Stream.Flush();
				l_Stream.Close();
			}
		}

		/// <summary>
		/// Gets a black And white TIFF image consisting of all Pdf pages rendered into it and saves it to
		/// given stream.
		/// </summary>
		/// <param name="stream">Stream to save TIFF in</param>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public void GetBWPageImagesAsMultipageTiff(Stream stream, double resolution)
		{
			WriteMultipageTiff(stream, resolution, GetBWPageImage);
		}

		/// <summary>
		/// Writes every page, as render gives it, as one frame of a TIFF to the stream through LibTiff.NET
		/// (libgdiplus adds no frames with SaveAdd and saves no 1bpp TIFF): 1bpp pages with CCITT group 4,
		/// the others as 24bpp RGB with LZW, the compressions the GDI+ encoder was asked for.
		/// </summary>
		private void WriteMultipageTiff(Stream stream, double resolution, Func<int, double, Bitmap> render)
		{
			// LibTiff closes its stream and writes at absolute offsets: the file is made in memory first.
			MemoryStream l_Buffer = new MemoryStream();
			using (LibTiff l_Tiff = LibTiff.ClientOpen("tiff", "w", l_Buffer, new TiffStream()))
				for (int i = 0; i < this.PageCount; i++)
					using (Bitmap l_Bitmap = render(i, resolution))
					{
						bool l_BW = l_Bitmap.PixelFormat == PixelFormat.Format1bppIndexed;
						BitmapData l_Data = l_Bitmap.LockBits(new Rectangle(Point.Empty, l_Bitmap.Size), ImageLockMode.ReadOnly, l_BW ? PixelFormat.Format1bppIndexed : PixelFormat.Format24bppRgb);
						byte[] l_Rows = new byte[l_Data.Stride * l_Data.Height];
						Marshal.Copy(l_Data.Scan0, l_Rows, 0, l_Rows.Length);
						l_Bitmap.UnlockBits(l_Data);
						l_Tiff.SetField(TiffTag.IMAGEWIDTH, l_Bitmap.Width);
						l_Tiff.SetField(TiffTag.IMAGELENGTH, l_Bitmap.Height);
						l_Tiff.SetField(TiffTag.BITSPERSAMPLE, l_BW ? 1 : 8);
						l_Tiff.SetField(TiffTag.SAMPLESPERPIXEL, l_BW ? 1 : 3);
						l_Tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
						// GetBWPageImage's palette has black at index 0
						l_Tiff.SetField(TiffTag.PHOTOMETRIC, l_BW ? Photometric.MINISBLACK : Photometric.RGB);
						l_Tiff.SetField(TiffTag.COMPRESSION, l_BW ? TiffCompression.CCITTFAX4 : TiffCompression.LZW);
						l_Tiff.SetField(TiffTag.XRESOLUTION, l_Bitmap.HorizontalResolution);
						l_Tiff.SetField(TiffTag.YRESOLUTION, l_Bitmap.VerticalResolution);
						l_Tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
						for (int y = 0; y < l_Data.Height; y++)
						{
							// GDI+ keeps a 24bpp pixel as blue, green, red
							for (int x = y * l_Data.Stride; !l_BW && x < y * l_Data.Stride + l_Data.Width * 3; x += 3)
							{
								byte l_Blue = l_Rows[x];
								l_Rows[x] = l_Rows[x + 2];
								l_Rows[x + 2] = l_Blue;
							}
							l_Tiff.WriteScanline(l_Rows, y * l_Data.Stride, y, 0);
						}
						l_Tiff.WriteDirectory();
					}
			byte[] l_File = l_Buffer.ToArray();
			stream.Write(l_File, 0, l_File.Length);
		}

		/// <summary>
		/// Gets a black And white TIFF image consisting of all Pdf pages rendered into it and returns it
		/// in a memory stream.
		/// </summary>
		/// <param name="resolution">Resolution of the resulting bitmap.</param>
		public MemoryStream GetBWPageImagesAsMultipageTiff(double resolution)
		{
			MemoryStream memoryStream = new MemoryStream();
			GetBWPageImagesAsMultipageTiff(memoryStream, resolution);
			return memoryStream;
		}

		#endregion
	}
}
