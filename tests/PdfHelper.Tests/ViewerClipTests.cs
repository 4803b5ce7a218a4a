/*
 * Checks that PDFView4NET draws clipped and transformed content where pdftoppm does, both off
 * screen and in a PDFPageView. ClippedPage builds the page with PDF4NET and saves it, then reloads
 * it in the viewer's document to add a Code 39 barcode annotation and saves it again. Areas holds
 * one region per item, in points. At scales and shifts each region to pixels, and
 * AssertAreasAsPoppler crops it from both images and compares their dark boxes. The control test
 * waits until every region has drawn, then types into a field's editor and waits for the redraw.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Cos;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using GARSALIX.Components.PDFView4NET.Annotations;
using Xunit;
using PDFPageView = GARSALIX.Components.PDFView4NET.PDFPageView;
using PDFRenderingProgressDisplayMode = GARSALIX.Components.PDFView4NET.PDFRenderingProgressDisplayMode;
using ViewDocument = GARSALIX.Components.PDFView4NET.PDFDocument;
using ViewPoint = GARSALIX.Components.PDFView4NET.PDFPoint;
using PDFAnnotationAppearance = GARSALIX.Components.PDF4NET.Annotations.PDFAnnotationAppearance;
using PDFRubberStampAnnotation = GARSALIX.Components.PDF4NET.Annotations.PDFRubberStampAnnotation;

namespace PdfHelper.Tests
{
    /// <summary>PDFView4NET draws clipped content under Mono: field values, a check mark, a barcode annotation, a form's own clip,
    /// a turned line, image and field, a form in a stamp.</summary>
    public class ViewerClipTests : Tools
    {
        // in points from the top left: the text field, the check box, the drop-down's text (its button left out), the barcode, the form,
        // the turned line, the turned image, the stamp, the turned text field
        static readonly Rectangle[] Areas = { new Rectangle(50, 50, 200, 20), new Rectangle(300, 50, 20, 20), new Rectangle(300, 150, 100, 20),
            new Rectangle(300, 400, 120, 60), new Rectangle(50, 400, 200, 100), new Rectangle(50, 550, 200, 100), new Rectangle(330, 530, 80, 80),
            new Rectangle(450, 530, 100, 60), new Rectangle(470, 400, 20, 120) };

        /// <summary>A page of PDF4NET with the fields, a form that fills its whole box under a clip of 100 x 50 at (10, 10), a line and an image turned
        /// under clips, a stamp that draws a form moved by its /Matrix and a text field turned by 90 degrees; the viewer adds the barcode.</summary>
        string ClippedPage()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            // The first three Areas hold these fields, in this order.
            PDFField[] fields = { new PDFTextBoxField("name") { Value = "Typed value" }, new PDFCheckBoxField("agree") { Checked = true }, new PDFDropDownListField("drop") };
            for (int i = 0; i < 3; i++)
            {
                // The check box is 20 wide and the others 150. Areas[2] covers only the first 100
                // points of the drop-down, the text without its button.
                fields[i].Widgets[0].DisplayRectangle = new DisplayRectangle(Areas[i].X, Areas[i].Y, i == 1 ? 20 : 150, 20);
                page.Fields.Add(fields[i]);
            }
            var drop = (PDFDropDownListField)fields[2];
            drop.Items.Add(new PDFListItem("Red", "r"));
            drop.Items.Add(new PDFListItem("Green", "g"));
            // "r" selects the item shown as "Red".
            drop.SelectedValue = "r";
            // The form is filled black over its full 200 x 100, but its clip leaves only 100 x 50
            // visible. A viewer that ignored the clip would blacken all of Areas[4].
            var form = new PDFFormXObject { Width = 200, Height = 100 };
            var clip = new PDFPath();
            clip.Rectangle(10, 10, 100, 50);
            form.Canvas.SetClipRegion(clip);
            form.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(0, 0, 0)), 0, 0, 200, 100);
            page.Canvas.DrawFormXObject(form, 50, 400, 200, 100);
            // Saving and restoring the state keeps this clip, translation and rotation from
            // applying to the image drawn later.
            page.Canvas.SaveGraphicState();
            clip = new PDFPath();
            // The line is 300 long and turned 30 degrees about (150, 600), so it runs past this
            // 180 x 80 clip inside Areas[5] and is cut off at the clip's edges.
            clip.Rectangle(60, 560, 180, 80);
            page.Canvas.SetClipRegion(clip);
            page.Canvas.TranslateTransform(150, 600);
            page.Canvas.RotateTransform(30);
            page.Canvas.DrawLine(new PDFPen(new PDFRgbColor(0, 0, 0), 8), -150, 0, 150, 0);
            page.Canvas.RestoreGraphicState();
            // This clip is set outside any saved state, so it applies to the rest of the page
            // canvas, which here is only the image.
            clip = new PDFPath();
            // A 36 x 36 square inside Areas[6]; only this part of the 100 x 100 turned image may
            // show.
            clip.Rectangle(350, 550, 36, 36);
            page.Canvas.SetClipRegion(clip);
            using (var image = new Bitmap(8, 8))
            {
                // Solid black makes every drawn image pixel count in DarkBox.
                Graphics.FromImage(image).Clear(Color.Black);
                page.Canvas.DrawImage(image, 300, 550, 100, 100, 30);
            }
            var moved = new PDFFormXObject { Width = 50, Height = 50 };
            // Only the lower half of the 50 x 50 form is filled, so a dropped /Matrix offset
            // changes where the dark box lies.
            moved.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(0, 0, 0)), 0, 0, 50, 25);
            // [1 0 0 1 10 10] is a pure translation by (10, 10) in form space.
            var matrix = new PDFArray();
            foreach (double value in new double[] { 1, 0, 0, 1, 10, 10 })
                matrix.Add(new PDFNumber(value));
            moved.Dictionary["/Matrix"] = matrix;
            // Lies in Areas[7], (450, 530, 100, 60).
            var stamp = new PDFRubberStampAnnotation { DisplayRectangle = new DisplayRectangle(450, 530, 100, 60),
                Appearance = new PDFAnnotationAppearance { Width = 100, Height = 60 } };
            stamp.Appearance.Canvas.DrawFormXObject(moved, 0, 0, 50, 50);
            page.Annotations.Add(stamp);
            var turned = new PDFTextBoxField("turned") { Value = "Turned" };
            turned.Widgets[0].DisplayRectangle = new DisplayRectangle(470, 400, 20, 120);
            // A field 20 wide and 120 high, with its text turned to run along the long side.
            turned.Widgets[0].Rotation = PDFRotationMode.Rotate90Degrees;
            page.Fields.Add(turned);
            // made holds PDF4NET's output; pdf holds the viewer's save with the barcode added.
            string made = PathOf("made.pdf"), pdf = PathOf("clipped.pdf");
            document.Save(made);
            var view = new ViewDocument();
            view.Load(made);
            // Areas[3] starts at the same corner (300, 400) and is 120 x 60.
            view.Pages[0].Annotations.Add(new PDFBarcodeAnnotation { DisplayRectangle = new GARSALIX.Components.PDFView4NET.DisplayRectangle(300, 400, 10, 10),
                Barcode = new GARSALIX.Components.PDFView4NET.Graphics.Barcodes.PDFCode39Barcode("CODE39") });
            view.Save(pdf);
            return pdf;
        }

        static Rectangle At(Rectangle area, Point origin, double scale)
        {
            // Each value is scaled and then truncated. For example, Areas[0] at 96 / 72 becomes
            // (66, 66, 266, 26) before the origin is added.
            return new Rectangle(origin.X + (int)(area.X * scale), origin.Y + (int)(area.Y * scale), (int)(area.Width * scale), (int)(area.Height * scale));
        }

        static Rectangle Box(Bitmap image, Rectangle area)
        {
            // The box is relative to the cropped area, so two crops compare no matter where each
            // image's page starts. It is empty when the area has no dark pixel.
            return DarkBox(image.Clone(area, image.PixelFormat));
        }

        static void AssertAreasAsPoppler(Bitmap expected, Bitmap actual, Point origin, double scale)
        {
            // Poppler's image always starts at (0, 0). The viewer's image is shifted by origin,
            // and both images use the same scale.
            foreach (Rectangle area in Areas)
                AssertSameDrawing(expected.Clone(At(area, Point.Empty, scale), expected.PixelFormat), actual.Clone(At(area, origin, scale), actual.PixelFormat));
        }

        [Fact]
        public void ConvertToImageAndRender_DrawClippedContentAsPdftoppm()
        {
            string pdf = ClippedPage();
            var document = new ViewDocument();
            document.Load(pdf);
            using (Bitmap expected = Poppler(pdf, 72), image = document.Pages[0].ConvertToImage(72), drawn = new Bitmap(expected.Width, expected.Height))
            {
                drawn.SetResolution(72, 72);
                using (Graphics g = Graphics.FromImage(drawn))
                {
                    // Cleared to white, because transparent black would count as dark.
                    g.Clear(Color.White);
                    document.Pages[0].Render(g, 0, 0);
                }
                // At 72 dpi one pixel is one point, so the scale is 1 with no offset.
                AssertAreasAsPoppler(expected, image, Point.Empty, 1);
                AssertAreasAsPoppler(expected, drawn, Point.Empty, 1);
            }
        }

        // SendKeys needs an active window, which Xvfb without a window manager never has: the text goes into the field's editor
        [Fact]
        public void PageView_ShowsClippedContent_AndAValueTypedInFormFilling()
        {
            string pdf = ClippedPage();
            var document = new ViewDocument();
            var view = new PDFPageView { Dock = DockStyle.Fill, RenderingProgressDisplay = PDFRenderingProgressDisplayMode.None };  // no bar over the barcode
            using (var form = new Form { Width = 900, Height = 1100 })
            using (Bitmap expected = Poppler(pdf, 96))
            {
                form.Controls.Add(view);
                view.Document = document;
                document.Load(pdf);
                form.Show();
                // The PDF point (0, 792) is the top left of the page in bottom-up PDF coordinates.
                // It becomes the offset of the Areas in the captured view.
                Point origin = view.ConvertPDFPointToScreenPoint(0, new ViewPoint(0, 792));
                // 96 / 72 scales points to the pixels of the 96 dpi Poppler image.
                Rectangle field = At(Areas[0], origin, 96 / 72.0);
                Bitmap image = null;
                // Pumps messages until a capture exists and every area has dark pixels, so the
                // comparison never runs on a partly drawn page.
                ViewerControlsTests.Pump(() => (image = ViewerControlsTests.Capture(view)) != null && Areas.All(area => !Box(image, At(area, origin, 96 / 72.0)).IsEmpty));
                AssertAreasAsPoppler(expected, image, origin, 96 / 72.0);

                view.ActivateFieldWidget(document.Form.Fields["name"].Widgets[0]);
                // Activating the widget makes the editor the view's first child control.
                view.Controls[0].Text = "Hi";
                view.Focus();  // leaving the editor commits the value
                Assert.Equal("Hi", document.Form.Fields["name"].Value);
                // The width of "Typed value" in the last capture, to compare with after the edit.
                int width = Box(image, field).Width;
                // Waits until the field's dark box is less than half that width, meaning the new
                // value has been drawn.
                ViewerControlsTests.Pump(() => Box(image = ViewerControlsTests.Capture(view), field).Width < width / 2);
                // A lower bound of 1 keeps a blank field from passing.
                Assert.InRange(Box(image, field).Width, 1, width / 2);  // "Hi" drawn where "Typed value" stood
            }
        }
    }
}
