namespace AnnotationRendering;
using System;
using System.Collections.Generic;

using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using Bitmap = System.Drawing.Bitmap;


/// <summary>
/// Represents a pinned 32-bit ARGB pixel array that is exposed as bitmaps.
/// </summary>
internal class PixelBuffer : IDisposable
{
    /// <summary>
    /// Initializes a new instance of the PixelBuffer class.
    /// </summary>
    /// <param name="width">The image width.</param>
    /// <param name="height">The image height.</param>
    internal PixelBuffer(int width, int height)
        : this(width, height, 0xffffffff)
    { }

    /// <summary>
    /// Initializes a new instance of the PixelBuffer class.
    /// </summary>
    /// <param name="width">The image width.</param>
    /// <param name="height">The image height.</param>
    /// <param name="firstPixel">The color of the first pixel.</param>
    internal PixelBuffer(int width, int height, uint firstPixel)
    {
        this.width = width;
        this.height = height;
        // width * height is computed in int and can overflow for very large images.
        this.pixels = new int[width * height];
        // The array stays pinned for the life of the instance, because the bitmaps read the pixels
        // straight from its address; unpinning it early would leave them pointing at memory the GC
        // may move.
        this.pixelsHandle = GCHandle.Alloc(this.pixels, GCHandleType.Pinned);
        this.pixelsAddress = Marshal.UnsafeAddrOfPinnedArrayElement(this.pixels, 0);
        // The stride is width * 4 because each pixel is one 32-bit ARGB int and rows have no
        // padding.
        // Premultiplied, which equals ARGB for the opaque and fully clear fills used here: only
        // with it does libgdiplus (Mono) draw straight into the shared memory.
        this.bitmap = new Bitmap(width, height,
            width * 4, PixelFormat.Format32bppPArgb,
                this.pixelsAddress);
        // GDI+ gives a new bitmap the display's resolution; libgdiplus (Mono) leaves it 0.
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(this.bitmap)) this.bitmap.SetResolution(g.DpiX, g.DpiY);
        // Despite the parameter name, the value is written to every pixel; the default 0xffffffff
        // gives opaque white.
        this.FillPixels((int)firstPixel);
        this.bitmaps = new List<Bitmap>();
    }

    /// <summary>
    /// Gets the image stored in the device.
    /// </summary>
    internal Bitmap GetBitmap() { return this.bitmap; }

    /// <summary>
    /// Gets the image width.
    /// </summary>
    internal int Width { get { return this.width; } }

    /// <summary>
    /// Gets the image height.
    /// </summary>
    internal int Height { get { return this.height; } }

    /// <summary>
    /// Set the color of every pixel.
    /// </summary>
    /// <param name="color">All pixels with this color.</param>
    internal void FillPixels(int color)
    {
        for (int i = 0; i < this.pixels.Length; i++)
            this.pixels[i] = color;
    }

    /// <summary>
    /// Creates a new Bitmap with the specified XDPI and YDPI which stored the image stored in the device.
    /// </summary>
    /// <param name="xdpi">The new image XDPI.</param>
    /// <param name="ydpi">The new image YDPI.</param>
    internal Bitmap CreateBitmapWithResolution(double xdpi, double ydpi)
    {
        // Each call makes a new bitmap over the same pixel memory, so drawing through one shows in
        // all of them; they are kept in a list so Dispose can release them.
        Bitmap bitmap = new Bitmap(this.width, this.height,
   this.width * 4, PixelFormat.Format32bppPArgb,
               this.pixelsAddress);
        bitmap.SetResolution((float)xdpi, (float)ydpi);
        bitmaps.Add(bitmap);
        return bitmap;
    }

    public void Dispose()
    {
        // The flag makes a second call do nothing, so the handle is not freed twice.
        if (!disposed)
        {
            // Every bitmap is disposed before the handle is freed, so none of them is left reading
            // memory that is no longer pinned.
            for (int i = 0; i < this.bitmaps.Count; i++)
                this.bitmaps[i].Dispose();
            this.bitmaps.Clear();

            this.bitmap.Dispose();
            this.bitmap = null;
            this.pixelsHandle.Free();
            this.pixels = null;
            disposed = true;
        }
    }

    #region Private members

    /// <summary>
    /// Indicates that whether this instance has been disposed or not.
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// ARGB color array of the device.
    /// </summary>
    private int[] pixels;

    /// <summary>
    /// A Pinning GCHandle for the ARGB color array of the device.
    /// </summary>
    private GCHandle pixelsHandle;

    /// <summary>
    /// Pinned address of the ARGB color array of the device.
    /// </summary>
    private IntPtr pixelsAddress;

    /// <summary>
    /// Contains all the result bitmaps, they are the same memory reference.
    /// </summary>
    private List<Bitmap> bitmaps;

    /// <summary>
    /// The default image stored in the device.
    /// </summary>
    private Bitmap bitmap;

    /// <summary>
    /// The device width.
    /// </summary>
    private int width;

    /// <summary>
    /// The device height.
    /// </summary>
    private int height;

    #endregion
}
