// Needs PdfHelper (007), which TifToPdf is written on: this file builds once PdfHelper does.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace cyravik.OcrRunner.Tests
{
    public class TifToPdfTests
    {
        /// <summary>
        /// The PDF is opened only to count its pages. The using block closes it, so the file is not
        /// held open.
        /// </summary>
        static int PageCount(string pdf)
        {
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(pdf))
                return doc.NumberOfPages;
        }

        // Other programs' temporary files come and go beside ours: only a new one holding a PDF counts.
        static bool IsPdf(string file)
        {
            // A file that vanishes or is locked between listing and opening counts as not a PDF.
            try
            {
                using (var stream = File.OpenRead(file))
                    return stream.ReadByte() == '%' && stream.ReadByte() == 'P';
            }
            catch (Exception)
            {
                return false;
            }
        }

        // libgdiplus writes no multi-frame TIFF: two uncompressed 8x8 grey frames, written by hand.
        static byte[] TwoFrameTiff()
        {
            var tiff = new MemoryStream();
            var w = new BinaryWriter(tiff);
            // The header holds the little-endian byte order mark, the TIFF magic number 42, and
            // offset 8 for the first directory, which starts right after the header.
            w.Write((ushort)0x4949); w.Write((ushort)42); w.Write(8u);
            ushort[] tags = { 256, 257, 258, 259, 262, 273, 277, 278, 279 };
            for (int frame = 0; frame < 2; frame++)
            {
                // A directory is a 2-byte count, nine 12-byte entries and a 4-byte next offset, so
                // pixel data starts 114 bytes after it. That gives 8 + 114 = 122 for frame 0 and
                // 186 + 114 = 300 for frame 1.
                uint data = (uint)tiff.Position + 2 + 9 * 12 + 4;
                uint[] values = { 8, 8, 8, 1, 1, data, 1, 8, 64 };
                w.Write((ushort)9);
                for (int i = 0; i < 9; i++)
                {
                    // Each entry holds the tag, then type LONG (4) for strip offset and byte count
                    // or SHORT (3) otherwise, then count 1, then the value in the 4-byte field.
                    w.Write(tags[i]); w.Write((ushort)(tags[i] == 273 || tags[i] == 279 ? 4 : 3)); w.Write(1u); w.Write(values[i]);
                }
                // Frame 0 points to the next directory, which starts right after its 64 pixel
                // bytes. Frame 1 ends the chain with 0.
                w.Write(frame == 0 ? data + 64 : 0u);
                w.Write(new byte[64]);
            }
            return tiff.ToArray();
        }

        [Fact]
        public void TifAndJpg_GivePreviewPerFrame_AndLeaveNoTempFile()
        {
            string dir = OcrRunnerWorkerTests.Dir;
            string tif = Path.Combine(dir, "scan.tif"), jpg = Path.Combine(dir, "scan.jpg");
            File.WriteAllBytes(tif, TwoFrameTiff());
            using (var bmp = new Bitmap(80, 100))
                bmp.Save(jpg, ImageFormat.Jpeg);
            // Existing .tmp files are recorded so that only files new after the runs are checked.
            var tempFiles = new HashSet<string>(Directory.GetFiles(Path.GetTempPath(), "*.tmp"));

            // The two-frame TIFF must give a two-page preview and the JPEG a one-page preview.
            Assert.Equal(0, OcrRunnerWorkerTests.Run(tif, tif + ".preview.pdf"));
            Assert.Equal(2, PageCount(tif + ".preview.pdf"));
            Assert.Equal(0, OcrRunnerWorkerTests.Run(jpg, jpg + ".preview.pdf"));
            Assert.Equal(1, PageCount(jpg + ".preview.pdf"));
            Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath(), "*.tmp"), f => !tempFiles.Contains(f) && IsPdf(f));
        }
    }
}
