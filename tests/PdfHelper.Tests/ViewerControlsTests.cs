/*
 * Drives the viewer library's Windows Forms controls inside a real, shown Form and checks what
 * they paint or change. Each test builds a PDF with the helpers inherited from Tools, attaches a
 * document to a page view, thumbnail view or bookmarks view, and shows the form. It then feeds
 * input through small subclasses that reach the controls' protected event handlers. Painting can
 * lag behind the calls, so tests capture the control to a bitmap through Pump until a pixel
 * condition holds, then assert that condition again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GARSALIX.Components.PDFView4NET;
using Xunit;

namespace PdfHelper.Tests
{
    /// <summary>PDFView4NET's Windows Forms controls, in a Form under Xvfb.</summary>
    public class ViewerControlsTests : Tools
    {
        /// <summary>
        /// Paints the control through DrawToBitmap into a new bitmap of the control's size, so
        /// tests see what the control draws without reading the screen; the caller owns the
        /// returned bitmap.
        /// </summary>
        internal static Bitmap Capture(Control control)
        {
            var image = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
            return image;
        }

        /// <summary>Whether the image of the view is black where the text of the line at (72, y) on the page stands.</summary>
        static bool TextShown(Bitmap image, PDFPageView view, int page, double y)
        {
            // Maps the left-margin point (72, y) on the given zero-based page into control pixels,
            // so the check follows the view's current zoom and scroll.
            Point start = view.ConvertPDFPointToScreenPoint(page, new PDFPoint(72, y));
            // The 250 x 40 pixel box has its bottom edge on the baseline, because glyphs rise
            // above it. Clipping to the client area makes the box smaller or empty when the line
            // is scrolled off; a baseline mapped to y = 20 gives rows 0 to 20 only.
            var area = Rectangle.Intersect(new Rectangle(start.X, start.Y - 40, 250, 40), view.ClientRectangle);
            // An empty area counts as not shown, so Clone is never given an empty rectangle;
            // otherwise a non-empty DarkBox result inside the area means text is there.
            return !area.IsEmpty && !DarkBox(image.Clone(area, image.PixelFormat)).IsEmpty;
        }

        /// <summary>
        /// Runs Application.DoEvents until done returns true or ten seconds pass, and returns
        /// silently on timeout, so every caller asserts its condition again afterwards to turn a
        /// timeout into a failure.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
        }

        /// <summary>
        /// Exposes the protected drag handlers, so a file drop can be fed in without a real
        /// drag-and-drop loop.
        /// </summary>
        class DropThumbnails : PDFPageThumbnailView
        {
            public void Drop(IDataObject data, Point screenPoint)
            {
                // DragEventArgs carries screen coordinates, so callers convert with PointToScreen;
                // key state 0 and Copy as both allowed and current effect make it a plain copy
                // drop.
                var e = new DragEventArgs(data, 0, screenPoint.X, screenPoint.Y, DragDropEffects.Copy, DragDropEffects.Copy);
                // DragOver runs before DragDrop, in the same order as a real drag sequence.
                OnDragOver(e);
                OnDragDrop(e);
            }
        }

        // an image file dropped on the thumbnails becomes a new page where it is dropped
        [Fact]
        public void ImageFileDroppedOnTheThumbnails_BecomesAPage()
        {
            string png = PathOf("drop.png"), saved = PathOf("dropped.pdf");
            // A 60 x 80 all-red PNG; red is what the rendered new page is later checked for.
            using (var image = new Bitmap(60, 80))
            {
                using (var g = System.Drawing.Graphics.FromImage(image))
                    g.Clear(Color.Red);
                image.Save(png);
            }
            var document = new PDFDocument();
            var thumbnails = new DropThumbnails { Dock = DockStyle.Fill, AllowDrop = true, Document = document };
            using (var form = new Form { Width = 300, Height = 600 })
            {
                form.Controls.Add(thumbnails);
                // The one-page PDF is loaded after the control is in the form and the document is
                // attached, so the view sees the load.
                document.Load(GhostscriptPdf("one.pdf", null, "One"));
                form.Show();
                // Point (100, 5) lies at the very top of the strip, above the first thumbnail, so
                // the image goes in front of page one.
                thumbnails.Drop(new DataObject(DataFormats.FileDrop, new[] { png }), thumbnails.PointToScreen(new Point(100, 5)));
                Assert.Equal(2, document.PageCount);
                document.Save(saved);
            }
            // The new page is expected at 612 x 792 points, not at the image's pixel size.
            Assert.Matches(@"Page    1 size:\s+612 x 792", Info(saved, "-f 1 -l 2"));
            // At 10 pixels per inch a 612 x 792 page is 85 x 110 pixels (612 / 72 * 10, 792 / 72 *
            // 10), so (42, 55) is its centre.
            using (Bitmap first = Poppler(saved, 10))
                AssertColor(first, 42, 55, 255, 0, 0);  // the image fills the new first page
        }

        // pages moved and removed while the thumbnails are still being made: every thumbnail on screen is made in the end
        [Fact]
        public void PagesChangedWhileThumbnailsAreMade_EveryThumbnailIsMade()
        {
            // 30 red pages, each slowed down by 3000 small grey squares in its corner
            var squares = new System.Text.StringBuilder("1 0 0 rg 0 0 200 100 re f 0.5 g");
            // Square i sits at x = i mod 50, y = i mod 60, so all 3000 fills pile up in a 53 x 63
            // corner: they slow the drawing but leave the centre of the red 200 x 100 page
            // uncovered.
            for (int i = 0; i < 3000; i++)
                squares.Append(' ').Append(i % 50).Append(' ').Append(i % 60).Append(" 3 3 re f");
            // References number the objects from 1 in list order: 1 catalog, 2 page tree, 3 the
            // shared content stream, then the 30 pages as 4 to 33.
            var objects = new System.Collections.Generic.List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [] /Count 30 >>",
                "<< /Length " + squares.Length + " >>\nstream\n" + squares + "\nendstream" };
            for (int k = 0; k < 30; k++)
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] /Contents 3 0 R >>");
            // Fills the empty Kids array once the page objects are listed; Range(4, 30) yields 4
            // to 33, one reference per page.
            objects[1] = objects[1].Replace("[]", "[" + string.Join(" ", Enumerable.Range(4, 30).Select(k => k + " 0 R")) + "]");
            var document = new PDFDocument();
            var thumbnails = new PDFPageThumbnailView { Dock = DockStyle.Fill, Document = document };
            using (var form = new Form { Width = 300, Height = 600 })
            {
                form.Controls.Add(thumbnails);
                form.Show();
                // Loading after Show lets thumbnails start while the form is live, so the page
                // edits below reach them part way through.
                document.Load(HandPdf("many.pdf", objects.ToArray()));
                // Ten rounds of MoveItem on the first page and RemoveAt(3), 20 ms apart, leave 30
                // - 10 = 20 pages, still enough for the first five rows.
                for (int r = 0; r < 10; r++)
                {
                    System.Threading.Thread.Sleep(20);
                    document.Pages.MoveItem(document.Pages[0], 5);
                    document.Pages.RemoveAt(3);
                }
                // the middle of each of the first five rows, 85 pixels apart, is red once its thumbnail is made
                Func<Bitmap, int> made = image => Enumerable.Range(0, 5).Count(row => image.GetPixel(image.Width / 2, 45 + 85 * row).R > 200 && image.GetPixel(image.Width / 2, 45 + 85 * row).G < 50);
                // Each pass captures a new bitmap; the assert below repeats the count so a
                // ten-second timeout fails the test.
                Pump(() => made(Capture(thumbnails)) == 5);
                Assert.Equal(5, made(Capture(thumbnails)));
            }
        }

        /// <summary>
        /// Exposes a left-button press, move and release, in that order, through the protected
        /// mouse handlers, so a selection drag needs no real mouse.
        /// </summary>
        class DragView : PDFPageView
        {
            public void Drag(Point from, Point to)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            }
        }

        // text selected on a page turned by /Rotate 90 has spaces only where its runs have gaps, as the page's text has
        [Fact]
        public void TextSelection_OnARotatedPage_SpacesOnlyTheGaps()
        {
            // Each run uses a matrix turned 90 degrees at x = 300, and 12 pt Courier advances 7.2
            // points a glyph. Hello spans y 100 to 136 and World starts at 146, a 10-point gap;
            // Sep ends at 200 + 3 * 7.2 = 221.6, exactly where arate begins, so there is no gap.
            string content = "BT /F1 12 Tf 0 1 -1 0 300 100 Tm (Hello) Tj 0 1 -1 0 300 146 Tm (World) Tj 0 1 -1 0 300 200 Tm (Sep) Tj 0 1 -1 0 300 221.6 Tm (arate) Tj ET";
            string pdf = HandPdf("rotated.pdf", "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Rotate 90 /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Courier >>");
            var document = new PDFDocument();
            // TextSelect mode makes the fed drag select text.
            var view = new DragView { Dock = DockStyle.Fill, WorkMode = UserInteractiveWorkMode.TextSelect };
            string selected = null;
            // Keeps the text of the last selection event; it stays null if none fires, and the
            // first assertion then fails.
            view.AfterTextSelect += (s, e) => selected = e.TextSelection.Text;
            using (var form = new Form { Width = 900, Height = 700 })
            {
                form.Controls.Add(view);
                view.Document = document;
                document.Load(pdf);
                form.Show();
                // from the H of Hello to the last e of arate, 7.2 points a character
                view.Drag(view.ConvertPDFPointToScreenPoint(0, new PDFPoint(296, 103)), view.ConvertPDFPointToScreenPoint(0, new PDFPoint(296, 254)));
            }
            // A space is expected at each 10-point gap but not at the touching Sep/arate join.
            Assert.Equal("Hello World Separate", selected);
            // The selection must read the same as the page's own text extraction.
            Assert.Equal(selected, document.Pages[0].ExtractText());
        }

        // the editor of a list box opens when its /DA has doubled spaces and its /MK an empty background
        [Fact]
        public void ListBoxEditorOpens_WithDoubledSpacesInTheDA_AndAnEmptyBackground()
        {
            // The only field is widget 4, a choice field with two options, whose /DA has doubled
            // spaces and whose /MK has empty /BG and /BC arrays.
            string[] objects = { "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] >> >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Annots [4 0 R] >>",
                "<< /Type /Annot /Subtype /Widget /P 3 0 R /T (pick) /FT /Ch /Opt [(Red) (Green)] /V (Red) /Rect [72 600 216 660]" +
                " /DA (/Helv 10  Tf 0  g) /MK << /BG [] /BC [] >> >>" };
            string pdf = HandPdf("choice.pdf", objects);
            var document = new PDFDocument();
            var view = new PDFPageView { Dock = DockStyle.Fill };
            using (var form = new Form { Width = 900, Height = 700 })
            {
                form.Controls.Add(view);
                view.Document = document;
                document.Load(pdf);
                form.Show();
                // An opened editor is added as a child control of the view, so exactly one child
                // means it opened once.
                view.ActivateFieldWidget(document.Form.Fields["pick"].Widgets[0]);
                Assert.Single(view.Controls);
            }
        }

        /// <summary>
        /// Three Ghostscript pages with one outline entry each, shown with thumbnails and bookmarks
        /// beside the page view. Checks page one's text, red in the top 50 pixels, the bookmark
        /// titles, and that GoToNextPage paints page two.
        /// </summary>
        [Fact]
        public void PageViewPaintsPagesAndMovesToTheNext_BookmarksFill()
        {
            string ps = PathOf("book.ps"), pdf = PathOf("book.pdf");
            // The OUT pdfmarks make the three outline titles; the baselines 700, 400 and 100
            // differ per page so the checks can tell which page is painted.
            File.WriteAllText(ps, "%!PS\n[ /Title (One) /Page 1 /OUT pdfmark\n[ /Title (Two) /Page 2 /OUT pdfmark\n[ /Title (Three) /Page 3 /OUT pdfmark\n" +
                "/Helvetica findfont 48 scalefont setfont\n72 700 moveto (Page one) show showpage\n72 400 moveto (Page two) show showpage\n72 100 moveto (Page three) show showpage\n");
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sPAPERSIZE=a4 -sOutputFile=\"" + pdf + "\" \"" + ps + "\"");
            var document = new PDFDocument();
            var view = new PDFPageView { Dock = DockStyle.Fill };
            var thumbnails = new PDFPageThumbnailView { Dock = DockStyle.Left, Width = 150, PageView = view, Document = document };
            var bookmarks = new PDFBookmarksView { Dock = DockStyle.Left, Width = 150, PageView = view, Document = document };
            using (var form = new Form { Width = 900, Height = 700 })
            {
                // The Fill view is added first; WinForms docks children from the last to the
                // first, so both Left panels take their width before the view fills what is left.
                form.Controls.AddRange(new Control[] { view, thumbnails, bookmarks });
                view.Document = document;
                document.Load(pdf);
                form.Show();
                Bitmap first = null, next = null;
                // Captures repeatedly until page 0's line at y = 700 is dark; the last capture
                // stays in first for the later asserts.
                Pump(() => TextShown(first = Capture(view), view, 0, 700));
                Assert.True(TextShown(first, view, 0, 700));
                Assert.True(HasRed(first.Clone(new Rectangle(0, 0, first.Width, 50), first.PixelFormat)));  // the notice, above the progress bar
                Assert.Equal(new[] { "One", "Two", "Three" }, new[] { bookmarks.Nodes[0].Text, bookmarks.Nodes[1].Text, bookmarks.Nodes[2].Text });
                view.GoToNextPage();
                Pump(() => TextShown(next = Capture(view), view, 1, 400));
                Assert.Equal(1, view.PageNumber);
                Assert.True(TextShown(next, view, 1, 400));
                // The old capture must not show text where page two's line now maps, so a pass on
                // the line above cannot come from page one's pixels.
                Assert.False(TextShown(first, view, 1, 400));
            }
        }
    }
}
