using System.Runtime.CompilerServices;

// ATL, compiled into the program
internal unsafe partial class Module
{
    // String manager table: Allocate 0, Free 1, Reallocate 2, GetNilString 3, Clone 4
    static nint StringMgrMethod(ATL.IAtlStringMgr* pStringMgr, int slot)
    {
        return (*(nint**)pStringMgr)[slot];
    }

    static ATL.CStringData* StringMgrAllocate(ATL.IAtlStringMgr* pStringMgr, int nChars)
    {
        return ((delegate*<ATL.IAtlStringMgr*, int, int, ATL.CStringData*>)StringMgrMethod(pStringMgr, 0))(pStringMgr, nChars, 1);
    }

    static ATL.CStringData* StringMgrGetNilString(ATL.IAtlStringMgr* pStringMgr)
    {
        return ((delegate*<ATL.IAtlStringMgr*, ATL.CStringData*>)StringMgrMethod(pStringMgr, 3))(pStringMgr);
    }

    static ATL.IAtlStringMgr* StringMgrClone(ATL.IAtlStringMgr* pStringMgr)
    {
        return ((delegate*<ATL.IAtlStringMgr*, ATL.IAtlStringMgr*>)StringMgrMethod(pStringMgr, 4))(pStringMgr);
    }

    // CStringData Release: the last reference hands the block back to its manager at offset 0
    public static void StringDataRelease(ATL.CStringData* pData)
    {
        if (InterlockedDecrement((int*)((nint)pData + 12)) <= 0)
        {
            var pStringMgr = (ATL.IAtlStringMgr*)*(int*)pData;
            ((delegate*<ATL.IAtlStringMgr*, ATL.CStringData*, void>)StringMgrMethod(pStringMgr, 1))(pStringMgr, pData);
        }
    }

    // CString construction: the default manager's empty string
    [SpecialName]
    public static ATL.CSimpleStringT* StringConstructor(ATL.CSimpleStringT* i)
    {
        *(int*)i = (int)((nint)StringMgrGetNilString(AfxGetStringManager()) + 16);
        return i;
    }

    public static void StringDestructor(ATL.CSimpleStringT* i)
    {
        StringDataRelease((ATL.CStringData*)(*(int*)i - 16));
    }

    // CloneData: the block shared by one more reference, or copied
    public static ATL.CStringData* CloneData(ATL.CStringData* pData)
    {
        var pStringMgr = (ATL.IAtlStringMgr*)*(int*)pData;
        var pNewStringMgr = StringMgrClone(pStringMgr);
        // An unlocked block (reference count not negative) of the same manager is shared by one more
        // reference; any other is copied
        if (*(int*)((nint)pData + 12) >= 0 && pNewStringMgr == pStringMgr)
        {
            InterlockedIncrement((int*)((nint)pData + 12));
            return pData;
        }
        int nLength = *(int*)((nint)pData + 4);
        var pNewData = StringMgrAllocate(pNewStringMgr, nLength);
        if (pNewData == null) ThrowMemoryException();
        *(int*)((nint)pNewData + 4) = nLength;
        memmove((void*)((nint)pNewData + 16), (void*)((nint)pData + 16), (uint)nLength + 1);
        return pNewData;
    }

    // Fork: a private copy of nLength characters, then the shared block loses one reference
    public static void Fork(ATL.CSimpleStringT* i, int nLength)
    {
        var pOldData = (ATL.CStringData*)(*(int*)i - 16);
        int nOldLength = *(int*)((nint)pOldData + 4);
        var pNewData = StringMgrAllocate(StringMgrClone((ATL.IAtlStringMgr*)*(int*)pOldData), nLength);
        if (pNewData == null) ThrowMemoryException();
        // The text and its terminating zero, cut to the new size
        memmove((void*)((nint)pNewData + 16), (void*)((nint)pOldData + 16), (uint)(nOldLength < nLength ? nOldLength : nLength) + 1);
        *(int*)((nint)pNewData + 4) = nOldLength;
        StringDataRelease(pOldData);
        *(int*)i = (int)((nint)pNewData + 16);
    }

