/*
 * Converts points between device pixels and PDF page space for a page's crop box and /Rotate
 * value, and reads the page attributes those conversions need. The box and rotation getters walk
 * from a page up its /Parent chain, and MarkVisited ends the walk when a dictionary repeats, so
 * inherited values are found and reference loops stop. GetCropBox returns a box ordered so left ≤
 * right and bottom ≤ top and clipped to the media box. That box and GetRotation feed the point
 * converters and the ApplyPageRotation overloads, which set a Graphics or matrix so PDF content
 * lands upright in a top-down device frame. Decoded page content bytes and inherited resources are
 * also gathered here for the renderers.
 */
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFEngine;
using GARSALIX.Components.PDFEngine.PDFObjects;


namespace ViewerRendering 
{
    class PageGeometry
    {
        /// <summary>
        /// Maps a device point back to page units. It takes the offset from the display rectangle
        /// edge that matches the rotation; for 0 that is the x offset from Left and the distance up
        /// from the bottom edge. It then scales by 72/Dpix/Dpiy and adds the crop box origin.
        /// Example, rotation 0, Left 10, Top 20, Height 1584, Dpix 2, Dpiy 72, crop origin (0,0):
        /// device (110,120) gives m 100 and n 1484, so the page point is (50,742). A rotation other
        /// than 0, ±90, ±180 or ±270 leaves m and n at 0, so the result is the crop box origin.
        /// </summary>
        internal static PDFPoint DeviceToPagePoint(PDFPoint device, DisplayRectangle rcDisplayRect, double Dpix, double Dpiy, int rotateValue, double[] cropBox)
        {
            PDFPoint PagePoint = new PDFPoint(0.0, 0.0);
            double m = 0;
            double n = 0;
            if (rotateValue == 0)
            {
                m = device.X - rcDisplayRect.Left;
                n = rcDisplayRect.Top + rcDisplayRect.Height - device.Y;
            }
            if (rotateValue == 90 || rotateValue == -270)
            {
                m = device.Y - rcDisplayRect.Top;
                n = device.X - rcDisplayRect.Left;
            }
            if (rotateValue == 180 || rotateValue == -180)
            {
                m = rcDisplayRect.Left + rcDisplayRect.Width - device.X;
                n = device.Y - rcDisplayRect.Top;

            }
            if (rotateValue == 270 || rotateValue == -90)
            {
                m = rcDisplayRect.Top + rcDisplayRect.Height - device.Y;
                n = rcDisplayRect.Left + rcDisplayRect.Width - device.X;
            }
            // Only the first two crop box values, its lower-left corner, are used here.
            PagePoint.X = m * 72.0 / Dpix / Dpiy + cropBox[0];
            PagePoint.Y = n * 72.0 / Dpix / Dpiy + cropBox[1];
            return PagePoint;

        }


        /// <summary>
        /// Inverse of DeviceToPagePoint. It measures the point from the crop box edge that the
        /// rotation puts at the display origin, scales by Dpiy*Dpix/72, offsets by the display
        /// rectangle's top-left, and rounds. Example, rotation 0, crop [0,0,612,792], Dpix 2, Dpiy
        /// 72, Left 10, Top 20: page (50,742) gives a 100 and b 100, so the device point is
        /// (110,120), the same pair traced in DeviceToPagePoint. An unlisted rotation leaves a and
        /// b at 0, giving the rectangle's top-left.
        /// </summary>
        internal static PDFPoint PagePointToDevice(PDFPoint page, DisplayRectangle rcDisplayRect, double Dpix, double Dpiy, int rotateValue, double[] cropBox)
        {
            PDFPoint DevicePoint = new PDFPoint(0.0, 0.0);
            double a = 0;
            double b = 0;
            // Crop Box
            double CropBoxWidth = cropBox[2] - cropBox[0];
            double CropBoxHeight = cropBox[3] - cropBox[1];


            if (rotateValue == 0)
            {
                a = Dpiy * (page.X - cropBox[0]) * Dpix / 72.0;
                // Page y grows upward and device y downward, so the distance is measured down from
                // the crop box top.
                b = Dpiy * (CropBoxHeight - (page.Y - cropBox[1])) * Dpix / 72.0;
            }
            if (rotateValue == 90 || rotateValue == -270)
            {
                a = Dpiy * (page.Y - cropBox[1]) * Dpix / 72.0;
                b = Dpiy * (page.X - cropBox[0]) * Dpix / 72.0;
            }
            if (rotateValue == 180 || rotateValue == -180)
            {
                a = Dpiy * (CropBoxWidth - page.X + cropBox[0]) * Dpix / 72.0;
                b = Dpiy * (page.Y - cropBox[1]) * Dpix / 72.0;
            }
            if (rotateValue == 270 || rotateValue == -90)
            {
                a = Dpiy * (CropBoxHeight - page.Y  + cropBox[1]) * Dpix / 72.0;
                b = Dpiy * (CropBoxWidth - page.X + cropBox[0]) * Dpix / 72.0;
            }

            a = a + rcDisplayRect.Left;
            b = b + rcDisplayRect.Top;

            // Adding 0.5 before the cast rounds halves up for non-negative values; the cast
            // truncates toward zero, so -1.7 becomes -1.
            DevicePoint.X = (int)(a + 0.5);
            DevicePoint.Y = (int)(b + 0.5);
            return DevicePoint;
        }

