/*
 * Tool that turns a drag between two points into a text selection on one page. It extracts the
 * page's text runs once at construction. Each SetLastPoint call hit-tests both points against
 * those runs, builds one run selection per run covered, and stores the result that
 * get_TextSelection returns. DrawContent draws nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Text;
using AnnotationRendering;

namespace AnnotationTools
{
    internal class TextSelectTool : AnnotationTool
    {
        private PDFTextRunCollection textRuns;

        private PDFTextSelection textSelection;

        /// <summary>
        /// Run and glyph indices of the drag's two ends, where -1 means no hit. SetLastPoint does
        /// not reset them, so a hit from an earlier call stays when the current points hit nothing.
        /// </summary>
        private int startRunIndex = -1;

        private int endRunIndex = -1;

        private int startCharIndex = -1;

        private int endCharIndex = -1;

        internal TextSelectTool(PageRenderer renderer)
        {
            base.Points.Add(new PDFPoint());
            base.Points.Add(new PDFPoint());
            this.SetBorderColor(Color.FromArgb(255, 255, 0, 0));
            // Text runs are extracted once here and reused for every hit test during the drag.
            this.textRuns = renderer.Page.ExtractTextRuns();
            this.startRunIndex = (this.endRunIndex = -1);
            this.startCharIndex = (this.endCharIndex = -1);
            this.textSelection = null;
        }

        internal PDFTextSelection get_TextSelection()
        {
            return this.textSelection;
        }

        internal override void SetLastPoint(PDFPoint point)
        {
            this.Points[1] = point;
            PDFPoint pDFPoint = base.GetConverter().Page.ToDisplayPoint(this.Points[0]);
            PDFPoint pDFPoint2 = base.GetConverter().Page.ToDisplayPoint(this.Points[1]);
            int startOffset = -1;
            int endOffset = -1;
            int index;
            // Both points are tested against each run. The loop stops early only when one run
            // holds both points; otherwise later hits overwrite earlier ones.
            for (index = 0; index < this.textRuns.Count; ++index)
            {
                startOffset = this.textRuns[index].FindGlyphIndex(pDFPoint.X, pDFPoint.Y);
                if (startOffset != -1)
                {
                    this.startCharIndex = startOffset;
                    this.startRunIndex = index;
                }
                endOffset = this.textRuns[index].FindGlyphIndex(pDFPoint2.X, pDFPoint2.Y);
                if (endOffset != -1)
                {
                    this.endCharIndex = endOffset;
                    this.endRunIndex = index;
                }
                if (startOffset != -1 && endOffset != -1)
                {
                    break;
                }
            }
            // If only the end point hit text, the selection collapses to that glyph.
            if (this.startCharIndex == -1 && this.endCharIndex != -1)
            {
                this.startCharIndex = this.endCharIndex;
                this.startRunIndex = this.endRunIndex;
            }
            List<PDFTextRunSelection> list = new List<PDFTextRunSelection>();
            if (this.startRunIndex != -1)
            {
                // With no end hit, the selection runs from the start glyph to the end of its run;
                // e.g. start 4 in a 10-character run selects 6 characters.
                if (this.endRunIndex == -1)
                {
                    PDFTextRunSelection item = new PDFTextRunSelection(this.textRuns[this.startRunIndex], this.startCharIndex, this.textRuns[this.startRunIndex].Text.Length - this.startCharIndex);
                    list.Add(item);
                }
                else if (this.startRunIndex == this.endRunIndex)
                {
                    // Within one run the indices are ordered and both ends are included, so glyphs
                    // 7 and 3 select 3 through 7, a length of 5.
                    if (this.startCharIndex > this.endCharIndex)
                    {
                        int swap = this.startCharIndex;
                        this.startCharIndex = this.endCharIndex;
                        this.endCharIndex = swap;
                    }
                    PDFTextRunSelection item2 = new PDFTextRunSelection(this.textRuns[this.startRunIndex], this.startCharIndex, this.endCharIndex - this.startCharIndex + 1);
                    list.Add(item2);
                }
                else
                {
                    int firstRun = this.startRunIndex;
                    int lastRun = this.endRunIndex;
                    startOffset = this.startCharIndex;
                    endOffset = this.endCharIndex;
                    // A backward drag across runs swaps runs and offsets together. The first run
                    // is then selected from its offset to its end, runs in between in full, and
                    // the last run from 0 through endOffset.
                    if (firstRun > lastRun)
                    {
                        int swapRun = firstRun;
                        firstRun = lastRun;
                        lastRun = swapRun;
                        int swapOffset = startOffset;
                        startOffset = endOffset;
                        endOffset = swapOffset;
                    }
                    PDFTextRunSelection item3 = new PDFTextRunSelection(this.textRuns[firstRun], startOffset, this.textRuns[firstRun].Text.Length - startOffset);
                    list.Add(item3);
                    for (int i = firstRun + 1; i < lastRun; ++i)
                    {
                        PDFTextRunSelection item4 = new PDFTextRunSelection(this.textRuns[i], 0, this.textRuns[i].Text.Length);
                        list.Add(item4);
                    }
                    PDFTextRunSelection item5 = new PDFTextRunSelection(this.textRuns[lastRun], 0, endOffset + 1);
                    list.Add(item5);
                }
                // A start hit always produces a selection; without one the previous selection is
                // cleared to null.
                this.textSelection = new PDFTextSelection(list, base.GetConverter().Page);
                return;
            }
            this.textSelection = null;
        }

        protected override void DrawContent(Graphics graphics)
        {
        }
    }
}
