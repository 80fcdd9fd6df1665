// Stand-in for the user32 functions the program calls, on Windows Forms controls under Mono.
using System.Drawing;
using System.Windows.Forms;

internal static unsafe class User32
{
    // Nonzero when the window was disabled before
    public static int EnableWindow(HWND__* hwnd, int enable)
    {
        var control = (Control)Handles.Get(hwnd);
        int wasDisabled = control.Enabled ? 0 : 1;
        control.Enabled = enable != 0;
        return wasDisabled;
    }

    public static int InvalidateRect(HWND__* hwnd, tagRECT* rect, int erase)
    {
        (Handles.Get(hwnd) as Control)?.Invalidate();
        return 1;
    }

    // SM_CXSCREEN 0, SM_CYSCREEN 1
    public static int GetSystemMetrics(int index) => index == 0 ? Screen.PrimaryScreen.Bounds.Width : index == 1 ? Screen.PrimaryScreen.Bounds.Height : 0;

    // The program ships no icon: the stand-in hands out the system's application icon
    public static HICON__* LoadIconA(HINSTANCE__* instance, sbyte* name) => (HICON__*)Handles.Of(SystemIcons.Application);
}
