/*
 * Checks that a signature field added to a loaded PDF, with a certificate and reason on its
 * signature, comes out signed when the document is saved. The saved file is loaded again to read
 * the reason back. The file and the certificate are then passed to an inherited signature check.
 */
using GARSALIX.Components.PDFView4NET;
using GARSALIX.Components.PDFView4NET.Forms;
using Xunit;

namespace PdfHelper.Tests
{
    /// <summary>PDFView4NET's document: a signature field signed on save.</summary>
    public class ViewerSignatureTests : Tools
    {
        [Fact]
        public void SignatureField_IsSignedOnSave_ByteRangeAndContentsVerifyWithSignedCms()
        {
            string signed = PathOf("signed.pdf");
            var certificate = SigningCertificate();

            var document = new PDFDocument();
            document.Load(GhostscriptPdf("plain.pdf", null, "To sign"));
            var field = new PDFSignatureField("sig");
            document.Pages[0].Fields.Add(field);
            field.Widgets[0].DisplayRectangle = new DisplayRectangle(300, 250, 150, 40);
            field.Signature = new PDFDigitalSignature { Certificate = certificate, Reason = "Approval" };
            // No sign call comes before the save, so whatever signature the check below finds
            // comes from the save itself.
            document.Save(signed);

            var loaded = new PDFDocument();
            loaded.Load(signed);
            Assert.Equal("Approval", Assert.IsType<PDFSignatureField>(loaded.Form.Fields["sig"]).Signature.Reason);
            AssertSignatureVerifies(signed, certificate);
        }
    }
}
