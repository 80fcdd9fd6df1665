using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

// The start, the main dialog's message map and the dialogs' class tables
internal unsafe partial class Module
{
    // Program entry, in place of _WinMainCRTStartup and AfxWinMain
    [STAThread]
    public static int Main()
    {
        CMatematyka2004App theApp;
        WinAppConstructor((CWinApp*)&theApp, null);
        AppInitInstance(&theApp);
        AppDestructor(&theApp);
        return 0;
    }

    // CMatematyka2004App InitInstance: the pictures, then the main dialog until it is closed; FALSE ends
    // the program instead of running a message pump
    public static int AppInitInstance(CMatematyka2004App* i)
    {
        WczytajGrafike();
        CMatematyka2004Dlg dlg;
        DlgConstructor(&dlg, null);
        DialogDoModal((CDialog*)&dlg);
        DlgDestructor(&dlg);
        return 0;
    }

    // The nine screen pictures, beside the program
    public static void WczytajGrafike()
    {
        g_bmpMenuGlowne = WczytajObraz("MenuGlowne.png");
        g_bmpMenuKlasa1 = WczytajObraz("MenuKlasa1.png");
        g_bmpMenuKlasa2 = WczytajObraz("MenuKlasa2.png");
        g_bmpMenuKlasa3 = WczytajObraz("MenuKlasa3.png");
        g_bmpMenuKlasa4 = WczytajObraz("MenuKlasa4.png");
        g_bmpMenuKlasa5 = WczytajObraz("MenuKlasa5.png");
        g_bmpMenuKlasa6 = WczytajObraz("MenuKlasa6.png");
        g_bmpZadanie = WczytajObraz("Zadanie.png");
        g_bmpLogowanie = WczytajObraz("Logowanie.png");
    }

    static ATL.CImage* WczytajObraz(string nazwa)
    {
        var image = (ATL.CImage*)@new((uint)sizeof(ATL.CImage));
        fixed (byte* pszNazwa = Encoding.Default.GetBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, nazwa) + "\0"))
        {
            ImageLoad(image, (sbyte*)pszNazwa);
        }
        return image;
    }

    // Class tables: the window procedure, then DoDataExchange
    static nint* TablicaKlasy(nint pWindowProc, nint pDoDataExchange)
    {
        var pTable = (nint*)malloc(16);
        pTable[0] = pWindowProc;
        pTable[1] = pDoDataExchange;
        return pTable;
    }

    static readonly nint* s_vtblDlg = TablicaKlasy((nint)(delegate*<CMatematyka2004Dlg*, uint, uint, int, int>)&DlgWindowProc, (nint)(delegate*<CMatematyka2004Dlg*, CDataExchange*, void>)&DlgDoDataExchange);
    // CSerial has no message map of its own
    static readonly nint* s_vtblSerial = TablicaKlasy(0, (nint)(delegate*<CSerial*, CDataExchange*, void>)&SerialDoDataExchange);

    // CMatematyka2004Dlg: dialog 102, its class table, IDR_MAINFRAME's icon at 112
    [SpecialName]
    public static CMatematyka2004Dlg* DlgConstructor(CMatematyka2004Dlg* i, CWnd* pParent)
    {
        DialogConstructor((CDialog*)i, 102, pParent);
        *(nint**)i = s_vtblDlg;
        *(HICON__**)((nint)i + 112) = LoadIconA(null, (sbyte*)128);
        return i;
    }

    // CSerial: dialog 129, its class table, the serial number at 112, its edit control at 116
    [SpecialName]
    public static CSerial* SerialConstructor(CSerial* i, CWnd* pParent)
    {
        DialogConstructor((CDialog*)i, 129, pParent);
        *(nint**)i = s_vtblSerial;
        StringConstructor((ATL.CSimpleStringT*)((nint)i + 112));
        WndConstructor((CWnd*)((nint)i + 116));
        return i;
    }

    // CMatematyka2004Dlg message map
    public static int DlgWindowProc(CMatematyka2004Dlg* i, uint message, uint wParam, int lParam)
    {
        // Mouse messages: x in the low word of lParam, y in the high word
        CPoint point;
        ((int*)&point)[0] = (short)lParam;
        ((int*)&point)[1] = lParam >> 16;
        switch (message)
        {
            case 0x110: return DlgOnInitDialog(i); // WM_INITDIALOG
            case 0x0F: DlgOnPaint(i); return 0; // WM_PAINT
            case 0x200: DlgOnMouseMove(i, wParam, point); return 0; // WM_MOUSEMOVE
            case 0x201: DlgOnLButtonDown(i, wParam, point); return 0; // WM_LBUTTONDOWN
            case 0x202: DlgOnLButtonUp(i, wParam, point); return 0; // WM_LBUTTONUP
            case 0x204: DlgOnRButtonDown(i, wParam, point); return 0; // WM_RBUTTONDOWN
            case 0x37: return (int)DlgGetIcon(i); // WM_QUERYDRAGICON
        }
        return WndDefault((CWnd*)i);
    }

    // The window covers the screen; the screens are centred on its size
    public static int DlgOnInitDialog(CMatematyka2004Dlg* i)
    {
        DialogOnInitDialog((CDialog*)i);
        g_iSzerokoscOkna = GetSystemMetrics(0); // SM_CXSCREEN
        g_iWysokoscOkna = GetSystemMetrics(1); // SM_CYSCREEN
        WndSetWindowPos((CWnd*)i, null, 0, 0, g_iSzerokoscOkna, g_iWysokoscOkna, 0x40); // SWP_SHOWWINDOW
        return 1;
    }

    public static void DlgOnPaint(CMatematyka2004Dlg* i)
    {
        CPaintDC dc;
        PaintDCConstructor(&dc, (CWnd*)i);
        switch (g_iEkran)
        {
            case 0: WyswietlUstawienia((CDC*)&dc); break;
            case 1: MenuGlowne((CDC*)&dc); break;
            case 2: KlasaPierwsza((CDC*)&dc); break;
            case 3: KlasaDruga((CDC*)&dc); break;
            case 4: KlasaTrzecia((CDC*)&dc); break;
            case 5: KlasaCzwarta((CDC*)&dc); break;
            case 6: KlasaPiata((CDC*)&dc); break;
            case 7: KlasaSzosta((CDC*)&dc); break;
            case 8: WyswietlZadanie((CDC*)&dc); break;
        }
        PaintDCDestructor(&dc);
    }

    // A left click moves on: the settings screen to the main menu, the main menu to the class of the
    // clicked sixth of the centred 800-wide picture, a class menu to the task screen
    public static void DlgOnLButtonDown(CMatematyka2004Dlg* i, uint nFlags, CPoint point)
    {
        int x = *(int*)&point - (g_iSzerokoscOkna / 2 - 400);
        if (g_iEkran == 0) g_iEkran = 1;
        else if (g_iEkran == 1 && x >= 0 && x < 800) g_iEkran = 2 + x * 6 / 800;
        else if (g_iEkran >= 2 && g_iEkran <= 7) g_iEkran = 8;
        InvalidateRect(*(HWND__**)((nint)i + 28), null, 1);
        WndOnLButtonDown((CWnd*)i, nFlags, point);
    }

    // A right click goes back to the main menu
    public static void DlgOnRButtonDown(CMatematyka2004Dlg* i, uint nFlags, CPoint point)
    {
        g_iEkran = 1;
        InvalidateRect(*(HWND__**)((nint)i + 28), null, 1);
        WndOnRButtonDown((CWnd*)i, nFlags, point);
    }
}
