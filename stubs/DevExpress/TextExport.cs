// Stand-in for the DevExpress RTF, HTML and PDF exporters (commercial, served by no registry): the document's text and
// images as a small RTF (paragraphs, tabs, line breaks, PNG and JPEG pictures), as HTML paragraphs, and as a PDF written
// with PdfPig's document builder in Helvetica (header, body, then footer; PNG and JPEG images included).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DevExpress.XtraRichEdit.API.Native;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace DevExpress.Office
{
    internal static class Rtf
    {
        public static string Write(IEnumerable<Item> items)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi ");
            foreach (var item in items)
            {
                if (item.Image != null)
                {
                    var blip = item.Image.ContentType == "image/png" ? "pngblip" : item.Image.ContentType == "image/jpeg" ? "jpegblip" : null;
                    if (blip != null)
                        rtf.AppendFormat(@"{{\pict\{0}\picw{1}\pich{2} {3}}}", blip, item.Image.WidthEmu / OpenXmlModel.EmuPerPixel,
                            item.Image.HeightEmu / OpenXmlModel.EmuPerPixel, BitConverter.ToString(item.Image.Data).Replace("-", ""));
                }
                else if (item.Ch == Item.ParagraphMark) rtf.Append(@"\par ");
                else if (item.Ch == '\t') rtf.Append(@"\tab ");
                else if (item.Ch == '\v') rtf.Append(@"\line ");
                else if (item.Ch == '\\' || item.Ch == '{' || item.Ch == '}') rtf.Append('\\').Append(item.Ch);
                else if (item.Ch > 127) rtf.Append(@"\u").Append((short)item.Ch).Append('?');
                else rtf.Append(item.Ch);
            }
            return rtf.Append('}').ToString();
        }

        // Reads what Write produces; other control words are skipped.
        public static List<Item> Read(string rtf)
        {
            var items = new List<Item>();
            var groups = new Stack<DocumentImageSource>();
            DocumentImageSource picture = null;
            var hex = new StringBuilder();
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{')
                    groups.Push(picture);
                else if (c == '}')
                {
                    if (picture != null && groups.Count > 0 && groups.Peek() == null)
                    {
                        picture.Data = Enumerable.Range(0, hex.Length / 2).Select(k => Convert.ToByte(hex.ToString(k * 2, 2), 16)).ToArray();
                        items.Add(new Item(Item.ImageChar) { Image = picture });
                        hex.Clear();
                    }
                    picture = groups.Count > 0 ? groups.Pop() : null;
                }
                else if (c == '\\' && i + 1 < rtf.Length && "\\{}".IndexOf(rtf[i + 1]) >= 0)
                    items.Add(new Item(rtf[++i]));
                else if (c == '\\')
                {
                    int start = ++i;
                    while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                    string word = rtf.Substring(start, i - start);
                    int numberStart = i;
                    while (i < rtf.Length && (char.IsDigit(rtf[i]) || (rtf[i] == '-' && i == numberStart))) i++;
                    int number = i > numberStart ? int.Parse(rtf.Substring(numberStart, i - numberStart), CultureInfo.InvariantCulture) : 0;
                    if (i >= rtf.Length || rtf[i] != ' ') i--;
                    switch (word)
                    {
                        case "par": items.Add(new Item(Item.ParagraphMark)); break;
                        case "tab": items.Add(new Item('\t')); break;
                        case "line": items.Add(new Item('\v')); break;
                        case "u": items.Add(new Item((char)(short)number)); i++; break;
                        case "pict": picture = new DocumentImageSource(); break;
                        case "pngblip": picture.ContentType = "image/png"; break;
                        case "jpegblip": picture.ContentType = "image/jpeg"; break;
                        case "picw": picture.WidthEmu = number * OpenXmlModel.EmuPerPixel; break;
                        case "pich": picture.HeightEmu = number * OpenXmlModel.EmuPerPixel; break;
                    }
                }
                else if (picture != null)
                {
                    if (Uri.IsHexDigit(c)) hex.Append(c);
                }
                else if (c != '\r' && c != '\n')
                    items.Add(new Item(c));
            }
            return items;
        }
    }

    internal static class TextExport
    {
        private static IEnumerable<List<Item>> Paragraphs(SubDocument sub)
        {
            var paragraph = new List<Item>();
            foreach (var item in sub.Items)
            {
                if (item.Ch == Item.ParagraphMark)
                {
                    yield return paragraph;
                    paragraph = new List<Item>();
                }
                else
                    paragraph.Add(item);
            }
        }

        public static void WriteHtml(Document document, bool embedImages, Stream stream)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"></head>\n<body>\n");
            foreach (var paragraph in Paragraphs(document))
            {
                html.Append("<p>");
                foreach (var item in paragraph)
                {
                    if (item.Image != null && embedImages)
                        html.AppendFormat("<img src=\"data:{0};base64,{1}\" width=\"{2}\" height=\"{3}\">", item.Image.ContentType,
                            Convert.ToBase64String(item.Image.Data), item.Image.WidthEmu / OpenXmlModel.EmuPerPixel, item.Image.HeightEmu / OpenXmlModel.EmuPerPixel);
                    else if (item.Ch == '\v')
                        html.Append("<br>");
                    else if (item.Image == null)
                        html.Append(WebUtility.HtmlEncode(item.Ch.ToString()));
                }
                html.Append("</p>\n");
            }
            var bytes = new UTF8Encoding(false).GetBytes(html.Append("</body>\n</html>\n").ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        public static void WritePdf(Document document, string title, Stream stream)
        {
            const double margin = 50, fontSize = 11, lineHeight = 14;
            var builder = new PdfDocumentBuilder();
            builder.DocumentInformation.Title = title;
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            PdfPageBuilder page = null;
            double y = 0;
            Action<double> room = height =>
            {
                if (page == null || y - height < margin)
                {
                    page = builder.AddPage(PageSize.A4);
                    y = page.PageSize.Height - margin;
                }
                y -= height;
            };
            var section = document.Sections[0];
            // The header and footer print once, before and after the body, whereas DevExpress
            // repeats them on every page.
            var parts = new[] { section.BeginUpdateHeader(), document, section.BeginUpdateFooter() };
            foreach (var paragraph in parts.SelectMany(Paragraphs))
            {
                var line = new StringBuilder();
                Action flush = () =>
                {
                    room(lineHeight);
                    page.AddText(line.ToString(), fontSize, new PdfPoint(margin, y), font);
                    line.Clear();
                };
                foreach (var item in paragraph)
                {
                    if (item.Image != null)
                    {
                        if (line.Length > 0) flush();
                        double width = item.Image.WidthEmu / 12700.0, height = item.Image.HeightEmu / 12700.0;
                        room(height);
                        var place = new PdfRectangle(margin, y, margin + width, y + height);
                        if (item.Image.ContentType == "image/png") page.AddPng(item.Image.Data, place);
                        else if (item.Image.ContentType == "image/jpeg") page.AddJpeg(item.Image.Data, place);
                    }
                    else if (item.Ch == '\v' || (item.Ch == ' ' && line.Length >= 90))
                        flush();
                    else
                        line.Append(item.Ch == '\t' ? ' ' : (item.Ch >= 32 && item.Ch < 127) || (item.Ch >= 160 && item.Ch <= 255) ? item.Ch : '?');
                }
                flush();
            }
            if (page == null)
                builder.AddPage(PageSize.A4);
            var bytes = builder.Build();
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
