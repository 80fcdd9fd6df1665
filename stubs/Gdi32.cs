// Stand-in for the GDI functions the program calls. A DC draws on the bitmap selected into it (a memory
// DC) or on a window's Graphics (a paint DC); a DIB section is a System.Drawing bitmap over its own
// 32-bit bits, kept below 2 GB; StretchBlt copies and scales with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal static unsafe class Gdi32
{
    public class DC
    {
        public void* Bitmap;
        public Graphics Graphics;
    }

    public static HDC__* CreateCompatibleDC(HDC__* hdc) => (HDC__*)Handles.Of(new DC());

    public static int DeleteDC(HDC__* hdc)
    {
        Handles.Remove(hdc);
        return 1;
    }

    // Only bitmaps are selected; the one selected before is returned
    public static void* SelectObject(HDC__* hdc, void* bitmap)
    {
        var dc = (DC)Handles.Get(hdc);
        var old = dc.Bitmap;
        dc.Bitmap = bitmap;
        return old;
    }

    // BITMAPINFOHEADER: width at 4, height at 8 (negative for top-down rows); 32 bits per pixel
    public static HBITMAP__* CreateDIBSection(HDC__* hdc, tagBITMAPINFO* bmi, uint usage, void** bits, void* section, uint offset)
    {
        int width = ((int*)bmi)[1], height = ((int*)bmi)[2], stride = width * 4;
        *bits = Crt.malloc((uint)(stride * Math.Abs(height)));
        // Bottom-up rows start at the last one in memory
        var bitmap = height < 0
            ? new Bitmap(width, -height, stride, PixelFormat.Format32bppRgb, (nint)(*bits))
            : new Bitmap(width, height, -stride, PixelFormat.Format32bppRgb, (nint)(*bits) + (height - 1) * stride);
        bitmap.Tag = (nint)(*bits);
        return (HBITMAP__*)Handles.Of(bitmap);
    }

    public static int DeleteObject(void* h)
    {
        var bitmap = (Bitmap)Handles.Get(h);
        Crt.free((void*)(nint)bitmap.Tag);
        bitmap.Dispose();
        Handles.Remove(h);
        return 1;
    }

    // SRCCOPY, the only raster operation the program uses: the source rectangle is scaled by hand to the
    // nearest pixel (libgdiplus filters a stretched image), then drawn opaque
    public static int StretchBlt(HDC__* hdcDest, int x, int y, int width, int height, HDC__* hdcSrc, int xSrc, int ySrc, int widthSrc, int heightSrc, uint rop)
    {
        var src = (Bitmap)Handles.Get(((DC)Handles.Get(hdcSrc)).Bitmap);
        var scaled = new Bitmap(width, height, PixelFormat.Format32bppRgb);
        var from = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
        var to = scaled.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
        for (int row = 0; row < height; row++)
            for (int column = 0; column < width; column++)
                ((int*)(to.Scan0 + row * to.Stride))[column] = ((int*)(from.Scan0 + (ySrc + row * heightSrc / height) * from.Stride))[xSrc + column * widthSrc / width];
        src.UnlockBits(from);
        scaled.UnlockBits(to);
        var dest = (DC)Handles.Get(hdcDest);
        var g = dest.Graphics ?? Graphics.FromImage((Bitmap)Handles.Get(dest.Bitmap));
        g.DrawImage(scaled, x, y, width, height);
        if (dest.Graphics == null) g.Dispose();
        scaled.Dispose();
        return 1;
    }
}
