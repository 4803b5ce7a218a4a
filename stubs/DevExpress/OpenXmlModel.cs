// Stand-in for the DevExpress document model (commercial, served by no registry): reads and writes the body and the primary
// header and footer of a .docx through DocumentFormat.OpenXml. Paragraphs, runs with their properties, tabs, line breaks,
// bookmarks and inline images are kept; other content (tables become their paragraphs) is written back as text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraRichEdit.API.Native;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using Document = DevExpress.XtraRichEdit.API.Native.Document;

namespace DevExpress.Office
{
    internal class Item
    {
        public const char ParagraphMark = '\n', ImageChar = '\uFFFC';

        public Item(char ch) { Ch = ch; }

        public char Ch;
        public RunProperties Run;
        public ParagraphProperties Paragraph;
        public DocumentImageSource Image;
    }

    internal static class OpenXmlModel
    {
        public const long EmuPerPixel = 9525;

        public static Document Read(byte[] package)
        {
            var document = new Document();
            using (var word = WordprocessingDocument.Open(new MemoryStream(package), false))
            {
                var main = word.MainDocumentPart;
                document.Items.Clear();
                Load(document, main.Document.Body, main);
                var properties = main.Document.Body.Elements<SectionProperties>().LastOrDefault();
                var section = document.Sections[0];
                // Only the untyped or default header and footer of the last section are read,
                // unlike DevExpress, which also loads first-page and even-page headers and those
                // of every section.
                var header = properties?.Elements<HeaderReference>().FirstOrDefault(h => h.Type == null || h.Type.Value == HeaderFooterValues.Default);
                if (header != null)
                    section.Header = LoadPart(main, header.Id, ((HeaderPart)main.GetPartById(header.Id)).Header);
                var footer = properties?.Elements<FooterReference>().FirstOrDefault(f => f.Type == null || f.Type.Value == HeaderFooterValues.Default);
                if (footer != null)
                    section.Footer = LoadPart(main, footer.Id, ((FooterPart)main.GetPartById(footer.Id)).Footer);
            }
            return document;
        }

        private static SubDocument LoadPart(MainDocumentPart main, string id, OpenXmlElement root)
        {
            var sub = new SubDocument { PartId = id };
            Load(sub, root, main.GetPartById(id));
            return sub;
        }

        private static void Load(SubDocument sub, OpenXmlElement root, OpenXmlPart part)
        {
            var open = new Dictionary<string, Bookmark>();
            Walk(sub, root, part, open);
            if (sub.Items.Count == 0 || sub.Items.Last().Ch != Item.ParagraphMark)
                sub.Items.Add(new Item(Item.ParagraphMark));
            sub.Bookmarks.List = sub.Bookmarks.List.OrderBy(b => b.StartOffset).ToList();
        }

        private static void Walk(SubDocument sub, OpenXmlElement element, OpenXmlPart part, Dictionary<string, Bookmark> open)
        {
            foreach (var child in element.ChildElements)
            {
                if (child is Paragraph paragraph)
                {
                    Walk(sub, paragraph, part, open);
                    sub.Items.Add(new Item(Item.ParagraphMark) { Paragraph = paragraph.ParagraphProperties });
                }
                else if (child is Run run)
                {
                    foreach (var content in run.ChildElements)
                    {
                        if (content is Text text)
                            sub.Items.AddRange(text.Text.Select(c => new Item(c) { Run = run.RunProperties }));
                        else if (content is TabChar)
                            sub.Items.Add(new Item('\t') { Run = run.RunProperties });
                        else if (content is Break || content is CarriageReturn)
                            sub.Items.Add(new Item('\v') { Run = run.RunProperties });
                        else if (content is Drawing drawing && drawing.Descendants<A.Blip>().FirstOrDefault() is A.Blip blip)
                        {
                            var imagePart = part.GetPartById(blip.Embed);
                            var extent = drawing.Descendants<DW.Extent>().FirstOrDefault();
                            var stream = new MemoryStream();
                            using (var data = imagePart.GetStream())
                                data.CopyTo(stream);
                            var source = new DocumentImageSource
                            {
                                Data = stream.ToArray(),
                                ContentType = imagePart.ContentType,
                                WidthEmu = extent?.Cx ?? 0,
                                HeightEmu = extent?.Cy ?? 0
                            };
                            sub.Items.Add(new Item(Item.ImageChar) { Run = run.RunProperties, Image = source });
                        }
                    }
                }
                else if (child is BookmarkStart start)
                    open[start.Id] = new Bookmark(start.Name, sub.Items.Count, sub.Items.Count);
                else if (child is BookmarkEnd end && open.TryGetValue(end.Id, out var bookmark))
                {
                    bookmark.EndOffset = sub.Items.Count;
                    sub.Bookmarks.List.Add(bookmark);
                }
                else if (!(child is ParagraphProperties || child is SectionProperties))
                    Walk(sub, child, part, open);
            }
        }

