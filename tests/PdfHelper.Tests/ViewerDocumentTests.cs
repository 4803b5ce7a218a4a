/*
 * Checks the viewer library's document object without any control: outline, named destinations and
 * attached files, page insert and move, form data, annotations and printing. Inputs come from
 * three sources: PostScript with pdfmark run through Ghostscript, a second PDF-making library
 * aliased as Maker, and hand-written objects passed to HandPdf. Results are checked by loading the
 * saved file again with the viewer or by outside tools reached through the Tools helpers. These
 * tools give page sizes, text per page, attachments, word boxes and rendered sheets.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Annotations;
using GARSALIX.Components.PDFView4NET.Forms;
using GARSALIX.Components.PDFView4NET.Graphics.Barcodes;
using GARSALIX.Components.PDFView4NET.Printing;
using Xunit;
using DisplayRectangle = GARSALIX.Components.PDFView4NET.DisplayRectangle;
using Maker = GARSALIX.Components.PDF4NET;
using ViewDocument = GARSALIX.Components.PDFView4NET.PDFDocument;
using ViewPage = GARSALIX.Components.PDFView4NET.PDFPage;

namespace PdfHelper.Tests
{
    /// <summary>PDFView4NET's document: outline, destinations, attachments, page edits, forms, annotations and print.</summary>
    public class ViewerDocumentTests : Tools
    {
        /// <summary>
        /// Loads a file into a fresh document, so each check starts from the file's saved state and
        /// not from an edited one.
        /// </summary>
        static ViewDocument Load(string file)
        {
            var document = new ViewDocument();
            document.Load(file);
            return document;
        }

        /// <summary>Two pages (A4 and 300 x 400) with two bookmarks, a named destination and an attached file, written by Ghostscript.</summary>
        string MarkedPdf()
        {
            string ps = PathOf("marked.ps"), pdf = PathOf("marked.pdf");
            // The pdfmarks define a stream named att, fill it, and embed it as notes.txt. OUT adds
            // two outline entries and DEST adds the named destination Second on page 2;
            // setpagedevice changes the page size for the second page only.
            File.WriteAllText(ps, "%!PS\n[ /_objdef {att} /type /stream /OBJ pdfmark\n[ {att} (attached data) /PUT pdfmark\n" +
                "[ /Name (notes.txt) /FS << /Type /Filespec /F (notes.txt) /EF << /F {att} >> >> /EMBED pdfmark\n" +
                "[ /Title (Chapter A) /Page 1 /OUT pdfmark\n[ /Title (Chapter B) /Page 2 /OUT pdfmark\n" +
                "[ /Dest /Second /Page 2 /View [/XYZ 0 400 null] /DEST pdfmark\n" +
                "/Helvetica findfont 24 scalefont setfont 72 700 moveto (First page) show showpage\n" +
                "<< /PageSize [300 400] >> setpagedevice\n" +
                "/Helvetica findfont 24 scalefont setfont 72 200 moveto (Second page) show showpage\n");
            // -sPAPERSIZE=a4 makes the first page 595 x 842 points; the second keeps the 300 x 400
            // set inside the PostScript.
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sPAPERSIZE=a4 -sOutputFile=\"" + pdf + "\" \"" + ps + "\"");
            return pdf;
        }

        // Load/remove/save is in RenderAndViewTests
        [Fact]
        public void ReadsOutlineDestinationsAttachments_InsertsAndMovesPages()
        {
            string saved = PathOf("saved.pdf");
            ViewDocument document = Load(MarkedPdf());
            // Sizes are compared after rounding to whole points.
            Assert.Equal(300, document.Pages[1].Width, 0);
            Assert.Equal(400, document.Pages[1].Height, 0);
            Assert.Equal(new[] { "Chapter A", "Chapter B" }, document.Bookmarks.Select(b => b.Title));
            Assert.Equal(new[] { "Second" }, document.GetDestinationNames());
            Assert.Equal("Second", Assert.Single(document.GetNamedDestinations()).Name);
            Assert.Equal("notes.txt", document.FileAttachments[0].FileName);
            Assert.Equal("attached data", System.Text.Encoding.ASCII.GetString(document.FileAttachments[0].Data));

            ViewDocument other = Load(GhostscriptPdf("other.pdf", null, "Other page"));
            // The page is cloned from the other document and inserted at index 0, giving Other,
            // First, Second.
            document.Pages.Insert(0, (ViewPage)other.Pages[0].Clone());
            // MoveItem with -1 moves the page at index 2 (Second) one place up and reports
            // success, giving Other, Second, First.
            Assert.True(document.Pages.MoveItem(document.Pages[2], -1));
            document.Save(saved);
            string info = Info(saved, "-f 1 -l 3");
            Assert.Matches(@"Pages:\s+3\b", info);
            // The moved page keeps its 300 x 400 size and the A4 first page is now third.
            Assert.Matches(@"Page    2 size:\s+300 x 400", info);
            Assert.Matches(@"Page    3 size:\s+595 x 842", info);
            // Text output is split at form feeds, one element per page, so pages[i] is the text of
            // page i + 1.
            string[] pages = Text(saved).Split('\f');
            Assert.Contains("Other page", pages[0]);
            Assert.Contains("Second page", pages[1]);
            Assert.Contains("First page", pages[2]);
            // The attachment and the named destination must both survive the edits and the save.
            Assert.Contains("notes.txt", Run("pdfdetach", "-list \"" + saved + "\""));
            Assert.Contains("\"Second\"", Info(saved, "-dests"));
        }

        /// <summary>
        /// Builds a text box and a check box with the Maker library and edits both in the viewer.
        /// Sends the values through FDF and XFDF into fresh loads, then adds seven annotation types
        /// and checks that fields and annotations survive a save and reload, in order.
        /// </summary>
        [Fact]
        public void FieldsAndAnnotations_ExportImportFdfXfdf_AndStayAfterSaveAndLoad()
        {
            string form = PathOf("form.pdf"), fdf = PathOf("data.fdf"), xfdf = PathOf("data.xfdf"), saved = PathOf("annotated.pdf");
            var maker = new Maker.PDFDocument();
            Maker.PDFPage makerPage = maker.AddPage();
            var box = new Maker.Forms.PDFTextBoxField("name");
            box.Widgets[0].DisplayRectangle = new Maker.DisplayRectangle(50, 50, 200, 20);
            makerPage.Fields.Add(box);
            box.Value = "Typed value";
            var check = new Maker.Forms.PDFCheckBoxField("agree");
            check.Widgets[0].DisplayRectangle = new Maker.DisplayRectangle(300, 50, 20, 20);
            makerPage.Fields.Add(check);
            maker.Save(form);

            ViewDocument document = Load(form);
            Assert.Equal("Typed value", document.Form.Fields["name"].Value);
            Assert.False(((PDFCheckBoxField)document.Form.Fields["agree"]).Checked);
            // These edits are not saved before export, so the data files must carry the in-memory
            // values.
            document.Form.Fields["name"].Value = "Changed value";
            ((PDFCheckBoxField)document.Form.Fields["agree"]).Checked = true;
            document.Form.ExportData(fdf, PDFFormDataFormat.FDF, PDFExportDataOptions.FormData, form);
            document.Form.ExportData(xfdf, PDFFormDataFormat.XFDF, PDFExportDataOptions.FormData, form);
            foreach (var data in new[] { new { File = fdf, Format = PDFFormDataFormat.FDF }, new { File = xfdf, Format = PDFFormDataFormat.XFDF } })
            {
                // Each import goes into a fresh load of the unedited form, so matching values can
                // only come from the data file.
                ViewDocument imported = Load(form);
                imported.Form.ImportData(data.File, data.Format);
                Assert.Equal("Changed value", imported.Form.Fields["name"].Value);
                // The message names the format, telling an FDF failure from an XFDF one.
                Assert.True(((PDFCheckBoxField)imported.Form.Fields["agree"]).Checked, data.Format + " check box");
            }

            PDFAnnotationCollection annotations = document.Pages[0].Annotations;
            annotations.Add(new PDFRectangleAnnotation { DisplayRectangle = new DisplayRectangle(50, 100, 100, 50), Contents = "rectangle" });
            annotations.Add(new PDFEllipseAnnotation { DisplayRectangle = new DisplayRectangle(200, 100, 100, 50) });
            var line = new PDFLineAnnotation();
            line.SetLinePoints(new PDFPoint(50, 500), new PDFPoint(250, 550));
            annotations.Add(line);
            // Points is a flat x, y list: three vertices (300, 500), (350, 550) and (400, 500).
            annotations.Add(new PDFPolyLineAnnotation { Points = new double[] { 300, 500, 350, 550, 400, 500 } });
            // Eight numbers are the four corners of one quad, a 100 x 20 box from y 430 to 450.
            annotations.Add(new PDFHighlightAnnotation { QuadPoints = new double[] { 50, 450, 150, 450, 50, 430, 150, 430 } });
            annotations.Add(new PDFStampAnnotation { DisplayRectangle = new DisplayRectangle(50, 400, 150, 50), Icon = PDFStampAnnotationIcon.Approved });
            annotations.Add(new PDFBarcodeAnnotation { DisplayRectangle = new DisplayRectangle(300, 400, 10, 10), Barcode = new PDFCode39Barcode("CODE39") });
            document.Save(saved);

            ViewDocument loaded = Load(saved);
            Assert.Equal("Changed value", loaded.Form.Fields["name"].Value);
            Assert.True(((PDFCheckBoxField)loaded.Form.Fields["agree"]).Checked);
            // The two fields' widgets are filtered out, so only the added annotations, in
            // insertion order, are compared.
            Assert.Equal(new[] { PDFAnnotationType.Rectangle, PDFAnnotationType.Ellipse, PDFAnnotationType.Line, PDFAnnotationType.PolyLine,
                PDFAnnotationType.Highlight, PDFAnnotationType.Stamp, PDFAnnotationType.Barcode },
                loaded.Pages[0].Annotations.Cast<PDFAnnotation>().Select(a => a.Type).Where(t => t != PDFAnnotationType.Widget).ToArray());
            Assert.Equal("rectangle", loaded.Pages[0].Annotations.Cast<PDFAnnotation>().First(a => a.Type == PDFAnnotationType.Rectangle).Contents);
        }

        // XML form data: a field whose name is no XML name goes out as a field element with xfdf:original and reads back
        [Fact]
        public void XmlExport_OfANameWithASpace_ImportsBack()
        {
            string form = PathOf("form.pdf"), xml = PathOf("data.xml");
            var maker = new Maker.PDFDocument();
            Maker.PDFPage makerPage = maker.AddPage();
            foreach (string name in new[] { "first name", "plain" })
            {
                var box = new Maker.Forms.PDFTextBoxField(name);
                // The y offset is the name length times 10, placing "first name" at 100 and
                // "plain" at 50, so the boxes do not overlap.
                box.Widgets[0].DisplayRectangle = new Maker.DisplayRectangle(50, name.Length * 10, 200, 20);
                makerPage.Fields.Add(box);
            }
            maker.Save(form);

            ViewDocument document = Load(form);
            document.Form.Fields["first name"].Value = "Ann";
            document.Form.Fields["plain"].Value = "Text";
            document.Form.ExportData(xml, PDFFormDataFormat.XML, PDFExportDataOptions.FormData, form);
            string written = File.ReadAllText(xml);
            // A name with a space is not a valid XML element name, so it goes out as a generic
            // field element with the real name in xfdf:original, while a plain name becomes its
            // own element.
            Assert.Contains("<field xfdf:original=\"first name\">Ann</field>", written);
            Assert.Contains("<plain>Text</plain>", written);
            ViewDocument imported = Load(form);
            // Importing into a fresh load shows that xfdf:original maps back to the spaced name.
            imported.Form.ImportData(xml, PDFFormDataFormat.XML);
            Assert.Equal("Ann", imported.Form.Fields["first name"].Value);
            Assert.Equal("Text", imported.Form.Fields["plain"].Value);
        }

        // an FDF's /ClrFf clears only the flags its mask names
        [Fact]
        public void FdfImport_ClearFlagsMask_LeavesTheFlagsItDoesNotName()
        {
            string form = PathOf("form.pdf"), fdf = PathOf("flags.fdf");
            var maker = new Maker.PDFDocument();
            // ReadOnly sets the field flag with value 1; Required (2) and NoExport (4) stay off.
            var box = new Maker.Forms.PDFTextBoxField("name") { ReadOnly = true };
            box.Widgets[0].DisplayRectangle = new Maker.DisplayRectangle(50, 50, 200, 20);
            maker.AddPage().Fields.Add(box);
            maker.Save(form);
            // /ClrFf 1 clears only the mask bit 1, ReadOnly.
            File.WriteAllText(fdf, "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [<< /T (name) /V (x) /ClrFf 1 >>] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");

            ViewDocument document = Load(form);
            document.Form.ImportData(fdf, PDFFormDataFormat.FDF);
            PDFField field = document.Form.Fields["name"];
            // ReadOnly is cleared by the mask; Required and NoExport, outside the mask and never
            // set, must not be turned on by the import.
            Assert.Equal(new[] { false, false, false }, new[] { field.ReadOnly, field.Required, field.NoExport });
        }

        // a centred field whose /DA font is a composite font is centred by the widths of the descendant's /W and /DW
        [Fact]
        public void TextField_InACompositeFont_IsCentredByTheDescendantWidths()
        {
            // The widget is 300 points wide (x 100 to 400) and /Q 1 centres its text. Its /DA font
            // F1 from /DR is a Type0 font whose descendant gives CID 72 width 600, CIDs 76 to 79
            // width 700, and every other CID the default 500.
            string pdf = HandPdf("type0.pdf", "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] /DR << /Font << /F1 5 0 R >> >> >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>", "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Annots [4 0 R] >>",
                "<< /Type /Annot /Subtype /Widget /P 3 0 R /FT /Tx /T (name) /Rect [100 600 400 630] /Q 1 /DA (/F1 12 Tf 0 g) >>",
                "<< /Type /Font /Subtype /Type0 /BaseFont /Helvetica /Encoding /Identity-H /DescendantFonts [6 0 R] >>",
                "<< /Type /Font /Subtype /CIDFontType2 /BaseFont /Helvetica /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >>" +
                " /FontDescriptor 7 0 R /DW 500 /W [72 [600] 76 79 700] >>",
                "<< /Type /FontDescriptor /FontName /Helvetica /Flags 32 /FontBBox [0 -200 1000 900] /ItalicAngle 0 /Ascent 900 /Descent -200 /CapHeight 700 /StemV 80 >>");
            ViewDocument document = Load(pdf);
            document.Form.Fields["name"].Value = "HOLA";
            document.Save(PathOf("type0-saved.pdf"));
            // HOLA gives CIDs 72, 79, 76, 65, with widths 600, 700, 700 and the default 500: 2500
            // / 1000 * 12 = 30 points. It starts at 100 + (300 - 30) / 2 = 235 and ends at 265.
            double[] box = WordBox(PathOf("type0-saved.pdf"), "HOLA");
            Assert.InRange(box[0], 234, 236);  // (300 - 12 * (600 + 700 + 700 + 500) / 1000) / 2 into the field
            Assert.InRange(box[2], 264, 266);
        }

        // an ink annotation drawn again on its page keeps only the new strokes in the saved /InkList
        [Fact]
        public void InkAnnotation_DrawnAgain_SavesOnlyTheNewStrokes()
        {
            // A page with just a blank line gives the ink somewhere to sit.
            ViewDocument document = Load(GhostscriptPdf("ink.pdf", null, " "));
            var ink = new PDFInkAnnotation();
            document.Pages[0].Annotations.Add(ink);
            ink.DisplayPoints = new[] { new[] { new PDFPoint(50, 50), new PDFPoint(100, 80) } };
            // The second assignment replaces the first stroke set, so only its one stroke of three
            // points should be saved.
            ink.DisplayPoints = new[] { new[] { new PDFPoint(200, 200), new PDFPoint(250, 230), new PDFPoint(300, 200) } };
            document.Save(PathOf("ink-saved.pdf"));

            var saved = (PDFInkAnnotation)Load(PathOf("ink-saved.pdf")).Pages[0].Annotations.Cast<PDFAnnotation>().Single(a => a.Type == PDFAnnotationType.Ink);
            // One stroke of three points is six numbers, x and y alternating.
            Assert.Equal(6, Assert.Single(saved.Points).Length);
        }

        // The default printer, a CUPS queue, prints to a PostScript file; Ghostscript renders each sheet
        [Fact]
        public void Print_RangesRowsAndColumns_EachSheetComesOut()
        {
            string ps = PathOf("printed.ps");
            ViewDocument document = Load(GhostscriptPdf("print.pdf", null, "One", "Two", "A much longer third line"));
            var settings = new PDFPrintSettings(new PrinterSettings { PrintToFile = true, PrintFileName = ps })
            {
                // Ranges 3,1-2 send page 3 first, then 1 and 2; two rows by one column put two
                // pages on a sheet, so three pages need two sheets.
                PrintRanges = "3,1-2", PageScaling = PageScaling.MultiplePagesPerSheetProportional, Rows = 2, Columns = 1
            };
            document.Print(settings);
            // Renders the PostScript at 36 dpi into sheet1.png, sheet2.png and so on; a missing
            // sheet3.png shows only two sheets came out.
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=png16m -r36 -sOutputFile=\"" + PathOf("sheet%d.png") + "\" \"" + ps + "\"");
            Assert.False(File.Exists(PathOf("sheet3.png")));
            using (var first = new Bitmap(PathOf("sheet1.png")))
            using (var second = new Bitmap(PathOf("sheet2.png")))
            {
                // A4 pages turned into the two A4-landscape halves, scaled by 0.707; the bottom half is filled first
                System.Func<Bitmap, bool, Rectangle> cell = (sheet, top) =>
                {
                    // A half sheet is one cell; DarkBox returns the inked region inside it, or an
                    // empty rectangle when nothing is drawn.
                    using (Bitmap half = sheet.Clone(new Rectangle(0, top ? 0 : sheet.Height / 2, sheet.Width, sheet.Height / 2), sheet.PixelFormat))
                        return DarkBox(half);
                };
                // Bottom half of sheet 1 holds page 3, the top half page 1, and the bottom of
                // sheet 2 page 2.
                Rectangle third = cell(first, false), one = cell(first, true), two = cell(second, false);
                Assert.InRange(one.Left, 40, 48);   // the text's top, 125 pt below the page's top
                // On the turned pages the line runs down the sheet, so box height follows text
                // length; the long third line is more than twice as tall as "One".
                Assert.True(third.Height > 2 * one.Height, third + " " + one);
                // "Two" and "One" have the same length, so their boxes agree within 3 pixels.
                Assert.InRange(two.Height, one.Height - 3, one.Height + 3);
                // With three pages and two per sheet, the top half of sheet 2 stays blank.
                Assert.True(cell(second, true).IsEmpty);
            }
        }

        // With no printer settings (null, or settings made without any) every page goes to the default printer
        [Fact]
        public void Print_WithoutPrinterSettings_EveryPageGoesToTheDefaultPrinter()
        {
            var printed = new System.Collections.Generic.List<int>();
            ViewDocument document = Load(GhostscriptPdf("print.pdf", null, "One", "Two", "Three"));
            // Page numbers start at 1, so each full run adds 1, 2, 3.
            document.PrintProgress += (s, e) => printed.Add(e.PageNumber);
            document.Print(null);
            document.Print(new PDFPrintSettings());
            Assert.Equal(new[] { 1, 2, 3, 1, 2, 3 }, printed);
        }
    }
}
