/*
 * Tests of PDF4NET forms and annotations. Each test builds a page of fields or annotations, saves
 * it and reloads the file to check that values survive. It renders the file with Poppler at 72
 * dpi, where a pixel is a point, and samples colours or word boxes at coordinates taken from the
 * rectangles the test placed. The list test also opens the saved file in PDFView4NET's document to
 * hold its selection to the same rules.
 */
using System;
using System.Drawing;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Actions;
using GARSALIX.Components.PDF4NET.Annotations;
using GARSALIX.Components.PDF4NET.Forms;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDF4NET.Graphics.Shapes;
using Xunit;
using ViewDocument = GARSALIX.Components.PDFView4NET.PDFDocument;
using ViewListBoxField = GARSALIX.Components.PDFView4NET.Forms.PDFListBoxField;

namespace PdfHelper.Tests
{
    public class FormsAndAnnotationsTests : Tools
    {
        /// <summary>
        /// Sets the rectangle of the field's first widget, adds the field to the page and hands it
        /// back with its own type, so the caller can set its value in the same expression. The
        /// radio list is not placed this way: each of its items is a widget of its own.
        /// </summary>
        private static T Place<T>(T field, PDFPage page, double x, double y, double w, double h) where T : PDFField
        {
            field.Widgets[0].DisplayRectangle = new DisplayRectangle(x, y, w, h);
            page.Fields.Add(field);
            return field;
        }

        // Every field kind, values back after a reload, appearances upright, flattening
        [Fact]
        public void FormFields_AllKinds_ReloadRenderAndFlatten()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            Place(new PDFTextBoxField("name"), page, 50, 50, 200, 20).Value = "Typed value";
            Place(new PDFCheckBoxField("agree"), page, 300, 50, 20, 20).Checked = true;
            var list = Place(new PDFListBoxField("list"), page, 50, 150, 150, 60);
            list.Items.Add(new PDFListItem("Apple", "a"));
            list.Items.Add(new PDFListItem("Banana", "b"));
            list.SelectedIndex = 1;
            var drop = Place(new PDFDropDownListField("drop"), page, 300, 150, 150, 20);
            drop.Items.Add(new PDFListItem("Red", "r"));
            drop.Items.Add(new PDFListItem("Green", "g"));
            drop.SelectedValue = "g";
            var radio = new PDFRadioButtonListField("radio");
            // Each radio item is a widget with its own export value and rectangle, 40 points
            // apart; selecting index 1 chooses "opt1", the value expected after the reload.
            for (int i = 0; i < 2; i++)
                radio.Widgets.Add(new PDFRadioButtonItem { ExportValue = "opt" + i, DisplayRectangle = new DisplayRectangle(300 + 40 * i, 100, 20, 20) });
            page.Fields.Add(radio);
            radio.SelectedIndex = 1;
            var push = Place(new PDFPushButtonField("push"), page, 50, 250, 100, 30);
            ((PDFPushButtonWidget)push.Widgets[0]).Caption = "Press";
            Place(new PDFSignatureField("sig"), page, 300, 250, 150, 40);
            string file = PathOf("form.pdf"), flat = PathOf("flat.pdf");
            document.Save(file);

            // Read back from the saved file, so the values checked here come from the PDF and not
            // from the objects built above.
            var loaded = new PDFDocument(file);
            PDFFieldCollection fields = loaded.Form.Fields;
            Assert.Equal("Typed value", fields["name"].Value);
            Assert.True(((PDFCheckBoxField)fields["agree"]).Checked);
            // The list was selected by index 1; its export value "b" is checked, not the shown
            // text "Banana".
            Assert.Equal("b", ((PDFListBoxField)fields["list"]).SelectedValue);
            Assert.Equal("g", ((PDFDropDownListField)fields["drop"]).SelectedValue);
            Assert.Equal("opt1", ((PDFRadioButtonListField)fields["radio"]).SelectedValue);
            Assert.Equal("Press", ((PDFPushButtonField)fields["push"]).Caption);
            Assert.IsType<PDFSignatureField>(fields["sig"]);
            // The shell sends pdftoppm's standard output to /dev/null and its error stream to the
            // captured text, so an empty string means pdftoppm printed no warning or error; 10 dpi
            // keeps the render small.
            Assert.Equal("", Run("sh", "-c \"pdftoppm -r 10 '" + file + "' 2>&1 >/dev/null\"")); // no syntax errors
            using (Bitmap image = Poppler(file, 72))
            {
                // Point 150,200 lies inside the list box at 50,150 of 150 by 60.
                AssertColor(image, 150, 200, 255, 255, 255); // list box inside: not filled black
                // Centre of the second radio item's 20-point box at 340,100, which was selected.
                AssertColor(image, 350, 110, 0, 0, 0);       // the dot of the selected radio item
                AssertColor(image, 310, 110, 255, 255, 255); // the other item
            }
            // The code uses [1] as a word's top and [3] as its bottom: "Apple" above "Banana", and
            // "Banana" above the list's bottom edge at 210.
            double[] apple = WordBox(file, "Apple"), banana = WordBox(file, "Banana");
            Assert.True(apple[1] < banana[1] && banana[1] < 210, "list rows upright, top down");
            // The drop-down spans 150 to 170, so its shown value "Green" must end above its bottom
            // edge.
            Assert.True(WordBox(file, "Green")[3] < 170);

