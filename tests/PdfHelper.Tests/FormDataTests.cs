/*
 * Checks that PDF4NET moves form field values through FDF, XFDF, XML and XFA data without loss.
 * FormPdf writes a small PDF whose fields all sit under form1[0].sub[0], and every test but one
 * opens fresh copies of it. Values are exported to files under PathOf, imported into a second copy
 * or back into the same document, and usually saved and reopened before the asserts. Other tests
 * check how rejected values are reported, how FDF flag masks change only the bits they name, and
 * that neither PDF4NET nor PDFView4NET closes a stream the caller passes in.
 */
using System;
using System.IO;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Forms.XFA;
using Xunit;

namespace PdfHelper.Tests
{
    public class FormDataTests : Tools
    {
        /// <summary>
        /// The template binds the mail field through dataRef to $record.contact.mail, so its value
        /// sits under form1/contact rather than form1/sub. The data starts as name Old, agree 0,
        /// color Red and mail a@b.
        /// </summary>
        private const string Xdp = "<xdp:xdp xmlns:xdp=\"http://ns.adobe.com/xdp/\"><template xmlns=\"http://www.xfa.org/schema/xfa-template/2.8/\">" +
            "<subform name=\"form1\"><pageSet><pageArea name=\"Page1\"><contentArea w=\"8.5in\" h=\"11in\"/></pageArea></pageSet><subform name=\"sub\">" +
            "<field name=\"name\" x=\"1in\" y=\"1in\" w=\"3in\" h=\"0.3in\"><ui><textEdit/></ui></field>" +
            "<field name=\"agree\" x=\"1in\" y=\"2in\" w=\"0.3in\" h=\"0.3in\"><ui><checkButton/></ui><items><integer>1</integer><integer>0</integer></items></field>" +
            "<field name=\"color\" x=\"1in\" y=\"3in\" w=\"1in\" h=\"0.3in\"><ui><choiceList/></ui><items><text>Red</text><text>Green</text></items></field>" +
            "<field name=\"mail\" x=\"1in\" y=\"4in\" w=\"3in\" h=\"0.3in\"><ui><textEdit/></ui><bind match=\"dataRef\" ref=\"$record.contact.mail\"/></field></subform></subform></template>" +
            "<xfa:datasets xmlns:xfa=\"http://www.xfa.org/schema/xfa-data/1.0/\"><xfa:data><form1><sub><name>Old</name><agree>0</agree><color>Red</color></sub><contact><mail>a@b</mail></contact></form1></xfa:data></xfa:datasets></xdp:xdp>";

        /// <summary>A page with the nested fields form1[0].sub[0].{name[0], agree[0], color[0], pick, mail[0]}, and the XFA packets above;
        /// without xfa: no /XFA. The radio group's states are names with a space in them.</summary>
        private string FormPdf(string name, bool xfa)
        {
            // Each widget points /P at page object 3, and both appearance states reuse the empty
            // form XObject 13; {0} is filled with the name of the on state.
            string widget = " /Type /Annot /Subtype /Widget /P 3 0 R /DA (/Helv 10 Tf 0 g)", states = " /AS /Off /AP << /N << /{0} 13 0 R /Off 13 0 R >> >>";
            // Object N is element N-1, as the references show (the catalog points to 2 0 R, the
            // Pages object). /Ff 131072 is the choice field's Combo bit. 49152 is Radio (32768)
            // plus NoToggleToOff (16384). The states opt#200 and opt#201 use the PDF name escape
            // #20 for a space, so they read as "opt 0" and "opt 1". The pick field is a parent
            // with two widget kids and is not itself on the page's /Annots.
            string[] objects = {
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] /XFA 7 0 R >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Annots [6 0 R 8 0 R 9 0 R 11 0 R 12 0 R 14 0 R] >>",
                "<< /T (form1[0]) /Kids [5 0 R] >>",
                "<< /T (sub[0]) /Parent 4 0 R /Kids [6 0 R 8 0 R 9 0 R 10 0 R 14 0 R] >>",
                "<< /T (name[0]) /FT /Tx /V (Old) /Parent 5 0 R /Rect [72 691 288 713]" + widget + " >>",
                "<< /Length " + Xdp.Length + " >>\nstream\n" + Xdp + "\nendstream",
                "<< /T (agree[0]) /FT /Btn /V /Off /Parent 5 0 R /Rect [72 619 94 641]" + widget + string.Format(states, "1") + " >>",
                "<< /T (color[0]) /FT /Ch /Ff 131072 /Opt [(Red) (Green)] /V (Red) /Parent 5 0 R /Rect [72 547 144 569]" + widget + " >>",
                "<< /T (pick) /FT /Btn /Ff 49152 /V /Off /Parent 5 0 R /Kids [11 0 R 12 0 R] >>",
                "<< /Parent 10 0 R /Rect [300 619 320 639]" + widget + string.Format(states, "opt#200") + " >>",
                "<< /Parent 10 0 R /Rect [340 619 360 639]" + widget + string.Format(states, "opt#201") + " >>",
                "<< /Length 0 /BBox [0 0 20 20] /Subtype /Form >>\nstream\n\nendstream",
                "<< /T (mail[0]) /FT /Tx /Parent 5 0 R /Rect [72 475 288 497]" + widget + " >>" };
            // Only the catalog's reference is removed. Object 7 stays in the list, so every object
            // keeps its number.
            return HandPdf(name, xfa ? objects : Array.ConvertAll(objects, o => o.Replace(" /XFA 7 0 R", "")));
        }

