using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using GARSALIX.Components.PDF4NET;
using GARSALIX.Components.PDF4NET.Graphics;
using GARSALIX.Components.PDF4NET.Graphics.Fonts;
using GARSALIX.Components.PDFView4NET;

namespace PdfHelperExample
{
    /// <summary>
    /// PdfHelper's start: creates a PDF with PDF4NET, renders its first page to a PNG with
    /// PDFRender4NET, and shows the file in a Form with PDFView4NET's page view and thumbnails.
    /// Usage: PdfHelperExample [output folder] [--close-after seconds]
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string folder = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : Environment.CurrentDirectory;
            int closeIndex = Array.IndexOf(args, "--close-after");
            int closeAfter = closeIndex >= 0 && closeIndex + 1 < args.Length ? int.Parse(args[closeIndex + 1]) : 0;
            Directory.CreateDirectory(folder);
            string pdf = Path.Combine(folder, "example.pdf"), png = Path.Combine(folder, "example.png");

            // 1. Create a PDF with PDF4NET.
            var created = new GARSALIX.Components.PDF4NET.PDFDocument();
            created.DocumentInformation = new GARSALIX.Components.PDF4NET.PDFDocumentInformation { Title = "PdfHelper example" };
            for (int i = 1; i <= 2; i++)
            {
                GARSALIX.Components.PDF4NET.PDFPage page = created.AddPage();
                page.Canvas.DrawText("PdfHelper example, page " + i, new PDFFont(PDFFontFace.Helvetica, 24),
                    new PDFBrush(new PDFRgbColor(0, 0, 0)), 72, 100);
                page.Canvas.DrawRectangle(new PDFPen(new PDFRgbColor(0, 0, 128), 2), new PDFBrush(new PDFRgbColor(255, 200, 0)), 72, 150, 300, 150);
                created.Bookmarks.Add("Page " + i, new PDFRgbColor(0, 0, 0), true, PDFBookmarkDisplayStyle.Regular, page, 0);
            }
            created.Save(pdf);
            Console.WriteLine("Created " + pdf);

            // 2. Render its first page to a PNG with PDFRender4NET.
            using (var file = GARSALIX.Components.PDFRender4NET.PDFFile.Open(pdf))
            using (Bitmap image = file.GetPageImage(0, 96))
                image.Save(png, ImageFormat.Png);
            Console.WriteLine("Rendered " + png);

            // 3. Show the file in PDFView4NET's page view and thumbnails.
            // The views are attached before Load, which fills them; Load waits for the shown form,
            // since the thumbnails are made on another thread that repaints through BeginInvoke.
            var document = new GARSALIX.Components.PDFView4NET.PDFDocument();
            var form = new Form { Text = "PdfHelper example - " + pdf, Width = 1000, Height = 760 };
            var pageView = new PDFPageView { Dock = DockStyle.Fill };
            var thumbnails = new PDFPageThumbnailView { Dock = DockStyle.Left, Width = 180, PageView = pageView };
            form.Controls.Add(pageView);
            form.Controls.Add(thumbnails);
            pageView.Document = document;
            thumbnails.Document = document;
            form.Shown += (sender, e) => document.Load(pdf);
            if (closeAfter > 0)
            {
                var timer = new Timer { Interval = closeAfter * 1000 };
                timer.Tick += (sender, e) => form.Close();
                form.Shown += (sender, e) => timer.Start();
            }
            Application.Run(form);
            return 0;
        }
    }
}