            loaded.Form.FlattenFormFields();
            loaded.Save(flat);
            // After flattening no fields are left, yet their values must still be found in the
            // page text.
            Assert.Empty(new PDFDocument(flat).Form.Fields);
            string text = Text(flat);
            foreach (string word in new[] { "Typed", "Banana", "Green", "Press" })
                Assert.Contains(word, text);
        }

        // an editable drop-down keeps a typed value that is no item, also after a reload
        [Fact]
        public void DropDown_TypedValue_StaysAfterReload()
        {
            var document = new PDFDocument();
            // Edit is set before the item is added and the value is set. "Typed" matches no item's
            // value.
            var drop = Place(new PDFDropDownListField("drop") { Edit = true }, document.AddPage(), 50, 50, 150, 20);
            drop.Items.Add(new PDFListItem("Red", "r"));
            drop.SelectedValue = "Typed";
            Assert.Equal("Typed", drop.SelectedValue);
            string file = PathOf("typed.pdf");
            document.Save(file);
            Assert.Equal("Typed", ((PDFDropDownListField)new PDFDocument(file).Form.Fields["drop"]).SelectedValue);
        }

        // inserting or removing an item before the selected one keeps the selection on its item, also through a
        // save; removing the selected item, or clearing the items, leaves nothing selected; in both products
        [Fact]
        public void ListItems_InsertedRemovedOrCleared_SelectionFollowsItsItem()
        {
            var document = new PDFDocument();
            var list = Place(new PDFListBoxField("list"), document.AddPage(), 50, 50, 150, 60);
            foreach (string name in new[] { "A", "B", "C" })
                list.Items.Add(new PDFListItem(name, name.ToLower()));
            // Index 2 selects "C", value "c". The file is saved in this state, before the edits
            // below.
            list.SelectedIndex = 2;
            string file = PathOf("list.pdf"), saved = PathOf("saved.pdf");
            document.Save(file);
            // Items become Z, A, B, C; the selection moves to index 3 and still has value "c". Two
            // removals at 0 leave B, C, with "c" at index 1.
            list.Items.Insert(0, new PDFListItem("Z", "z"));
            Assert.Equal("c", list.SelectedValue);
            list.Items.RemoveAt(0);
            list.Items.RemoveAt(0);
            Assert.Equal("c", list.SelectedValue);
            // Removing "C" itself leaves no selection.
            list.Items.RemoveAt(1);
            Assert.Null(list.SelectedValue);
            list.SelectedIndex = 0;
            list.Items.Clear();
            Assert.Null(list.SelectedItem);

            var view = new ViewDocument();
            view.Load(file);
            var viewList = (ViewListBoxField)view.Form.Fields["list"];
            // The loaded list is A, B, C with "c" selected. Inserting at 2 gives A, B, Z, C. The
            // two removals then leave B, C, and this state is saved.
            viewList.Items.Insert(2, new GARSALIX.Components.PDFView4NET.Forms.PDFListItem("Z", "z"));
            Assert.Equal("c", viewList.SelectedValue);
            viewList.Items.RemoveAt(2);
            viewList.Items.RemoveAt(0);
            view.Save(saved);
            // The removals after the save change only the object in memory; the reload below must
            // still show "c" selected.
            viewList.Items.RemoveAt(1);
            Assert.Null(viewList.SelectedItem);
            viewList.SelectedIndex = 0;
            viewList.Items.Clear();
            Assert.Null(viewList.SelectedValue);
            view = new ViewDocument();
            view.Load(saved);
            Assert.Equal("c", ((ViewListBoxField)view.Form.Fields["list"]).SelectedValue);
        }

