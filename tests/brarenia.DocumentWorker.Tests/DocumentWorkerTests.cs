/*
 * Runs the document worker on a Word template written by the constructor, whose header, body and
 * footer hold placeholder words and bookmarks. Each test builds a brareniaDocumentWorkerValues
 * job, writes it as JSON, and calls the application's non-public static Main by reflection with
 * the file's path. It then checks the integer return code and the files written into the test's
 * temporary directory. Outputs are read back with the Open XML SDK, as HTML text, or with PdfPig.
 * Test parallelization is switched off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using brarenia.DocumentWorker.Config;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace brarenia.DocumentWorker.Tests
{
    /// <summary>
    /// xUnit creates an instance per test, so each test gets its own directory, template and image,
    /// and Dispose deletes the directory with everything written into it.
    /// </summary>
    public class DocumentWorkerTests : IDisposable
    {
        /// <summary>
        /// A new GUID under the temp path keeps runs from meeting each other's leftover files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dw-" + Guid.NewGuid().ToString("N"));
        private readonly string template, image;

        public DocumentWorkerTests()
        {
            Directory.CreateDirectory(dir);
            template = Path.Combine(dir, "template.docx");
            image = Path.Combine(dir, "logo.png");
            using (var bitmap = new Bitmap(4, 3))
                bitmap.Save(image, ImageFormat.Png);
            // Plain words such as NAME are text placeholders and [NAME:text] becomes a bookmark
            // NAME around text. NAMEX stays in the expected output, so NAME must not be replaced
            // inside a longer word.
            MakeDocx(template,
                new[] { "Head HNAME [HBM:h]" },
                new[] { "Dear NAME, total TOTAL, ok FLAG, on DAY, price PRICE, not NAMEX",
                        "S [BS:s] N [BN:n] B [BB:b] C [BC:c] D [BD:d]", "Pic [BIMG:i] end" },
                new[] { "Foot FNAME [FBM:f]" });
        }

        public void Dispose() { Directory.Delete(dir, true); }

        // Paragraphs with "[NAME:text]" as a bookmark NAME around text.
        private static void MakeDocx(string path, string[] header, string[] body, string[] footer)
        {
            // The counter is captured by the one lambda used for header, body and footer, so
            // bookmark ids stay unique across all three parts.
            int id = 0;
            // Splitting with a capturing group keeps the [NAME:text] tokens in the result, and
            // empty pieces are dropped; "Pic [BIMG:i] end" gives "Pic ", "[BIMG:i]" and " end".
            Func<string, Paragraph> paragraph = line => new Paragraph(Regex.Split(line, @"(\[\w+:\w*\])").Where(s => s != "").SelectMany(s =>
            {
                var m = Regex.Match(s, @"^\[(\w+):(\w*)\]$");
                // Space Preserve keeps leading and trailing spaces such as the one in " end".
                var run = new Run(new Text(m.Success ? m.Groups[2].Value : s) { Space = SpaceProcessingModeValues.Preserve });
                if (!m.Success)
                    return new OpenXmlElement[] { run };
                id++;
                // The run sits between a start and an end with the same id, so the bookmark covers
                // exactly its text.
                return new OpenXmlElement[] { new BookmarkStart { Id = id.ToString(), Name = m.Groups[1].Value }, run, new BookmarkEnd { Id = id.ToString() } };
            }));
            using (var word = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                var main = word.AddMainDocumentPart();
                var headerPart = main.AddNewPart<HeaderPart>();
                headerPart.Header = new Header(header.Select(paragraph));
                var footerPart = main.AddNewPart<FooterPart>();
                footerPart.Footer = new Footer(footer.Select(paragraph));
                // The section properties come last in the body and link the header and footer
                // parts as the default ones.
                main.Document = new Document(new Body(body.Select(paragraph).Cast<OpenXmlElement>().Concat(new[] { new SectionProperties(
                    new HeaderReference { Type = HeaderFooterValues.Default, Id = main.GetIdOfPart(headerPart) },
                    new FooterReference { Type = HeaderFooterValues.Default, Id = main.GetIdOfPart(footerPart) }) })));
            }
        }

        private static string Flat(OpenXmlElement element)
        {
            // Visits descendants in document order: each Text gives its content, each Drawing
            // "[IMG]", and each Paragraph a "|" before its own content, so two paragraphs read
            // "|first|second".
            return string.Concat(element.Descendants().Select(e => e is Text t ? t.Text : e is Drawing ? "[IMG]" : e is Paragraph ? "|" : ""));
        }

        private static brareniaTextValues Text(string name, string type, object value)
        {
            var v = new brareniaTextValues { FieldName = name, FieldType = type };
            Fill(v, value);
            return v;
        }

        private static brareniaBookmarkValue Mark(string name, string type, object value)
        {
            var v = new brareniaBookmarkValue { FieldName = name, FieldType = type };
            Fill(v, value);
            return v;
        }

        /// <summary>
        /// Any letter other than N, C, B and D, including "S", stores a string. The unboxing casts
        /// throw if a value has another type or is null for N, C, B or D; a null string is stored
        /// as null.
        /// </summary>
        private static void Fill(cyravik.Contract.Common.dvObjectProperty v, object value)
        {
            switch (v.FieldType)
            {
                case "N": v.FieldValueNumeric = (decimal)value; break;
                case "C": v.FieldValueCurrency = (decimal)value; break;
                case "B": v.FieldValueBool = (bool)value; break;
                case "D": v.FieldValueDateTime = (DateTime)value; break;
                default: v.FieldValueString = (string)value; break;
            }
        }

        private brareniaDocumentWorkerValues Values(string output, brareniaOutPutFileType type)
        {
            // The picture bookmark carries the image path in ValueImage and is marked as a
            // picture, leaving its string value null.
            var picture = Mark("BIMG", "S", null);
            picture.ValueImage = image;
            picture.BrareniaFieldType = brareniaFieldType.picture;
            // List positions matter: later tests index TextValues[4] (PRICE), TextValues[0]
            // (NAME), and Bookmarks[0] (BS), [1] (BN), [5] (the picture), [6] (HBM) and [7] (FBM).
            return new brareniaDocumentWorkerValues
            {
                InputFile = template,
                OutputFileName = Path.Combine(dir, output),
                FileType = type,
                DocumentTitle = "Letter",
                TextValues = new List<brareniaTextValues> {
                    Text("NAME", "S", "Anna"), Text("TOTAL", "N", 12.5m), Text("FLAG", "B", true),
                    Text("DAY", "D", new DateTime(2024, 3, 5, 12, 0, 0)), Text("PRICE", "C", 1234.5m),
                    Text("HNAME", "S", "Boss"), Text("FNAME", "S", "Page") },
                Bookmarks = new List<brareniaBookmarkValue> {
                    Mark("BS", "S", "str"), Mark("BN", "N", 7m), Mark("BB", "B", false), Mark("BC", "C", 3m),
                    Mark("BD", "D", new DateTime(2023, 2, 1, 12, 0, 0)), picture, Mark("HBM", "S", "hb"), Mark("FBM", "S", "fb") }
            };
        }

        private int Run(params string[] args)
        {
            // Finds the application type by assembly-qualified name, throwing if it is missing,
            // and then its non-public static Main.
            var main = Type.GetType("brarenia.DocumentWorker.Application, brarenia.DocumentWorker", true)
                .GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The args array is Main's single parameter, and its int return is the job's result
            // code.
            return (int)main.Invoke(null, new object[] { args });
        }

        private int RunJob(string json)
        {
            // Each call overwrites the same job.json, which is passed as the only argument.
            var job = Path.Combine(dir, "job.json");
            File.WriteAllText(job, json);
            return Run(job);
        }

        [Fact]
        public void Job1_DocxHoldsEveryValueInPlace()
        {
            // The out subfolder is never created by the test, so the job must make it.
            Assert.Equal(0, RunJob(Values(Path.Combine("out", "letter.docx"), brareniaOutPutFileType.docx).ToJsonString()));

            using (var word = WordprocessingDocument.Open(Path.Combine(dir, "out", "letter.docx"), false))
            {
                var main = word.MainDocumentPart;
                // Numbers and currency are formatted at run time in the current culture, so the
                // check holds under any decimal separator; currency has two decimals and dates
                // read day.month.year.
                Assert.Equal("|Dear Anna, total " + 12.5m + ", ok True, on 05.03.2024, price " + 1234.5m.ToString("0.00") + ", not NAMEX"
                    + "|S str N 7 B False C " + 3m.ToString("0.00") + " D 01.02.2023|Pic [IMG] end", Flat(main.Document.Body));
                Assert.Equal("|Head Boss hb", Flat(main.HeaderParts.Single().Header));
                Assert.Equal("|Foot Page fb", Flat(main.FooterParts.Single().Footer));
                // The stored image part must hold the logo's bytes unchanged.
                Assert.Equal(File.ReadAllBytes(image), main.ImageParts.Single().GetStream().ReadAllBytes());
                // Bookmark names stay in the body after their text is replaced.
                Assert.Contains("BS", main.Document.Body.Descendants<BookmarkStart>().Select(b => b.Name.Value));
            }
        }

        [Fact]
        public void Job2_EachFormatIsWrittenUnderTheCheckedName()
        {
            Assert.Equal(0, RunJob(Values("letter.html", brareniaOutPutFileType.html).ToJsonString()));
            var html = File.ReadAllText(Path.Combine(dir, "letter.html"));
            Assert.Contains("<p>Head Boss hb</p>", html);
            Assert.Contains("<p>Dear Anna, total", html);
            Assert.Contains("<p>Foot Page fb</p>", html);
            Assert.Contains("<img src=\"data:image/png;base64," + Convert.ToBase64String(File.ReadAllBytes(image)), html);

            Assert.Equal(0, RunJob(Values("letter.pdf", brareniaOutPutFileType.pdf).ToJsonString()));
            using (var pdf = PdfDocument.Open(Path.Combine(dir, "letter.pdf")))
            {
                Assert.Equal("Letter", pdf.Information.Title);
                var text = string.Concat(pdf.GetPages().Select(p => p.Text));
                Assert.Contains("Head Boss hb", text);
                Assert.Contains("Dear Anna", text);
            }

            // An explicit type wins over the name's extension, which then gets the type's appended.
            Assert.Equal(0, RunJob(Values("letter.docx", brareniaOutPutFileType.doc).ToJsonString()));
            // No type: taken from the output name, else from the input file.
            Assert.Equal(0, RunJob(Values("auto.pdf", brareniaOutPutFileType.Default).ToJsonString()));
            // auto.txt has an extension no type matches, so the format comes from the docx input.
            Assert.Equal(0, RunJob(Values("auto.txt", brareniaOutPutFileType.Default).ToJsonString()));

            // letter.docx with type doc is written as letter.docx.doc, and auto.txt as
            // auto.txt.docx; both must hold Word content.
            foreach (var name in new[] { "letter.docx.doc", "auto.txt.docx" })
                using (var word = WordprocessingDocument.Open(Path.Combine(dir, name), false))
                    Assert.StartsWith("|Dear Anna", Flat(word.MainDocumentPart.Document.Body));
            Assert.False(File.Exists(Path.Combine(dir, "letter.docx")));
            using (var pdf = PdfDocument.Open(Path.Combine(dir, "auto.pdf")))
                Assert.Contains("Dear Anna", pdf.GetPage(1).Text);
        }

        [Fact]
        public void Job3_ErrorsGiveTheirReturnValues()
        {
            // -1 for no argument, -2 for a missing job file, -4 for an empty one, -6 for
            // unreadable JSON and -8 for a missing input document.
            Assert.Equal(-1, Run());
            Assert.Equal(-2, Run(Path.Combine(dir, "missing.json")));
            Assert.Equal(-4, RunJob(""));
            Assert.Equal(-6, RunJob("not json"));
            var values = Values("x.docx", brareniaOutPutFileType.docx);
            values.InputFile = Path.Combine(dir, "missing.docx");
            Assert.Equal(-8, RunJob(values.ToJsonString()));
        }

        private string DocxText(string name)
        {
            using (var word = WordprocessingDocument.Open(Path.Combine(dir, name), false))
                return Flat(word.MainDocumentPart.HeaderParts.Single().Header) + Flat(word.MainDocumentPart.Document.Body)
                    + Flat(word.MainDocumentPart.FooterParts.Single().Footer);
        }

        [Fact]
        public void Job4_LibraryStepsOneByOne()
        {
            var worker = new brareniaDocumentWorkerBase();
            worker.BrareniaDocumentValues = new brareniaDocumentWorkerValues();
            // Converting the template with empty values leaves its placeholders as written.
            worker.CreateNewDocument(template, Path.Combine(dir, "copy.html"), brareniaOutPutFileType.html);
            Assert.Contains("<p>Dear NAME, total TOTAL", File.ReadAllText(Path.Combine(dir, "copy.html")));

            var values = Values("step.docx", brareniaOutPutFileType.docx);
            // Text and bookmark replacement run as separate steps, each followed by
            // CreateOutputFile, so the file shows the document after each step.
            worker.InitDocumentWorker(values);
            worker.ReplaceText();
            worker.CreateOutputFile();
            // After text replacement alone, bookmark texts still read as in the template, so the
            // header shows "Boss h".
            Assert.Equal("|Head Boss h|Dear Anna", DocxText("step.docx").Substring(0, 22));
            Assert.Contains("|S s N n", DocxText("step.docx"));
            worker.ReplaceBookmarks();
            // The second save overwrites step.docx with both replacements applied.
            worker.CreateOutputFile();
            Assert.Contains("|S str N 7", DocxText("step.docx"));

            // Values must survive a JSON round trip, including decimals, dates, the output type
            // and the explicit picture type.
            var back = brareniaDocumentWorkerValues.ToClass(values.ToJsonString());
            Assert.Equal(values.OutputFileName, back.OutputFileName);
            Assert.Equal(brareniaOutPutFileType.docx, back.FileType);
            Assert.Equal(12.5m, back.TextValues[1].FieldValueNumeric);
            Assert.Equal(brareniaFieldType.picture, back.Bookmarks[5].BrareniaFieldType);
            Assert.Equal(new DateTime(2024, 3, 5, 12, 0, 0), back.TextValues[3].FieldValueDateTime);
        }

        [Fact]
        public void FieldTypeComesFromTheLetterUntilSet()
        {
            // The letter is case-sensitive: lower-case d and no letter both give strings, and an
            // explicitly set BrareniaFieldType wins over the letter.
            Assert.Equal(brareniaFieldType.currency, new brareniaTextValues { FieldType = "C" }.BrareniaFieldType);
            Assert.Equal(brareniaFieldType.strings, new brareniaTextValues { FieldType = "d" }.BrareniaFieldType);
            Assert.Equal(brareniaFieldType.dateTime, new brareniaBookmarkValue { FieldType = "D" }.BrareniaFieldType);
            Assert.Equal(brareniaFieldType.strings, new brareniaBookmarkValue().BrareniaFieldType);
            Assert.Equal(brareniaFieldType.number, new brareniaBookmarkValue { FieldType = "D", BrareniaFieldType = brareniaFieldType.number }.BrareniaFieldType);
        }

        [Fact]
        public void SwitchedOffPartsLowerCaseNamesAndMissingImagesLeaveTheTemplate()
        {
            var values = Values("rules.docx", brareniaOutPutFileType.docx);
            values.ReplaceTextHeader = false;
            values.ReplaceBookmarkFooter = false;
            values.Bookmarks[0].FieldName = "bs";
            values.Bookmarks[5].ValueImage = Path.Combine(dir, "missing.png");
            Assert.Equal(0, RunJob(values.ToJsonString()));
            var text = DocxText("rules.docx");
            // With header text replacement off, HNAME stays while the header bookmark is still
            // filled.
            Assert.StartsWith("|Head HNAME hb|Dear Anna", text);
            // Lower-case bs does not match the bookmark BS, so its template text s stays.
            Assert.Contains("|S s N 7", text);
            // A missing image file empties the picture bookmark, leaving the two spaces around it.
            Assert.Contains("|Pic  end", text);
            // With footer bookmark replacement off, f stays while FNAME is still replaced.
            Assert.EndsWith("|Foot Page f", text);
        }

        [Fact]
        public void FailingStepsGiveTheirReturnValues()
        {
            var values = Values("fail.docx", brareniaOutPutFileType.docx);
            values.TextValues[4].FieldValueCurrency = null;
            // A currency field with no value fails text replacement with -9.
            Assert.Equal(-9, RunJob(values.ToJsonString()));

            // With no type, an unknown output extension and a .dotx input, the job ends in -11.
            values = Values("fail.xyz", brareniaOutPutFileType.Default);
            values.InputFile = Path.Combine(dir, "template.dotx");
            File.Copy(template, values.InputFile);
            Assert.Equal(-11, RunJob(values.ToJsonString()));

            // A letter the PDF export cannot write fails the save: both service overloads report it.
            values = Values("umlaut.pdf", brareniaOutPutFileType.pdf);
            values.TextValues[0].FieldValueString = "J\u00fcrgen";
            Assert.Equal(-11, RunJob(values.ToJsonString()));
            // Calling FullService directly with false reports the same failed save as -10.
            Assert.Equal(-10, new brareniaDocumentWorkerBase().FullService(values, false));

            // ReplaceText on a worker without any job values throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new brareniaDocumentWorkerBase().ReplaceText());
        }

        [Fact]
        public void AnExplicitTypeKeepsItsFormatUnderAnUnlistedExtension()
        {
            Assert.Equal(0, RunJob(Values("letter.txt", brareniaOutPutFileType.pdf).ToJsonString()));
            // The pdf type keeps its format and appends its extension, giving letter.txt.pdf.
            using (var pdf = PdfDocument.Open(Path.Combine(dir, "letter.txt.pdf")))
                Assert.Contains("Dear Anna", pdf.GetPage(1).Text);
        }

        [Theory]
        [InlineData(6)] // header
        [InlineData(1)] // body
        [InlineData(7)] // footer
        public void ABookmarkValueThatCannotBeReadFailsTheJob(int bookmark)
        {
            var values = Values("fail.docx", brareniaOutPutFileType.docx);
            // Bookmarks 6, 1 and 7 are HBM, BN and FBM; each becomes numeric with no value, so
            // header, body and footer all fail with -10.
            values.Bookmarks[bookmark].FieldType = "N";
            values.Bookmarks[bookmark].FieldValueNumeric = null;
            Assert.Equal(-10, RunJob(values.ToJsonString()));
        }
    }

    internal static class StreamExtensions
    {
        /// <summary>
        /// Copies the whole stream into memory and disposes the source stream, whatever its
        /// position.
        /// </summary>
        public static byte[] ReadAllBytes(this Stream stream)
        {
            using (stream)
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }
}
