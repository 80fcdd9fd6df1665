/*
 * Drives CMatematyka2004Dlg and CSerial without showing a window: messages go straight to the
 * window procedure in the dialog's class table, and each test checks the program's globals or the
 * controls the data exchange created. Serial and Edit give each exchange test a dialog whose edit
 * control already exists, because DialogOnInitDialog runs the exchange that adds it.
 */
using System.Text;
using System.Windows.Forms;
using Xunit;

public unsafe class DialogTests
{
    // A message through the window procedure in the dialog's class table, as the stand-in sends it
    static int Wyslij(CMatematyka2004Dlg* dlg, uint message, int x = 0, int y = 0) =>
        ((delegate*<CMatematyka2004Dlg*, uint, uint, int, int>)(*(nint**)dlg)[0])(dlg, message, 0, y << 16 | x);

    [Fact]
    public void ClicksWalkTheScreensAndARightClickGoesBackToTheMainMenu()
    {
        CMatematyka2004Dlg dlg;
        Module.DlgConstructor(&dlg, null);
        // Wyslij always passes wParam 0, so no button is reported held. The assert after
        // WM_INITDIALOG shows that initialising takes the window width from the primary screen.
        Wyslij(&dlg, 0x110); // WM_INITDIALOG
        Assert.Equal(Screen.PrimaryScreen.Bounds.Width, Module.g_iSzerokoscOkna);
        // With the width set to 1024, the clicks below trace the screens. From screen 0 any click
        // gives 1. On 1, x 111 stays and x 112 gives 2, the left edge of the 800-wide main menu
        // that PictureTests draws at 112. On 2, x 500 gives 8, and a second click there changes
        // nothing. A right click returns to 1, and x 911, the menu's last column, gives 7.
        Module.g_iSzerokoscOkna = 1024;
        Module.g_iEkran = 0;
        Wyslij(&dlg, 0x201, 10, 10); // WM_LBUTTONDOWN
        Assert.Equal(1, Module.g_iEkran);
        Wyslij(&dlg, 0x201, 111, 300);
        Assert.Equal(1, Module.g_iEkran);
        Wyslij(&dlg, 0x201, 112, 300);
        Assert.Equal(2, Module.g_iEkran);
        Wyslij(&dlg, 0x201, 500, 300);
        Assert.Equal(8, Module.g_iEkran);
        Wyslij(&dlg, 0x201, 500, 300);
        Assert.Equal(8, Module.g_iEkran);
        Wyslij(&dlg, 0x204, 500, 300); // WM_RBUTTONDOWN
        Assert.Equal(1, Module.g_iEkran);
        Wyslij(&dlg, 0x201, 911, 300);
        Assert.Equal(7, Module.g_iEkran);
        Module.DlgDestructor(&dlg);
    }

    [Fact]
    public void LeftButtonUpEndsEverySliderDrag()
    {
        CMatematyka2004Dlg dlg;
        Module.DlgConstructor(&dlg, null);
        Module.g_bSuwakUser = Module.g_bSuwakDzial = Module.g_bSuwakTemat = Module.g_bSuwakZadanie = true;
        Assert.Equal(0, Wyslij(&dlg, 0x202)); // WM_LBUTTONUP
        Assert.False(Module.g_bSuwakUser || Module.g_bSuwakDzial || Module.g_bSuwakTemat || Module.g_bSuwakZadanie);
        Module.DlgDestructor(&dlg);
    }

    // A serial number dialog whose exchange has loaded its controls
    static CSerial* Serial()
    {
        var serial = (CSerial*)Module.@new((uint)sizeof(CSerial));
        Module.SerialConstructor(serial, null);
        Module.DialogOnInitDialog((CDialog*)serial);
        return serial;
    }

    /// <summary>
    /// Reads the handle at offset 28 of the CWnd member at 116, the member that DDX_Control binds
    /// to the edit.
    /// </summary>
    static Control Edit(CSerial* serial) => (Control)Handles.Get(*(void**)((byte*)serial + 116 + 28));

    [Fact]
    public void SerialDoDataExchangeSavesTheTypedNumberAndLoadsTheStringBack()
    {
        var serial = Serial();
        // A nonzero slot 0 makes the exchange save the controls into the CString at 112. Slot 1 is
        // the dialog, laid out as DialogOnInitDialog lays it out.
        var dx = stackalloc nint[2] { 1, (nint)serial };
        Edit(serial).Text = "ABCD-1234";
        Module.SerialDoDataExchange(serial, (CDataExchange*)dx);
        Assert.Equal("ABCD-1234", StringTests.Tekst((byte*)serial + 112));
        fixed (byte* text = Encoding.Default.GetBytes("XYZ\0")) Module.SetString((ATL.CSimpleStringT*)((byte*)serial + 112), (sbyte*)text);
        dx[0] = 0;
        Module.SerialDoDataExchange(serial, (CDataExchange*)dx);
        Assert.Equal("XYZ", Edit(serial).Text);
    }

    [Fact]
    public void DisableControlThenEnableControlSwitchTheControl()
    {
        var serial = Serial();
        Module.DisableControl((CWnd*)((byte*)serial + 116));
        Assert.False(Edit(serial).Enabled);
        Module.EnableControl((CWnd*)((byte*)serial + 116));
        Assert.True(Edit(serial).Enabled);
    }
}
