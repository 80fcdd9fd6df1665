/*
 * Bridges managed code to native Win32, GDI, GDI+, C runtime, MFC and ATL routines through one
 * partial class of static methods, then builds small helpers on top of them. Most helpers read
 * native objects through raw pointer offsets rather than typed fields: a CDC's device-context
 * handle at offset 4, a CWnd's window handle at offset 28, a CImage's bitmap handle, width and
 * height at offsets 4, 12 and 16, and an ATL string's header 16 bytes before its character
 * pointer. These layouts are fixed, and the same offsets must hold everywhere they are read. The
 * drawing helpers share the static window-size fields g_iSzerokoscOkna and g_iWysokoscOkna and the
 * g_bmp image fields, and the mouse handlers reset the shared g_bSuwak flags. Other helpers manage
 * a four-slot device-context cache, grow string buffers, convert ANSI text to UTF-16 and look up
 * string resources.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module
{
    /// <summary>
    /// The device-context cache relies on this atomic swap, which stores p1 at p0 and returns the
    /// old value in one step, so two threads can never take the same cached handle.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int InterlockedExchange(int* p0, int p1) => Kernel32.InterlockedExchange(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetACP();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetLocaleInfoA(uint p0, uint p1, sbyte* p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint GetThreadLocale();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetVersionExA(_OSVERSIONINFOA* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5) => Kernel32.MultiByteToWideChar(p0, p1, p2, p3, p4, p5);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7) => Kernel32.WideCharToMultiByte(p0, p1, p2, p3, p4, p5, p6, p7);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void AfxThrowOleException(int p0) => Mfc.AfxThrowOleException(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void AfxThrowMemoryException() => Mfc.AfxThrowMemoryException();

    /// <summary>
    /// Memory from this call is released with free or delete, which both end in Crt.free.
    /// InitConversion allocates its heap buffer here, and FreeConversionBuffer releases it with
    /// free.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void* malloc(uint p0) => Crt.malloc(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void free(void* p0) => Crt.free(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int InterlockedIncrement(int* p0) => Kernel32.InterlockedIncrement(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int InterlockedDecrement(int* p0) => Kernel32.InterlockedDecrement(p0);

    /// <summary>
    /// InitConversion uses this to measure its source text. The count excludes the terminator,
    /// which is why the caller adds one.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int lstrlenA(sbyte* p0) => Kernel32.lstrlenA(p0);

    /// <summary>
    /// DeleteGraphics passes the native graphics handle here. It is read from the first field of a
    /// Gdiplus.Graphics object.
    /// </summary>
    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipDeleteGraphics(Gdiplus.GpGraphics* p0);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipDisposeImage(Gdiplus.GpImage* p0);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImageWidth(Gdiplus.GpImage* p0, uint* p1);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImageHeight(Gdiplus.GpImage* p0, uint* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImagePixelFormat(Gdiplus.GpImage* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImagePaletteSize(Gdiplus.GpImage* p0, int* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImagePalette(Gdiplus.GpImage* p0, Gdiplus.ColorPalette* p1, int p2);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipCreateBitmapFromFile(char* p0, Gdiplus.GpBitmap** p1);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipCreateBitmapFromScan0(int p0, int p1, int p2, int p3, byte* p4, Gdiplus.GpBitmap** p5);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipBitmapLockBits(Gdiplus.GpBitmap* p0, Gdiplus.Rect* p1, uint p2, int p3, Gdiplus.BitmapData* p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipBitmapUnlockBits(Gdiplus.GpBitmap* p0, Gdiplus.BitmapData* p1);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdiplusStartup(uint* p0, Gdiplus.GdiplusStartupInput* p1, Gdiplus.GdiplusStartupOutput* p2);

    /// <summary>
    /// CacheGetDC passes null, which asks GDI for a memory device context compatible with the
    /// screen. It does this only when every cache slot is empty.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static HDC__* CreateCompatibleDC(HDC__* p0) => Gdi32.CreateCompatibleDC(p0);

    /// <summary>
    /// CacheReleaseDC calls this for the one handle left over once all four cache slots are full.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int DeleteDC(HDC__* p0) => Gdi32.DeleteDC(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void* SelectObject(HDC__* p0, void* p1) => Gdi32.SelectObject(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint SetDIBColorTable(HDC__* p0, uint p1, uint p2, tagRGBQUAD* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetObjectA(void* p0, int p1, void* p2);

    /// <summary>
    /// SetString and AppendString call this only after checking for null, so it never receives a
    /// null pointer from them.
    /// </summary>
    [DllImport("msvcrt")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint strlen(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static ATL.IAtlStringMgr* AfxGetStringManager() => Mfc.AfxGetStringManager();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _vscprintf(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int vsprintf(sbyte* p0, sbyte* p1, sbyte* p2);

    [DllImport("msvcrt")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// GdiplusFree wraps this. It pairs with GdipAlloc, not with the CRT free.
    /// </summary>
    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void GdipFree(void* p0);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipGetImageGraphicsContext(Gdiplus.GpImage* p0, Gdiplus.GpGraphics** p1);

    [DllImport("gdiplus")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipDrawImageI(Gdiplus.GpGraphics* p0, Gdiplus.GpImage* p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static HBITMAP__* CreateDIBSection(HDC__* p0, tagBITMAPINFO* p1, uint p2, void** p3, void* p4, uint p5) => Gdi32.CreateDIBSection(p0, p1, p2, p3, p4, p5);

    /// <summary>
    /// Blocks from here must go back through GdipFree or GdiplusFree, not through free or delete.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* GdipAlloc(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdipCloneImage(Gdiplus.GpImage* p0, Gdiplus.GpImage** p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void delete(void* p0) => Crt.free(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int DeleteObject(void* p0) => Gdi32.DeleteObject(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DeleteArray(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int WndSetWindowPos(CWnd* p0, CWnd* p1, int p2, int p3, int p4, int p5, uint p6) => Mfc.WndSetWindowPos(p0, p1, p2, p3, p4, p5, p6);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WndShowWindow(CWnd* p0, int p1);

    /// <summary>
    /// Maps to Crt.malloc, so its memory belongs with delete or free.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void* @new(uint p0) => Crt.malloc(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WndCreate(CWnd* p0, sbyte* p1, sbyte* p2, uint p3, tagRECT* p4, CWnd* p5, uint p6, CCreateContext* p7);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _mbscmp(byte* p0, byte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FileDestructor(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint FileRead(CFile* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FileClose(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ulong FileGetLength(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int FileOpen(CFile* p0, sbyte* p1, uint p2, CFileException* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CFile* FileConstructor(CFile* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void DialogDestructor(CDialog* p0) => Mfc.DialogDestructor(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int EnableWindow(HWND__* p0, int p1) => User32.EnableWindow(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int StretchBlt(HDC__* p0, int p1, int p2, int p3, int p4, HDC__* p5, int p6, int p7, int p8, int p9, uint p10) => Gdi32.StretchBlt(p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void PaintDCDestructor(CPaintDC* p0) => Mfc.PaintDCDestructor(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* AllocateBlock(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static CPaintDC* PaintDCConstructor(CPaintDC* p0, CWnd* p1) => Mfc.PaintDCConstructor(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* _getdcwd(int p0, sbyte* p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static CDialog* DialogConstructor(CDialog* p0, uint p1, CWnd* p2) => Mfc.DialogConstructor(p0, p1, p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WinAppCleanup(CWinApp* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1) => Kernel32.SizeofResource(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void* LockResource(void* p0) => Kernel32.LockResource(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void* LoadResource(HINSTANCE__* p0, HRSRC__* p1) => Kernel32.LoadResource(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2) => Kernel32.FindResourceA(p0, p1, p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static CWinApp* WinAppConstructor(CWinApp* p0, sbyte* p1) => Mfc.WinAppConstructor(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void WinAppDestructor(CWinApp* p0) => Mfc.WinAppDestructor(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static HINSTANCE__* AfxFindStringResourceHandle(uint p0) => Mfc.AfxFindStringResourceHandle(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int DialogDoModal(CDialog* p0) => Mfc.DialogDoModal(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WinAppInitInstance(CWinApp* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern AFX_MODULE_STATE* AfxGetModuleState();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdiObjectDeleteObject(CGdiObject* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HPEN__* CreatePen(int p0, int p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GdiObjectAttach(CGdiObject* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HBRUSH__* CreateSolidBrush(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HFONT__* CreateFontA(int p0, int p1, int p2, int p3, int p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, sbyte* p13);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HBITMAP__* CreateCompatibleBitmap(HDC__* p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DCAttach(CDC* p0, HDC__* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CGdiObject* DCSelectGdiObject(HDC__* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DrawIcon(HDC__* p0, int p1, int p2, HICON__* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int Rectangle(HDC__* p0, int p1, int p2, int p3, int p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int BitBlt(HDC__* p0, int p1, int p2, int p3, int p4, HDC__* p5, int p6, int p7, uint p8);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int IsIconic(HWND__* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetWindowRect(HWND__* p0, tagRECT* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int GetClientRect(HWND__* p0, tagRECT* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern HWND__* FindWindowA(sbyte* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWnd* WndFromHandle(HWND__* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int HideCaret(HWND__* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int WndDefault(CWnd* p0) => Mfc.WndDefault(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static CWnd* WndConstructor(CWnd* p0) => Mfc.WndConstructor(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void EditDestructor(CEdit* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static HICON__* LoadIconA(HINSTANCE__* p0, sbyte* p1) => User32.LoadIconA(p0, p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int CloseWindow(HWND__* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int EditCreate(CEdit* p0, uint p1, tagRECT* p2, CWnd* p3, uint p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WndSetWindowText(CWnd* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WndUpdateFrom(CWnd* p0, CWnd* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void FileWrite(CFile* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WndDestructor(CWnd* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ClientDCDestructor(CClientDC* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CClientDC* ClientDCConstructor(CClientDC* p0, CWnd* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DCSaveDC(CDC* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WndRefresh(CWnd* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DCDestructor(CDC* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SpecialName]
    [SuppressUnmanagedCodeSecurity]
    public static extern CDC* DCConstructor(CDC* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int _TrackMouseEvent(tagTRACKMOUSEEVENT* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int PlaySoundA(sbyte* p0, HINSTANCE__* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int DialogOnInitDialog(CDialog* p0) => Mfc.DialogOnInitDialog(p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void DialogOnOK(CDialog* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int GetSystemMetrics(int p0) => User32.GetSystemMetrics(p0);

    /// <summary>
    /// This overload selects a brush, and another overload with the same name selects a pen. The
    /// compiler picks between them by the pointer type of the second argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CBrush* DCSelectObject(CDC* p0, CBrush* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int UpdateWindow(HWND__* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static int InvalidateRect(HWND__* p0, tagRECT* p1, int p2) => User32.InvalidateRect(p0, p1, p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPen* DCSelectObject(CDC* p0, CPen* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DCSetBkMode(CDC* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int AfxMessageBox(sbyte* p0, uint p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern tm* _localtime64(long* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern long _time64(long* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int DCLineTo(CDC* p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CPoint* DCMoveTo(CDC* p0, CPoint* p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void DDX_Control(CDataExchange* p0, int p1, CWnd* p2) => Mfc.DDX_Control(p0, p1, p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static void DDX_Text(CDataExchange* p0, int p1, ATL.CStringT* p2) => Mfc.DDX_Text(p0, p1, p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void WndGetWindowText(CWnd* p0, ATL.CStringT* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern CWnd* WndGetDlgItem(CWnd* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint _WinMainCRTStartup();

    // GDI+ memory
    public static void GdiplusFree(void* in_pVoid)
    {
        // Releases memory that GDI+ allocated. This must not be used for memory from malloc or
        // @new.
        GdipFree(in_pVoid);
    }

    // Gdiplus Graphics
    public static void DeleteGraphics(Gdiplus.Graphics* i)
    {
        // Treats the first pointer-sized field of the Graphics wrapper as its native handle and
        // deletes that handle. The wrapper's own memory is left alone.
        GdipDeleteGraphics(*(Gdiplus.GpGraphics**)i);
    }

    // CImage DC cache
    public static HDC__* CacheGetDC(ATL.CImage.CDCCache* i)
    {
        // The cache is four adjacent 4-byte slots starting at i. Each slot holds either a
        // device-context handle or zero.
        var pArray = i;
        // Scans the slots in order and takes the first non-empty one. The scan makes at most four
        // attempts.
        for (int count = 0; count < 4; ++count)
        {
            // The exchange empties the slot and returns what it held in one atomic step. If
            // another thread empties the slot first, this call gets zero and moves on.
            var ptr = (HDC__*)InterlockedExchange((int*)pArray, 0);
            // A non-null handle now belongs to the caller alone, because its slot was emptied by
            // the same exchange.
            if (ptr != null) return ptr;
            // Moves to the next 4-byte slot. This step assumes each handle fits in an int, as the
            // casts above do.
            pArray = (ATL.CImage.CDCCache*)((nint)pArray + 4);
        }
        // When all four slots are empty, a fresh memory DC is created. Either way, the caller
        // hands the result back through CacheReleaseDC.
        return CreateCompatibleDC(null);
    }

    public static void CacheReleaseDC(ATL.CImage.CDCCache* i, HDC__* hDC)
    {
        // Release pushes the returned handle into slot 0 and carries each displaced handle down
        // one slot. For example, slots [A, B, 0, 0] plus release of C become [C, A, B, 0].
        var pArray = i;
        for (int count = 0; count < 4; ++count)
        {
            // Stores the handle and picks up the previous occupant in one atomic exchange, so no
            // handle is lost between the read and the write.
            var prev = (HDC__*)InterlockedExchange((int*)pArray, (int)hDC);
            // An empty slot absorbs the carried handle, and the walk stops there.
            if (prev == null) return;
            // The displaced handle becomes the one to place in the next slot.
            hDC = prev;
            pArray = (ATL.CImage.CDCCache*)((nint)pArray + 4);
        }
        // After all four slots are tried, the handle still being carried is destroyed. For
        // example, a full cache [A, B, C, D] plus release of E becomes [E, A, B, C], and D is
        // deleted.
        DeleteDC(hDC);
    }

    // CImage Detach
    public static HBITMAP__* ImageDetach(ATL.CImage* i)
    {
        // Takes the bitmap handle stored at offset 4, then resets the image fields without
        // deleting the bitmap. The caller now owns the returned handle and must delete it.
        var result = (HBITMAP__*)*(int*)((nint)i + 4);
        *(int*)((nint)i + 4) = 0;
        *(int*)((nint)i + 8) = 0;
        *(int*)((nint)i + 12) = 0;
        *(int*)((nint)i + 16) = 0;
        *(int*)((nint)i + 24) = 0;
        *(int*)((nint)i + 20) = 0;
        *(int*)((nint)i + 32) = -1;
        *(sbyte*)((nint)i + 29) = 0;
        *(sbyte*)((nint)i + 28) = 0;
        // Width and height at offsets 12 and 16 are now zero, so later DrawImage calls on this
        // image see an empty size.
        return result;
    }

    public static void WyswietlOpis(CDC* dc)
    {
    }

    // Conversion buffer
    public static void FreeConversionBuffer(ATL.CA2WEX* i)
    {
        // The first field of the conversion object is the pointer to the converted text. When that
        // pointer equals i + 4, the text sits in the object's own inline buffer.
        var pData = (void*)*(int*)i;
        // Only a buffer that is not the inline one came from malloc in InitConversion, so only
        // that buffer is freed.
        if ((nint)pData != (nint)i + 4)
        {
            // A null pointer also takes this branch, since null differs from i + 4.
            free(pData);
        }
    }

    public static void InitConversion(ATL.CA2WEX* i, sbyte* psz, uint nCodePage)
    {
        // A null source leaves a null result pointer and performs no conversion.
        if (psz == null)
        {
            *(int*)i = 0;
            return;
        }
        else
        {
            // The count includes the terminating zero, so the converted text is terminated as
            // well. For a 5-character string this gives 6.
            int v3 = lstrlenA(psz) + 1;
            // Up to 128 characters, including the terminator, are written into whatever buffer the
            // first field already points at. That field must therefore already point to room for
            // 128 chars before this call.
            if (v3 > 128)
            {
                // Each UTF-16 char takes two bytes, so the byte count is the character count
                // doubled. A 200-character string gives 201, which becomes 402 bytes.
                var ptr = malloc((uint)(v3 << 1));
                *(int*)i = (int)ptr;
                // The new pointer is stored before this check, so on failure the field holds null
                // when the exception is thrown.
                if (ptr == null)
                {
                    // Raises the out-of-memory error, which does not return. Because of this, the
                    // conversion below never runs with a null destination.
                    ThrowHResult(-2147024882);
                }
            }
            // Converts v3 bytes into at most v3 wide chars, with flags zero, in the caller's code
            // page. The return value is not checked.
            MultiByteToWideChar(nCodePage, 0, psz, v3, (char*)*(int*)i, v3);
        }
    }

    // String buffer
    public static sbyte* GetBuffer(ATL.CSimpleStringT* i, int nLength)
    {
        // The string's character pointer is stored in the first field. A 16-byte header sits just
        // before the characters, holding the data length at offset 4, the allocated length at
        // offset 8 and the reference count at offset 12.
        var pData = (ATL.CStringData*)(*(int*)i - 16);
        // A bitwise OR of two ints is negative if either one is. 1 - refs is negative only when
        // the buffer is shared, and alloc - nLength is negative only when it is too small. For
        // example, refs 1, alloc 64 and nLength 100 give 0 | -36, which is negative.
        if ((1 - *(int*)((nint)pData + 12) | *(int*)((nint)pData + 8) - nLength) < 0)
        {
            // Called only when the buffer is shared or too small. A sole owner with enough room
            // skips it and writes in place.
            PrepareWrite(i, nLength);
        }
        // Rereads the pointer from the first field, because PrepareWrite may have replaced the
        // buffer.
        return (sbyte*)*(int*)i;
    }

    public static void PrepareWrite(ATL.CSimpleStringT* i, int nLength)
    {
        // Reads the same 16-byte header that GetBuffer uses.
        var pData = (ATL.CStringData*)(*(int*)i - 16);
        // Never shrinks below the current text length, so existing characters survive the
        // reallocation or fork.
        int nOldLength = *(int*)((nint)pData + 4);
        if (nOldLength > nLength) nLength = nOldLength;

        // A reference count above one means other strings share this buffer. The buffer is forked
        // into a private copy of the requested size instead of being written to.
        if (*(int*)((nint)pData + 12) > 1)
        {
            Fork(i, nLength);
            return;
        }

        // For a buffer that is not shared, it grows only when the allocated length is below the
        // needed length.
        int nAllocLength = *(int*)((nint)pData + 8);
        if (nAllocLength < nLength)
        {
            int v7 = nAllocLength;
            // Large buffers grow by a fixed 1024, and small ones double. For example, 2000 grows
            // to 3024, and 600 grows to 1200.
            if (v7 > 1024)
            {
                v7 += 1024;
            }
            else
            {
                // The doubling applies at exactly 1024 as well, giving 2048.
                v7 <<= 1;
            }
            // If the growth step is still too small, the exact need is used instead. For example,
            // alloc 10 and need 500 give 20, which is raised to 500.
            if (v7 < nLength)
            {
                v7 = nLength;
            }
            // Reallocate receives the chosen length. The GetBuffer caller then rereads the
            // character pointer.
            Reallocate(i, v7);
        }
    }

    // MFC Error
    public static void ThrowMemoryException()
    {
        // Goes through ThrowHResult, so it ends in AfxThrowMemoryException.
        ThrowHResult(-2147024882);
    }

    // String copy
    [SpecialName]
    public static ATL.CStringT* CopyString(ATL.CStringT* i, ATL.CStringT* strSrc)
    {
        // Passes the source string's header to CloneData. The copy points 16 bytes past the header
        // that comes back, at its characters, the same layout the source uses.
        var v2 = CloneData((ATL.CStringData*)(*(int*)strSrc - 16));
        *(int*)i = (int)((nint)v2 + 16);
        // Returns the destination so the call can be chained like a constructor.
        return i;
    }

    [SpecialName]
    public static ATL.CSimpleStringT* CopySimpleString(ATL.CSimpleStringT* i, ATL.CSimpleStringT* strSrc)
    {
        // Same steps as CopyString, for the simple-string type.
        var v2 = (ATL.CStringData*)(*(int*)strSrc - 16);
        *(int*)i = (int)((nint)CloneData(v2) + 16);
        return i;
    }

    // String assign
    public static void SetString(ATL.CSimpleStringT* i, sbyte* pszSrc)
    {
        int nLength;
        // A null source counts as length zero, so strlen is never called with null.
        if (pszSrc == null)
        {
            nLength = 0;
        }
        else
        {
            nLength = (int)strlen(pszSrc);
        }
        // Hands the pointer and measured length to the three-argument overload of SetString.
        SetString(i, pszSrc, nLength);
    }

    public static uint GetConversionCodePage()
    {
        // Always returns code page 3, whatever the thread or system locale is.
        return 3;
    }

    public static void ThrowHResult(int hr)
    {
        // Out-of-memory goes to MFC's memory exception, and every other code goes to an OLE
        // exception carrying hr. Neither path returns normally.
        if (hr == -2147024882) // E_OUTOFMEMORY
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    // CLoading
    public static void LoadingDoDataExchange(CLoading* i, CDataExchange* pDX)
    {
    }

    // CWnd helpers
    public static void EnableControl(CWnd* i)
    {
        // Offset 28 of the CWnd holds the window handle. The value 1 enables the window, and
        // DisableControl passes 0 to disable it.
        EnableWindow(*(HWND__**)((nint)i + 28), 1);
    }

    public static void DisableControl(CWnd* i)
    {
        EnableWindow(*(HWND__**)((nint)i + 28), 0);
    }

    public static void ObjectSerialize(CObject* i, CArchive* ar)
    {
    }

    public static void WndDoDataExchange(CWnd* i, CDataExchange* pDX)
    {
    }

    // CMatematyka2004App
    public static void AppDestructor(CMatematyka2004App* i)
    {
        // Runs only the base application destructor and adds no cleanup of its own.
        WinAppDestructor((CWinApp*)i);
    }

    // CMatematyka2004Dlg
    public static void DlgDestructor(CMatematyka2004Dlg* i)
    {
        // Runs only the base dialog destructor.
        DialogDestructor((CDialog*)i);
    }

    // String resources
    public static ATL.ATLSTRINGRESOURCEIMAGE* FindStringResourceImage(HINSTANCE__* hInstance, uint id)
    {
        // String tables come in blocks of 16, and the block number is id / 16 + 1, passed as an
        // integer resource name. For example, id 35 gives 2 + 1, which is block 3. Type 6 selects
        // string tables.
        var hResource = FindResourceA(hInstance, (sbyte*)(ushort)((id >> 4) + 1), (sbyte*)6); // RT_STRING
        // A missing block means no string with this id exists in the module, so null is returned.
        if (hResource == null)
        {
            return null;
        }
        // Hands the found block to the three-argument overload to locate the string.
        return FindStringResourceImage(hInstance, hResource, id);
    }

    public static int LoadString(ATL.CStringT* i, uint nID)
    {
        // Finds which module holds string nID before loading it.
        var hInstance = AfxFindStringResourceHandle(nID);
        // Returns 0 when no module holds the string, and the target string is left unchanged.
        if (hInstance == null)
        {
            return 0;
        }
        return LoadString(i, hInstance, nID);
    }

    // CImage draw
    public static int DrawImage(ATL.CImage* i, HDC__* hDestDC, int xDest, int yDest)
    {
        // Offset 16 holds the height and offset 12 the width, the same fields the menu helpers
        // read.
        var v8 = *(int*)((nint)i + 16);
        var v7 = *(int*)((nint)i + 12);
        // Draws the whole image at its own size. Source and destination rectangles match, so the
        // image is not stretched.
        return DrawImage(i, hDestDC, xDest, yDest, v7, v8, 0, 0, v7, v8);
    }

    // CMatematyka2004Dlg handlers
    public static void DlgDoDataExchange(CMatematyka2004Dlg* i, CDataExchange* pDX)
    {
    }

    public static void DlgOnMouseMove(CMatematyka2004Dlg* i, uint nFlags, CPoint point)
    {
        // Adds nothing of its own and hands the event to the default handler.
        WndOnMouseMove((CWnd*)i, nFlags, point);
    }

    public static HICON__* DlgGetIcon(CMatematyka2004Dlg* i)
    {
        // Returns the icon handle stored at offset 112 of the dialog object.
        return *(HICON__**)((nint)i + 112);
    }

    public static void DlgOnLButtonUp(CMatematyka2004Dlg* i, uint nFlags, CPoint point)
    {
        // Clears all four g_bSuwak flags before default processing, so none of them stays set once
        // the left button is released.
        g_bSuwakUser = false;
        g_bSuwakDzial = false;
        g_bSuwakTemat = false;
        g_bSuwakZadanie = false;
        WndOnLButtonUp((CWnd*)i, nFlags, point);
    }

    // Default mouse handlers
    public static void WndOnLButtonUp(CWnd* i, uint nFlags, CPoint point)
    {
        // All four default mouse handlers ignore their arguments and let CWnd's Default process
        // the current message.
        WndDefault(i);
    }

    public static void WndOnMouseMove(CWnd* i, uint nFlags, CPoint point)
    {
        WndDefault(i);
    }

    public static void WndOnLButtonDown(CWnd* i, uint nFlags, CPoint point)
    {
        WndDefault(i);
    }

    public static void WndOnRButtonDown(CWnd* i, uint nFlags, CPoint point)
    {
        WndDefault(i);
    }

    // Menu drawing
    public static void MenuGlowne(CDC* dc)
    {
        // v3 is the device-context handle at offset 4 of the CDC. A null dc leaves it zero, and
        // zero is passed on as the target.
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        // Reads the bitmap's height at offset 16 and its width at offset 12 from the CImage.
        v1 = *(int*)((nint)g_bmpMenuGlowne + 16);
        v2 = *(int*)((nint)g_bmpMenuGlowne + 12);
        // Places the top-left corner 400 pixels left of and 300 pixels above the window centre,
        // which centres an 800 by 600 image. For a 1024 by 768 window, this gives x = 112 and y =
        // 84. The image is drawn at its own size.
        DrawImage(g_bmpMenuGlowne, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaPierwsza(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa1 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa1 + 12);
        // Same placement and size rules as MenuGlowne, applied to g_bmpMenuKlasa1.
        DrawImage(g_bmpMenuKlasa1, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaDruga(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa2 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa2 + 12);
        // Same centring as MenuGlowne, applied to g_bmpMenuKlasa2. A window narrower than 800
        // pixels gives a negative x.
        DrawImage(g_bmpMenuKlasa2, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaTrzecia(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa3 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa3 + 12);
        // Same centring as MenuGlowne, applied to g_bmpMenuKlasa3.
        DrawImage(g_bmpMenuKlasa3, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaCzwarta(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa4 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa4 + 12);
        // Same centring as MenuGlowne, applied to g_bmpMenuKlasa4.
        DrawImage(g_bmpMenuKlasa4, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaPiata(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa5 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa5 + 12);
        // Same centring as MenuGlowne, applied to g_bmpMenuKlasa5.
        DrawImage(g_bmpMenuKlasa5, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void KlasaSzosta(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpMenuKlasa6 + 16);
        v2 = *(int*)((nint)g_bmpMenuKlasa6 + 12);
        // Same centring as MenuGlowne, applied to g_bmpMenuKlasa6.
        DrawImage(g_bmpMenuKlasa6, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    public static void WyswietlZadanie(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpZadanie + 16);
        v2 = *(int*)((nint)g_bmpZadanie + 12);
        // Same centring as MenuGlowne, applied to g_bmpZadanie.
        DrawImage(g_bmpZadanie, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    // String append
    public static void AppendString(ATL.CSimpleStringT* i, sbyte* pszSrc)
    {
        int v2;
        // A null source appends nothing, and strlen is skipped for it.
        if (pszSrc == null)
        {
            v2 = 0;
        }
        else
        {
            v2 = (int)strlen(pszSrc);
        }
        // Passes the pointer and length to the three-argument overload of AppendString.
        AppendString(i, pszSrc, v2);
    }

    // CImage draw rect
    public static int DrawImage(ATL.CImage* i, HDC__* hDestDC, tagRECT* rectDest, tagRECT* rectSrc)
    {
        // RECT stores left, top, right and bottom at offsets 0, 4, 8 and 12. This overload turns
        // each rectangle into an origin plus a size.
        int srcTop = *(int*)((nint)rectSrc + 4);
        int srcLeft = *(int*)rectSrc;
        int destTop = *(int*)((nint)rectDest + 4);
        int destLeft = *(int*)rectDest;
        // Width is right minus left and height is bottom minus top. For example, dest {10, 20,
        // 110, 70} draws at (10, 20) with size 100 by 50. Differently sized rectangles make the
        // ten-argument DrawImage scale the image.
        return DrawImage(i, hDestDC, destLeft, destTop, *(int*)((nint)rectDest + 8) - destLeft, *(int*)((nint)rectDest + 12) - destTop, srcLeft, srcTop, *(int*)((nint)rectSrc + 8) - srcLeft, *(int*)((nint)rectSrc + 12) - srcTop);
    }

    // CSerial
    public static void SerialDoDataExchange(CSerial* i, CDataExchange* pDX)
    {
        // Exchanges the string field at offset 112 with dialog control 1005, in whichever
        // direction pDX sets.
        DDX_Text(pDX, 1005, (ATL.CStringT*)((nint)i + 112));
        // Binds the same control 1005 to the window object at offset 116. This happens after its
        // text is exchanged.
        DDX_Control(pDX, 1005, (CWnd*)((nint)i + 116));
    }

    // CMatematyka2004Dlg WyswietlUstawienia
    public static void WyswietlUstawienia(CDC* dc)
    {
        int v1, v2, v3 = 0;
        if (dc != null) v3 = *(int*)((nint)dc + 4);
        v1 = *(int*)((nint)g_bmpLogowanie + 16);
        v2 = *(int*)((nint)g_bmpLogowanie + 12);
        // Same centring as MenuGlowne, applied to g_bmpLogowanie.
        DrawImage(g_bmpLogowanie, (HDC__*)v3, g_iSzerokoscOkna / 2 - 400, g_iWysokoscOkna / 2 - 300, v2, v1, 0, 0, v2, v1);
    }

    // WyborPoziomu
    public static void LevelDoDataExchange(WyborPoziomu* i, CDataExchange* pDX)
    {
    }
}