        /// <summary>
        /// Returning the path lets callers open a new PDFDocument from disk, so the asserts see
        /// what was written, not the objects still in memory.
        /// </summary>
        private string Saved(PDFDocument document, string name)
        {
            document.Save(PathOf(name));
            return PathOf(name);
        }

        // The values of nested fields go out as FDF, XFDF and XML, the readers load them, and
        // another copy of the form takes them in and keeps them through a save
        [Fact]
        public void FormData_FdfXfdfXml_CarryValuesOver()
        {
            var source = new PDFDocument(FormPdf("source.pdf", false));
            PDFFieldCollection fields = source.Form.Fields;
            // The value mixes non-ASCII characters with parentheses, which PDF string syntax uses
            // as delimiters, so every format has to escape or encode it.
            fields["form1[0].sub[0].name[0]"].Value = "T\u00e9 (x) \u20ac";
            ((PDFCheckBoxField)fields["form1[0].sub[0].agree[0]"]).Checked = true;
            ((PDFListField)fields["form1[0].sub[0].color[0]"]).SelectedValue = "Green";
            ((PDFRadioButtonListField)fields["form1[0].sub[0].pick"]).SelectedValue = "opt 1";
            // The source is exported once per format, and each format is imported into its own new
            // target, so a failure in one format cannot hide in another's file.
            foreach (PDFFormDataFormat format in new[] { PDFFormDataFormat.FDF, PDFFormDataFormat.XFDF, PDFFormDataFormat.XML })
            {
                string data = PathOf("data." + format);
                source.Form.ExportData(data, format, PDFExportDataOptions.FormData, "source.pdf");
                // FDF and XFDF are also parsed back with their own readers, which list the fields
                // by their full dotted names. XML is checked only through the import below.
                if (format == PDFFormDataFormat.FDF)
                    Assert.Contains(FDFFile.FromFile(data).Fields, f => f.Name == "form1[0].sub[0].color[0]" && f.Value == "Green");
                if (format == PDFFormDataFormat.XFDF)
                    Assert.Contains(XFDFFile.FromFile(data).Fields, f => f.Name == "form1[0].sub[0].color[0]" && f.Value == "Green");

                var target = new PDFDocument(FormPdf("target.pdf", false));
                // With the third argument true, rejected values come back as errors instead of
                // being thrown. Null here means no value was rejected.
                Assert.Null(target.Form.ImportData(data, format, true));
                fields = new PDFDocument(Saved(target, "filled.pdf")).Form.Fields;
                Assert.Equal("T\u00e9 (x) \u20ac", fields["form1[0].sub[0].name[0]"].Value);
                // The message carries the format, so a failing run shows which of the three lost
                // the check box.
                Assert.True(((PDFCheckBoxField)fields["form1[0].sub[0].agree[0]"]).Checked, format + " check box");
                Assert.Equal("Green", ((PDFListField)fields["form1[0].sub[0].color[0]"]).SelectedValue);
                Assert.Equal("opt 1", ((PDFRadioButtonListField)fields["form1[0].sub[0].pick"]).SelectedValue);
            }
        }