    // Reallocate: only ever grows a private block
    public static void Reallocate(ATL.CSimpleStringT* i, int nLength)
    {
        var pOldData = (ATL.CStringData*)(*(int*)i - 16);
        if (*(int*)((nint)pOldData + 8) >= nLength || nLength <= 0)
        {
            ThrowMemoryException();
            return;
        }
        var pStringMgr = (ATL.IAtlStringMgr*)*(int*)pOldData;
        var pNewData = ((delegate*<ATL.IAtlStringMgr*, ATL.CStringData*, int, int, ATL.CStringData*>)StringMgrMethod(pStringMgr, 2))(pStringMgr, pOldData, nLength, 1);
        if (pNewData == null) ThrowMemoryException();
        *(int*)i = (int)((nint)pNewData + 16);
    }

    // ReleaseBufferSetLength
    public static void ReleaseBufferSetLength(ATL.CSimpleStringT* i, int nNewLength)
    {
        *(int*)(*(int*)i - 12) = nNewLength;
        *(sbyte*)(*(int*)i + nNewLength) = 0;
    }

    // Empty: the manager's empty string in place of the block
    public static void Empty(ATL.CSimpleStringT* i)
    {
        var pOldData = (ATL.CStringData*)(*(int*)i - 16);
        if (*(int*)((nint)pOldData + 4) == 0) return;
        var pStringMgr = (ATL.IAtlStringMgr*)*(int*)pOldData;
        StringDataRelease(pOldData);
        *(int*)i = (int)((nint)StringMgrGetNilString(pStringMgr) + 16);
    }

    // SetString with a length
    public static void SetString(ATL.CSimpleStringT* i, sbyte* pszSrc, int nLength)
    {
        if (nLength == 0)
        {
            Empty(i);
            return;
        }
        if (pszSrc == null) ThrowHResult(-2147024809); // E_INVALIDARG
        int nOldLength = *(int*)(*(int*)i - 12);
        // A source inside the string's own text is found again by its offset once the buffer may move
        ulong nOffset = (ulong)((nint)pszSrc - *(int*)i);
        var pszBuffer = GetBuffer(i, nLength);
        memmove(pszBuffer, nOffset <= (ulong)nOldLength ? pszBuffer + nOffset : pszSrc, (uint)nLength);
        ReleaseBufferSetLength(i, nLength);
    }

    // Append with a length
    public static void AppendString(ATL.CSimpleStringT* i, sbyte* pszSrc, int nLength)
    {
        ulong nOffset = (ulong)((nint)pszSrc - *(int*)i);
        int nOldLength = *(int*)(*(int*)i - 12);
        int nNewLength = nOldLength + nLength;
        var pszBuffer = GetBuffer(i, nNewLength);
        if (nOffset <= (ulong)nOldLength) pszSrc = pszBuffer + nOffset;
        memmove(pszBuffer + nOldLength, pszSrc, (uint)nLength);
        ReleaseBufferSetLength(i, nNewLength);
    }

    // The string image of id in its block of sixteen: each a 16-bit length and that many UTF-16
    // characters; an empty entry holds no string
    public static ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceImage(HINSTANCE__* hInstance, HRSRC__* hResource, uint id)
    {
        var hGlobal = LoadResource(hInstance, hResource);
        if (hGlobal == null) return null;
        var pImage = (byte*)LockResource(hGlobal);
        if (pImage == null) return null;
        var pImageEnd = pImage + SizeofResource(hInstance, hResource);
        for (uint iIndex = id & 15; iIndex > 0 && pImage < pImageEnd; iIndex--)
        {
            pImage += 2 + *(ushort*)pImage * 2;
        }
        if (pImage >= pImageEnd || *(ushort*)pImage == 0) return null;
        return (ATL.ATLSTRINGRESOURCEIMAGE*)pImage;
    }

    // LoadString from an instance: the UTF-16 text converted into the string's buffer
    public static int LoadString(ATL.CStringT* i, HINSTANCE__* hInstance, uint nID)
    {
        var pImage = FindStringResourceImage(hInstance, nID);
        if (pImage == null) return 0;
        int nSrcLength = *(ushort*)pImage;
        var pszSrc = (char*)((nint)pImage + 2);
        int nLength = WideCharToMultiByte(GetConversionCodePage(), 0, pszSrc, nSrcLength, null, 0, null, null);
        var pszBuffer = GetBuffer((ATL.CSimpleStringT*)i, nLength);
        WideCharToMultiByte(GetConversionCodePage(), 0, pszSrc, nSrcLength, pszBuffer, nLength, null, null);
        ReleaseBufferSetLength((ATL.CSimpleStringT*)i, nLength);
        return 1;
    }