        /// <summary>
        /// Converts a length from pageDpi pixels to points, then divides by Dpiy. Example: a 300,
        /// pageDpi 150 and Dpiy 1 give 144.
        /// </summary>
        internal static double ScaleToPoints(double a, double pageDpi, double Dpiy)
        {
            a = (72.0 * (a / pageDpi)) / Dpiy;
            return a;
        }
        /// <summary>
        /// Builds a [x0, y0, x1, y1] page-space box for a span lineWidth long and fontDescend deep,
        /// with x and y given relative to the crop box. Each rotation places the span differently,
        /// and for 90 and 270 lineWidth runs along y instead of x. Example, rotation 0, crop
        /// [0,0,612,792], x 100, y 50, lineWidth 200, fontDescend 12: yr = 792-50-12 = 730, giving
        /// [100, 730, 300, 742].
        /// </summary>
        internal static double[] TransformRectangleForRotation(double x, double y, double lineWidth,
            double fontDescend, double[] cropBox, int rotateValue)
        {

            double xr = 0;
            double yr = 0;
            double xr1 = 0;
            double yr1 = 0;
            double cropBoxLeft = cropBox[0];
            double cropBoxBottom = cropBox[1];
            double cropBoxRight = cropBox[2];
            double cropBoxTop = cropBox[3];
            double cropHeight = cropBoxTop - cropBoxBottom;
            double cropWidth = cropBoxRight - cropBoxLeft;
            if (rotateValue == 0)
            {
                xr = x;
                yr = cropHeight - y - fontDescend;
                xr1 = xr + lineWidth;
                yr1 = yr + fontDescend;
            }
            if (rotateValue == 90 || rotateValue == -270)
            {
                xr = y;
                yr = x;
                xr1 = xr + fontDescend;
                yr1 = yr + lineWidth;

            }
            if (rotateValue == 180 || rotateValue == -180)
            {
                xr = cropWidth - (x + lineWidth);
                yr = y;
                xr1 = xr + lineWidth;
                yr1 = yr + fontDescend;
            }
            if (rotateValue == 270 || rotateValue == -90)
            {
                xr = cropWidth - (y + fontDescend);
                yr = cropHeight - (x + lineWidth);
                xr1 = xr + fontDescend;
                yr1 = yr + lineWidth;
            }

            // Results are shifted by the crop box's lower-left corner so they are absolute page
            // coordinates.
            double[] ret = new double[4];
            ret[0] = xr + cropBoxLeft;
            ret[1] = yr + cropBoxBottom;
            ret[2] = xr1 + cropBoxLeft;
            ret[3] = yr1 + cropBoxBottom;
            return ret;
        }
        /// <summary>
        /// At each level /CropBox is preferred, and that level's /MediaBox is taken before climbing
        /// to the parent, so an ancestor's /CropBox is not used when a nearer dictionary has a
        /// /MediaBox. Returns null when no level has either array.
        /// </summary>
        internal static double[] GetCropBox(PdfDictionary pageDictionary)
        {
            double[] pageMediaBox = GetMediaBox(pageDictionary);
            // CropBox
            PdfArray cropBoxArray = null;
            List<PdfDictionary> visited = new List<PdfDictionary>();
            while (true)
            {
                // MarkVisited returns false for a dictionary already seen, which ends the walk on
                // a /Parent cycle.
                if (pageDictionary == null || !MarkVisited(visited, pageDictionary))
                {
                    break;
                }
                cropBoxArray = pageDictionary["/CropBox"] as PdfArray;
                if (cropBoxArray == null)
                    cropBoxArray = pageDictionary["/MediaBox"] as PdfArray;
                if (cropBoxArray != null)
                {
                    break;
                }
                pageDictionary = pageDictionary.GetSubDictionary("/Parent", null);
            }
            double[] CropBox = null;
            if (cropBoxArray != null)
                CropBox = cropBoxArray.ToRectangle().ToArray();
            if (CropBox == null)
                return null;

            // Boxes may list their corners in either order; the swaps make [0] ≤ [2] and [1] ≤
            // [3]. Example: [600,800,0,0] becomes [0,0,600,800].
            if (CropBox[0] > CropBox[2])
            {
                double temp = CropBox[0];
                CropBox[0] = CropBox[2];
                CropBox[2] = temp;
            }

            if (CropBox[1] > CropBox[3])
            {
                double temp = CropBox[1];
                CropBox[1] = CropBox[3];
                CropBox[3] = temp;
            }
            // Without a media box, the ordered box is returned unclipped.
            if (pageMediaBox == null)
                return CropBox;
            // Each edge is clipped to the media box, so [0,0,600,800] inside a [0,0,612,792] media
            // box becomes [0,0,600,792].
            if (CropBox[0] < pageMediaBox[0])
            {
                CropBox[0] = pageMediaBox[0];
            }
            if (CropBox[1] < pageMediaBox[1])
            {
                CropBox[1] = pageMediaBox[1];
            }
            if (CropBox[2] > pageMediaBox[2])
            {
                CropBox[2] = pageMediaBox[2];
            }
            if (CropBox[3] > pageMediaBox[3])
            {
                CropBox[3] = pageMediaBox[3];
            }
            return CropBox;
        }
        /// <summary>
        /// Uses the same upward walk as GetCropBox, but only /MediaBox counts and no clipping
        /// follows; returns null when none is found.
        /// </summary>
        internal static double[] GetMediaBox(PdfDictionary pageDictionary)
        {
            PdfArray mediaBoxArray = null;
            List<PdfDictionary> visited = new List<PdfDictionary>();
            while (true)
            {
                if (pageDictionary == null || !MarkVisited(visited, pageDictionary))
                {
                    break;
                }
                mediaBoxArray = pageDictionary["/MediaBox"] as PdfArray;
                if (mediaBoxArray != null)
                {
                    break;
                }
                pageDictionary = pageDictionary.GetSubDictionary("/Parent", null);
            }
            double[] mediaBox = null;
            if (mediaBoxArray != null)
                mediaBox = mediaBoxArray.ToRectangle().ToArray();
            if (mediaBox == null)
                return null;
            if (mediaBox[0] > mediaBox[2])
            {
                double temp = mediaBox[0];
                mediaBox[0] = mediaBox[2];
                mediaBox[2] = temp;
            }
            if (mediaBox[1] > mediaBox[3])
            {
                double temp = mediaBox[1];
                mediaBox[1] = mediaBox[3];
                mediaBox[3] = temp;
            }
            return mediaBox;
        }
        /// <summary>
        /// Returns the first /Rotate found from the page upward, cast to int, or 0 if none is
        /// found. The value is not reduced to a range, so 450 or -90 come back as stored.
        /// </summary>
        internal static int GetRotation(PdfDictionary pageDictionary)
        {
            int rotateValue = 0;
            PdfNumber number = null;
            List<PdfDictionary> visited = new List<PdfDictionary>();
            while (true)
            {
                if (pageDictionary == null || !MarkVisited(visited, pageDictionary))
                {
                    break;
                }
                number = pageDictionary["/Rotate"] as PdfNumber;
                if (number != null)
                {
                    break;
                }
                pageDictionary = pageDictionary.GetSubDictionary("/Parent", null);
            }

            if (number != null)
                rotateValue = (int)number.Value;

            return rotateValue;
        }
        /// <summary>
        /// Concatenates the decoded /Contents of the page, which is either one stream or an array
        /// of streams; each stream is decoded with the filter names from its own dictionary. When
        /// /Contents is neither, the result is an empty array.
        /// </summary>
        internal static byte[] GetPageContentBytes(PdfDictionary pageDictionary)
        {
            byte[] streamData = null;
            MemoryStream ms = new MemoryStream();
            PdfStreamObject contents = pageDictionary["/Contents"] as PdfStreamObject;
            if (contents != null)
            {
                streamData = StreamFilters.StreamDecoder.Decode(contents.GetRawStream(), contents.GetDictionary().GetObjectText("/Filter", ""));
                if (streamData != null)
                    ms.Write(streamData, 0, streamData.Length);
            }
            else
            {
                PdfArray array = pageDictionary["/Contents"] as PdfArray;
                if (array != null)
                {
                    // Array elements are decoded in order; a stream whose decoding returns null
                    // adds neither bytes nor the trailing space.
                    for (int i = 0; i < array.Length; i++)
                    {
                        contents = array[i] as PdfStreamObject;
                        if (contents.GetRawStream() != null)
                        {
                            byte[] buffer2 = contents.GetRawStream();
                            string strFilter = contents.GetDictionary().GetObjectText("/Filter", "");
                            streamData = StreamFilters.StreamDecoder.Decode(buffer2, strFilter);
                            if (streamData != null)
                            {
                                ms.Write(streamData, 0, streamData.Length);
                                //Separate consecutive streams with a space
                                ms.WriteByte(32);
                            }
                        }
                    }
                }
            }
            // ToArray returns a copy of the written bytes, so the stream can be closed before
            // returning.
            streamData = ms.ToArray();
            ms.Close();
            ms = null;
            return streamData;
        }
        /// <summary>
        /// Applies to a PDFMatrix the same sequence as the Drawing2D overload below: a translation
        /// for rotation 0, a y flip, then a translation and rotation for ±90, ±180 or ±270. Values
        /// of 360 or more match no case here, so only the flip is applied.
        /// </summary>
        internal static void ApplyPageRotation(double x, double y, double width, double height, int rotateValue, PDFMatrix m)
        {
            if (rotateValue == 0)
                m.Translate((float)-x, (float)height);
            PDFMatrix m2 = new PDFMatrix(1, 0, 0, -1, 0, 0);
            m.Multiply(m2);
            if (rotateValue == 90 || rotateValue == -270)
            {
                m.Translate(-y, x);
                m.Rotate(-90);
            }
            if (rotateValue == 180 || rotateValue == -180)
            {
                m.Translate(width, y);
                m.Rotate(180);
            }
            if (rotateValue == 270 || rotateValue == -90)
            {
                m.Translate(height, -width);
                m.Rotate(90);
            }
        }
        /// <summary>
        /// A page with no crop box or media box falls back to a 612 × 792 box. /Rotate is taken
        /// from the page or its nearest ancestor that sets it.
        /// </summary>
        internal static void ApplyPageRotation(PdfDictionary pageDictionary, System.Drawing.Graphics G)
        {
            // The box is passed as (left, bottom, right, top), so the width and height parameters
            // receive the right and top coordinates.
            double[] mediaBox = GetCropBox(pageDictionary);
            double[] mediaBox2;
            if (mediaBox == null)
            {
                mediaBox2 = new double[4];
                mediaBox2[2] = 612;
                mediaBox2[3] = 792;
                mediaBox = mediaBox2;
            }
            int rotateValue = GetRotation(pageDictionary);
            ApplyPageRotation(mediaBox[0], mediaBox[1], mediaBox[2], mediaBox[3], rotateValue, G);
        }

