/*
 * Tests two things on PDFView4NET's document. First, a Ghostscript file is loaded, given the
 * password "pw", and saved; pdfinfo, pdftotext and the viewer must all open it, and its Producer
 * must survive. Second, pdfmarks put a bookmark and a named destination on page 2, and both must
 * resolve to the same page object.
 */
using System.IO;
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Actions;
using Xunit;

namespace PdfHelper.Tests
{
    /// <summary>PDFView4NET's document: an encrypted save of a file with /Info, and the pages of named destinations.</summary>
    public class ViewerSaveAndDestinationsTests : Tools
    {
        static readonly byte[] Pw = System.Text.Encoding.ASCII.GetBytes("pw");

        [Fact]
        public void EncryptedSave_OfAFileWithInfo_OpensWithItsPassword()
        {
            string saved = PathOf("secured.pdf");
            var document = new PDFDocument();
            document.Load(GhostscriptPdf("info.pdf", null, "Secured text"));
            // Pw serves as both the user and the owner password.
            document.SecurityManager = new PDFSecurityManager { UserPassword = Pw, OwnerPassword = Pw };
            document.Save(saved);
            string info = Info(saved, "-upw pw");
            Assert.Matches(@"Encrypted:\s+yes", info);
            // The Producer comes from Ghostscript's /Info and can only be read after the save if
            // /Info was encrypted along with the rest.
            Assert.Matches(@"Producer:\s+GPL Ghostscript", info);
            Assert.Contains("Secured text", Text(saved, "pw"));
            var loaded = new PDFDocument();
            loaded.Load(saved, Pw);
            Assert.Contains("Secured text", loaded.Pages[0].ExtractText());
        }

        [Fact]
        public void NamedDestinations_ResolveTheirPages_AsBookmarksDo()
        {
            string ps = PathOf("dests.ps"), pdf = PathOf("dests.pdf");
            // The two showpage operators make two pages, so page 2 is Pages[1].
            File.WriteAllText(ps, "%!PS\n[ /Title (Second) /Page 2 /OUT pdfmark\n[ /Dest /second /Page 2 /View [/XYZ null null null] /DEST pdfmark\n" +
                "showpage showpage\n");
            Run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=pdfwrite -sOutputFile=\"" + pdf + "\" \"" + ps + "\"");
            var document = new PDFDocument();
            document.Load(pdf);
            var bookmarkPage = ((PDFGoToAction)document.Bookmarks[0].Action).Destination.Page;
            var destination = (PDFPageDestination)Assert.Single(document.GetNamedDestinations()).Destination;
            Assert.Same(document.Pages[1], bookmarkPage);
            // Assert.Same requires the same page instance, not merely an equal page.
            Assert.Same(document.Pages[1], destination.Page);
        }
    }
}
