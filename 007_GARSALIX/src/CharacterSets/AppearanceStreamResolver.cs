using System;
using System.Globalization;
using System.Text;
using GARSALIX.Components.PDF4NET.Cos;

namespace CharacterSets
{
    /// <summary>
    /// Builds the standard normal appearance (a form XObject over the annotation rectangle) of the
    /// annotations drawn from their own entries: Square, Circle, Line, Ink, Polygon, PolyLine,
    /// the text markups, Stamp, Text and FileAttachment. Other subtypes get none.
    /// </summary>
    internal static class AppearanceStreamResolver
    {
        /// <summary>
        /// Returns the appearance stream of the annotation, or null for a subtype it does not draw.
        /// The resources, when given, become the form's /Resources.
        /// </summary>
        internal static PDFCosObject CreateAppearanceStream(PDFDictionary annotation, PDFDictionary resources)
        {
            PDFArray rectArray = annotation.GetArray("/Rect", null);
            if (rectArray == null || rectArray.Length < 4)
                return null;
            double[] rect = rectArray.ToDoubleArray();
            double llx = Math.Min(rect[0], rect[2]), lly = Math.Min(rect[1], rect[3]);
            double width = Math.Abs(rect[2] - rect[0]), height = Math.Abs(rect[3] - rect[1]);
            PDFDictionary border = annotation.GetDictionary("/BS", null);
            double lineWidth = border != null ? border.GetDouble("/W", 1) : 1;

            StringBuilder content = new StringBuilder();
            bool stroke = AppendColor(content, annotation.GetArray("/C", null), true);
            bool fill = AppendColor(content, annotation.GetArray("/IC", null), false);
            content.Append(ViewerRendering.AppearanceBuilder.Format(lineWidth)).Append(" w\n");
            string paint = fill ? (stroke ? "B\n" : "f\n") : "S\n";

            switch (annotation.GetText("/Subtype", ""))
            {
                case "/Square":
                    content.Append(ViewerRendering.AppearanceBuilder.Format(lineWidth / 2, lineWidth / 2, width - lineWidth, height - lineWidth)).Append(" re\n").Append(paint);
                    break;
                case "/Circle":
                    AppendEllipse(content, lineWidth / 2, lineWidth / 2, width - lineWidth, height - lineWidth);
                    content.Append(paint);
                    break;
                case "/Line":
                    AppendPolyline(content, annotation.GetArray("/L", null), llx, lly, false);
                    content.Append("S\n");
                    break;
                case "/PolyLine":
                    AppendPolyline(content, annotation.GetArray("/Vertices", null), llx, lly, false);
                    content.Append("S\n");
                    break;
                case "/Polygon":
                    AppendPolyline(content, annotation.GetArray("/Vertices", null), llx, lly, true);
                    content.Append(paint);
                    break;
                case "/Ink":
                    PDFArray inkList = annotation.GetArray("/InkList", null);
                    for (int i = 0; inkList != null && i < inkList.Length; i++)
                        AppendPolyline(content, inkList.GetItem(i) as PDFArray, llx, lly, false);
                    content.Append("S\n");
                    break;
                case "/Stamp":
                    // The stamp name in capitals, words split ("NotApproved" gives NOT APPROVED),
                    // inside a frame, in the annotation colour (red without one).
                    string stampName = annotation.GetText("/Name", "/Draft").TrimStart('/');
                    StringBuilder stampText = new StringBuilder();
                    for (int i = 0; i < stampName.Length; i++)
                        stampText.Append(i > 0 && char.IsUpper(stampName[i]) && char.IsLower(stampName[i - 1]) ? " " : "").Append(char.ToUpperInvariant(stampName[i]));
                    if (!stroke)
                        content.Append("0.8 0 0 RG 0.8 0 0 rg\n");
                    double fontSize = Math.Max(1, Math.Min(height * 0.6, (width - 8) / (0.65 * Math.Max(1, stampText.Length))));
                    content.Append("2 w\n").Append(ViewerRendering.AppearanceBuilder.Format(2, 2, width - 4, height - 4)).Append(" re\nS\n");
                    content.Append("BT\n/Helv ").Append(ViewerRendering.AppearanceBuilder.Format(fontSize)).Append(" Tf\n");
                    content.Append(ViewerRendering.AppearanceBuilder.Format((width - 0.6 * fontSize * stampText.Length) / 2, (height - 0.7 * fontSize) / 2)).Append(" Td\n(");
                    content.Append(stampText.ToString().Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj\nET\n");
                    if (resources == null)
                        resources = StandardFontResources();
                    break;
                case "/Text":
                case "/FileAttachment":
                    // A note (lines on a sheet) or an attached sheet (a sheet with a folded
                    // corner), filled in the annotation colour (yellow without one).
                    if (!AppendColor(content, annotation.GetArray("/C", null), false))
                        content.Append("1 0.9 0 rg\n");
                    content.Append("0 G 1 w\n").Append(ViewerRendering.AppearanceBuilder.Format(0.5, 0.5, width - 1, height - 1)).Append(" re\nB\n");
                    if (annotation.GetText("/Subtype", "") == "/Text")
                        for (double y = height * 0.75; y > height * 0.2; y -= height * 0.2)
                            content.Append(ViewerRendering.AppearanceBuilder.Format(width * 0.2, y)).Append(" m ").Append(ViewerRendering.AppearanceBuilder.Format(width * 0.8, y)).Append(" l\n");
                    else
                        content.Append(ViewerRendering.AppearanceBuilder.Format(width * 0.65, height - 0.5)).Append(" m ").Append(ViewerRendering.AppearanceBuilder.Format(width * 0.65, height * 0.65)).Append(" l ").Append(ViewerRendering.AppearanceBuilder.Format(width - 0.5, height * 0.65)).Append(" l\n");
                    content.Append("S\n");
                    break;
                case "/Highlight":
                case "/Underline":
                case "/StrikeOut":
                case "/Squiggly":
                    if (!AppendTextMarkup(content, annotation, llx, lly))
                        return null;
                    if (resources == null && annotation.GetText("/Subtype", "") == "/Highlight")
                        resources = MultiplyResources();
                    break;
                default:
                    return null;
            }

            PDFCosObject form = new PDFCosObject();
            form.Dictionary.SetName("/Type", "/XObject");
            form.Dictionary.SetName("/Subtype", "/Form");
            form.Dictionary.SetArray("/BBox", new PDFArray(new double[] { 0, 0, width, height }));
            if (resources != null)
                form.Dictionary.SetDictionary("/Resources", resources);
            form.Stream = System.Text.Encoding.ASCII.GetBytes(content.ToString());
            return form;
        }

        /// <summary>
        /// Resources with the graphics state /GS0 that multiplies its colours with the page, so
        /// the text under a highlight stays readable.
        /// </summary>
        private static PDFDictionary MultiplyResources()
        {
            PDFDictionary multiply = new PDFDictionary();
            multiply.SetName("/BM", "/Multiply");
            PDFDictionary states = new PDFDictionary();
            states.SetDictionary("/GS0", multiply);
            PDFDictionary resources = new PDFDictionary();
            resources.SetDictionary("/ExtGState", states);
            return resources;
        }

        /// <summary>
        /// Resources naming Helvetica (/Helv), one of the standard fonts every reader has.
        /// </summary>
        private static PDFDictionary StandardFontResources()
        {
            PDFDictionary helvetica = new PDFDictionary();
            helvetica.SetName("/Type", "/Font");
            helvetica.SetName("/Subtype", "/Type1");
            helvetica.SetName("/BaseFont", "/Helvetica");
            helvetica.SetName("/Encoding", "/WinAnsiEncoding");
            PDFDictionary fonts = new PDFDictionary();
            fonts.SetDictionary("/Helv", helvetica);
            PDFDictionary resources = new PDFDictionary();
            resources.SetDictionary("/Font", fonts);
            return resources;
        }

        /// <summary>
        /// Returns the direction of a line [x1 y1 x2 y2] as the page shows it after the rotation:
        /// four characters, the vertical (T, B) and horizontal (L, R) side of the start point, then
        /// of the end point, a space where the line does not move along that axis ("TLBR", " L R",
        /// "T B " ...).
        /// </summary>
        internal static string GetLineDirection(double[] line, int rotation)
        {
            double dx = line[2] - line[0], dy = line[3] - line[1];
            double displayX, displayY;
            switch (((rotation % 360) + 360) % 360)
            {
                case 90: displayX = dy; displayY = dx; break;
                case 180: displayX = -dx; displayY = dy; break;
                case 270: displayX = -dy; displayY = -dx; break;
                default: displayX = dx; displayY = -dy; break;
            }
            string vertical = displayY > 0 ? "TB" : displayY < 0 ? "BT" : "  ";
            string horizontal = displayX > 0 ? "LR" : displayX < 0 ? "RL" : "  ";
            return new string(new char[] { vertical[0], horizontal[0], vertical[1], horizontal[1] });
        }

        private static bool AppendColor(StringBuilder content, PDFArray color, bool stroking)
        {
            if (color == null)
                return false;
            string op;
            switch (color.Length)
            {
                case 1: op = "g"; break;
                case 3: op = "rg"; break;
                case 4: op = "k"; break;
                default: return false;
            }
            content.Append(ViewerRendering.AppearanceBuilder.Format(color.ToDoubleArray())).Append(' ').Append(stroking ? op.ToUpperInvariant() : op).Append('\n');
            return true;
        }

        private static void AppendPolyline(StringBuilder content, PDFArray points, double llx, double lly, bool close)
        {
            if (points == null)
                return;
            double[] p = points.ToDoubleArray();
            for (int i = 0; i + 1 < p.Length; i += 2)
                content.Append(ViewerRendering.AppearanceBuilder.Format(p[i] - llx, p[i + 1] - lly)).Append(i == 0 ? " m\n" : " l\n");
            if (close)
                content.Append("h\n");
        }

        private static void AppendEllipse(StringBuilder content, double x, double y, double width, double height)
        {
            // Four Bezier arcs; 0.5523 is the control point distance of a quarter circle.
            double rx = width / 2, ry = height / 2, cx = x + rx, cy = y + ry;
            double kx = rx * 0.5523, ky = ry * 0.5523;
            content.Append(ViewerRendering.AppearanceBuilder.Format(cx + rx, cy)).Append(" m\n");
            content.Append(ViewerRendering.AppearanceBuilder.Format(cx + rx, cy + ky, cx + kx, cy + ry, cx, cy + ry)).Append(" c\n");
            content.Append(ViewerRendering.AppearanceBuilder.Format(cx - kx, cy + ry, cx - rx, cy + ky, cx - rx, cy)).Append(" c\n");
            content.Append(ViewerRendering.AppearanceBuilder.Format(cx - rx, cy - ky, cx - kx, cy - ry, cx, cy - ry)).Append(" c\n");
            content.Append(ViewerRendering.AppearanceBuilder.Format(cx + kx, cy - ry, cx + rx, cy - ky, cx + rx, cy)).Append(" c\nh\n");
        }

        /// <summary>
        /// Each quadrilateral of /QuadPoints (x1 y1 x2 y2 x3 y3 x4 y4: upper left, upper right,
        /// lower left, lower right) is filled (Highlight) or gets a line at its bottom
        /// (Underline), middle (StrikeOut) or a zigzag at its bottom (Squiggly).
        /// </summary>
        private static bool AppendTextMarkup(StringBuilder content, PDFDictionary annotation, double llx, double lly)
        {
            PDFArray quadArray = annotation.GetArray("/QuadPoints", null);
            if (quadArray == null)
                return false;
            string subtype = annotation.GetText("/Subtype", "");
            double[] q = quadArray.ToDoubleArray();
            for (int i = 0; i + 7 < q.Length; i += 8)
            {
                double left = Math.Min(q[i + 4], q[i]) - llx, right = Math.Max(q[i + 6], q[i + 2]) - llx;
                double bottom = Math.Min(q[i + 5], q[i + 7]) - lly, top = Math.Max(q[i + 1], q[i + 3]) - lly;
                double lineY = subtype == "/StrikeOut" ? (top + bottom) / 2 : bottom + (top - bottom) / 14;
                switch (subtype)
                {
                    case "/Highlight":
                        content.Append(ViewerRendering.AppearanceBuilder.Format(left, bottom, right - left, top - bottom)).Append(" re\n");
                        break;
                    case "/Squiggly":
                        double step = (top - bottom) / 8;
                        content.Append(ViewerRendering.AppearanceBuilder.Format(left, lineY)).Append(" m\n");
                        for (int k = 1; step > 0 && left + k * step <= right; k++)
                            content.Append(ViewerRendering.AppearanceBuilder.Format(left + k * step, lineY + (k % 2) * step)).Append(" l\n");
                        break;
                    default:
                        content.Append(ViewerRendering.AppearanceBuilder.Format(left, lineY)).Append(" m\n").Append(ViewerRendering.AppearanceBuilder.Format(right, lineY)).Append(" l\n");
                        break;
                }
            }
            if (subtype == "/Highlight")
                AppendColor(content.Append("/GS0 gs\n"), annotation.GetArray("/C", null), false);
            content.Append(subtype == "/Highlight" ? "f\n" : "S\n");
            return true;
        }
    }
}
