// Stand-in for the MFC functions the program calls: the ATL string manager, the exceptions, the app and
// dialog objects (a dialog's window is a Windows Forms form that hands paint and mouse messages to the
// dialog's window procedure), paint DCs, data exchange and the string resource lookup.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

internal static unsafe class Mfc
{
    // The string manager: an object whose first field points at its table (Allocate, Free, Reallocate,
    // GetNilString, Clone); a block is the 16-byte CStringData header (manager, length, allocated length,
    // reference count) and its characters
    static ATL.IAtlStringMgr* manager;
    static int* nil;

    public static ATL.IAtlStringMgr* AfxGetStringManager()
    {
        if (manager != null) return manager;
        var table = (nint*)Crt.malloc(40);
        table[0] = (nint)(delegate*<ATL.IAtlStringMgr*, int, int, int*>)&Allocate;
        table[1] = (nint)(delegate*<ATL.IAtlStringMgr*, int*, void>)&Free;
        table[2] = (nint)(delegate*<ATL.IAtlStringMgr*, int*, int, int, int*>)&Reallocate;
        table[3] = (nint)(delegate*<ATL.IAtlStringMgr*, int*>)&GetNilString;
        table[4] = (nint)(delegate*<ATL.IAtlStringMgr*, ATL.IAtlStringMgr*>)&Clone;
        var created = (ATL.IAtlStringMgr*)Crt.malloc((uint)sizeof(ATL.IAtlStringMgr));
        *(nint**)created = table;
        // The manager keeps one reference to the empty string, so it is never freed
        nil = Allocate(created, 0, 1);
        return manager = created;
    }

    static int* Allocate(ATL.IAtlStringMgr* mgr, int length, int charSize)
    {
        var data = (int*)Crt.malloc((uint)(16 + (length + 1) * charSize));
        if (data == null) return null;
        data[0] = (int)(nint)mgr;
        data[1] = 0;
        data[2] = length;
        data[3] = 1;
        return data;
    }

    static void Free(ATL.IAtlStringMgr* mgr, int* data) => Crt.free(data);

    static int* Reallocate(ATL.IAtlStringMgr* mgr, int* data, int length, int charSize)
    {
        var copy = Allocate(mgr, length, charSize);
        if (copy == null) return null;
        Buffer.MemoryCopy(data + 4, copy + 4, (length + 1) * charSize, (data[2] + 1) * charSize);
        copy[1] = data[1];
        copy[3] = data[3];
        Crt.free(data);
        return copy;
    }

    static int* GetNilString(ATL.IAtlStringMgr* mgr)
    {
        Interlocked.Increment(ref nil[3]);
        return nil;
    }

    static ATL.IAtlStringMgr* Clone(ATL.IAtlStringMgr* mgr) => mgr;

    public static void AfxThrowMemoryException() => throw new OutOfMemoryException("CMemoryException");

    public static void AfxThrowOleException(int sc) => throw new COMException("COleException", sc);

    // The program's module, when its string table holds the id
    public static HINSTANCE__* AfxFindStringResourceHandle(uint id) => Kernel32.StringTable.Strings.ContainsKey(id) ? Kernel32.StringTable.Instance : null;

    public static CWinApp* WinAppConstructor(CWinApp* app, sbyte* name) => app;

    public static void WinAppDestructor(CWinApp* app) { }

    static Form Window(void* wnd) => (Form)Handles.Get(*(void**)((nint)wnd + 28));

    // The dialog's window is made here, hidden until DoModal, so that its controls exist for data exchange
    public static CDialog* DialogConstructor(CDialog* dlg, uint idd, CWnd* parent)
    {
        *(void**)((nint)dlg + 28) = Handles.Of(new Form { StartPosition = FormStartPosition.Manual });
        return dlg;
    }

    public static void DialogDestructor(CDialog* dlg)
    {
        Window(dlg).Dispose();
        Handles.Remove(*(void**)((nint)dlg + 28));
    }

    public static CWnd* WndConstructor(CWnd* wnd)
    {
        *(void**)((nint)wnd + 28) = null;
        return wnd;
    }

    // The window procedure is first in the class table
    static int Send(nint wnd, uint message, uint wParam, int lParam) =>
        ((delegate*<nint, uint, uint, int, int>)(*(nint**)wnd)[0])(wnd, message, wParam, lParam);