        // a value a field rejects: reported with the others still imported, or thrown; XML with another root is refused
        [Fact]
        public void ImportData_ReportsRejectedValues()
        {
            // XFDF nests one field element per part of the name. pick gets "nothing", which
            // matches neither of its states, and name gets New.
            string xfdf = PathOf("bad.xfdf");
            File.WriteAllText(xfdf, "<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><fields><field name=\"form1[0]\"><field name=\"sub[0]\">" +
                "<field name=\"pick\"><value>nothing</value></field><field name=\"name[0]\"><value>New</value></field></field></field></fields></xfdf>");
            var document = new PDFDocument(FormPdf("form.pdf", false));
            // Collecting errors lets the import go on: the one error names pick and holds an
            // ArgumentOutOfRangeException, and name still receives New.
            PDFFieldImportError[] errors = document.Form.ImportData(xfdf, PDFFormDataFormat.XFDF, true);
            Assert.Equal("form1[0].sub[0].pick", Assert.Single(errors).Field.Name);
            Assert.IsType<ArgumentOutOfRangeException>(errors[0].Exception);
            Assert.Equal("New", document.Form.Fields["form1[0].sub[0].name[0]"].Value);
            // Without the collecting argument, the same rejected value is thrown instead.
            Assert.Throws<ArgumentOutOfRangeException>(() => document.Form.ImportData(xfdf, PDFFormDataFormat.XFDF));
            // XML whose root is not the form's own (form1 here) is refused as a whole.
            File.WriteAllText(xfdf, "<data/>");
            Assert.Throws<ArgumentException>(() => document.Form.ImportData(xfdf, PDFFormDataFormat.XML));
        }

        // an FDF's /SetFf and /ClrFf turn on or off only the flags they name
        [Theory]
        [InlineData("/SetFf 8388608", true, false)]
        [InlineData("/ClrFf 4096", false, true)]
        public void ImportData_FdfSetAndClearFlags_ChangeOnlyTheNamedFlags(string entry, bool multiline, bool scroll)
        {
            var document = new PDFDocument(FormPdf("form.pdf", false));
            var name = (PDFTextBoxField)document.Form.Fields["form1[0].sub[0].name[0]"];
            // Multiline starts on, and CheckSpelling off sets DoNotSpellCheck. This gives each
            // case one flag to change and one to keep.
            name.Multiline = true;
            name.CheckSpelling = false;
            string fdf = PathOf("flags.fdf");
            // 8388608 is bit 24, DoNotScroll, and 4096 is bit 13, Multiline. So SetFf turns
            // ScrollLongText off and leaves Multiline on, and ClrFf turns Multiline off and leaves
            // scrolling on. The same mask goes to the radio group, where neither bit touches
            // NoToggleToOff.
            File.WriteAllText(fdf, "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [<< /T (form1[0].sub[0].name[0]) /V (New) " + entry + " >> << /T (form1[0].sub[0].pick) " +
                entry + " >>] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");
            document.Form.ImportData(fdf, PDFFormDataFormat.FDF);
            Assert.Equal(multiline, name.Multiline);
            Assert.Equal(scroll, name.ScrollLongText);
            // Password and DoNotSpellCheck are not in either mask, so both must keep their values.
            Assert.False(name.Password);
            Assert.False(name.CheckSpelling);
            Assert.True(((PDFRadioButtonListField)document.Form.Fields["form1[0].sub[0].pick"]).NoToggleToOff);
        }

        // FDF flags: a field whose entry names none keeps its flags, /SetFf sets and /ClrFf clears only the
        // flags its mask names
        [Theory]
        [InlineData("", true, false)]
        [InlineData("/SetFf 2", true, true)]
        [InlineData("/ClrFf 1", false, false)]
        public void FdfImport_ChangesOnlyTheFlagsTheDataNames(string mask, bool readOnly, bool required)
        {
            // Unlike the other tests, the fields are built in code, so their starting flags are
            // exactly the ones set here.
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            var text = new PDFTextBoxField("text") { ReadOnly = true };
            var drop = new PDFDropDownListField("drop") { Edit = true, Sort = true };
            var list = new PDFListBoxField("list") { Sort = true };
            foreach (PDFField field in new PDFField[] { text, drop, list })
                page.Fields.Add(field);
            // The item gives the list's FDF value (a) an entry to match.
            list.Items.Add(new PDFListItem("A", "a"));
            string fdf = PathOf("flags.fdf");
            // An empty mask leaves ReadOnly on. /SetFf 2 sets bit 2, Required, giving true, true.
            // /ClrFf 1 clears bit 1, ReadOnly, giving false, false. NoExport (bit 3) stays off in
            // every case.
            File.WriteAllText(fdf, "%FDF-1.2\n1 0 obj\n<< /FDF << /Fields [<< /T (text) /V (x) " + mask + " >> << /T (drop) /V (y) " + mask +
                " >> << /T (list) /V (a) " + mask + " >>] >> >>\nendobj\ntrailer\n<< /Root 1 0 R >>\n%%EOF\n");

            document.Form.ImportData(fdf, PDFFormDataFormat.FDF);
            Assert.Equal(new[] { readOnly, required, false }, new[] { text.ReadOnly, text.Required, text.NoExport });
            // Edit, Sort and the list's Sort are higher bits that neither mask 1 nor mask 2
            // covers.
            Assert.True(drop.Edit && drop.Sort && list.Sort, "list flags the mask does not name");
        }