        internal static void ApplyPageRotation(double x, double y, double width, double height, int rotateValue, Graphics G)
        {
            // Graphics.Transform returns a copy of the matrix, so the modified matrix must be
            // assigned back for the change to take effect.
            Matrix m = G.Transform;            
            ApplyPageRotation(x, y, width, height, rotateValue, m);
            G.Transform = m;
        }

        /// <summary>
        /// Every step is prepended, so the last one added acts first on page points: rotate, then
        /// translate, then flip, then the existing transform. With x and y as the box's left and
        /// bottom, and width and height as its right and top, a page point (px,py) ends at (px-x,
        /// height-py) for 0, (py-y, px-x) for 90, (width-px, py-y) for 180 and (height-py,
        /// width-px) for 270. That is the same as PagePointToDevice at scale 1 with the display
        /// rectangle at the origin.
        /// </summary>
        internal static void ApplyPageRotation(double x, double y, double width, double height, int rotateValue, System.Drawing.Drawing2D.Matrix m)
        {
            // Values of 360 and above are reduced, e.g. 450 to 90; negative values are left for
            // the -90, -180 and -270 cases to match.
            while (rotateValue >= 360)
                rotateValue -= 360;

            // Example for rotation 0 with box [0,0,612,792]: the flip turns (100,700) into
            // (100,-700), then this translation gives (100,92).
            if (rotateValue == 0)
                m.Translate((float)-x, (float)height);
            System.Drawing.Drawing2D.Matrix m2 = new System.Drawing.Drawing2D.Matrix(1, 0, 0, -1, 0, 0);
            m.Multiply(m2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            if (rotateValue == 90 || rotateValue == -270)
            {
                m.Translate(-(float)y, (float)x, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                m.Rotate(-90, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            }
            if (rotateValue == 180 || rotateValue == -180)
            {
                m.Translate((float)width, (float)y, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                m.Rotate(180, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            }
            if (rotateValue == 270 || rotateValue == -90)
            {
                m.Translate((float)height, (float)-width, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                m.Rotate(90, System.Drawing.Drawing2D.MatrixOrder.Prepend);
            }
        }

		/// <summary>
		/// Prepares a printer Graphics. Units become points, the pixel offset p is converted to
		/// points with the device DPI, the scale percentage is applied, and the page's crop box and
		/// rotation are applied last. Because each step is prepended, page content is rotated
		/// first, then scaled, then offset, so the offset is not scaled. Example: p (150,0) at DpiX
		/// 300 gives a 36-point shift, and scale 50 halves everything.
		/// </summary>
		internal static void SetupPrintGraphics(Graphics G, Point p, double scale, PdfDictionary po)
		{
			G.PageUnit = GraphicsUnit.Point;
			G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			double dx = p.X;
			double dy = p.Y;
			// A zero offset skips the translation.
			if (dx != 0 || dy != 0)
			{
				dx = dx * 72.0 / G.DpiX;
				dy = dy * 72.0 / G.DpiY;
				G.TranslateTransform((float)dx, (float)dy, System.Drawing.Drawing2D.MatrixOrder.Prepend);
			}
			G.ScaleTransform((float)scale / 100.0f, (float)scale / 100.0f, System.Drawing.Drawing2D.MatrixOrder.Prepend);
			ApplyPageRotation(po, G);			
		}

		/// <summary>
		/// Starts from the page's /Resources and merges each ancestor's /Resources beneath it.
		/// MergeResources keeps the earlier value on a key clash, so the nearest definition wins.
		/// The page is marked visited first, so a /Parent chain leading back to it stops. With no
		/// ancestor, the page's own dictionary (possibly null) is returned; otherwise the result is
		/// a new dictionary holding only the eight categories MergeResources copies.
		/// </summary>
		internal static PdfDictionary GetMergedResources(PdfDictionary pageDictionary)
        {
            PdfDictionary resources = pageDictionary.GetSubDictionary("/Resources", null);
            List<PdfDictionary> visited = new List<PdfDictionary>();
            visited.Add(pageDictionary);
            for (PdfDictionary parentDictionary = pageDictionary.GetSubDictionary("/Parent", null); parentDictionary != null && MarkVisited(visited, parentDictionary); parentDictionary = parentDictionary.GetSubDictionary("/Parent", null))
            {
                PdfDictionary resourceDictionary = parentDictionary.GetSubDictionary("/Resources", null);
                resources = ResourceMerger.MergeResources(resources, resourceDictionary);
            }
            return resources;
        }

        /// <summary>
        /// Adds the dictionary and returns true, unless the same instance is already in the list;
        /// instances are compared by reference, not by content.
        /// </summary>
        private static bool MarkVisited(List<PdfDictionary> visited, PdfDictionary dictionary)
        {
            foreach (PdfDictionary d in visited)
                if (object.ReferenceEquals(d, dictionary))
                    return false;
            visited.Add(dictionary);
            return true;
        }
    }
}
