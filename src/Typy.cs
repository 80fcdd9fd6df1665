using System.Runtime.InteropServices;

// The program's globals
internal unsafe partial class Module
{
    // Window width and height, set when the dialog is sized to the screen
    public static int g_iSzerokoscOkna, g_iWysokoscOkna;
    // The nine screen pictures
    public static ATL.CImage* g_bmpMenuGlowne, g_bmpMenuKlasa1, g_bmpMenuKlasa2, g_bmpMenuKlasa3, g_bmpMenuKlasa4, g_bmpMenuKlasa5, g_bmpMenuKlasa6, g_bmpZadanie, g_bmpLogowanie;
    // Slider drags under way
    public static bool g_bSuwakUser, g_bSuwakDzial, g_bSuwakTemat, g_bSuwakZadanie;
    // Current screen: 0 settings, 1 main menu, 2 to 7 classes one to six, 8 task
    public static int g_iEkran;
}

// MFC and Windows objects of the 32-bit program, sized for the offsets the code reads; a class table
// pointer, where one is kept, is pointer-sized at 0
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct CMatematyka2004App { }
// HWND at 28, pointer-sized as the code reads it
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct CEdit { }
[StructLayout(LayoutKind.Sequential, Size = 112)] public struct CDialog { }
// Icon at 112, pointer-sized
[StructLayout(LayoutKind.Sequential, Size = 120)] public struct CMatematyka2004Dlg { }
// Serial number CString at 112, its edit control at 116
[StructLayout(LayoutKind.Sequential, Size = 152)] public struct CSerial { }
[StructLayout(LayoutKind.Sequential, Size = 112)] public struct CLoading { }
[StructLayout(LayoutKind.Sequential, Size = 112)] public struct WyborPoziomu { }
// Direction (nonzero saves into the members) at 0, the dialog pointer-sized at 8
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CDataExchange { }
// HDC at 4
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 84)] public struct CPaintDC { }
[StructLayout(LayoutKind.Sequential, Size = 20)] public struct CClientDC { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CGdiObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CPen { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CBrush { }
// x at 0, y at 4
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct tagRGBQUAD { }
// BITMAPINFOHEADER (size, width, height, planes, bits per pixel at 14, ...) and one colour
[StructLayout(LayoutKind.Sequential, Size = 44)] public struct tagBITMAPINFO { }
public struct CFile { }
public struct CFileException { }
public struct CArchive { }
public struct CCreateContext { }
public struct AFX_MODULE_STATE { }
public struct tagTRACKMOUSEEVENT { }
public struct _OSVERSIONINFOA { }
public struct tm { }
// Handles are small numbers
public struct HDC__ { }
public struct HWND__ { }
public struct HINSTANCE__ { }
public struct HRSRC__ { }
public struct HICON__ { }
public struct HBITMAP__ { }
public struct HPEN__ { }
public struct HFONT__ { }
public struct HBRUSH__ { }

namespace ATL
{
    // CSimpleStringT and CStringT: the character pointer, 16 bytes past its CStringData
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CSimpleStringT { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct CStringT { }
    // CA2WEX<128>: the result pointer, then an inline buffer of 128 wide characters
    [StructLayout(LayoutKind.Sequential, Size = 260)] public struct CA2WEX { }
    // Manager, length, allocated length, reference count
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CStringData { }
    // An object whose class table is Allocate, Free, Reallocate, GetNilString, Clone
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct IAtlStringMgr { }
    // A 16-bit length, then the UTF-16 text
    [StructLayout(LayoutKind.Sequential, Size = 2)] public struct ATLSTRINGRESOURCEIMAGE { }
    // Bitmap 4, bits 8, width 12, height 16, pitch 20, bits per pixel 24, DIB section 28, alpha 29,
    // transparent colour 32
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    public struct CImage
    {
        // Four DC slots
        [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CDCCache { }
    }
}

namespace Gdiplus
{
    public struct GpImage { }
    public struct GpBitmap { }
    public struct GpGraphics { }
    // The GpGraphics pointer at 0
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct Graphics { }
    // Version at 0, then a pointer and two flags (64-bit libgdiplus)
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct GdiplusStartupInput { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] public struct GdiplusStartupOutput { }
    public struct BitmapData { }
    public struct Rect { }
    public struct ColorPalette { }
}
