using System.Collections.Generic;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Graphics;

namespace Layout
{
    /// <summary>
    /// Page geometry of the PDF4NET model: display space has its origin at the top-left corner
    /// of the page's crop box (else media box) as the page is shown after /Rotate, y pointing
    /// down, in points. Also merges resource dictionaries and embeds the subsets of the TrueType
    /// fonts that the resources use.
    /// </summary>
    internal static class PrintSettings
    {
        /// <summary>
        /// Prepends to m the map from page space to display space for the box and the rotation
        /// (a multiple of 90 degrees, clockwise as /Rotate).
        /// </summary>
        internal static void Projection(double llx, double lly, double urx, double ury, int rotation, PDFMatrix m)
        {
            switch (((rotation % 360) + 360) % 360)
            {
                case 90:
                    m.Multiply(new PDFMatrix(0, 1, 1, 0, -lly, -llx));
                    break;
                case 180:
                    m.Multiply(new PDFMatrix(-1, 0, 0, 1, urx, -lly));
                    break;
                case 270:
                    m.Multiply(new PDFMatrix(0, -1, -1, 0, ury, urx));
                    break;
                default:
                    m.Multiply(new PDFMatrix(1, 0, 0, -1, -llx, ury));
                    break;
            }
        }

        private static PDFMatrix GetProjection(PDFPage page)
        {
            PDFRectangle box = page.CropBox != null ? page.CropBox : page.MediaBox;
            PDFMatrix m = new PDFMatrix();
            Projection(box.LLX, box.LLY, box.URX, box.URY, (int)page.Rotation, m);
            return m;
        }

        /// <summary>
        /// Converts a point of page space into display space.
        /// </summary>
        internal static PDFPoint GetPageSpace(PDFPoint point, PDFPage page)
        {
            return GetProjection(page).TransformPoint(point);
        }

        /// <summary>
        /// Converts a rectangle of page space into display space.
        /// </summary>
        internal static DisplayRectangle GetPageSpace(PDFRectangle rectangle, PDFPage page)
        {
            PDFMatrix m = GetProjection(page);
            PDFPoint p1 = m.TransformPoint(rectangle.LLX, rectangle.LLY);
            PDFPoint p2 = m.TransformPoint(rectangle.URX, rectangle.URY);
            return new DisplayRectangle(System.Math.Min(p1.X, p2.X), System.Math.Min(p1.Y, p2.Y), System.Math.Abs(p2.X - p1.X), System.Math.Abs(p2.Y - p1.Y));
        }

        /// <summary>
        /// Converts a rectangle of display space into page space.
        /// </summary>
        internal static PDFRectangle ToPdfRectangle(DisplayRectangle rectangle, PDFPage page)
        {
            PDFMatrix m = GetProjection(page);
            // The projection has no scale and a rotation by a multiple of 90 degrees, so its
            // inverse is its transpose applied after removing the offset.
            PDFPoint p1 = Unproject(m, rectangle.Left, rectangle.Top);
            PDFPoint p2 = Unproject(m, rectangle.Left + rectangle.Width, rectangle.Top + rectangle.Height);
            return new PDFRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        private static PDFPoint Unproject(PDFMatrix m, double x, double y)
        {
            double dx = x - m.TX;
            double dy = y - m.TY;
            return new PDFPoint(m.M11 * dx + m.M12 * dy, m.M21 * dx + m.M22 * dy);
        }

        /// <summary>
        /// Goes through the fonts of the resources and of the form XObjects in them (each
        /// dictionary once, visited records them). A TrueType font that is subset (its parser
        /// stands under /PDF4NET:TTP) gets its font program now when partialSubsets is null;
        /// else its entry becomes an indirect reference whose object is written when the save
        /// ends, and partialSubsets keeps the reference and the font object for its parser.
        /// </summary>
        internal static void ReplaceFontSubsets(PDFDictionary resources, Dictionary<object, object> visited, Dictionary<global::Cloning.FontParser, PDFObject[]> partialSubsets)
        {
            if (visited.ContainsKey(resources))
                return;
            visited[resources] = true;
            PDFDictionary fonts = resources.GetDictionary("/Font", null);
            if (fonts != null)
            {
                foreach (string key in fonts.Keys)
                {
                    PDFCosObject font = fonts.GetCosObject(key, null);
                    global::Grouping.SourceHolder holder = font != null ? font.Dictionary["/PDF4NET:TTP"] as global::Grouping.SourceHolder : null;
                    global::Cloning.FontParser parser = holder != null ? holder.Data as global::Cloning.FontParser : null;
                    if (parser == null || !parser.IsFontSubset || visited.ContainsKey(font))
                        continue;
                    if (partialSubsets == null)
                    {
                        visited[font] = true;
                        EmbedFontSubset(font, parser);
                        continue;
                    }
                    PDFObject[] entry;
                    if (!partialSubsets.TryGetValue(parser, out entry))
                    {
                        entry = new PDFObject[] { new global::App.Digest.IndirectReference(), font };
                        partialSubsets[parser] = entry;
                    }
                    fonts[key] = entry[0];
                }
            }
            PDFDictionary xObjects = resources.GetDictionary("/XObject", null);
            if (xObjects != null)
            {
                foreach (string key in xObjects.Keys)
                {
                    PDFCosObject xObject = xObjects.GetCosObject(key, null);
                    PDFDictionary xObjectResources = xObject != null ? xObject.Dictionary.GetDictionary("/Resources", null) : null;
                    if (xObjectResources != null)
                        ReplaceFontSubsets(xObjectResources, visited, partialSubsets);
                }
            }
        }

        /// <summary>
        /// Puts into the font object the PDF font that the parser builds now, with the program of
        /// the glyphs used so far embedded; a Type 0 font stays a Unicode font.
        /// </summary>
        internal static void EmbedFontSubset(PDFCosObject fontObject, global::Cloning.FontParser fontParser)
        {
            PDFCosObject embedded = fontParser.PDFEmbed(true, fontObject.Dictionary.GetText("/Subtype", "") == "/Type0");
            foreach (string key in embedded.Dictionary.Keys)
                fontObject.Dictionary[key] = embedded.Dictionary[key];
        }

        /// <summary>
        /// Adds to the resources the entries of the other resources that they lack; sub
        /// dictionaries present in both (/Font, /XObject ...) are merged the same way. A null
        /// first dictionary starts as a new one. Returns the merged dictionary.
        /// </summary>
        internal static PDFDictionary MergeResources(PDFDictionary resources, PDFDictionary addedResources)
        {
            if (resources == null)
                resources = new PDFDictionary();
            foreach (string key in addedResources.Keys)
            {
                PDFDictionary target = resources.GetDictionary(key, null);
                PDFDictionary source = addedResources.GetDictionary(key, null);
                if (resources[key] == null)
                    resources[key] = addedResources[key];
                else if (target != null && source != null && target != source)
                    MergeResources(target, source);
            }
            return resources;
        }
    }
}