        public static void Write(byte[] package, Document document, Stream output)
        {
            var stream = new MemoryStream();
            if (package != null)
                stream.Write(package, 0, package.Length);
            using (var word = package != null ? WordprocessingDocument.Open(stream, true) : WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                var main = word.MainDocumentPart ?? word.AddMainDocumentPart();
                if (main.Document == null)
                    main.Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new Body());
                var body = main.Document.Body;
                var properties = body.Elements<SectionProperties>().LastOrDefault();
                var ids = new BookmarkIds();
                Fill(body, document, main, ids);
                if (properties != null)
                    body.Append(properties);
                var section = document.Sections[0];
                if (section.Header?.PartId != null)
                {
                    var part = (HeaderPart)main.GetPartById(section.Header.PartId);
                    Fill(part.Header, section.Header, part, ids);
                }
                if (section.Footer?.PartId != null)
                {
                    var part = (FooterPart)main.GetPartById(section.Footer.PartId);
                    Fill(part.Footer, section.Footer, part, ids);
                }
            }
            var bytes = stream.ToArray();
            output.Write(bytes, 0, bytes.Length);
        }

        private class BookmarkIds
        {
            public int Next;
        }

        private static void Fill(OpenXmlCompositeElement root, SubDocument sub, OpenXmlPart part, BookmarkIds ids)
        {
            root.RemoveAllChildren();
            foreach (var image in part.Parts.Select(p => p.OpenXmlPart).OfType<ImagePart>().ToList())
                part.DeletePart(image);
            var ends = new Dictionary<Bookmark, string>();
            var paragraph = new List<OpenXmlElement>();
            Run run = null;
            RunProperties runSource = null;
            for (int i = 0; ; i++)
            {
                var marks = new List<OpenXmlElement>();
                foreach (var b in sub.Bookmarks.List.Where(b => b.EndOffset == i && b.StartOffset < i && ends.ContainsKey(b)))
                    marks.Add(new BookmarkEnd { Id = ends[b] });
                foreach (var b in sub.Bookmarks.List.Where(b => b.StartOffset == i))
                {
                    ends[b] = (ids.Next++).ToString();
                    marks.Add(new BookmarkStart { Id = ends[b], Name = b.Name });
                    if (b.EndOffset == i)
                        marks.Add(new BookmarkEnd { Id = ends[b] });
                }
                if (marks.Count > 0)
                {
                    run = null;
                    if (i == sub.Items.Count && paragraph.Count == 0 && root.LastChild is Paragraph last)
                        last.Append(marks);
                    else
                        paragraph.AddRange(marks);
                }
                if (i == sub.Items.Count)
                    break;
                var item = sub.Items[i];
                if (item.Ch == Item.ParagraphMark)
                {
                    var p = new Paragraph();
                    if (item.Paragraph != null)
                        p.Append(item.Paragraph.CloneNode(true));
                    p.Append(paragraph);
                    root.Append(p);
                    paragraph = new List<OpenXmlElement>();
                    run = null;
                    continue;
                }
                if (run == null || item.Image != null || runSource != item.Run)
                {
                    run = new Run();
                    runSource = item.Run;
                    if (item.Run != null)
                        run.Append(item.Run.CloneNode(true));
                    paragraph.Add(run);
                }
                if (item.Image != null)
                {
                    run.Append(NewDrawing(item.Image, part, ids.Next++));
                    run = null;
                }
                else if (item.Ch == '\t')
                    run.Append(new TabChar());
                else if (item.Ch == '\v')
                    run.Append(new Break());
                else if (run.LastChild is Text text)
                    text.Text += item.Ch;
                else
                    run.Append(new Text(item.Ch.ToString()) { Space = SpaceProcessingModeValues.Preserve });
            }
            if (paragraph.Count > 0 || !root.Elements<Paragraph>().Any())
                root.Append(new Paragraph(paragraph));
        }

        private static Drawing NewDrawing(DocumentImageSource image, OpenXmlPart part, int id)
        {
            var imagePart = part.AddNewPart<ImagePart>(image.ContentType, "rIdImg" + id);
            imagePart.FeedData(new MemoryStream(image.Data));
            var name = "Picture " + id;
            return new Drawing(new DW.Inline(
                new DW.Extent { Cx = image.WidthEmu, Cy = image.HeightEmu },
                new DW.EffectExtent { LeftEdge = 0, TopEdge = 0, RightEdge = 0, BottomEdge = 0 },
                new DW.DocProperties { Id = (uint)id + 1, Name = name },
                new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                new A.Graphic(new A.GraphicData(
                    new PIC.Picture(
                        new PIC.NonVisualPictureProperties(
                            new PIC.NonVisualDrawingProperties { Id = 0U, Name = name },
                            new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = part.GetIdOfPart(imagePart) }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(
                            new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = image.WidthEmu, Cy = image.HeightEmu }),
                            new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U });
        }
    }
}
