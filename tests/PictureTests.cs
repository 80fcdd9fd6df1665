/*
 * Paints with the program's drawing functions onto 32-bit top-down DIB sections and checks single
 * pixels, and tests the image helpers: the DC cache, Detach and scaled DrawImage. The static
 * constructor loads the pictures once, before any test reads a g_bmp field. In a Cel target,
 * bits[y * width + x] is the pixel at x, y counted from the top row, and each pixel is masked to
 * its low 24 bits.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

public unsafe class PictureTests
{
    static PictureTests() => Module.WczytajGrafike();

    /// <summary>
    /// Fills a BITMAPINFOHEADER: size 40, the width, and a negative height so that row 0 is the top
    /// row. The shorts at bytes 12 and 14 set one plane and 32 bits per pixel.
    /// </summary>
    static HBITMAP__* Dib(int width, int height, out int* bits)
    {
        var bmi = stackalloc int[11];
        bmi[0] = 40;
        bmi[1] = width;
        bmi[2] = -height;
        ((short*)bmi)[6] = 1;
        ((short*)bmi)[7] = 32;
        void* p;
        var bitmap = Module.CreateDIBSection(null, (tagBITMAPINFO*)bmi, 0, &p, null, 0);
        bits = (int*)p;
        return bitmap;
    }

    // A memory DC drawing on a top-down DIB section
    static CDC Cel(int width, int height, out int* bits)
    {
        var hdc = Module.CreateCompatibleDC(null);
        Module.SelectObject(hdc, Dib(width, height, out bits));
        // The DC handle goes at offset 4 of the CDC, the same place PaintDCConstructor stores it.
        CDC dc;
        *(int*)((byte*)&dc + 4) = (int)hdc;
        return dc;
    }

    // A picture's colour: the first pixel of its bits at 8
    static int Kolor(ATL.CImage* image) => *(int*)*(int*)((byte*)image + 8) & 0xFFFFFF;

    [Fact]
    public void MenuGlowneOnA1024x768TargetPutsTheMainMenuAt112_84()
    {
        Module.g_iSzerokoscOkna = 1024;
        Module.g_iWysokoscOkna = 768;
        var dc = Cel(1024, 768, out var bits);
        Module.MenuGlowne(&dc);
        int kolor = Kolor(Module.g_bmpMenuGlowne);
        // A black first pixel would let the pixel checks below pass on a blank target.
        Assert.NotEqual(0, kolor);
        // The 800 by 600 picture is centred: (1024 - 800) / 2 = 112 and (768 - 600) / 2 = 84. It
        // therefore covers x 112 to 911 and y 84 to 683, so the corners match and the pixels just
        // outside stay black.
        Assert.Equal(kolor, bits[84 * 1024 + 112] & 0xFFFFFF);
        Assert.Equal(kolor, bits[683 * 1024 + 911] & 0xFFFFFF);
        Assert.Equal(0, bits[83 * 1024 + 112] & 0xFFFFFF);
        Assert.Equal(0, bits[84 * 1024 + 111] & 0xFFFFFF);
        Assert.Equal(0, bits[684 * 1024 + 911] & 0xFFFFFF);
        Assert.Equal(0, bits[683 * 1024 + 912] & 0xFFFFFF);
    }

    [Fact]
    public void EachPainterDrawsItsOwnPicture()
    {
        Module.g_iSzerokoscOkna = 800;
        Module.g_iWysokoscOkna = 600;
        var dc = Cel(800, 600, out var bits);
        // Each pair holds a painter and the picture it should leave at the centre. Both are nint
        // because pointer types cannot be tuple elements.
        var painters = new (Action<nint>, nint)[]
        {
            (p => Module.KlasaPierwsza((CDC*)p), (nint)Module.g_bmpMenuKlasa1),
            (p => Module.KlasaDruga((CDC*)p), (nint)Module.g_bmpMenuKlasa2),
            (p => Module.KlasaTrzecia((CDC*)p), (nint)Module.g_bmpMenuKlasa3),
            (p => Module.KlasaCzwarta((CDC*)p), (nint)Module.g_bmpMenuKlasa4),
            (p => Module.KlasaPiata((CDC*)p), (nint)Module.g_bmpMenuKlasa5),
            (p => Module.KlasaSzosta((CDC*)p), (nint)Module.g_bmpMenuKlasa6),
            (p => Module.WyswietlZadanie((CDC*)p), (nint)Module.g_bmpZadanie),
            (p => Module.WyswietlUstawienia((CDC*)p), (nint)Module.g_bmpLogowanie),
        };
        foreach (var (paint, image) in painters)
        {
            // The painters draw one after another on the same target, so each check shows that the
            // latest picture covers the centre pixel 400, 300.
            paint((nint)(&dc));
            Assert.Equal(Kolor((ATL.CImage*)image), bits[300 * 800 + 400] & 0xFFFFFF);
        }
    }

    [Fact]
    public void DcCacheHandsOutACachedDcBeforeMakingOneAndKeepsAtMostFour()
    {
        var cache = (ATL.CImage.CDCCache*)Module.malloc((uint)sizeof(ATL.CImage.CDCCache));
        Assert.NotNull(Handles.Get(Module.CacheGetDC(cache)));
        var dcs = new nint[5];
        for (int i = 0; i < 5; i++) dcs[i] = (nint)Module.CreateCompatibleDC(null);
        foreach (var dc in dcs) Module.CacheReleaseDC(cache, (HDC__*)dc);
        // Of the five released DCs, the first is deleted. The next four requests return the rest
        // newest first, dcs[4] down to dcs[1].
        Assert.Null(Handles.Get((void*)dcs[0]));
        for (int i = 4; i > 0; i--) Assert.Equal(dcs[i], (nint)Module.CacheGetDC(cache));
    }

    [Fact]
    public void ImageDetachReturnsTheLoadedBitmapAndLeavesTheImageEmpty()
    {
        var image = (ATL.CImage*)Module.@new((uint)sizeof(ATL.CImage));
        fixed (byte* name = Encoding.Default.GetBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zadanie.png") + "\0"))
            Assert.Equal(0, Module.ImageLoad(image, (sbyte*)name));
        // ImageLoad returns zero on success. Offsets 12 and 16 hold the loaded width and height,
        // 800 and 600, and offset 4 holds the bitmap.
        Assert.Equal(800, *(int*)((byte*)image + 12));
        Assert.Equal(600, *(int*)((byte*)image + 16));
        int bitmap = *(int*)((byte*)image + 4);
        Assert.Equal(bitmap, (int)Module.ImageDetach(image));
        Assert.NotNull(Handles.Get((void*)bitmap));
        // After Detach, every field from 4 to 28 is zero and 32 holds -1, while the returned
        // bitmap handle stays live.
        for (int offset = 4; offset <= 28; offset += 4) Assert.Equal(0, *(int*)((byte*)image + offset));
        Assert.Equal(-1, *(int*)((byte*)image + 32));
    }

    [Fact]
    public void DrawImageWithTwoRectanglesScalesTheSourceIntoTheDestination()
    {
        // A 2x2 picture whose pixel at 1,0 alone is red
        var image = (ATL.CImage*)Module.@new((uint)sizeof(ATL.CImage));
        *(int*)((byte*)image + 4) = (int)Dib(2, 2, out var pixels);
        pixels[0] = 0x0000FF;
        pixels[1] = 0xFF0000;
        pixels[2] = 0x00FF00;
        pixels[3] = 0xFFFFFF;
        var dc = Cel(40, 40, out var bits);
        // The destination 10,10 to 30,30 is 20 by 20 and the source 1,0 to 2,1 is one pixel. That
        // one pixel fills x and y 10 to 29, while 9 and 30 stay black.
        var rects = stackalloc int[8] { 10, 10, 30, 30, 1, 0, 2, 1 };
        Module.DrawImage(image, *(HDC__**)((byte*)&dc + 4), (tagRECT*)rects, (tagRECT*)(rects + 4));
        Assert.Equal(0xFF0000, bits[10 * 40 + 10] & 0xFFFFFF);
        Assert.Equal(0xFF0000, bits[29 * 40 + 29] & 0xFFFFFF);
        Assert.Equal(0, bits[9 * 40 + 9] & 0xFFFFFF);
        Assert.Equal(0, bits[30 * 40 + 30] & 0xFFFFFF);
    }
}
