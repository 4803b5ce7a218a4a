/*
 * Turns a PDF image stream into a System.Drawing Bitmap. ToBitmap reads the image dictionary
 * (ImageMask, BitsPerComponent, ColorSpace, Filter, Decode, Mask, SMask, DecodeParms) and runs the
 * listed filters in order. The image codecs for JBIG2, JPX, DCT and CCITT build a bitmap directly,
 * while the other filters only rewrite the raw byte buffer. Bytes that no codec claimed are
 * expanded by ConvertToArgb and its per-space helpers into a 32-bit BGRA buffer, which is then
 * wrapped in a Format32bppArgb bitmap. Soft, stencil and color-key masks are applied to either
 * form, and mask images are decoded by nested ImageDecoder instances. The only state kept between
 * calls is imageStream, which backs GDI+ bitmaps and is closed by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using GARSALIX.Components.PDFEngine.PDFObjects;

using PdfCore;
using Compression;
using ViewerRendering;
using PdfDictionary = GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary;

namespace Fax
{
    /// <summary>
    /// Each instance decodes one image stream. ToBitmap may assign imageStream, so a decoder should
    /// be disposed only once the bitmaps it returned are no longer needed.
    /// </summary>
    internal class ImageDecoder : IDisposable
    {
        /// <summary>
        /// Guards Dispose, so a second call does nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Holds the memory stream that a GDI+-decoded JPEG (and the CCITT path) reads from. GDI+
        /// needs a stream given to Image.FromStream to stay open for the life of the image, so the
        /// stream is kept here instead of being closed at once.
        /// </summary>
        private MemoryStream imageStream;
        /// <summary>
        /// The image stream object whose dictionary and raw bytes every method reads. It is set
        /// once by the constructor.
        /// </summary>
        private PdfStreamObject image;
        /// <summary>
        /// Only stores the stream object. All parsing and decoding waits until ToBitmap is called.
        /// </summary>
        public ImageDecoder(PdfStreamObject Image)
        {
            image = Image;
            disposed = false;
        }
        /// <summary>
        /// Closes the stream behind any DCT or CCITT bitmap and drops the reference. A bitmap built
        /// from that stream should not be used after this call.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                if (imageStream != null)
                {
                    imageStream.Close();
                    imageStream = null;
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Picks a sample-to-BGRA converter from the image's /ColorSpace and returns its buffer, or
        /// null when the space or its form is not handled. ToBitmap only builds a bitmap when this
        /// result is non-null.
        /// </summary>
        private byte[] ConvertToArgb(byte[] samples, int width, int height, int bitsPerComponent, bool invert)
        {
            byte[] argb = null;
            PdfDictionary imageDictionary = image.GetDictionary();
            PdfName spaceName = null;
            // An image with no /ColorSpace entry is handled as DeviceGray.
            if (imageDictionary["/ColorSpace"] == null) spaceName = new PdfName("/DeviceGray");
            else spaceName = imageDictionary["/ColorSpace"] as PdfName;

            // In the plain-name form only DeviceRGB, DeviceCMYK and DeviceGray are recognised. Any
            // other name returns null here without reaching the array handling below.
            if (spaceName != null)
            {
                string name = spaceName.Value.Trim();
                if (name == "/DeviceRGB") argb = RgbToArgb(samples, width, height, bitsPerComponent);
                if (name == "/DeviceCMYK") argb = CmykToArgb(samples, width, height, bitsPerComponent);
                if (name == "/DeviceGray") argb = GrayToArgb(samples, width, height, bitsPerComponent, invert);
                return argb;
            }

            PdfArray spaceArray = imageDictionary["/ColorSpace"] as PdfArray;
            // For the array form the first element names the family. An empty array, or a first
            // element that is not a name, gives null.
            if (spaceArray == null || spaceArray.Length <= 0) return argb;
            PdfName family = spaceArray[0] as PdfName;
            if (family == null) return argb;

            string familyName = family.Value;
            if (familyName == "/DeviceRGB") argb = RgbToArgb(samples, width, height, bitsPerComponent);
            if (familyName == "/DeviceCMYK") argb = CmykToArgb(samples, width, height, bitsPerComponent);
            // CalGray samples go through the plain gray path, so their calibration values are not
            // read.
            if (familyName == "/DeviceGray" || familyName == "/CalGray") argb = GrayToArgb(samples, width, height, bitsPerComponent, invert);
            if (familyName == "/Indexed" || familyName == "/I")
            {
                // The Indexed array is laid out as [/Indexed base hival lookup]. hival is the
                // highest valid index, so hival 255 allows 256 palette entries.
                ColorSpace baseSpace = ColorSpace.CreateColorSpace("", spaceArray[1]);
                int hival = (int)(spaceArray[2] as PdfNumber).Value;
                byte[] lookup = null;
                // The lookup table is either a literal string, taken as raw bytes, or a stream
                // decoded with its own /Filter. If it is neither, lookup stays null and the result
                // stays null.
                PdfString lookupString = spaceArray[3] as PdfString;
                if (lookupString != null)
                {
                    lookup = lookupString.GetRawBytes();
                }
                else
                {
                    PdfStreamObject lookupStream = spaceArray[3] as PdfStreamObject;
                    if (lookupStream != null)
                    {
                        string lookupFilter = lookupStream.GetDictionary().GetObjectText("/Filter", "");
                        lookup = StreamFilters.StreamDecoder.Decode(lookupStream.GetRawStream(), lookupFilter);
                    }
                }
                if (lookup != null)
                {
                    // An array /Mask on an indexed image gives an inclusive index range.
                    // IndexedToArgb makes pixels whose index falls in that range transparent.
                    int[] maskRange = null;
                    PdfArray mask = imageDictionary["/Mask"] as PdfArray;
                    if (mask != null) maskRange = mask.ToIntArray();
                    argb = IndexedToArgb(samples, width, height, bitsPerComponent, baseSpace, hival, lookup, maskRange);
                }
            }
            if (familyName == "/CalRGB")
            {
                ColorSpace calRgb = ColorSpace.CreateColorSpace("", spaceArray);
                argb = CalRgbToArgb(samples, width, height, bitsPerComponent, calRgb as CalRgbColorSpace);
            }
            if (familyName == "/DeviceN")
            {
                ColorSpace deviceN = ColorSpace.CreateColorSpace("", spaceArray);
                argb = DeviceNToArgb(samples, width, height, bitsPerComponent, deviceN as DeviceNColorSpace);
            }
            if (familyName == "/Separation")
            {
                ColorSpace separation = ColorSpace.CreateColorSpace("", spaceArray);
                argb = SeparationToArgb(samples, width, height, bitsPerComponent, separation, invert);
            }
            if (familyName == "/ICCBased")
            {
                // For ICCBased only the profile's /Alternate and /N are used, with no colour
                // management. The three tests run in the order RGB, CMYK, Gray and a later match
                // overwrites an earlier one. For example, /Alternate /DeviceRGB with /N 4 ends up
                // converted as CMYK. When nothing matches (/N defaults to 0), the result is null.
                PdfStreamObject profile = spaceArray[1] as PdfStreamObject;
                if (profile != null)
                {
                    string alternate = profile.GetDictionary().GetObjectText("/Alternate", "");
                    int components = profile.GetDictionary().GetInt("/N", 0);
                    if (alternate == "/DeviceRGB" || components == 3) argb = RgbToArgb(samples, width, height, bitsPerComponent);
                    if (alternate == "/DeviceCMYK" || components == 4) argb = CmykToArgb(samples, width, height, bitsPerComponent);
                    if (alternate == "/DeviceGray" || components == 1) argb = GrayToArgb(samples, width, height, bitsPerComponent, invert);
                }
            }
            return argb;
        }

        /// <summary>
        /// Stretches a 4-bit value to 0..255 using only the low nibble of the argument. For
        /// example, 0xA gives 255*10/15 = 170, and 15 gives 255.
        /// </summary>
        private static byte ScaleNibble(int value)
        {
            return (byte)(255 * (value & 15) / 15);
        }

        /// <summary>
        /// Writes one opaque gray pixel as equal B, G and R bytes. With invert the level is
        /// mirrored first, so 40 becomes 215.
        /// </summary>
        private static void WriteGray(byte[] argb, int offset, byte value, bool invert)
        {
            if (invert) value = (byte)(255 - value);
            argb[offset] = value;
            argb[offset + 1] = value;
            argb[offset + 2] = value;
            argb[offset + 3] = 255;
        }

        /// <summary>
        /// Stores a colour in B, G, R byte order at offset and leaves the alpha byte alone. Callers
        /// must set offset+3 themselves, or the pixel keeps the zero alpha of a fresh array and is
        /// fully transparent.
        /// </summary>
        private static void WriteBgr(byte[] argb, int offset, Color color)
        {
            argb[offset] = color.B;
            argb[offset + 1] = color.G;
            argb[offset + 2] = color.R;
        }

        /// <summary>
        /// Converts interleaved RGB samples to a BGRA buffer with a stride of width*4. Only 4- and
        /// 8-bit components are handled. Any other depth returns a zero-filled, fully transparent
        /// buffer of the right size.
        /// </summary>
        private byte[] RgbToArgb(byte[] samples, int width, int height, int bitsPerComponent)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            int rowBytes = width * 3;
            if (bitsPerComponent == 4)
            {
                // At 4 bits a pixel takes 3 nibbles and rows are padded to a whole byte. For width
                // 3 that is 9 nibbles, so (9+1)/2 = 5 bytes per row.
                int packedRowBytes = (3 * width + 1) / 2;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        // Pixel col starts at nibble 3*col, which is byte 3*col/2. An even column
                        // starts on a high nibble and an odd one on a low nibble. For col 1 the
                        // byte is 1: red is the low nibble of byte 1, and green and blue are the
                        // high and low nibbles of byte 2.
                        int offset = row * packedRowBytes + 3 * col / 2;
                        byte red, green, blue;
                        if (col % 2 == 0)
                        {
                            red = ScaleNibble(samples[offset] >> 4);
                            green = ScaleNibble(samples[offset]);
                            blue = ScaleNibble(samples[offset + 1] >> 4);
                        }
                        else
                        {
                            red = ScaleNibble(samples[offset]);
                            green = ScaleNibble(samples[offset + 1] >> 4);
                            blue = ScaleNibble(samples[offset + 1]);
                        }
                        int dest = row * stride + 4 * col;
                        argb[dest] = blue;
                        argb[dest + 1] = green;
                        argb[dest + 2] = red;
                        argb[dest + 3] = 255;
                    }
                }
            }
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        int src = row * rowBytes + col * 3;
                        // When the samples run short, the rest of this row is skipped. Later rows
                        // start even further in and also stop at once, so those pixels stay zero
                        // (transparent).
                        if (src + 2 >= samples.Length) break;
                        int dest = row * stride + 4 * col;
                        argb[dest] = samples[src + 2];
                        argb[dest + 1] = samples[src + 1];
                        argb[dest + 2] = samples[src];
                        argb[dest + 3] = 255;
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Converts 8-bit CMYK samples, four per pixel, to opaque BGRA through CmykColor. Other
        /// depths return an all-zero buffer.
        /// </summary>
        private byte[] CmykToArgb(byte[] samples, int width, int height, int bitsPerComponent)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            int rowBytes = width * 4;
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        int src = row * rowBytes + col * 4;
                        // A pixel needs only its C, M and Y bytes to be converted. If the data
                        // ends before the K byte, black is taken as 0.
                        if (src + 2 >= samples.Length) break;
                        byte black = src + 3 < samples.Length ? samples[src + 3] : (byte)0;
                        // Each byte is scaled to a 0..1 fraction, so 255 becomes 1.0, before
                        // CmykColor turns the four values into a GDI colour.
                        CmykColor cmyk = new CmykColor(samples[src] / 255f, samples[src + 1] / 255f, samples[src + 2] / 255f, black / 255f);
                        int dest = row * stride + 4 * col;
                        WriteBgr(argb, dest, cmyk.ToGdiColor());
                        argb[dest + 3] = 255;
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Expands gray samples of 1, 2, 4 or 8 bits into opaque BGRA. A pixel whose source byte
        /// lies past the end of samples is left zero at 8 bits, or read as packed value 0 at lower
        /// depths.
        /// </summary>
        private byte[] GrayToArgb(byte[] samples, int width, int height, int bitsPerComponent, bool invert)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            // 8-bit gray has no row padding: pixel (row, col) is byte row*width+col.
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        if (row * width + col < samples.Length)
                            WriteGray(argb, row * stride + 4 * col, samples[row * width + col], invert);
                    }
                }
            }
            if (bitsPerComponent == 4)
            {
                // 4-bit rows are padded to whole bytes, so width 5 takes 3 bytes. Each nibble n is
                // written as n*16+15, so 0 becomes 15 and 15 becomes 255. The high nibble is the
                // left pixel.
                int rowBytes = (width + 1) / 2;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 2)
                    {
                        byte packed = 0;
                        if (row * rowBytes + col / 2 < samples.Length) packed = samples[row * rowBytes + col / 2];
                        for (int k = 0; k < 2 && col + k < width; k++)
                            WriteGray(argb, row * stride + 4 * (col + k), (byte)((packed >> (4 - 4 * k) & 15) * 16 + 15), invert);
                    }
                }
            }
            if (bitsPerComponent == 2)
            {
                // 2-bit rows hold four pixels per byte, with the leftmost in the top two bits.
                // Width 5 takes (5+3)/4 = 2 bytes. Levels 0..3 become 0, 85, 170 and 255.
                int rowBytes = (width + 3) / 4;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 4)
                    {
                        byte packed = 0;
                        if (row * rowBytes + col / 4 < samples.Length) packed = samples[row * rowBytes + col / 4];
                        for (int k = 0; k < 4 && col + k < width; k++)
                            WriteGray(argb, row * stride + 4 * (col + k), (byte)((packed >> (6 - 2 * k) & 3) * 85), invert);
                    }
                }
            }
            if (bitsPerComponent == 1)
            {
                // 1-bit rows are rounded up to whole bytes, so width 10 gives 1 byte, bumped to 2.
                // Bits are read most significant first: a 1 becomes 255 and a 0 becomes 0.
                int rowBytes = width / 8;
                if (rowBytes * 8 != width) rowBytes++;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 8)
                    {
                        byte packed = 0;
                        if (row * rowBytes + col / 8 < samples.Length) packed = samples[row * rowBytes + col / 8];
                        // The k < width test stops at the real row width, so the padding bits of
                        // the last byte are never drawn.
                        for (int k = 0; k < 8 && col + k < width; k++)
                            WriteGray(argb, row * stride + 4 * (col + k), (byte)((packed >> (7 - k) & 1) * 255), invert);
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Maps palette indices through the lookup table of the base space into BGRA. Handling
        /// differs by depth: 8-bit supports many base spaces, 4- and 2-bit support the three device
        /// spaces, and 1-bit first rebuilds the table as 3-byte RGB.
        /// </summary>
        private byte[] IndexedToArgb(byte[] samples, int width, int height, int bitsPerComponent, ColorSpace baseSpace, int hival, byte[] lookup, int[] maskRange)
        {
            // With no /Mask range both bounds stay -1. Every index is 0 or more, so no pixel falls
            // in the range and alpha stays 255.
            int maskLow = -1;
            int maskHigh = -1;
            if (maskRange != null)
            {
                maskLow = maskRange[0];
                maskHigh = maskRange[1];
            }
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            // The 8-bit and 1-bit paths compare the base space's Type, while the 4- and 2-bit
            // paths call GetSpaceName.
            string baseName = baseSpace.Type;
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        // A pixel whose index byte lies past the end of samples is skipped and
                        // stays fully zero, including its alpha.
                        if (row * width + col >= samples.Length) continue;
                        int index = samples[row * width + col];
                        int dest = row * stride + 4 * col;
                        // An index above hival leaves the colour bytes at 0, but the alpha line
                        // below still runs for that pixel.
                        if (index <= hival)
                        {
                            if (baseName == "/DeviceRGB")
                            {
                                // RGB lookup entries are 3 bytes long and are written in reverse
                                // for BGRA. For index 2 the entry is bytes 6, 7 and 8, and byte 8
                                // (blue) goes first.
                                int entry = index * 3;
                                argb[dest] = lookup[entry + 2];
                                argb[dest + 1] = lookup[entry + 1];
                                argb[dest + 2] = lookup[entry];
                            }
                            else if (baseName == "/DeviceCMYK")
                            {
                                int entry = index * 4;
                                CmykColor cmyk = new CmykColor(lookup[entry] / 255f, lookup[entry + 1] / 255f, lookup[entry + 2] / 255f, lookup[entry + 3] / 255f);
                                WriteBgr(argb, dest, cmyk.ToGdiColor());
                            }
                            else if (baseName == "/DeviceGray")
                            {
                                // A gray lookup has one byte per entry, copied into all three
                                // colour channels.
                                argb[dest] = lookup[index];
                                argb[dest + 1] = lookup[index];
                                argb[dest + 2] = lookup[index];
                            }
                            else if (baseName == "/DeviceN")
                            {
                                DeviceNColorSpace deviceN = baseSpace as DeviceNColorSpace;
                                byte[] components = new byte[deviceN.GetColorantCount()];
                                // Each DeviceN entry has as many bytes as the space has colorants.
                                // For 3 colorants, index 5 starts at byte 15.
                                Array.Copy(lookup, index * deviceN.GetColorantCount(), components, 0, deviceN.GetColorantCount());
                                WriteBgr(argb, dest, deviceN.ToColor(components).ToGdiColor());
                            }
                            else if (baseName == "/Separation")
                            {
                                SeparationColorSpace separation = baseSpace as SeparationColorSpace;
                                byte[] components = new byte[1];
                                Array.Copy(lookup, index, components, 0, 1);
                                WriteBgr(argb, dest, separation.ToColor(components).ToGdiColor());
                            }
                            else if (baseName == "/ICCBased")
                            {
                                IccBasedColorSpace iccSpace = baseSpace as IccBasedColorSpace;
                                byte[] components = new byte[iccSpace.GetComponentCount()];
                                Array.Copy(lookup, index * iccSpace.GetComponentCount(), components, 0, iccSpace.GetComponentCount());
                                WriteBgr(argb, dest, iccSpace.ToColor(components).ToGdiColor());
                            }
                            else if (baseName == "/CalRGB")
                            {
                                CalRgbColorSpace calRgb = baseSpace as CalRgbColorSpace;
                                byte[] components = new byte[3];
                                Array.Copy(lookup, index * 3, components, 0, components.Length);
                                WriteBgr(argb, dest, calRgb.ToColor(components).ToGdiColor());
                            }
                        }
                        // Pixels whose index lies inside the /Mask range become fully transparent.
                        // For example, with range [0 0] every index-0 pixel gets alpha 0.
                        argb[dest + 3] = (byte)((index >= maskLow && index <= maskHigh) ? 0 : 255);
                    }
                }
            }
            if (bitsPerComponent == 4)
            {
                // The row length is taken from the data size rather than the width. For example,
                // 40 bytes over 10 rows gives 4 bytes per row.
                int rowBytes = samples.Length / height;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 2)
                    {
                        if (row * rowBytes + col / 2 >= samples.Length) continue;
                        byte packed = samples[row * rowBytes + col / 2];
                        int count = Math.Min(width - col, 2);
                        for (int k = 0; k < count; k++)
                        {
                            // The first pixel of a pair is in the high nibble (shift 4) and the
                            // second in the low nibble (shift 0).
                            int index = packed >> (4 - k * 4) & 15;
                            int dest = row * stride + 4 * (col + k);
                            if (index <= hival)
                            {
                                if (baseSpace.GetSpaceName() == "/DeviceRGB")
                                {
                                    int entry = index * 3;
                                    argb[dest] = lookup[entry + 2];
                                    argb[dest + 1] = lookup[entry + 1];
                                    argb[dest + 2] = lookup[entry];
                                }
                                if (baseSpace.GetSpaceName() == "/DeviceCMYK")
                                {
                                    int entry = index * 4;
                                    CmykColor cmyk = new CmykColor(lookup[entry] / 255f, lookup[entry + 1] / 255f, lookup[entry + 2] / 255f, lookup[entry + 3] / 255f);
                                    WriteBgr(argb, dest, cmyk.ToGdiColor());
                                }
                                if (baseSpace.GetSpaceName() == "/DeviceGray")
                                {
                                    argb[dest] = lookup[index];
                                    argb[dest + 1] = lookup[index];
                                    argb[dest + 2] = lookup[index];
                                }
                            }
                            // Every 4-bit pixel is written with alpha 255.
                            argb[dest + 3] = 255;
                        }
                    }
                }
            }
            if (bitsPerComponent == 2)
            {
                int rowBytes = samples.Length / height;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 4)
                    {
                        byte packed = samples[row * rowBytes + col / 4];
                        int count = Math.Min(width - col, 4);
                        for (int k = 0; k < count; k++)
                        {
                            // Four 2-bit indices share a byte, leftmost first: the shift is 6, 4,
                            // 2, then 0.
                            int index = packed >> (6 - k * 2) & 3;
                            int dest = row * stride + 4 * (col + k);
                            if (index <= hival)
                            {
                                if (baseSpace.GetSpaceName() == "/DeviceRGB")
                                {
                                    int entry = index * 3;
                                    argb[dest] = lookup[entry + 2];
                                    argb[dest + 1] = lookup[entry + 1];
                                    argb[dest + 2] = lookup[entry];
                                }
                                if (baseSpace.GetSpaceName() == "/DeviceCMYK")
                                {
                                    int entry = index * 4;
                                    CmykColor cmyk = new CmykColor(lookup[entry] / 255f, lookup[entry + 1] / 255f, lookup[entry + 2] / 255f, lookup[entry + 3] / 255f);
                                    WriteBgr(argb, dest, cmyk.ToGdiColor());
                                }
                                if (baseSpace.GetSpaceName() == "/DeviceGray")
                                {
                                    argb[dest] = lookup[index];
                                    argb[dest + 1] = lookup[index];
                                    argb[dest + 2] = lookup[index];
                                }
                            }
                            argb[dest + 3] = (byte)((index >= maskLow && index <= maskHigh) ? 0 : 255);
                        }
                    }
                }
            }
            if (bitsPerComponent == 1)
            {
                // At 1 bit only indices 0 and 1 occur. The lookup is brought to exactly
                // 3*(hival+1) bytes, padded with zeros or cut short. With hival 1 that is 6 bytes.
                if (baseName == "/DeviceRGB" && lookup.Length != 3 * (hival + 1))
                {
                    byte[] resized = new byte[3 * (hival + 1)];
                    Array.Copy(lookup, resized, Math.Min(lookup.Length, resized.Length));
                    lookup = resized;
                }
                if (baseName != "/DeviceRGB")
                {
                    // The lookup is rebuilt as RGB triplets for each base space handled below. If
                    // none matches, converted stays false and the original table is used as it is.
                    bool converted = false;
                    byte[] rgbLookup = new byte[3 * (hival + 1)];
                    if (baseName == "/DeviceCMYK")
                    {
                        for (int entry = 0; entry <= hival; entry++)
                        {
                            CmykColor cmyk = new CmykColor(lookup[4 * entry] / 255f, lookup[4 * entry + 1] / 255f, lookup[4 * entry + 2] / 255f, lookup[4 * entry + 3] / 255f);
                            Color color = cmyk.ToGdiColor();
                            rgbLookup[3 * entry] = color.R;
                            rgbLookup[3 * entry + 1] = color.G;
                            rgbLookup[3 * entry + 2] = color.B;
                        }
                        converted = true;
                    }
                    if (baseName == "/DeviceGray" || baseName == "/CalGray")
                    {
                        for (int entry = 0; entry <= hival; entry++)
                        {
                            rgbLookup[3 * entry] = lookup[entry];
                            rgbLookup[3 * entry + 1] = lookup[entry];
                            rgbLookup[3 * entry + 2] = lookup[entry];
                        }
                        converted = true;
                    }
                    if (baseName == "/Separation")
                    {
                        for (int entry = 0; entry < hival + 1; entry++)
                        {
                            // Each Separation entry is passed to ToColor as its raw byte value,
                            // not scaled to 0..1.
                            Color color = baseSpace.ToColor(new double[] { lookup[entry] }).ToGdiColor();
                            rgbLookup[3 * entry] = color.R;
                            rgbLookup[3 * entry + 1] = color.G;
                            rgbLookup[3 * entry + 2] = color.B;
                        }
                        converted = true;
                    }
                    if (baseName == "/ICCBased")
                    {
                        IccBasedColorSpace iccSpace = baseSpace as IccBasedColorSpace;
                        if (iccSpace.GetComponentCount() == 3)
                        {
                            // A 3-component ICC table, like a CalRGB table below, is already 3
                            // bytes per entry and is used without conversion.
                            rgbLookup = lookup;
                            converted = true;
                        }
                        if (iccSpace.GetComponentCount() == 1)
                        {
                            for (int entry = 0; entry <= hival; entry++)
                            {
                                rgbLookup[3 * entry] = lookup[entry];
                                rgbLookup[3 * entry + 1] = lookup[entry];
                                rgbLookup[3 * entry + 2] = lookup[entry];
                            }
                            converted = true;
                        }
                    }
                    if (baseName == "/CalRGB")
                    {
                        rgbLookup = lookup;
                        converted = true;
                    }
                    if (converted) lookup = rgbLookup;
                }
                int rowBytes = samples.Length / height;
                // The data-derived row length is capped at the packed width, so extra bytes per
                // row are not read as pixels.
                if (rowBytes > (width + 7) / 8) rowBytes = (width + 7) / 8;
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col += 8)
                    {
                        byte packed = samples[row * rowBytes + col / 8];
                        int count = Math.Min(width - col, 8);
                        for (int k = 0; k < count; k++)
                        {
                            // The bit selects entry 0 or 1 of the now 3-byte RGB table, so only
                            // the first two entries are ever read.
                            int entry = (packed >> (7 - k) & 1) * 3;
                            int dest = row * stride + 4 * (col + k);
                            argb[dest] = lookup[entry + 2];
                            argb[dest + 1] = lookup[entry + 1];
                            argb[dest + 2] = lookup[entry];
                            argb[dest + 3] = 255;
                        }
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Converts 8-bit CalRGB triplets through the colour space's own ToColor, one pixel at a
        /// time. Samples are read with no row padding. Any other depth gives an all-zero buffer.
        /// </summary>
        private byte[] CalRgbToArgb(byte[] samples, int width, int height, int bitsPerComponent, CalRgbColorSpace calRgb)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            int rowBytes = width * 3;
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        int src = row * rowBytes + col * 3;
                        if (src + 2 >= samples.Length) break;
                        byte[] components = new byte[3];
                        Array.Copy(samples, src, components, 0, components.Length);
                        int dest = row * stride + 4 * col;
                        WriteBgr(argb, dest, calRgb.ToColor(components).ToGdiColor());
                        argb[dest + 3] = 255;
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Converts 8-bit DeviceN samples with one byte per colorant. Rows are width*count bytes
        /// long, so 2 colorants at width 10 is 20 bytes per row. The components array is reused for
        /// every pixel.
        /// </summary>
        private byte[] DeviceNToArgb(byte[] samples, int width, int height, int bitsPerComponent, DeviceNColorSpace deviceN)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            int count = deviceN.GetColorantCount();
            int rowBytes = width * count;
            byte[] components = new byte[count];
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        Array.Copy(samples, row * rowBytes + col * count, components, 0, components.Length);
                        int dest = row * stride + 4 * col;
                        WriteBgr(argb, dest, deviceN.ToColor(components).ToGdiColor());
                        argb[dest + 3] = 255;
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Converts 8-bit Separation tints. Converted colours are cached by byte value, so ToColor
        /// runs at most 256 times however large the image is. invert mirrors the resulting R, G and
        /// B rather than the tint.
        /// </summary>
        private byte[] SeparationToArgb(byte[] samples, int width, int height, int bitsPerComponent, ColorSpace separation, bool invert)
        {
            int stride = width * 4;
            byte[] argb = new byte[stride * height];
            Dictionary<byte, Color> cache = new Dictionary<byte, Color>();
            byte[] component = new byte[1];
            Color color = default(Color);
            if (bitsPerComponent == 8)
            {
                for (int row = 0; row < height; row++)
                {
                    for (int col = 0; col < width; col++)
                    {
                        component[0] = samples[row * width + col];
                        if (cache.ContainsKey(component[0]))
                        {
                            color = cache[component[0]];
                        }
                        else
                        {
                            color = separation.ToColor(component).ToGdiColor();
                            cache[component[0]] = color;
                        }
                        int dest = row * stride + 4 * col;
                        argb[dest] = invert ? (byte)(255 - color.B) : color.B;
                        argb[dest + 1] = invert ? (byte)(255 - color.G) : color.G;
                        argb[dest + 2] = invert ? (byte)(255 - color.R) : color.R;
                        argb[dest + 3] = 255;
                    }
                }
            }
            return argb;
        }

        /// <summary>
        /// Decodes the stream to a Bitmap, or returns null when no path produced one. imageMask
        /// reports the /ImageMask flag. isMainImage controls the second palette entry of image
        /// masks. error is set to -1 and not changed afterwards.
        /// </summary>
        public Bitmap ToBitmap(out bool imageMask, bool isMainImage, out int error)
        {
            error = -1;
            // /ImageMask changes the defaults: BitsPerComponent falls back to 1 instead of 8, and
            // the colour space is DeviceGray.
            imageMask = image.GetDictionary().GetBool("/ImageMask", false);
            int BitsPerComponent = image.GetDictionary().GetInt("/BitsPerComponent", imageMask ? 1 : 8);

            //get the colorspace
            ColorSpace colorSpace = imageMask ? new DeviceColorSpace("/DeviceGray") : ColorSpace.CreateColorSpace("", image.GetDictionary()["/ColorSpace"]);
            //get the filters
            string filterString = image.GetDictionary().GetObjectText("/Filter", "");
            // /Filter may be a single name or an array of names. If the tokenizer reports
            // TokenKind.Ev_Literal_Open, the text is split with ParseArrayTokens. Otherwise the
            // whole text becomes the only entry. An empty /Filter gives one empty entry that
            // matches no branch, so the raw bytes pass through unchanged.
            byte[] filterBytes = System.Text.Encoding.ASCII.GetBytes(filterString);
            TokenKind filterType = PdfTokenizer.GetTokenType(filterBytes);
            System.Collections.ArrayList filters = null;
            if (filterType == TokenKind.Ev_Literal_Open) filters = PdfTokenizer.ParseArrayTokens(filterBytes);
            else
            {
                filters = new System.Collections.ArrayList();
                filters.Add(System.Text.Encoding.ASCII.GetBytes(filterString));
            }

            //create the bitmap
            Bitmap theBitmap = null;
            // A missing /Width or /Height reads as 0. The 32-bit path then builds no bitmap,
            // because it requires both to be positive.
            int width = image.GetDictionary().GetInt("/Width", 0);
            int height = image.GetDictionary().GetInt("/Height", 0);

            // Without /Decode, a default array is chosen from the colour space. Only its first two
            // numbers are used below.
            PdfArray d = image.GetDictionary()["/Decode"] as PdfArray;
            if (d == null)
            {
                // Set to default from color space
                if (colorSpace != null)
                {
                    string cst = colorSpace.Type.Trim();
                    if (cst == "/DeviceRGB" || cst == "/CalRGB" || cst == "/ICCBased" || cst == "/Lab")
                        d = new PdfArray(new double[] { 0, 1, 0, 1, 0, 1 });
                    if (cst == "/DeviceCMYK")
                        d = new PdfArray(new double[] { 0, 1, 0, 1, 0, 1, 0, 1 });
                    if (cst == "/DeviceGray" || colorSpace.Type == "/CalGray")
                        d = new PdfArray(new double[] { 0, 1 });
                    if (cst == "/Separation" || cst == "/Indexed" || cst == "/DeviceN")
                        d = new PdfArray(new double[] { 0, 1 });
                }
                else
                {
                    d = new PdfArray(new double[] { 0, 1 });
                }
            }
            // A Decode pair whose first value is larger, as in [1 0], means the samples must be
            // inverted. Each codec branch does this itself and then clears the flag, so the
            // inversion is not applied twice.
            double[] dblDE = d.ToDoubleArray();
            bool reverseDecode = (dblDE[0] > dblDE[1]);

            // When /Mask is an array, it becomes a low and a high colour for colour-key masking.
            PdfColor smaskColor = null;
            PdfColor smaskColor2 = null;
            PdfArray mask = image.GetDictionary()["/Mask"] as PdfArray;
            if (mask != null)
            {
                // Mask values are sample levels and are divided by the largest sample value,
                // 2^bits - 1. At 8 bits a gray mask of [0 10] becomes 0 and 10/255.
                double maxValue = (1 << BitsPerComponent) - 1;
                double[] maskRange = mask.ToDoubleArray();
                // Each mask array holds min/max pairs per component. The even positions form the
                // low colour and the odd positions the high colour, so an RGB array [r0 r1 g0 g1
                // b0 b1] gives low (r0,g0,b0).
                if (colorSpace.Type == "/DeviceGray" && maskRange.Length == 2)
                {
                    smaskColor = new PdfGrayColor(maskRange[0] / maxValue);
                    smaskColor2 = new PdfGrayColor(maskRange[1] / maxValue);
                }
                if (colorSpace.Type == "/DeviceRGB" && maskRange.Length == 6)
                {
                    smaskColor = new RgbColor(maskRange[0] / maxValue, maskRange[2] / maxValue, maskRange[4] / maxValue);
                    smaskColor2 = new RgbColor(maskRange[1] / maxValue, maskRange[3] / maxValue, maskRange[5] / maxValue);
                }
                if (colorSpace.Type == "/DeviceCMYK" && maskRange.Length == 8)
                {
                    smaskColor = new CmykColor(maskRange[0] / maxValue, maskRange[2] / maxValue, maskRange[4] / maxValue, maskRange[6] / maxValue);
                    smaskColor2 = new CmykColor(maskRange[1] / maxValue, maskRange[3] / maxValue, maskRange[5] / maxValue, maskRange[7] / maxValue);
                }
                if (colorSpace.Type == "/Indexed" && maskRange.Length == 2)
                {
                    smaskColor = new PdfIndexedColor((int)maskRange[0], colorSpace as IndexedColorSpace);
                    smaskColor2 = new PdfIndexedColor((int)maskRange[1], colorSpace as IndexedColorSpace);
                }
            }

            //do we have an SMask image? (over rides the right to left mask defined above
            PdfStreamObject sMask = image.GetDictionary()["/SMask"] as PdfStreamObject;
            // /Mask can also be a stream, which is a stencil mask image. It uses the same key as
            // the array above, so at most one of the two casts succeeds.
            PdfStreamObject maskJBIG = image.GetDictionary()["/Mask"] as PdfStreamObject;

            //get the Decode parms
            PdfArray decodeParms = image.GetDictionary()["/DecodeParms"] as PdfArray;
            // /DecodeParms is put into an array with one entry per filter, so decodeParms[i] lines
            // up with filters[i]. A single dictionary, or a stream's dictionary, becomes a
            // one-element array.
            if (decodeParms == null)
            {
                PdfDictionary dicDecode = image.GetDictionary()["/DecodeParms"] as PdfDictionary;
                if (dicDecode == null)
                {
                    PdfStreamObject imgDicDecode = image.GetDictionary()["/DecodeParms"] as PdfStreamObject;
                    if (imgDicDecode != null) dicDecode = imgDicDecode.GetDictionary();
                }
                if (dicDecode != null)
                {
                    decodeParms = new PdfArray();
                    decodeParms.Add(dicDecode);
                }
            }

            //get the raw bytes because we now have the filter and decodeparms
            byte[] rawBytes = image.GetRawStream();

            //for each filter, get the bytes before we try to create a bitmap
            for (int i = 0; i < filters.Count; i++)
            {
                 // Filters run in listed order. The image codecs build theBitmap and most of them
                 // end the loop, while the generic filters replace rawBytes for the next filter.
                 filterString = System.Text.Encoding.ASCII.GetString((byte[])filters[i]);
                 if (filterString == "/JBIG2Decode")
                 {
                     // JBIG2 global segments come from the /JBIG2Globals stream in this filter's
                     // parameters. That stream is decoded with its own /Filter before being passed
                     // to the decoder.
                     byte[] globalData = null;
                     if (decodeParms != null && decodeParms.Length > i)
                     {
                         PdfDictionary j = decodeParms[i] as PdfDictionary;
                         if (j == null)
                         {
                             PdfStreamObject parmsStream = decodeParms[i] as PdfStreamObject;
                             if (parmsStream != null) j = parmsStream.GetDictionary();
                         }
                         if (j != null)
                         {
                             PdfStreamObject globalImage = j["/JBIG2Globals"] as PdfStreamObject;
                             if (globalImage != null)
                             {
                                 if (globalImage.GetRawStream() != null && globalImage.GetRawStream().Length > 0)
                                 {
                                     string globalDataFilter = globalImage.GetDictionary().GetObjectText("/Filter", "");
                                     globalData = StreamFilters.StreamDecoder.Decode(globalImage.GetRawStream(), globalDataFilter);
                                 }
                             }
                         }
                     }

                     // The JBIG2 decoder applies reverseDecode itself. Its output is turned into a
                     // paletted bitmap of the declared width and height.
                     Jbig2Decoder jbig2Decoder = new Jbig2Decoder(globalData);
                     MemoryStream ms = jbig2Decoder.Decode(new MemoryStream(rawBytes), reverseDecode);
                     ms.Position = 0;
                     theBitmap = jbig2Decoder.ToBitmap(ms, width, height);

                     //we need to set the colors on the indexed bitamp depending on mask, 
                     //mask color or normal
                     
                     ColorPalette newPallette = theBitmap.Palette;
                     // For an image mask, palette entry 0 is made transparent, since the ternary
                     // is evaluated inside the imageMask branch. Entry 1 is also made transparent
                     // when isMainImage is true.
                     if (imageMask)
                     {
                         newPallette.Entries[0] = Color.FromArgb(imageMask ? 0 : 255, newPallette.Entries[0]);
                         //only transparent the placed image
                         //rather than the images used in form xobjects
                         if (imageMask)
                         {
                             if (isMainImage)
                             {
                                 newPallette.Entries[1] = Color.FromArgb(0, newPallette.Entries[1]);
                             }
                         }
                     }
                     else if (colorSpace.Type != "/DeviceGray")
                     {
                         // For spaces other than DeviceGray, entries 0 and 1 become the space's
                         // colours for values 0.0 and 1.0.
                         double[] color = new double[] { 0.0 };
                         newPallette.Entries[0] = colorSpace.ToColor(color).ToGdiColor();
                         color[0] = 1;
                         newPallette.Entries[1] = colorSpace.ToColor(color).ToGdiColor();
                     }
                     
                     // Masks are applied before the colour space. The Apply*ToBitmap helpers
                     // dispose their input and return a new 32-bit bitmap, so theBitmap must be
                     // reassigned from their result.
                     if (theBitmap != null)
                     {
                         if (smaskColor != null && smaskColor2 != null) theBitmap = ApplyColorKeyMaskToBitmap(theBitmap, colorSpace, smaskColor, smaskColor2);
                         if (sMask != null) theBitmap = ApplySoftMaskToBitmap(theBitmap, sMask);
                         else if (maskJBIG != null) theBitmap = ApplyStencilMaskToBitmap(theBitmap, maskJBIG);
                         ApplyColorSpace(theBitmap, colorSpace, reverseDecode, false);
                         
                     }
                     // The palette copy edited above is assigned back, because a Bitmap's Palette
                     // property returns a copy. This branch does not end the loop.
                     theBitmap.Palette = newPallette;
                     reverseDecode = false;
                 }
                 if (filterString == "/JPXDecode")
                 {
                     // JPX data is decoded as CMYK when the space is DeviceCMYK or a 4-component
                     // ICC profile.
                     bool cmyk = false;
                     DeviceColorSpace deviceSpace = colorSpace as DeviceColorSpace;
                     if (deviceSpace != null && deviceSpace.Type == "/DeviceCMYK") cmyk = true;
                     IccBasedColorSpace iccSpace = colorSpace as IccBasedColorSpace;
                     if (iccSpace != null && iccSpace.GetComponentCount() == 4) cmyk = true;
                     JpxDecoder j2kDecoder = new JpxDecoder();
                     theBitmap = j2kDecoder.Decode(rawBytes, cmyk, reverseDecode);
                     reverseDecode = false;
                     if (theBitmap != null)
                     {
                         if (smaskColor != null && smaskColor2 != null) theBitmap = ApplyColorKeyMaskToBitmap(theBitmap, colorSpace, smaskColor, smaskColor2);
                         if (sMask != null) theBitmap = ApplySoftMaskToBitmap(theBitmap, sMask);
                         else if (maskJBIG != null) theBitmap = ApplyStencilMaskToBitmap(theBitmap, maskJBIG);
                         // isJpx true makes ApplyColorSpace skip the indexed palette mapping for
                         // the decoded bitmap.
                         ApplyColorSpace(theBitmap, colorSpace, reverseDecode, true);
                         break; //Don't do remaining filters!
                     }
                     else
                     {
                         // A failed JPX decode clears rawBytes, so the later fallback paths are
                         // skipped and ToBitmap returns null.
                         rawBytes = null;
                         break;
                     }
                 }
                 if (filterString == "/DCTDecode" || filterString == "/DCT")
                 {
                     // A DCT image is treated as CMYK for a DeviceCMYK space, a 4-component ICC
                     // space, a DeviceN whose GetSpaceName is CMYK or a 4-component ICC alternate,
                     // and any Separation space.
                     bool cmyk = false;
                     DeviceColorSpace deviceSpace = colorSpace as DeviceColorSpace;
                     if (deviceSpace != null && deviceSpace.Type == "/DeviceCMYK") cmyk = true;
                     IccBasedColorSpace iccSpace = colorSpace as IccBasedColorSpace;
                     if (iccSpace != null && iccSpace.GetComponentCount() == 4) cmyk = true;  //ICC
                     DeviceNColorSpace deviceNSpace = colorSpace as DeviceNColorSpace;
                     if (deviceNSpace != null) 
                     {
                         if (deviceNSpace.GetSpaceName() == "/DeviceCMYK") 
                             cmyk = true;
                         if (deviceNSpace.GetSpaceName() == "/ICCBased")
                         {
                             iccSpace = deviceNSpace.GetAlternateSpace() as IccBasedColorSpace;
                             if (iccSpace.GetComponentCount() == 4) cmyk = true;
                         }
                     }
                     SeparationColorSpace separationSpace = colorSpace as SeparationColorSpace;
                     if (separationSpace != null) cmyk = true;
                     if (!cmyk && rawBytes != null)
                     {
                         // A non-CMYK JPEG is decoded by GDI+. Its stream is kept in imageStream,
                         // since the bitmap depends on it until Dispose.
                         imageStream = new System.IO.MemoryStream(rawBytes);
                         theBitmap = (Bitmap)System.Drawing.Image.FromStream(imageStream, true);
                         if (smaskColor != null && smaskColor2 != null) theBitmap = ApplyColorKeyMaskToBitmap(theBitmap, colorSpace, smaskColor, smaskColor2);

                         if (sMask != null) theBitmap = ApplySoftMaskToBitmap(theBitmap, sMask);
                         else if (maskJBIG != null) theBitmap = ApplyStencilMaskToBitmap(theBitmap, maskJBIG);
                         ApplyColorSpace(theBitmap, colorSpace, reverseDecode, false);
                     }

                     if (cmyk)
                     {
                         // The CMYK path decodes samples itself and leaves theBitmap null. The
                         // code after the loop then converts rawBytes through ConvertToArgb.
                         JpegDecoder jpegDecoder = new JpegDecoder(rawBytes, -1);
                         jpegDecoder.Decode();
                         if (jpegDecoder.GetComponentCount() == 4)
                         {
                             // Samples are read in component order, four per pixel, and inverted
                             // (255 - s) when Decode is reversed.
                             rawBytes = new byte[jpegDecoder.Width * 4 * jpegDecoder.Height];

                             for (int p = 0; p < (jpegDecoder.Width * jpegDecoder.Height); p++ )
                             {
                                 double dbl = jpegDecoder.ReadSample();
                                 double dbl2 = jpegDecoder.ReadSample();
                                 double dbl3 = jpegDecoder.ReadSample();
                                 double dbl4 = jpegDecoder.ReadSample();

                                 rawBytes[4 * p] = reverseDecode ? (byte)(255 - dbl) : (byte)dbl;
                                 rawBytes[4 * p + 1] = reverseDecode ? (byte)(255 - dbl2) : (byte)dbl2;
                                 rawBytes[4 * p + 2] = reverseDecode ? (byte)(255 - dbl3) : (byte)dbl3;
                                 rawBytes[4 * p + 3] = reverseDecode ? (byte)(255 - dbl4) : (byte)dbl4;
                             }
                         }
                         if (jpegDecoder.GetComponentCount() == 3)
                         {
                             rawBytes = new byte[jpegDecoder.Width * 4 * jpegDecoder.Height];
                             
                             for (int j = 0; j < (jpegDecoder.Width * jpegDecoder.Height); j++)
                             {
                                 double s1 = jpegDecoder.ReadSample();
                                 double s2 = jpegDecoder.ReadSample();
                                 double s3 = jpegDecoder.ReadSample();
                                 // For 3-component data the fourth byte is fixed at 0, or 255 when
                                 // Decode is reversed, so each pixel still takes 4 bytes.
                                 double s4 = 0.0;
                                 
                                 rawBytes[4 * j] = reverseDecode ? (byte)(255 - s1) : (byte)s1;
                                 rawBytes[4 * j + 1] = reverseDecode ? (byte)(255 - s2) : (byte)s2;
                                 rawBytes[4 * j + 2] = reverseDecode ? (byte)(255 - s3) : (byte)s3;
                                 rawBytes[4 * j + 3] = reverseDecode ? (byte)(255 - s4) : (byte)s4;
                             }
                         }
                         if (jpegDecoder.GetComponentCount() == 1)
                         {
                             // Single-component data keeps one byte per pixel.
                             rawBytes = new byte[jpegDecoder.Width * jpegDecoder.Height];
                             for (int j = 0; j < jpegDecoder.Width * jpegDecoder.Height; j++)
                             {
                                 double gray = jpegDecoder.ReadSample();
                                 rawBytes[j] = reverseDecode ? (byte)(255 - gray) : (byte)gray;
                             }
                         }
                         reverseDecode = false;
                     }
                     break; //Don't do remaining filters!
                 }

                 if (filterString == "/CCITTFaxDecode" || filterString == "/CCF")
                 {   
                     // CCITT data is decoded by FaxTiffImage, using this filter's DecodeParms for
                     // polarity, byte alignment, end-of-line codes and coding mode.
                     FaxTiffImage ccitt = new FaxTiffImage();
                     ccitt.Width = width;
                     ccitt.Height = height;
                     if (decodeParms != null && decodeParms.Length > i)
                     {

                         PdfDictionary j = decodeParms[i] as PdfDictionary;
                         if (j == null) j = (decodeParms[i] as PdfStreamObject).GetDictionary();
                         ccitt.InvertColors = j.GetBool("/BlackIs1", false);
                         // /BlackIs1 sets the colour inversion, and a Decode array starting with 1
                         // flips it again. So BlackIs1 true with Decode [1 0] ends up not
                         // inverted.
                         if ((d[0] as PdfNumber).Value == 1.0) ccitt.InvertColors = !ccitt.InvertColors;
                         ccitt.PadRows = j.GetBool("/EncodedByteAlign", false);
                         ccitt.EolPresent = j.GetBool("/EndOfLine", false);
                         // The sign of /K picks the coding: negative for two-dimensional, zero for
                         // one-dimensional, positive for mixed.
                         int K = j.GetInt("/K", 0);
                         if (K < 0) ccitt.Compression = FaxCompression.TWODIMENSIONAL;
                         if (K == 0) ccitt.Compression = FaxCompression.ONEDIMENSIONAL;
                         if (K > 0) ccitt.Compression = FaxCompression.MIXEDDIMENSIONAL;

                         // /Columns overrides the width only when it is present and differs from
                         // /Width.
                         int width2 = j.GetInt("/Columns", -1);
                         if (width2 != width && width2 != -1) ccitt.Width = width2;
                     }
                     ccitt.ImageData = rawBytes;
                     // Like the JPEG path, the CCITT bitmap is built over a stream kept in
                     // imageStream until Dispose.
                     imageStream = new MemoryStream();
                     theBitmap = ccitt.ToBitmap(imageStream);

                     ColorPalette newPallette = theBitmap.Palette;
                     // With an Indexed colour space, the palette entries are taken from the
                     // space's colours in order.
                     if (image.GetDictionary()["/ColorSpace"] != null)
                     {
                         ColorSpace cs = ColorSpace.CreateColorSpace("", image.GetDictionary()["/ColorSpace"]);
                         IndexedColorSpace indexed = cs as IndexedColorSpace;
                         if (indexed != null)
                         {
                             Color[] colors = indexed.GetPaletteColors();
                             for (int entry = 0; entry < newPallette.Entries.Length; entry++)
                             {
                                 newPallette.Entries[entry] = colors[entry];
                             }
                         }
                     }
                     if (imageMask)
                     {
                         newPallette.Entries[0] = Color.FromArgb(imageMask ? 0 : 255, newPallette.Entries[0]);
                         //only transparent the placed image
                         //rather than the images used in form xobjects
                         if (imageMask)
                         {
                             if (isMainImage)
                             {
                                 newPallette.Entries[1] = Color.FromArgb(0, newPallette.Entries[1]);
                             }
                         }
                     }
                     theBitmap.Palette = newPallette;

                     reverseDecode = false;

                     // A stencil mask is applied here and maskJBIG is cleared, so the code after
                     // the loop does not apply it again.
                     if (maskJBIG != null)
                     {
                         theBitmap = ApplyStencilMaskToBitmap(theBitmap, maskJBIG);
                         maskJBIG = null;
                     }
                     break; //Don't do remaining filters!
                 }
                 // These filters only rewrite rawBytes for the next filter or the fallback
                 // conversion.
                 if (filterString == "/RunLengthDecode" || filterString == "/RL")
                     rawBytes = StreamFilters.StreamDecoder.RunLengthDecode(rawBytes);
                 if (filterString == "/ASCIIHexDecode" || filterString == "/AHx")
                     rawBytes = StreamFilters.StreamDecoder.AsciiHexDecode(rawBytes);
                 if (filterString == "/ASCII85Decode" || filterString == "/A85")
                     rawBytes = StreamFilters.StreamDecoder.Ascii85Decode(rawBytes);
                 if (filterString == "/FlateDecode" || filterString == "/Fl")
                 {
                     rawBytes = StreamFilters.StreamDecoder.FlateDecode(rawBytes);
                     // The predictor runs only when this filter has a non-null parameter entry.
                     // Otherwise the inflated bytes are used as they are.
                     if (decodeParms != null && decodeParms.Length > i && !(decodeParms[i] is PdfNull))
                     {

                         PdfDictionary j = decodeParms[i] as PdfDictionary;
                         if (j == null) j = (decodeParms[i] as PdfStreamObject).GetDictionary();

                         int v1 = j.GetInt("/Predictor", 1);
                         int width2 = j.GetInt("/Columns", width);
                         int c = j.GetInt("/Colors", 1);
                         int bit = j.GetInt("/BitsPerComponent", 8);
                         if(bit == -1) bit = BitsPerComponent;
                         // bpx is the number of bytes in one predicted row. For example, 8 bits, 3
                         // colours and 100 columns give (2400+7)/8 = 300.
                         int bpx = (BitsPerComponent * c * width2 + 7) / 8;
                         rawBytes = StreamFilters.StreamDecoder.ApplyPredictor(rawBytes, v1, bit, height, width2, c, bpx);
                         // When the predictor parameters say 4 bits, the rest of ToBitmap treats
                         // the samples as 8 bits.
                         if (bit == 4) BitsPerComponent = 8;
                     }
                }
                
                if (filterString == "/LZWDecode" || filterString == "/LZW")
                {
                     // A PdfNull parameter entry means LZW gets no parameters and no predictor
                     // runs. Otherwise the same dictionary goes both to the LZW decoder and to
                     // ApplyPredictor.
                     PdfDictionary j = null;
                     if (decodeParms != null && decodeParms.Length > i)
                     {
                         PdfNull nullParms = decodeParms[i] as PdfNull;
                         if(nullParms == null)
                         {
                            j = decodeParms[i] as PdfDictionary;
                            if (j == null) j = (decodeParms[i] as PdfStreamObject).GetDictionary();
                         }
                     }
                     rawBytes = StreamFilters.StreamDecoder.LzwDecode(rawBytes, j);
                     if (j != null)
                     {
                         int v1 = j.GetInt("/Predictor", 1);
                         int width2 = j.GetInt("/Columns", width);
                         int c = j.GetInt("/Colors", 1);
                         int bit = j.GetInt("/BitsPerComponent", 8);
                         int bpx = (BitsPerComponent * c * width2 + 7) / 8;
                         rawBytes = StreamFilters.StreamDecoder.ApplyPredictor(rawBytes, v1, bit, height, width2, c, bpx);
                     }
                } 
            }

            // Fast path for unmasked 1-bit gray, RGB or indexed data: the bits are copied straight
            // into a Format1bppIndexed bitmap instead of being expanded to 32 bits.
            if (theBitmap == null && rawBytes != null && BitsPerComponent == 1 &&
                (colorSpace.Type == "/DeviceGray" || colorSpace.Type == "/DeviceRGB" || colorSpace.Type == "/Indexed"))
            {
                if (sMask == null)
                {
                    // GDI+ bitmap rows are padded to a multiple of 4 bytes, so each packed row is
                    // copied into a padded buffer. Width 10 gives 2 bytes per row, padded to 4.
                    int bytesPerRow = (width + 7) / 8;
                    int bytesPerRow4 = (bytesPerRow + 3) / 4 * 4;
                    if (bytesPerRow4 != (bytesPerRow / 4))
                    {
                        byte[] rawBytes4 = new byte[(bytesPerRow4) * height];
                        int lenleft = rawBytes.Length;
                        for (int row = 0; row < height; ++row)
                        {
                            // Copying stops when the data runs out, either by the len check or by
                            // the catch, which moves row to height. Rows that were not copied stay
                            // zero.
                            try
                            {
                                int len = Math.Min(lenleft, bytesPerRow);
                                if (len == 0) break;
                                lenleft -= len;
                                Array.Copy(rawBytes, row * bytesPerRow, rawBytes4, row * bytesPerRow4, len);
                            }
                            catch
                            { row = height; }
                        }
                        rawBytes = rawBytes4;
                    }


                    // The padded buffer is copied into the locked bits as one block. Its length
                    // equals the padded row length times the height.
                    theBitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
                    BitmapData bitmapData = theBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
                    Marshal.Copy(rawBytes, 0, bitmapData.Scan0, rawBytes.Length);
                    theBitmap.UnlockBits(bitmapData);
                    ColorPalette newPallette = theBitmap.Palette;
                    // For gray or RGB, bit 0 is black and bit 1 is white, swapped when Decode is
                    // reversed.
                    if (colorSpace.Type == "/DeviceGray" || colorSpace.Type == "/DeviceRGB")
                    {
                        if (!reverseDecode)
                        {
                            newPallette.Entries[0] = Color.Black;
                            newPallette.Entries[1] = Color.White;
                        }
                        else
                        {
                            newPallette.Entries[0] = Color.White;
                            newPallette.Entries[1] = Color.Black;
                        }
                    }
                    else if (colorSpace.Type == "/Indexed")
                    {
                        IndexedColorSpace indexed = colorSpace as IndexedColorSpace;
                        Color[] colors = indexed.GetPaletteColors();
                        // Indices inside the /Mask range have their palette colours made
                        // transparent before the palette is built.
                        if (mask != null)
                        {
                            double[] mr = mask.ToDoubleArray();
                            for (int index = (int)mr[0]; index <= (int)mr[1]; index++)
                            {
                                if (index >= 0 && index < colors.Length)
                                {
                                    colors[index] = Color.FromArgb(0, colors[index]);
                                }
                            }
                        }

                        // Only palette entries 0 and 1 are used at 1 bit. A reversed Decode swaps
                        // which index gets which colour.
                        if (!reverseDecode)
                        {
                            newPallette.Entries[0] = colors[0];
                            if (colors.Length > 1)
                            {
                                newPallette.Entries[1] = colors[1];
                            }
                        }
                        else
                        {
                            if (colors.Length > 1)
                            {
                                newPallette.Entries[0] = colors[1];
                            }
                            newPallette.Entries[1] = colors[0];
                        }
                    }

                    theBitmap.Palette = newPallette;

                    // Clearing rawBytes stops the 32-bit path below from running for this image.
                    rawBytes = null;

                    if (maskJBIG != null)
                        theBitmap = ApplyStencilMaskToBitmap(theBitmap, maskJBIG);

                }
            }

            if (theBitmap == null && rawBytes != null)
            {
                // Inversion is done here on the raw bytes: 1-bit samples by bitwise NOT and 8-bit
                // samples as 255 - x. The flag is then cleared, so ConvertToArgb is always called
                // with false.
                if (reverseDecode)
                {
                        if (BitsPerComponent == 1)
                        {
                            for (int i = 0; i < rawBytes.Length; i++)
                            {
                                rawBytes[i] = (byte)(~rawBytes[i]);
                            }
                        }
                        if (BitsPerComponent == 8)
                        {
                            for (int i = 0; i < rawBytes.Length; i++)
                            {
                                rawBytes[i] = (byte)(255 - rawBytes[i]);
                            }                        
                        }
                        reverseDecode = false;
                }
                byte[] data = ConvertToArgb(rawBytes, width, height, BitsPerComponent, reverseDecode);
                rawBytes = null;
                // An indexed image's /Mask range is applied inside IndexedToArgb through alpha, so
                // the colour-key pass is skipped for it.
                if (colorSpace != null && colorSpace.Type == "/Indexed") smaskColor = null;
                if (smaskColor != null && smaskColor2 != null) ApplyColorKeyMask(data, colorSpace, smaskColor, smaskColor2);
                // Soft and stencil masks can resample the buffer to the mask's size. width and
                // height are passed by ref so the bitmap below is built at the new size.
                if (sMask != null) ApplySoftMask(ref data, ref width, ref height, sMask);
                else if (maskJBIG != null) ApplyStencilMask(ref data, ref width, ref height, maskJBIG);
                // The buffer's stride is width*4, which matches Format32bppArgb rows, so it is
                // copied in one block.
                if (data != null && width > 0 & height > 0)
                {
                    theBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                    Rectangle rectangle = new Rectangle(0, 0, width, height);
                    BitmapData bmd = theBitmap.LockBits(rectangle, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                    Marshal.Copy(data, 0, bmd.Scan0, data.Length);
                    theBitmap.UnlockBits(bmd);
                    int dlen = data.Length;
                    data = null;
                    // A collection is forced only after buffers larger than 5*1024*1024 bytes.
                    if (dlen > 5 * 1024 * 1024) System.GC.Collect();
                }
            }
           
            return theBitmap;
        }
        /// <summary>
        /// Redraws source into a new 32-bit ARGB bitmap, which also converts paletted formats. It
        /// then disposes source, so callers must use only the returned bitmap. Next it writes
        /// soft-mask alpha through ApplySoftMask.
        /// </summary>
        private Bitmap ApplySoftMaskToBitmap(Bitmap source, PdfStreamObject softMask)
        {
            Bitmap bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawImage(source, 0, 0, source.Width, source.Height);
            graphics.Dispose();
            source.Dispose();
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[bitmapData.Stride * bitmap.Height];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            int width = bitmap.Width;
            int height = bitmap.Height;
            ApplySoftMask(ref pixels, ref width, ref height, softMask);
            // If the mask resized the pixels, the locked bitmap no longer fits. It is released and
            // a bitmap of the mask's size is locked in its place.
            if (height != bitmap.Height || width != bitmap.Width)
            {
                bitmap.UnlockBits(bitmapData);
                bitmap.Dispose();
                bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                rect = new Rectangle(0, 0, width, height);
                bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            }
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }
        /// <summary>
        /// Same redraw, mask and swap steps as for soft masks, but for a stencil mask. The source
        /// resolution is copied to the new bitmap, and source is disposed.
        /// </summary>
        private Bitmap ApplyStencilMaskToBitmap(Bitmap source, PdfStreamObject stencilMask)
        {
            Bitmap bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawImage(source, 0, 0);
            graphics.Dispose();
            source.Dispose();
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[bitmapData.Stride * bitmap.Height];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            int width = bitmap.Width;
            int height = bitmap.Height;
            ApplyStencilMask(ref pixels, ref width, ref height, stencilMask);
            if (height != bitmap.Height || width != bitmap.Width)
            {
                bitmap.UnlockBits(bitmapData);
                bitmap.Dispose();
                bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                rect = new Rectangle(0, 0, width, height);
                bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            }
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        /// <summary>
        /// Redraws source into 32-bit ARGB, disposes source, and sets alpha 0 on pixels inside the
        /// colour-key range. The size never changes here.
        /// </summary>
        private Bitmap ApplyColorKeyMaskToBitmap(Bitmap source, ColorSpace colorSpace, PdfColor lowColor, PdfColor highColor)
        {
            Bitmap bitmap = new Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            source.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.DrawImage(source, 0, 0, source.Width, source.Height);
            graphics.Dispose();
            source.Dispose();
            Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[bitmapData.Stride * bitmap.Height];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            ApplyColorKeyMask(pixels, colorSpace, lowColor, highColor);
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            bitmap.UnlockBits(bitmapData);
            return bitmap;
        }

        /// <summary>
        /// Applies colour-space corrections in place to a bitmap built by a codec. Separation, Lab
        /// and, except for JPX, Indexed spaces remap colours. Otherwise invert mirrors the data,
        /// and only Format8bppIndexed and Format32bppArgb are handled.
        /// </summary>
        private void ApplyColorSpace(Bitmap bitmap, ColorSpace colorSpace, bool invert, bool isJpx)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            Rectangle rectangle = new Rectangle(0, 0, width, height);
            BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadWrite, bitmap.PixelFormat);
            byte[] pixels = new byte[bitmapData.Stride * height];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            SeparationColorSpace separation = colorSpace as SeparationColorSpace;
            if (separation != null)
            {
                ApplySeparationColors(pixels, bitmap.PixelFormat, width, height, bitmapData.Stride, bitmap, separation, invert);
            }
            else
            {
                LabColorSpace lab = colorSpace as LabColorSpace;
                if (lab != null)
                {
                    ApplyLabColors(pixels, bitmap.PixelFormat, width, height, bitmapData.Stride, bitmap, lab);
                }
                else
                {
                    IndexedColorSpace indexed = colorSpace as IndexedColorSpace;
                    if (indexed != null && !isJpx) ApplyIndexedColors(pixels, bitmap.PixelFormat, width, height, bitmapData.Stride, bitmap, indexed, invert);
                    else if (invert)
                    {
                        switch (bitmap.PixelFormat)
                        {
                            case PixelFormat.Format8bppIndexed:
                                // For an 8-bit paletted bitmap, the index bytes are inverted, not
                                // the palette colours.
                                for (int i = 0; i < pixels.Length; i++)
                                    pixels[i] = (byte)(255 - pixels[i]);
                                break;
                            case PixelFormat.Format32bppArgb:
                                // For 32-bit pixels, B, G and R are inverted and alpha is left
                                // unchanged.
                                for (int j = 0; j < pixels.Length; j += 4)
                                {
                                    pixels[j] = (byte)(255 - pixels[j]);
                                    pixels[j + 1] = (byte)(255 - pixels[j + 1]);
                                    pixels[j + 2] = (byte)(255 - pixels[j + 2]);
                                }
                                break;
                        }
                    }
                }
            }
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            bitmap.UnlockBits(bitmapData);
        }
        /// <summary>
        /// Recolours a codec bitmap through a Separation space. Its tint is the pixel's average
        /// brightness, (R+G+B)/765, so white gives 1.0. 8-bit images have their palette rewritten
        /// and 24-bit images their pixels. Other formats are left as they are.
        /// </summary>
        private void ApplySeparationColors(byte[] pixels, PixelFormat format, int width, int height, int stride, Bitmap bitmap, SeparationColorSpace separation, bool invert)
        {
            if (format == PixelFormat.Format8bppIndexed)
            {
                ColorPalette palette = bitmap.Palette;
                Color[] colors = new Color[palette.Entries.Length];
                for (int i = 0; i < colors.Length; i++)
                {
                    Color color = palette.Entries[i];
                    double[] value = new double[]
                    {
                        (float)(color.R + color.G + color.B) / 765f
                    };
                    // invert mirrors the tint only for paletted images. The 24-bit loop below does
                    // not use it.
                    if (invert)
                    {
                        value[0] = 1 - value[0];
                    }
                    color = separation.ToColor(value).ToGdiColor();
                    colors[i] = color;
                }
                for (int j = 0; j < colors.Length; j++)
                {
                    palette.Entries[j] = colors[j];
                }
                bitmap.Palette = palette;
            }
            if (format == PixelFormat.Format24bppRgb)
            {
                for (int k = 0; k < height; k++)
                {
                    for (int l = 0; l < width; l++)
                    {
                        int offset = k * stride + l * 3;
                        double[] value = new double[]
                        {
                            (float)(pixels[offset] + pixels[offset + 1] + pixels[offset + 2]) / 765f
                        };
                        Color color = separation.ToColor(value).ToGdiColor();
                        pixels[offset] = color.B;
                        pixels[offset + 1] = color.G;
                        pixels[offset + 2] = color.R;
                    }
                }
            }
        }
        private void ApplyLabColors(byte[] pixels, PixelFormat format, int width, int height, int stride, Bitmap bitmap, LabColorSpace lab)
        {
            double lScale = 0.39215686274509803;
            // The a and b channels are stretched from bytes onto the space's range. With range
            // [-100 100], aScale is 200/255, so byte 0 maps to -100 and 255 maps to 100.
            double aScale = (lab.GetRange()[1] - lab.GetRange()[0]) / 255.0;
            double bScale = (lab.GetRange()[3] - lab.GetRange()[2]) / 255.0;
            // In the paletted case each index used by a pixel is converted once more. Palette
            // entries that no pixel uses end as default(Color).
            if (format == PixelFormat.Format8bppIndexed)
            {
                ColorPalette palette = bitmap.Palette;
                Color[] colors = new Color[palette.Entries.Length];
                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        int offset = i * stride + j;
                        int index = (int)pixels[offset];
                        Color color = palette.Entries[index];
                        double[] value = new double[]
                        {
                            lScale * (double)color.R, 
                            aScale * (double)color.G + lab.GetRange()[0], 
                            bScale * (double)color.B + lab.GetRange()[2]
                        };
                        color = lab.ToColor(value).ToGdiColor();
                        colors[index] = color;
                    }
                }
                for (int k = 0; k < colors.Length; k++)
                {
                    palette.Entries[k] = colors[k];
                }
                bitmap.Palette = palette;
            }
            if (format == PixelFormat.Format24bppRgb)
            {
                for (int l = 0; l < height; l++)
                {
                    for (int m = 0; m < width; m++)
                    {
                        // In 24-bit data the bytes are in B, G, R order, so L is read from
                        // offset+2 and b from offset.
                        int offset = l * stride + m * 3;
                        double[] value = new double[]
                        {
                            lScale * (double)pixels[offset + 2], 
                            aScale * (double)pixels[offset + 1] + lab.GetRange()[0], 
                            bScale * (double)pixels[offset] + lab.GetRange()[2]
                        };
                        Color color = lab.ToColor(value).ToGdiColor();
                        pixels[offset] = color.B;
                        pixels[offset + 1] = color.G;
                        pixels[offset + 2] = color.R;
                    }
                }
            }
        }
        /// <summary>
        /// Maps a codec bitmap through an Indexed space. For 8-bit images each index used by a
        /// pixel gets its palette colour. For 24-bit images the average of the three channel bytes
        /// is used as the index value.
        /// </summary>
        private void ApplyIndexedColors(byte[] pixels, PixelFormat format, int width, int height, int stride, Bitmap bitmap, IndexedColorSpace indexed, bool invert)
        {
            if (format == PixelFormat.Format8bppIndexed)
            {
                byte[] component = new byte[1];
                ColorPalette palette = bitmap.Palette;
                Color[] colors = new Color[palette.Entries.Length];
                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        int offset = i * stride + j;
                        component[0] = pixels[offset];
                        Color color = indexed.ToColor(component).ToGdiColor();
                        colors[(int)pixels[offset]] = color;
                    }
                }
                for (int k = 0; k < colors.Length; k++)
                {
                    palette.Entries[k] = colors[k];
                }
                bitmap.Palette = palette;
            }
            if (format == PixelFormat.Format24bppRgb)
            {
                for (int l = 0; l < height; l++)
                {
                    for (int m = 0; m < width; m++)
                    {
                        int offset = l * stride + m * 3;
                        double[] value = new double[]
                        {
                            (double)(pixels[offset] + pixels[offset + 1] + pixels[offset + 2]) / 3.0
                        };
                        Color color = indexed.ToColor(value).ToGdiColor();
                        pixels[offset] = color.B;
                        pixels[offset + 1] = color.G;
                        pixels[offset + 2] = color.R;
                    }
                }
            }
        }
        /// <summary>
        /// Sets each pixel's alpha from a soft mask image. When the mask's size differs from the
        /// image, the image pixels are resampled to the mask's size, and width and height are
        /// updated through ref.
        /// </summary>
        private void ApplySoftMask(ref byte[] pixels, ref int width, ref int height, PdfStreamObject softMask)
        {
            int maskWidth = softMask.GetDictionary().GetInt("/Width", 1);
            int maskHeight = softMask.GetDictionary().GetInt("/Height", 1);
            string filter = softMask.GetDictionary().GetObjectText("/Filter", "");
            bool invert = false;
            PdfArray decode = softMask.GetDictionary()["/Decode"] as PdfArray;
            if (decode != null)
            {
                double[] decodeValues = decode.ToDoubleArray();
                // A mask /Decode whose first value is larger, as in [1 0], inverts the mask
                // values.
                invert = (decodeValues[0] > decodeValues[1]);
            }
            byte[] maskBytes = null;
            int rowbytes = -1;
            // A JBIG2 or CCITT mask is decoded by a nested ImageDecoder into a bitmap. Its stride
            // is kept in rowbytes, so unpacking follows the bitmap's padded rows.
            if (filter.IndexOf("JBIG2") != -1 || filter.IndexOf("CCITT") != -1)
            {
                bool maskIsImageMask = false;
                int maskError = -1;
                ImageDecoder maskDecoder = new ImageDecoder(softMask);
                Bitmap bitmap = maskDecoder.ToBitmap(out maskIsImageMask, true, out maskError);
                // Any Decode inversion is dropped for masks decoded through a nested ImageDecoder.
                if (invert) invert = false;
                Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, bitmap.PixelFormat);
                rowbytes = bitmapData.Stride;
                maskBytes = new byte[bitmapData.Stride * rect.Height];
                Marshal.Copy(bitmapData.Scan0, maskBytes, 0, maskBytes.Length);
                bitmap.UnlockBits(bitmapData);
                bitmap.Dispose();
            }
            else
            {
                // Other masks are decoded with their /Filter, then run through the predictor from
                // /DecodeParms, given as a dictionary or as the first element of an array.
                maskBytes = StreamFilters.StreamDecoder.Decode(softMask.GetRawStream(), filter);
                PdfDictionary dicDecode = softMask.GetDictionary().GetSubDictionary("/DecodeParms", null);
                if (dicDecode == null)
                {
                    PdfArray decodeParmsArray = softMask.GetDictionary().GetArray("/DecodeParms", null);
                    if (decodeParmsArray != null && decodeParmsArray.Length > 0)
                        dicDecode = decodeParmsArray.GetDictionary(0);
                }
                if (dicDecode != null)
                {
                    int v = dicDecode.GetInt("/Predictor", 1);
                    int width2 = dicDecode.GetInt("/Columns", width);
                    int c = dicDecode.GetInt("/Colors", 1);
                    int bit = dicDecode.GetInt("/BitsPerComponent", 8);
                    int bpx = (bit * c * width2 + 7) / 8;
                    maskBytes = StreamFilters.StreamDecoder.ApplyPredictor(maskBytes, v, bit, maskHeight, width2, c, bpx);
                }
            }
            // A 1-bit mask is expanded to one byte per sample, 0 or 255. rowbytes is -1 unless a
            // bitmap stride was recorded above.
            if (softMask.GetDictionary().GetInt("/BitsPerComponent", 8) == 1)
            {
                maskBytes = UnpackOneBitSamples(maskBytes, maskWidth, maskHeight, rowbytes);
            }
            if (maskWidth != width || maskHeight != height)
            {
                pixels = ResizeSamples(pixels, width, height, maskWidth, maskHeight);
                width = maskWidth;
                height = maskHeight;
            }
            // The pixels are 4 bytes each and the mask has one byte per sample. Once the sizes
            // match, mask byte (j, x) sets the alpha of pixel (j, x).
            int sourcebytesPerRow = width * 4;
            int destbytesPerRow = maskWidth;
            for (int j = 0; j < height; j++)
            {
                for (int l = 0; l < width * 4; l += 4)
                {
                    int maskIndex = j * destbytesPerRow + l/4;
                    // Where the mask data ends early, pixels stay opaque.
                    if (maskIndex < maskBytes.Length)
                        pixels[j * sourcebytesPerRow + l + 3] = invert ? (byte)(255 - maskBytes[maskIndex]) : maskBytes[maskIndex];
                    else pixels[j * sourcebytesPerRow + l + 3] = 255;
                }
            }
        }
        /// <summary>
        /// Makes pixels fully transparent or fully opaque from a stencil mask image, which is
        /// decoded by a nested ImageDecoder. The image pixels are resampled to the mask's size when
        /// the sizes differ.
        /// </summary>
        private void ApplyStencilMask(ref byte[] pixels, ref int width, ref int height, PdfStreamObject stencilMask)
        {
            bool invert = false;
            int maskWidth = stencilMask.GetDictionary().GetInt("/Width", 1);
            int maskHeight = stencilMask.GetDictionary().GetInt("/Height", 1);
            byte[] maskBytes = null;
            int stride = 0;
            ImageDecoder maskDecoder = new ImageDecoder(stencilMask);
            bool maskIsImageMask = false;
            int maskError = -1;
            Bitmap bitmap = maskDecoder.ToBitmap(out maskIsImageMask, true, out maskError);
            Rectangle rect = new Rectangle(0, 0, maskWidth, maskHeight);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, bitmap.PixelFormat);
            stride = bitmapData.Stride;
            bool indexed = bitmap.PixelFormat == PixelFormat.Format1bppIndexed;
            ColorPalette bitmapPallette = bitmap.Palette;
            // The mask sense is flipped when palette entry 0 has both R and G at 255, or has B at
            // 255. This follows the && before || grouping.
            if (bitmapPallette.Entries[0].R == 255 && bitmapPallette.Entries[0].G == 255 ||
                            bitmapPallette.Entries[0].B == 255) invert = true;
            maskBytes = new byte[bitmapData.Stride * maskHeight];
            Marshal.Copy(bitmapData.Scan0, maskBytes, 0, maskBytes.Length);
            bitmap.UnlockBits(bitmapData);
            bitmap.Dispose();
            if (maskWidth != width || maskHeight != height)
            {
                pixels = ResizeSamples(pixels, width, height, maskWidth, maskHeight);
                width = maskWidth;
                height = maskHeight;
            }
            for (int j = 0; j < height; j++)
            {
                for (int l = 0; l < width; l++)
                {
                    int bit = 0;
                    // A 1bpp mask is read most significant bit first, using the bitmap's stride.
                    // Any other format is read from the first byte of each 4-byte pixel, with a
                    // row pitch of width*4.
                    if (indexed)
                    {
                        int byteInRow = l / 8;
                        int byteIndex = j * stride + byteInRow;
                        int packed = maskBytes[byteIndex];
                        int bitInByte = l - byteInRow * 8;
                        bit = packed >> 7 - bitInByte & 1;
                    }
                    else
                    {
                        int firstByte = maskBytes[j * width * 4 + l * 4];
                        bit = (firstByte == 0) ? 0 : 1;
                    }
                    // A set bit makes the pixel transparent and a clear bit opaque, before any
                    // inversion.
                    byte nmaskVal = (byte)((bit == 1) ? 0 : 255);
                    if (invert) nmaskVal = (byte)(255 - nmaskVal);
                    pixels[j * width * 4 + 4 * l + 3] = nmaskVal;
                }
            }
        }
        /// <summary>
        /// Treats pixels as B, G, R, A quadruples and sets alpha 0 where all three colour bytes lie
        /// within the low and high key colours. For example, with low (0,0,0) and high (10,10,10),
        /// a pixel with B 5, G 3, R 9 is hidden.
        /// </summary>
        private void ApplyColorKeyMask(byte[] pixels, ColorSpace colorSpace, PdfColor lowColor, PdfColor highColor)
        {
            Color gdiColor = lowColor.ToGdiColor();
            Color gdiColor2 = highColor.ToGdiColor();
            byte r = gdiColor.R;
            byte g = gdiColor.G;
            byte b = gdiColor.B;
            byte r2 = gdiColor2.R;
            byte g2 = gdiColor2.G;
            byte b2 = gdiColor2.B;
            for (int i = 0; i < pixels.Length; i += 4)
            {
                if (pixels[i] >= b && pixels[i + 1] >= g && pixels[i + 2] >= r && pixels[i] <= b2 && pixels[i + 1] <= g2 && pixels[i + 2] <= r2)
                {
                    pixels[i + 3] = 0;
                }
            }
        }
        /// <summary>
        /// Expands packed 1-bit rows, most significant bit first, into one byte per sample: 255 for
        /// a set bit and 0 for a clear one. rowBytes -1 means rows are (width+7)/8 bytes, so width
        /// 10 uses 2 bytes per row and only the top two bits of the second byte.
        /// </summary>
        internal static byte[] UnpackOneBitSamples(byte[] packed, int width, int height, int rowBytes)
        {
            int bytesPerRow = rowBytes != -1 ? rowBytes : (width + 7) / 8;
            byte[] samples = new byte[width * height];
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j += 8)
                {
                    byte packedByte = packed[i * bytesPerRow + j / 8];
                    byte value = (byte)((packedByte >> 7 & 1) * 255);
                    samples[i * width + j] = value;
                    if (j + 1 < width)
                    {
                        value = (byte)((packedByte >> 6 & 1) * 255);
                        samples[i * width + j + 1] = value;
                    }
                    if (j + 2 < width)
                    {
                        value = (byte)((packedByte >> 5 & 1) * 255);
                        samples[i * width + j + 2] = value;
                    }
                    if (j + 3 < width)
                    {
                        value = (byte)((packedByte >> 4 & 1) * 255);
                        samples[i * width + j + 3] = value;
                    }
                    if (j + 4 < width)
                    {
                        value = (byte)((packedByte >> 3 & 1) * 255);
                        samples[i * width + j + 4] = value;
                    }
                    if (j + 5 < width)
                    {
                        value = (byte)((packedByte >> 2 & 1) * 255);
                        samples[i * width + j + 5] = value;
                    }
                    if (j + 6 < width)
                    {
                        value = (byte)((packedByte >> 1 & 1) * 255);
                        samples[i * width + j + 6] = value;
                    }
                    if (j + 7 < width)
                    {
                        value = (byte)((packedByte & 1) * 255);
                        samples[i * width + j + 7] = value;
                    }
                }
            }
            return samples;
        }
        /// <summary>
        /// Resamples a 32-bit BGRA buffer with a row length of width*4 to a new size, using bicubic
        /// GDI+ drawing. The result has rows of the new bitmap's stride, which for 32-bit pixels is
        /// newWidth*4.
        /// </summary>
        internal static byte[] ResizeSamples(byte[] pixels, int width, int height, int newWidth, int newHeight)
        {
            Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            Rectangle rect = new Rectangle(0, 0, width, height);
            BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(pixels, 0, bitmapData.Scan0, pixels.Length);
            bitmap.UnlockBits(bitmapData);
            Bitmap bitmap2 = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
            Graphics graphics = Graphics.FromImage(bitmap2);
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(bitmap, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
            graphics.Dispose();
            bitmap.Dispose();
            rect = new Rectangle(0, 0, newWidth, newHeight);
            bitmapData = bitmap2.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            pixels = new byte[bitmapData.Stride * newHeight];
            Marshal.Copy(bitmapData.Scan0, pixels, 0, pixels.Length);
            bitmap2.UnlockBits(bitmapData);
            bitmap2.Dispose();
            return pixels;
        }
    }
}