    // CImage DC cache
    public static ATL.CImage.CDCCache* s_cache = (ATL.CImage.CDCCache*)malloc((uint)sizeof(ATL.CImage.CDCCache));

    // CImage Draw: the bitmap at 4 is selected into a DC from the cache and stretched onto the target
    public static int DrawImage(ATL.CImage* i, HDC__* hDestDC, int xDest, int yDest, int nDestWidth, int nDestHeight, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight)
    {
        var hDC = CacheGetDC(s_cache);
        var hOldBitmap = SelectObject(hDC, (void*)*(int*)((nint)i + 4));
        int bResult = StretchBlt(hDestDC, xDest, yDest, nDestWidth, nDestHeight, hDC, xSrc, ySrc, nSrcWidth, nSrcHeight, 0xCC0020); // SRCCOPY
        SelectObject(hDC, hOldBitmap);
        CacheReleaseDC(s_cache, hDC);
        return bResult;
    }

    // GDI+ is started once; libgdiplus keeps a pointer-sized token
    static ulong s_gdiplusToken;

    // CImage Load: the file's picture through GDI+, drawn into a new 32-bit top-down DIB section
    public static int ImageLoad(ATL.CImage* i, sbyte* pszFileName)
    {
        if (s_gdiplusToken == 0)
        {
            Gdiplus.GdiplusStartupInput input = default;
            *(int*)&input = 1; // GdiplusVersion
            ulong token;
            GdiplusStartup((uint*)&token, &input, null);
            s_gdiplusToken = token;
        }
        // CT2W: the ANSI path in UTF-16, in the inline buffer at 4 or a heap block
        var pszW = (ATL.CA2WEX*)malloc((uint)sizeof(ATL.CA2WEX));
        *(int*)pszW = (int)((nint)pszW + 4);
        InitConversion(pszW, pszFileName, GetConversionCodePage());
        Gdiplus.GpBitmap* bmSrc;
        int status = GdipCreateBitmapFromFile((char*)*(int*)pszW, &bmSrc);
        FreeConversionBuffer(pszW);
        free(pszW);
        if (status != 0) return -2147467259; // E_FAIL
        uint nWidth, nHeight;
        GdipGetImageWidth((Gdiplus.GpImage*)bmSrc, &nWidth);
        GdipGetImageHeight((Gdiplus.GpImage*)bmSrc, &nHeight);
        // BITMAPINFOHEADER: size 40, width, negative height for top-down rows, one plane, 32 bits, BI_RGB
        tagBITMAPINFO bmi = default;
        ((int*)&bmi)[0] = 40;
        ((int*)&bmi)[1] = (int)nWidth;
        ((int*)&bmi)[2] = -(int)nHeight;
        ((short*)&bmi)[6] = 1;
        ((short*)&bmi)[7] = 32;
        void* pBits;
        var hBitmap = CreateDIBSection(null, &bmi, 0, &pBits, null, 0);
        // PixelFormat32bppRGB over the DIB's own rows
        Gdiplus.GpBitmap* bmDest;
        GdipCreateBitmapFromScan0((int)nWidth, (int)nHeight, (int)nWidth * 4, 0x22009, (byte*)pBits, &bmDest);
        Gdiplus.GpGraphics* pGraphics;
        GdipGetImageGraphicsContext((Gdiplus.GpImage*)bmDest, &pGraphics);
        GdipDrawImageI(pGraphics, (Gdiplus.GpImage*)bmSrc, 0, 0);
        DeleteGraphics((Gdiplus.Graphics*)&pGraphics);
        GdipDisposeImage((Gdiplus.GpImage*)bmDest);
        GdipDisposeImage((Gdiplus.GpImage*)bmSrc);
        *(int*)((nint)i + 4) = (int)hBitmap;
        *(int*)((nint)i + 8) = (int)pBits;
        *(int*)((nint)i + 12) = (int)nWidth;
        *(int*)((nint)i + 16) = (int)nHeight;
        *(int*)((nint)i + 20) = (int)nWidth * 4;
        *(int*)((nint)i + 24) = 32;
        *(sbyte*)((nint)i + 28) = 1;
        *(sbyte*)((nint)i + 29) = 0;
        *(int*)((nint)i + 32) = -1;
        return 0;
    }
}