        // a push button's icon is drawn upright as its layout mode says, also without a caption; icon on top puts
        // the caption below the icon, icon at the bottom above it, both inside the box
        [Fact]
        public void PushButton_Icon_DrawnByItsLayout()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            // A blue 30-point icon with a red band drawn at y 0 to 10. The band must appear at the
            // icon's top in the render, which is how the test tells that the icon is upright.
            var icon = new PDFFormXObject { Width = 30, Height = 30 };
            icon.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(0, 0, 255)), 0, 0, 30, 30);
            icon.Canvas.DrawRectangle(new PDFBrush(new PDFRgbColor(255, 0, 0)), 0, 0, 30, 10);
            var modes = new[] { PDFPushButtonIconLayoutMode.IconOnly, PDFPushButtonIconLayoutMode.IconTop, PDFPushButtonIconLayoutMode.IconBottom };
            string[] captions = { "", "Below", "Above" };
            for (int i = 0; i < 3; i++)
            {
                // Buttons at x 50, 200 and 350, each 100 wide and spanning y 100 to 180. Their
                // centre columns are x 100, 250 and 400.
                var widget = (PDFPushButtonWidget)Place(new PDFPushButtonField("b" + i), page, 50 + 150 * i, 100, 100, 80).Widgets[0];
                widget.Caption = captions[i];
                widget.Icon = icon;
                widget.IconLayoutMode = modes[i];
            }
            string file = PathOf("buttons.pdf");
            document.Save(file);
            using (Bitmap image = Poppler(file, 72))
            {
                // Centre of the first button, which has the icon only and no caption, must be
                // blue.
                AssertColor(image, 100, 140, 0, 0, 255);
                int[] top = new int[3], bottom = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    // Down each button's centre column, a pixel whose blue and red differ by more
                    // than 200 is pure blue or red, so it belongs to the icon. top[i] keeps the
                    // first such row and bottom[i] the last. Zero can mean "not yet found", since
                    // the scan starts at y 100.
                    for (int y = 100; y < 180; y++)
                        if (Math.Abs(image.GetPixel(100 + 150 * i, y).B - image.GetPixel(100 + 150 * i, y).R) > 200)
                        {
                            top[i] = top[i] == 0 ? y : top[i];
                            bottom[i] = y;
                        }
                    // Two rows below the icon's first row must still be in its red band.
                    AssertColor(image, 100 + 150 * i, top[i] + 2, 255, 0, 0); // the icon's red band on top
                }
                double[] below = WordBox(file, "Below"), above = WordBox(file, "Above");
                // "Below" must be centred between the icon's bottom and the button's bottom at
                // 180. "Above" must be centred between the button's top at 100 and the icon's top.
                Assert.InRange((below[1] + below[3]) / 2, bottom[1], 180);
                Assert.InRange((above[1] + above[3]) / 2, 100, top[2]);
            }
        }

        /// <summary>
        /// Six annotations of different kinds are saved, reloaded with their link target and
        /// attached bytes, then flattened and checked by their rendered colours.
        /// </summary>
        [Fact]
        public void Annotations_StandWithTheirAppearances_AndFlatten()
        {
            var document = new PDFDocument();
            PDFPage page = document.AddPage();
            page.Canvas.DrawText("Marked words", new PDFFont(PDFFontFace.Helvetica, 14), new PDFBrush(new PDFRgbColor(0, 0, 0)), 50, 400);
            page.Annotations.Add(new PDFTextAnnotation("me", "A note") { DisplayRectangle = new DisplayRectangle(50, 50, 20, 20), Color = new PDFRgbColor(255, 220, 0) });
            page.Annotations.Add(new PDFLinkAnnotation { DisplayRectangle = new DisplayRectangle(100, 50, 80, 20), Action = new PDFURIAction { URI = "http://localhost/" } });
            page.Annotations.Add(new PDFRectangleAnnotation("me", "Box") { DisplayRectangle = new DisplayRectangle(50, 120, 80, 50) });
            page.Annotations.Add(new PDFHighlightAnnotation("me", "hl") { DisplayRectangle = new DisplayRectangle(50, 398, 50, 18), Color = new PDFRgbColor(255, 255, 0) });
            page.Annotations.Add(new PDFFreeTextAnnotation { DisplayRectangle = new DisplayRectangle(250, 200, 150, 50), Contents = "Free text" });
            page.Annotations.Add(new PDFFileAttachmentAnnotation("me", "file") { DisplayRectangle = new DisplayRectangle(450, 200, 20, 20), FileName = "a.txt", Data = new byte[] { 65, 66 } });
            string file = PathOf("annotations.pdf"), flat = PathOf("flat.pdf");
            document.Save(file);

            var loaded = new PDFDocument(file);
            // The reloaded annotations keep the order they were added in, so index 1 is the link
            // and index 5 the attachment.
            Assert.Equal(6, loaded.Pages[0].Annotations.Count);
            Assert.Equal("http://localhost/", ((PDFURIAction)((PDFLinkAnnotation)loaded.Pages[0].Annotations[1]).Action).URI);
            Assert.Equal(new byte[] { 65, 66 }, ((PDFFileAttachmentAnnotation)loaded.Pages[0].Annotations[5]).Data);
            double[] free = WordBox(file, "Free");
            // The free text box spans y 200 to 250; its first word must start near the top.
            Assert.InRange(free[1], 200, 215);           // upright at the top of its box
            // Counting down from the last index, no annotation is skipped even if Flatten takes
            // one out of the collection.
            for (int i = loaded.Pages[0].Annotations.Count - 1; i >= 0; i--)
                loaded.Pages[0].Annotations[i].Flatten();
            loaded.Save(flat);
            using (Bitmap image = Poppler(flat, 72))
            {
                // Point 60,60 is inside the note's 20-point box at 50,50.
                AssertColor(image, 60, 60, 255, 220, 0);     // the note icon in its colour
                // Point 51,414 is inside the highlight's box, which spans x 50 to 100 and y 398 to
                // 416.
                AssertColor(image, 51, 414, 255, 255, 0);    // the highlight ...
                Assert.Contains("Marked", Text(flat));
                // Point 90,130 is inside the rectangle annotation at 50,120, whose inside must
                // stay white, not filled.
                AssertColor(image, 90, 130, 255, 255, 255);  // inside the rectangle
            }
        }
    }
}
