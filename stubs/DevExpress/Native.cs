// Stand-in for the DevExpress document API (commercial, served by no registry): only the members the DocumentWorker calls.
// A document is a list of items: characters, paragraph marks ('\n') and images; positions and ranges are offsets in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DevExpress.Office;

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum HeaderFooterType { Primary }

    [Flags]
    public enum SearchOptions { None = 0, WholeWord = 1 }

    public class DocumentPosition
    {
        private readonly int offset;

        internal DocumentPosition(int offset) { this.offset = offset; }

        public int ToInt() { return offset; }
    }

    public class DocumentRange
    {
        internal DocumentRange(int start, int end)
        {
            Start = new DocumentPosition(start);
            End = new DocumentPosition(end);
        }

        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
    }

    public class Bookmark
    {
        internal int StartOffset, EndOffset;

        internal Bookmark(string name, int start, int end)
        {
            Name = name;
            StartOffset = start;
            EndOffset = end;
        }

        public string Name { get; }

        public DocumentRange Range { get { return new DocumentRange(StartOffset, EndOffset); } }
    }

    public class BookmarkCollection
    {
        internal List<Bookmark> List = new List<Bookmark>();

        public int Count { get { return List.Count; } }

        public Bookmark this[int index] { get { return List[index]; } }

        public Bookmark Create(DocumentRange range, string name)
        {
            var bookmark = new Bookmark(name, range.Start.ToInt(), range.End.ToInt());
            List.RemoveAll(b => b.Name == name);
            List.Add(bookmark);
            // Kept in document order, as a reader of the document sees them.
            List = List.OrderBy(b => b.StartOffset).ToList();
            return bookmark;
        }
    }

    public class DocumentImageSource
    {
        internal byte[] Data;
        internal string ContentType;
        internal long WidthEmu, HeightEmu;

        public static DocumentImageSource FromFile(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            using (var image = Image.FromStream(new MemoryStream(data)))
            {
                return new DocumentImageSource
                {
                    Data = data,
                    ContentType = ImageCodecInfo.GetImageDecoders().First(c => c.FormatID == image.RawFormat.Guid).MimeType,
                    WidthEmu = image.Width * OpenXmlModel.EmuPerPixel,
                    HeightEmu = image.Height * OpenXmlModel.EmuPerPixel
                };
            }
        }
    }

    public class DocumentImage
    {
        private readonly SubDocument owner;
        private readonly Item item;
        private int lastOffset;

        internal DocumentImage(SubDocument owner, Item item)
        {
            this.owner = owner;
            this.item = item;
        }

        // Follows the image while text moves around it; a deleted image keeps its last place.
        public DocumentRange Range
        {
            get
            {
                int offset = owner.Items.IndexOf(item);
                if (offset >= 0)
                    lastOffset = offset;
                return new DocumentRange(lastOffset, lastOffset + 1);
            }
        }
    }

    public class DocumentImageCollection : IEnumerable<DocumentImage>
    {
        private readonly SubDocument owner;

        internal DocumentImageCollection(SubDocument owner) { this.owner = owner; }

        public DocumentImage Insert(DocumentPosition position, DocumentImageSource source)
        {
            var item = new Item(Item.ImageChar) { Image = source };
            owner.InsertItems(position.ToInt(), new List<Item> { item });
            return new DocumentImage(owner, item);
        }

        public IEnumerator<DocumentImage> GetEnumerator()
        {
            return owner.Items.Where(i => i.Image != null).Select(i => new DocumentImage(owner, i)).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SubDocument
    {
        internal readonly List<Item> Items = new List<Item>();
        // Relationship id of the header or footer part the content came from; null for the body.
        internal string PartId;

        internal SubDocument()
        {
            Bookmarks = new BookmarkCollection();
            Images = new DocumentImageCollection(this);
        }

        public BookmarkCollection Bookmarks { get; }

        public DocumentImageCollection Images { get; }

        public DocumentRange Range { get { return new DocumentRange(0, Items.Count); } }

        public DocumentRange InsertText(DocumentPosition position, string text)
        {
            int start = position.ToInt();
            var neighbour = start > 0 && Items[start - 1].Ch != Item.ParagraphMark ? Items[start - 1] : start < Items.Count ? Items[start] : null;
            var items = (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n')
                .Select(c => new Item(c) { Run = neighbour?.Run }).ToList();
            InsertItems(start, items);
            return new DocumentRange(start, start + items.Count);
        }

        public void Delete(DocumentRange range)
        {
            // The last paragraph mark always stays, so a document never becomes empty.
            int start = range.Start.ToInt();
            int end = Math.Max(start, Math.Min(range.End.ToInt(), Items.Count - 1));
            RemoveItems(start, end - start);
        }

        public int ReplaceAll(string searchString, string replaceString, SearchOptions options)
        {
            if (string.IsNullOrEmpty(searchString))
                return 0;
            int count = 0;
            string text = PlainText();
            int found = text.IndexOf(searchString, StringComparison.Ordinal);
            while (found >= 0)
            {
                int next = found + 1;
                bool wholeWord = !IsWordChar(text, found - 1) && !IsWordChar(text, found + searchString.Length);
                if (wholeWord || (options & SearchOptions.WholeWord) == 0)
                {
                    RemoveItems(found, searchString.Length);
                    next = InsertText(new DocumentPosition(found), replaceString).End.ToInt();
                    text = PlainText();
                    count++;
                }
                found = next > text.Length ? -1 : text.IndexOf(searchString, next, StringComparison.Ordinal);
            }
            return count;
        }

        public string GetRtfText(DocumentRange range)
        {
            return Rtf.Write(Items.Skip(range.Start.ToInt()).Take(range.End.ToInt() - range.Start.ToInt()));
        }

        internal string PlainText()
        {
            return new string(Items.Select(i => i.Ch).ToArray());
        }

        private static bool IsWordChar(string text, int index)
        {
            return index >= 0 && index < text.Length && (char.IsLetterOrDigit(text[index]) || text[index] == '_');
        }

        internal void InsertItems(int offset, List<Item> items)
        {
            Items.InsertRange(offset, items);
            foreach (var b in Bookmarks.List)
            {
                if (b.StartOffset >= offset) b.StartOffset += items.Count;
                if (b.EndOffset > offset) b.EndOffset += items.Count;
                b.EndOffset = Math.Max(b.StartOffset, b.EndOffset);
            }
        }

        internal void RemoveItems(int offset, int length)
        {
            Items.RemoveRange(offset, length);
            int end = offset + length;
            // A bookmark inside the removed range goes with it; an empty one only when exactly its place is removed.
            Bookmarks.List.RemoveAll(b => b.StartOffset >= offset && b.EndOffset <= end && (b.EndOffset > b.StartOffset || length == 0));
            Func<int, int> shift = p => p <= offset ? p : p >= end ? p - length : offset;
            foreach (var b in Bookmarks.List)
            {
                b.StartOffset = shift(b.StartOffset);
                b.EndOffset = shift(b.EndOffset);
            }
        }
    }

    public class Document : SubDocument
    {
        internal Document()
        {
            Items.Add(new Item(Item.ParagraphMark));
            Sections = new SectionCollection(this);
        }

        public SectionCollection Sections { get; }

        public void AppendRtfText(string rtfText)
        {
            InsertItems(Items.Count - 1, Rtf.Read(rtfText));
        }
    }

    public class Section
    {
        internal SubDocument Header, Footer;
        private readonly Document document;

        internal Section(Document document) { this.document = document; }

        // The stand-in's one section spans the whole body.
        public DocumentRange Range { get { return document.Range; } }

        /// <summary>
        /// The type argument is ignored here and the one stored header is returned, created on
        /// first call, unlike DevExpress, which keeps separate First, Odd, Even and Primary
        /// headers.
        /// </summary>
        public SubDocument BeginUpdateHeader(HeaderFooterType type = HeaderFooterType.Primary)
        {
            return Header ?? (Header = NewSubDocument());
        }

        public void EndUpdateHeader(SubDocument document) { }

        /// <summary>
        /// As with the header, the type argument is ignored here, unlike DevExpress.
        /// </summary>
        public SubDocument BeginUpdateFooter(HeaderFooterType type = HeaderFooterType.Primary)
        {
            return Footer ?? (Footer = NewSubDocument());
        }

        public void EndUpdateFooter(SubDocument document) { }

        private static SubDocument NewSubDocument()
        {
            var sub = new SubDocument();
            sub.Items.Add(new Item(Item.ParagraphMark));
            return sub;
        }
    }

    // The stand-in keeps one section: the document's last, which holds the primary header and footer.
    public class SectionCollection : IEnumerable<Section>
    {
        private readonly List<Section> list;

        internal SectionCollection(Document document) { list = new List<Section> { new Section(document) }; }

        public Section this[int index] { get { return list[index]; } }

        public IEnumerator<Section> GetEnumerator() { return list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