    // lParam: x in the low word, y in the high word; wParam: MK_LBUTTON 1, MK_RBUTTON 2
    static int Point(MouseEventArgs e) => e.Y << 16 | e.X & 0xFFFF;
    static uint Buttons() => (uint)((int)Control.MouseButtons >> 20 & 3);

    static Graphics painting;

    public static int DialogDoModal(CDialog* dlg)
    {
        var form = Window(dlg);
        nint d = (nint)dlg;
        form.Load += (s, e) => Send(d, 0x110, 0, 0); // WM_INITDIALOG
        form.Paint += (s, e) => { painting = e.Graphics; Send(d, 0x0F, 0, 0); painting = null; }; // WM_PAINT
        form.MouseMove += (s, e) => Send(d, 0x200, Buttons(), Point(e)); // WM_MOUSEMOVE
        form.MouseDown += (s, e) =>
        {
            if (e.Button == MouseButtons.Left) Send(d, 0x201, Buttons(), Point(e)); // WM_LBUTTONDOWN
            if (e.Button == MouseButtons.Right) Send(d, 0x204, Buttons(), Point(e)); // WM_RBUTTONDOWN
        };
        form.MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) Send(d, 0x202, Buttons(), Point(e)); }; // WM_LBUTTONUP
        // IDOK 1, IDCANCEL 2
        return form.ShowDialog() == DialogResult.OK ? 1 : 2;
    }

    // UpdateData(FALSE): the dialog's DoDataExchange, second in its class table, loads the controls
    public static int DialogOnInitDialog(CDialog* dlg)
    {
        var dx = stackalloc nint[2];
        dx[0] = 0;
        dx[1] = (nint)dlg;
        ((delegate*<CDialog*, CDataExchange*, void>)(*(nint**)dlg)[1])(dlg, (CDataExchange*)dx);
        return 1;
    }

    public static int WndDefault(CWnd* wnd) => 0;

    public static int WndSetWindowPos(CWnd* wnd, CWnd* after, int x, int y, int cx, int cy, uint flags)
    {
        Window(wnd).SetBounds(x, y, cx, cy);
        return 1;
    }

    // The paint DC draws on the window's Graphics during WM_PAINT
    public static CPaintDC* PaintDCConstructor(CPaintDC* dc, CWnd* wnd)
    {
        *(int*)((nint)dc + 4) = (int)Handles.Of(new Gdi32.DC { Graphics = painting });
        return dc;
    }

    public static void PaintDCDestructor(CPaintDC* dc) => Handles.Remove((void*)*(int*)((nint)dc + 4));

    // The dialog's control id; the dialog templates are missing, so the first use of an id gives the
    // dialog an edit control
    static Control Item(CDataExchange* dx, int id)
    {
        var form = Window(*(void**)((nint)dx + 8));
        var edit = form.Controls[id.ToString()];
        if (edit == null) form.Controls.Add(edit = new TextBox { Name = id.ToString() });
        return edit;
    }

    public static void DDX_Control(CDataExchange* dx, int id, CWnd* control)
    {
        if (*(void**)((nint)control + 28) == null) *(void**)((nint)control + 28) = Handles.Of(Item(dx, id));
    }

    // Saving (nonzero at 0) puts the control's text into a new block of the CString's manager; loading
    // puts the CString's text into the control
    public static void DDX_Text(CDataExchange* dx, int id, ATL.CStringT* value)
    {
        var edit = Item(dx, id);
        var data = (int*)(*(int*)value - 16);
        if (*(int*)dx == 0)
        {
            edit.Text = new string((sbyte*)(data + 4), 0, data[1], Encoding.Default);
            return;
        }
        var text = Encoding.Default.GetBytes(edit.Text);
        var copy = Allocate((ATL.IAtlStringMgr*)data[0], text.Length, 1);
        Marshal.Copy(text, 0, (nint)(copy + 4), text.Length);
        ((byte*)(copy + 4))[text.Length] = 0;
        copy[1] = text.Length;
        if (Interlocked.Decrement(ref data[3]) <= 0) Free(null, data);
        *(int*)value = (int)(nint)(copy + 4);
    }
}