        // XFDF read from a stream of the caller's, in both products: the stream stays open
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void XfdfImport_FromAStream_LeavesItOpen(bool viewer)
        {
            string form = FormPdf("form.pdf", false);
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<xfdf xmlns=\"http://ns.adobe.com/xfdf/\"><fields><field name=\"form1[0]\"><field name=\"sub[0]\">" +
                "<field name=\"name[0]\"><value>New</value></field></field></field></fields></xfdf>")))
            {
                if (viewer)
                {
                    var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
                    document.Load(form);
                    document.Form.ImportData(stream, GARSALIX.Components.PDFView4NET.Forms.PDFFormDataFormat.XFDF);
                }
                else
                    new PDFDocument(form).Form.ImportData(stream, PDFFormDataFormat.XFDF);
                // A disposed MemoryStream reports CanRead false, so this fails if either importer
                // closed or disposed the stream.
                Assert.True(stream.CanRead, "the caller's stream was closed");
            }
        }

        // XFA: the data sets and XDP go out and come back into the fields on both sides, survive a save,
        // follow an AcroForm edit, and XDPPackage carries the document
        [Fact]
        public void XfaForm_DataAndXdpPackage()
        {
            var document = new PDFDocument(FormPdf("xfa.pdf", true));
            // Three separate outputs are written: the datasets packet alone, XDP form data, and
            // the whole document packed as XDP.
            string datasets = PathOf("data.xml"), xdp = PathOf("data.xdp"), package = PathOf("form.xdp");
            document.XFAForm.ExportData(datasets, XFADataFormat.XmlDatasets, PDFExportDataOptions.FormData);
            document.XFAForm.ExportData(xdp, XFADataFormat.XDP, PDFExportDataOptions.FormData);
            // Old comes from the datasets built into the fixture, not from the AcroForm value.
            Assert.Contains("<name>Old</name>", File.ReadAllText(xdp));
            Assert.Contains("<mail>a@b</mail>", File.ReadAllText(datasets)); // read through its bind, $record.contact.mail
            // The datasets file gets New, a checked agree, Green and a contact/mail of Bound.
            // Bound must then reach the mail field through its binding.
            File.WriteAllText(datasets, File.ReadAllText(datasets).Replace("Old", "New").Replace("<agree>0", "<agree>1").Replace("Red<", "Green<")
                .Replace("</form1>", "<contact><mail>Bound</mail></contact></form1>"));
            // The XDP file is changed in a different way and kept for the import at the end. It
            // sets name Xdp and mail X@b but leaves agree at 0.
            File.WriteAllText(xdp, File.ReadAllText(xdp).Replace("Old", "Xdp").Replace("</form1>", "<contact><mail>X@b</mail></contact></form1>"));

            // The datasets are imported and the document is saved and reopened, so the asserts
            // read values written into the AcroForm fields.
            document.XFAForm.ImportData(datasets, XFADataFormat.XmlDatasets);
            var reloaded = new PDFDocument(Saved(document, "saved.pdf"));
            PDFFieldCollection fields = reloaded.Form.Fields;
            Assert.Equal("New", fields["form1[0].sub[0].name[0]"].Value);
            Assert.True(((PDFCheckBoxField)fields["form1[0].sub[0].agree[0]"]).Checked);
            Assert.Equal("Green", ((PDFListField)fields["form1[0].sub[0].color[0]"]).SelectedValue);
            Assert.Equal("Bound", fields["form1[0].sub[0].mail[0]"].Value);

            // A plain AcroForm edit must appear in the next XFA export, with no separate call to
            // sync the two.
            fields["form1[0].sub[0].name[0]"].Value = "Acro";
            reloaded.XFAForm.ExportData(datasets, XFADataFormat.XmlDatasets, PDFExportDataOptions.FormData);
            Assert.Contains("<name>Acro</name>", File.ReadAllText(datasets));
            // The unchanged agree of 0 in the XDP file unchecks the box that the datasets import
            // had checked, which the assert at the end confirms.
            reloaded.XFAForm.ImportData(xdp, XFADataFormat.XDP);
            XDPPackage.SaveDocument(package, reloaded);
            fields = XDPPackage.LoadDocument(package).Form.Fields;
            Assert.Equal("Xdp", fields["form1[0].sub[0].name[0]"].Value);
            Assert.False(((PDFCheckBoxField)fields["form1[0].sub[0].agree[0]"]).Checked);
            Assert.Equal("X@b", fields["form1[0].sub[0].mail[0]"].Value);
        }
    }
}
