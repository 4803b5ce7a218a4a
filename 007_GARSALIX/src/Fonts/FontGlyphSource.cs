/*
 * Turns characters and glyph names into outline paths and widths taken from a parsed
 * TrueType-style font file, and caches each built outline in GlyphPaths. Character lookups use the
 * (3,1) cmap subtable and fall back to the (1,0) one. FindGlyph resolves names through a longer
 * chain that also uses the CID array from SetGidMap, the per-code names from SetGlyphNames, the
 * symbolic flag, the post table and names that embed a number. InterpretGlyph decodes a glyph with
 * contours, and GetGlyph transforms and merges the components of a glyph with none. SetGidMap and
 * SetGlyphNames must run before the lookups they should affect, because cached entries are never
 * rebuilt.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;

using GARSALIX.Components.PDFEngine.PDFObjects;
using GARSALIX.Components.PDFView4NET;
using ViewerRendering;
using Bits;

namespace Fonts
{
	internal partial class FontGlyphSource : GlyphProvider
	{
		#region Class-wide variable declarations
		/// <summary>
		/// CID-to-glyph-index array set by SetGidMap. When it is non-null and the CID passed to
		/// FindGlyph falls inside it, its entry overrides any glyph index parsed from the name.
		/// </summary>
		private ushort[] encodingKey;
		/// <summary>
		/// Lock held by GetTextGlyphs around its cache lookup and fill.
		/// </summary>
		private object syncObj;

		private FontFileParser fontFile;
		/// <summary>
		/// Set from the value-4 bit of the constructor's st argument. It makes FindGlyph try the
		/// low-byte cmap searches before the name-based steps.
		/// </summary>
		private bool isSymbolic;
		/// <summary>
		/// Glyph names indexed by character code, set by SetGlyphNames. For TrueType fonts,
		/// FindGlyph uses a name's position here as the code to look up in the (1,0) subtable.
		/// </summary>
		private string[] encodingNames;
		#endregion

        #region Constructors
        /// <summary>
        /// Creates empty path and width caches and a scale of 1. The other constructor chains here
        /// first.
        /// </summary>
        internal FontGlyphSource()
        {
            GlyphPaths = new Hashtable();
            CharWidths = new Hashtable();
            Scale = 1.0;
            syncObj = new object();
        }

        /// <summary>
        /// f must not be null, because the metric and path members dereference fontFile without
        /// checking it.
        /// </summary>
        internal FontGlyphSource(FontFileParser f, int st, PdfDictionary fd, string ft, bool dispose)
            : this()
        {
            fontFile = f;
            isSymbolic = ((st & 0x4) == 0x4);
            syncObj = new object();

            Initialize(fd, ft, dispose);
        }
        #endregion

        /// <summary>
        /// Names the source. Scale stays 1: the renderer divides the font's /Widths (thousandths
        /// of the em) by it and then tests for the -1 that marks a missing width.
        /// </summary>
        private void Initialize(PdfDictionary font, string fontName, bool dispose)
        {
            FontName = fontName;
        }

        /// <summary>
        /// Replaces the CID array. Entries already cached under a glyph name keep the glyph they
        /// were built from.
        /// </summary>
        internal void SetGidMap(ushort[] enc)
        {
            encodingKey = enc;
        }

        internal override bool IsSymbolic
        {
            get { return isSymbolic; }
        }

        internal void SetGlyphNames(string[] names)
        {
            encodingNames = names;
        }

        internal override double LineSpacing
        {
            get
            {
                // Converts font units to thousandths of the em as 1000 / unitsPerEm. For example,
                // 1000 / 2048 = 0.48828125, which is also the value returned when there is no head
                // table.
                if (fontFile.Head != null)
                    return 1000.0f / fontFile.Head.unitsPerEm;
                else
                    return 0.48828125;
            }
        }

        internal override double Height
        {
            get
            {
                // Computed exactly as LineSpacing.
                if (fontFile.Head != null)
                    return 1000.0f / fontFile.Head.unitsPerEm;
                else
                    return 0.48828125;
            }
        }

        /// <summary>
        /// Returns the raw advance for a glyph index in font units, or 0 without a horizontal
        /// metric table. Indexes past the end are clamped to the last entry, so chr must not be
        /// negative.
        /// </summary>
        internal override double GetGlyphWidth(int chr)
        {
            double w = 0;

            if (fontFile.HorizontalMetricTable != null)
            {
                if (chr >= fontFile.HorizontalMetricTable.advanceWidth.Length)
                    chr = fontFile.HorizontalMetricTable.advanceWidth.Length - 1;
                w = fontFile.HorizontalMetricTable.advanceWidth[chr];
            }

            return w;
        }

        internal override double GetCharWidth(char chr)
        {
            double w = 0;

            // Finds chr's position in EndCodes and uses the StartCodes value at that position as
            // the glyph index. A character missing from the (3,1) subtable, or a font without one,
            // gives width 0; there is no (1,0) fallback here.
            CmapSubtable map = fontFile.CharacterMapToUse(3, 1);
            if (map != null)
            {
                int pos = Array.IndexOf(map.EndCodes, (ushort)chr);
                if (pos != -1)
                {
                    int index = (int)map.StartCodes[pos];

                    if (index >= fontFile.HorizontalMetricTable.advanceWidth.Length)
                        index = fontFile.HorizontalMetricTable.advanceWidth.Length - 1;

                    // For example, an advance of 1229 in a 2048-unit font returns 1229 *
                    // 0.48828125 = 600.09765625.
                    w = fontFile.HorizontalMetricTable.advanceWidth[index];
                }
            }

            // hmtx holds font units; callers take thousandths of the em, as in /Widths.
            return w * LineSpacing;
        }

        /// <summary>
        /// Returns the cached GraphicsPath for chr or builds it. The (1,0) subtable is tried only
        /// when a (3,1) subtable exists but lacks chr, so a font with no (3,1) subtable yields
        /// null. Unmapped characters are not cached, so every call for them repeats the lookup.
        /// </summary>
        internal override GraphicsPath GetCharPath(char chr)
        {
            int glyphIndex = -1;
            // GetCharGlyph stores a PathBuilder under the same UNICODE: key. The as cast then
            // yields null, so the entry is rebuilt and overwritten with the other type.
            GraphicsPath path = this.GlyphPaths["UNICODE:" + chr.ToString()] as GraphicsPath;
            if (path == null)
            {

                CmapSubtable map = fontFile.CharacterMapToUse(3, 1);

                if (map != null)
                {
                    int pos = Array.IndexOf(map.EndCodes, (ushort)chr);

                    if (pos != -1)
                        glyphIndex = (int)map.StartCodes[pos];
                    else
                    {
                        map = fontFile.CharacterMapToUse(1, 0);
                        if (map != null)
                        {
                            pos = Array.IndexOf(map.EndCodes, (ushort)chr);

                            if (pos != -1)
                                glyphIndex = (int)map.StartCodes[pos];
                        }
                    }
                }


                if (glyphIndex != -1)
                {

                    PathBuilder path2 = null;

                    GlyphOutline glyph = fontFile.GetGlyph(glyphIndex);

                    if (glyph != null)
                    {
                        // A glyph with no contours is treated as a composite and assembled from
                        // its components.
                        if (glyph.ContourCount == 0)
                        {
                            double leftSideBearing = 0;

                            // Only these two character and font-name pairs pass a nonzero offset
                            // to GetGlyph.
                            if ((chr == 237) && (fontFile.FontName.ToLower().IndexOf("arial") != -1))
                                leftSideBearing = -283;
                            else if ((chr == 252) && (fontFile.FontName.ToLower().IndexOf("baskerville") != -1))
                                leftSideBearing = -283;

                            path2 = GetGlyph(glyph, leftSideBearing);
                        }
                        else
                            path2 = InterpretGlyph(glyph, null, null);

                        if (path2 != null)
                        {
                            // The conversion happens once per character; later calls reuse the
                            // cached GraphicsPath.
                            path = path2.ToGraphicsPath();
                            this.GlyphPaths["UNICODE:" + chr.ToString()] = path;
                        }
                    }
                }
            }

            return path; 
        }

        /// <summary>
        /// The cache key is the glyph name alone, not the CID. Two calls with the same name but
        /// different CIDs therefore share whichever path the first one built.
        /// </summary>
        internal override GraphicsPath GetTextPath(string name, int CID)
        {
            GraphicsPath path = GlyphPaths[name] as GraphicsPath;
            if (path == null)
            {
                PathBuilder path2 = FindGlyph(name, CID);
                if (path2 != null)
                {
                    path = path2.ToGraphicsPath();
                    GlyphPaths[name] = path;
                }
            }
            return path;
        }

        /// <summary>
        /// Performs the same lookup as GetCharPath, but returns and caches the PathBuilder itself
        /// instead of a GraphicsPath.
        /// </summary>
        internal override PathBuilder GetCharGlyph(char chr)
        {
            int glyphIndex = -1;
            PathBuilder path = GlyphPaths["UNICODE:" + chr.ToString()] as PathBuilder;
            if (path == null)
            {

                CmapSubtable map = fontFile.CharacterMapToUse(3, 1);

                if (map != null)
                {
                    int pos = Array.IndexOf(map.EndCodes, (ushort)chr);

                    if (pos != -1)
                        glyphIndex = (int)map.StartCodes[pos];
                    else
                    {
                        map = fontFile.CharacterMapToUse(1, 0);
                        if (map != null)
                        {
                            pos = Array.IndexOf(map.EndCodes, (ushort)chr);

                            if (pos != -1)
                                glyphIndex = (int)map.StartCodes[pos];
                        }
                    }
                }


                if (glyphIndex != -1)
                {
                    GlyphOutline glyph = fontFile.GetGlyph(glyphIndex);

                    if (glyph != null)
                    {
                        if (glyph.ContourCount == 0)
                        {
                            double leftSideBearing = 0;

                            if ((chr == 237) && (fontFile.FontName.ToLower().IndexOf("arial") != -1))
                                leftSideBearing = -283;
                            else if ((chr == 252) && (fontFile.FontName.ToLower().IndexOf("baskerville") != -1))
                                leftSideBearing = -283;

                            path = GetGlyph(glyph, leftSideBearing);
                        }
                        else
                            path = InterpretGlyph(glyph, null, null);

                        if (path != null)
                            GlyphPaths["UNICODE:" + chr.ToString()] = path;
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// The cache check and store happen under syncObj, so concurrent callers never both build
        /// and store the same name. As in GetTextPath, the CID is not part of the key.
        /// </summary>
        internal override PathBuilder GetTextGlyphs(string glyphName, int CID)
        {
            lock (syncObj)
            {
                PathBuilder path = GlyphPaths[glyphName] as PathBuilder;
                if (path == null)
                {
                    path = FindGlyph(glyphName, CID);
                    if (path != null)
                        GlyphPaths[glyphName] = path;
                }

                return path;
            }
        }



        /// <summary>
        /// Tries the steps below in order until one sets isCIDToGlyph, then decodes that glyph.
        /// .notdef and fonts with no glyphs give null. The numbers in GID:, CID2GID:, CID: and
        /// CODE: names go through int.Parse, so a malformed number throws.
        /// </summary>
        internal PathBuilder FindGlyph(string name, int CID)
        {
            PathBuilder path = null;

            if (name != ".notdef" && (fontFile.NumberOfGlyphs > 0))
            {
                int glyphIndex = -1;
                bool isGID2CID = false;
                // GID:n and CID2GID:n carry the index in the name; for example, GID:42 gives 42.
                // CID2GID also skips the symbolic searches below.
                if (name.StartsWith("GID:"))
                    glyphIndex = int.Parse(name.Substring(4));
                else if (name.StartsWith("CID2GID:"))
                {
                    glyphIndex = int.Parse(name.Substring(8));
                    isGID2CID = true;
                }

                // For CIDFontType2 a number parsed from the name is already the glyph index and
                // needs no cmap step.
                bool isCIDToGlyph = ((glyphIndex != -1) && (ActiveEncoding == FontType.CIDFontType2));

                // The SetGidMap array wins over the name whenever CID indexes into it. For
                // example, CID 5 with encodingKey[5] = 42 selects glyph 42.
                if (encodingKey != null && CID >= 0 && CID < encodingKey.Length)
                {
                    glyphIndex = (int)encodingKey[CID];
                    isCIDToGlyph = true;
                }

                // Symbolic fonts search the (3,0), (1,0) and (3,1) subtables in turn, matching
                // only the low byte of each EndCodes entry. So 0xF041 and 0x0041 both match id 65.
                if (isSymbolic && !isGID2CID)
                {

                    if (!isCIDToGlyph)
                    {
                        CmapSubtable map = fontFile.CharacterMapToUse(3, 0);

                        if (map != null)
                        {
                            int id = -1;

                            // Only this (3,0) search falls back to the CID argument when the name
                            // has no number; the next two searches need a GID: or CID: name.
                            if (name.StartsWith("GID:") || name.StartsWith("CID:"))
                                id = int.Parse(name.Substring(4));
                            else if (CID != -1)
                                id = CID;

                            if (id != -1)
                            {
                                for (int i = 0; i < map.EndCodes.Length; i++)
                                {
                                    if ((map.EndCodes[i] & 0xff) == id)
                                    {
                                        glyphIndex = (int)map.StartCodes[i];
                                        isCIDToGlyph = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (!isCIDToGlyph)
                    {
                        CmapSubtable map = fontFile.CharacterMapToUse(1, 0);

                        if (map != null)
                        {
                            if (name.StartsWith("GID:") || name.StartsWith("CID:"))
                            {
                                int id = int.Parse(name.Substring(4));
                                for (int i = 0; i < map.EndCodes.Length; i++)
                                {
                                    if ((map.EndCodes[i] & 0xff) == id)
                                    {
                                        glyphIndex = (int)map.StartCodes[i];
                                        isCIDToGlyph = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (!isCIDToGlyph)
                    {
                        CmapSubtable map = fontFile.CharacterMapToUse(3, 1);

                        if (map != null)
                        {
                            if (name.StartsWith("GID:") || name.StartsWith("CID:"))
                            {
                                int id = int.Parse(name.Substring(4));
                                for (int i = 0; i < map.EndCodes.Length; i++)
                                {
                                    if ((map.EndCodes[i] & 0xff) == id)
                                    {
                                        glyphIndex = (int)map.StartCodes[i];
                                        isCIDToGlyph = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Standard-name lookup: GlyphNameTable turns the name into a code, which is
                // searched for in the (3,1) EndCodes. A result of 0 counts as no match; for GID:
                // or CID: names the already-parsed glyphIndex is tried as the code instead.
                if (!isCIDToGlyph)
                {
                    CmapSubtable table = fontFile.CharacterMapToUse(3, 1);

                    if (table != null)
                    {
                        int nameToUse = GlyphNameTable.GlyphNameToCode(name);
                        if (nameToUse == 0)
                        {
                            if (name.StartsWith("GID:") || name.StartsWith("CID:"))
                                nameToUse = glyphIndex;
                        }

                        for (int i = 0; i < table.EndCodes.Length; i++)
                        {
                            if (table.EndCodes[i] == nameToUse)
                            {
                                glyphIndex = (int)table.StartCodes[i];
                                isCIDToGlyph = true;
                                break;
                            }
                        }
                    }
                }


                // Code lookup in the (1,0) subtable. For TrueType fonts with encodingNames the
                // code is the name's position in that array. Otherwise it is the name's position
                // in GlyphNameTable.GlyphNames, translated through StandardCodes for Type3 or
                // AlternateCodes for CIDFontType1. Failing both, it is the number in a CODE:n
                // name.
                if (!isCIDToGlyph)
                {
                    CmapSubtable map = fontFile.CharacterMapToUse(1, 0);

                    if (map != null)
                    {
                        int code = -1;

                        if ((ActiveEncoding == FontType.TrueType) && (encodingNames != null))
                            code = Array.IndexOf(encodingNames, name);
                        else
                        {
                            code = Array.IndexOf(GlyphNameTable.GlyphNames, name);
                            if (code >= 0)
                            {
                                if (ActiveEncoding == FontType.Type3)
                                {
                                    code = GlyphNameTable.StandardCodes[code];
                                    if ((code == 149) && (name == "bullet") && (FontName == "Symbol"))
                                        code = 183;
                                }
                                if (ActiveEncoding == FontType.CIDFontType1)
                                    code = GlyphNameTable.AlternateCodes[code];
                            }
                            else if (name.StartsWith("CODE:"))
                                code = int.Parse(name.Substring(5));
                        }

                        if (code >= 0)
                        {
                            int pos = Array.IndexOf(map.EndCodes, (ushort)code);

                            if (pos != -1)
                            {
                                glyphIndex = (int)map.StartCodes[pos];

                                if ((code == 147) && (glyphIndex == 117))
                                    glyphIndex = 180;
                                if ((code == 148) && (glyphIndex == 118))
                                    glyphIndex = 181;

                                isCIDToGlyph = true;
                            }
                        }
                    }
                }

                // Post-table name lookup. A result of 0 is rejected along with negative ones, so a
                // name that resolves to glyph 0 falls through to the next step.
                if ((!isCIDToGlyph) && (fontFile.PostTable != null) &&
                     (fontFile.PostTable.GlyphNames.Length > 0))
                {
                    int nameIndex = fontFile.LookupGlyphByName(name);
                    if (nameIndex > 0)
                    {
                        glyphIndex = nameIndex;
                        isCIDToGlyph = true;
                    }
                }

                // A name starting with g that contains a digit uses everything from the first
                // digit on, so g123 gives 123 and glyph12 gives 12. If that tail is not an
                // integer, as in g1a, the exception is swallowed and the name stays unresolved.
                if ((!isCIDToGlyph) && (name.StartsWith("g")))
                {
                    int pos = name.IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
                    if (pos != -1)
                    {
                        string code = name.Substring(pos);
                        try
                        {
                            glyphIndex = int.Parse(code);
                            isCIDToGlyph = true;
                        }
                        catch
                        {
                        }
                    }
                }

                // With no Grid on the font file, GetGlyph is called with whatever glyphIndex now
                // holds. That can still be -1 or a number parsed from the name.
                if ((!isCIDToGlyph) && (fontFile.Grid == null))
                    isCIDToGlyph = true;

                if (isCIDToGlyph)
                {
                    GlyphOutline glyph = fontFile.GetGlyph(glyphIndex);
                   
                    if (glyph != null)
                    {
                        // Composites found by name get no horizontal offset.
                        if (glyph.ContourCount == 0)
                        {
                            double leftSideBearing = 0;
                            path = GetGlyph(glyph, leftSideBearing);
                        }
                        else
                            path = InterpretGlyph(glyph, null, null);
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Appends a simple glyph's contours to path, creating a new one when path is null, and
        /// transforms the points by matrix when one is given. The low two flag bits mean 1 =
        /// on-curve, 0 = quadratic control and 2 = cubic control. Returns null, discarding
        /// everything built so far, when a contour starts on a cubic control or the tags break the
        /// expected patterns.
        /// </summary>
        private PathBuilder InterpretGlyph(GlyphOutline glyph, PathBuilder path, PDFMatrix matrix)
        {
            if (path == null)
            {
                path = new PathBuilder();
                path.Items.Clear();
            }


            if (glyph.Points != null)
            {
                PDFPoint[] points = glyph.Points;

                // The points are copied before transforming, so the glyph's own point objects are
                // left unchanged.
                if (matrix != null)
                {
                    points = new PDFPoint[glyph.Points.Length];

                    for (int i = 0; i < points.Length; i++)
                        points[i] = new PDFPoint(glyph.Points[i].X, glyph.Points[i].Y);

                    matrix.TransformPoints(points);
                }

                int first = 0;
                for (int j = 0; j < glyph.EndPointIndices.Length; j++)
                {
                    bool finished = true;
                    int last = glyph.EndPointIndices[j];

                    double currentX = points[first].X;
                    double currentY = points[first].Y;
                    double lastOnPointX = points[last].X;
                    double lastOnPointY = points[last].Y;
                    double firstX = currentX;
                    double firstY = currentY;
                    byte flag = (byte)(glyph.PointFlags[first] & 0x03);
                    if (flag == 0x02)
                        return null;

                    // A contour that starts off-curve needs an on-curve start. That is the last
                    // point if it is on-curve (it is then dropped from the end), or else the
                    // midpoint of first and last; for example, (0,0) and (10,20) give (5,10).
                    // first is stepped back so the loop still visits the original first point.
                    if (flag == 0)
                    {
                        if ((glyph.PointFlags[last] & 0x03) == 0x01)
                        {
                            currentX = lastOnPointX;
                            currentY = lastOnPointY;
                            last--;
                        }
                        else
                        {
                            currentX = (currentX + lastOnPointX) / 2.0f;
                            currentY = (currentY + lastOnPointY) / 2.0f;
                            lastOnPointX = currentX;
                            lastOnPointY = currentY;
                        }
                        first--;
                    }

                    path.MoveTo(currentX, currentY);

                    // Walks the rest of the contour; first always marks the last point consumed.
                    while (first < last)
                    {
                        first++;
                        flag = (byte)(glyph.PointFlags[first] & 0x03);
                        if (flag == 0x01)
                        {
                            path.LineTo(points[first].X, points[first].Y);
                        }
                        else
                        {
                            if (flag == 0)
                            {
                                // In a run of quadratic controls, the implied on-curve point
                                // between two controls is their midpoint. So controls (0,0) and
                                // (10,0) followed by on-curve (10,10) give a curve to (5,0) and
                                // then one to (10,10).
                                bool loopFinished = false;
                                firstX = points[first].X;
                                firstY = points[first].Y;
                                while (first < last)
                                {
                                    first++;
                                    flag = (byte)(glyph.PointFlags[first] & 0x03);
                                    double pointX = points[first].X;
                                    double pointY = points[first].Y;
                                    if (flag == 0x01)
                                    {
                                        path.AddQuadCurve(firstX, firstY, pointX, pointY);
                                        loopFinished = true;
                                        break;
                                    }
                                    if (flag != 0x00)
                                        return null;
                                    double midPointX = (firstX + pointX) / 2.0f;
                                    double midPointY = (firstY + pointY) / 2.0f;
                                    path.AddQuadCurve(firstX, firstY, midPointX, midPointY);
                                    firstX = pointX;
                                    firstY = pointY;
                                }
                                if (loopFinished)
                                    continue;
                                // The contour ended on a control point, so the last curve closes
                                // back to the start and the closing line is skipped.
                                path.AddQuadCurve(firstX, firstY, currentX, currentY);
                                finished = false;
                                break;
                            }

                            // Reached for a cubic tag. The next point must also be a cubic
                            // control, and the point after those two ends the curve, or the
                            // contour start ends it if the contour runs out first.
                            bool firstOffTagExistedForCurve = (first + 1 <= last) && ((glyph.PointFlags[first + 1] & 0x03) == 0x02);
                            if (firstOffTagExistedForCurve)
                            {
                                first += 2;
                                firstX = points[first - 2].X;
                                firstY = points[first - 2].Y;
                                double lastX = points[first - 1].X;
                                double lastY = points[first - 1].Y;
                                bool secondOffTagExistedForCurve = (first <= last);

                                if (secondOffTagExistedForCurve)
                                {
                                    double nextX = points[first].X;
                                    double nextY = points[first].Y;
                                    path.AddCubicCurve(firstX, firstY, lastX, lastY, nextX, nextY);
                                }
                                else
                                {
                                    path.AddCubicCurve(firstX, firstY, lastX, lastY, currentX, currentY);
                                    finished = false;
                                    break;
                                }
                            }
                            else
                                return null;
                        }
                    }

                    // A contour that ended on-curve is closed with a straight line back to its
                    // start.
                    if (finished)
                        path.LineTo(currentX, currentY);

                    // Jumps to the next contour's first point, wherever the inner loops stopped.
                    first = glyph.EndPointIndices[j] + 1;
                }

                // A single close covers all contours, since each contour was already brought back
                // to its start above.
                path.AddCloseFigure();
            }

            return path;
        }

        /// <summary>
        /// Builds a composite glyph by adding each component's outline, through a 2x3 matrix, into
        /// one PathBuilder; returns null when there is no component list. Here YMin holds the
        /// component's glyph index, XMin its flags, XMax and YMax the offset, Advance and
        /// LeftBearing the x and y scale, and RightBearing and Width the other two matrix terms.
        /// </summary>
        private PathBuilder GetGlyph(GlyphOutline glyph, double horizontalOffset)
        {
            if (glyph.Components == null)
                return null;

            PathBuilder path = new PathBuilder();
            for (int i = 0; i < glyph.Components.Length; i++)
            {
                GlyphMetrics subGlyph = glyph.Components[i];
                GlyphOutline newGlyph = fontFile.GetGlyph(subGlyph.YMin);
                if (newGlyph != null)
                {
                    double a = 1;
                    double b = 0;
                    double c = 0;
                    double d = 1;
                    double e = 0;
                    double f = 0;

                    // Flag value 2 applies the offset. Flag 8 or 64 sets only the diagonal scale,
                    // so without flag 2 the offset stays 0. Flag 128, or flags exactly equal to
                    // 4367, fill all six terms, including the offset.
                    if ((subGlyph.XMin & 2) == 2)
                    {
                        e = (float)subGlyph.XMax;
                        f = (float)subGlyph.YMax;
                    }
                    if ((subGlyph.XMin & 8) == 8 || (subGlyph.XMin & 64) == 64)
                    {
                        a = (float)subGlyph.Advance;
                        d = (float)subGlyph.LeftBearing;
                    }
                    if ((subGlyph.XMin & 128) == 128 || subGlyph.XMin == 4367)
                    {
                        e = (float)subGlyph.XMax;
                        f = (float)subGlyph.YMax;
                        a = (float)subGlyph.Advance;
                        b = (float)subGlyph.RightBearing;
                        c = (float)subGlyph.Width;
                        d = (float)subGlyph.LeftBearing;
                    }

                    PDFMatrix matrix = new PDFMatrix(a, b, c, d, e, f);
                    // Each component is appended to the same path. If InterpretGlyph returns null,
                    // path becomes null and the next component starts a new PathBuilder.
                    path = InterpretGlyph(newGlyph, path, matrix);
                }
            }
            return path;
        }
    }
}
