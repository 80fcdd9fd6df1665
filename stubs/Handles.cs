// Stand-in for the Windows handle table: a handle (HDC, HBITMAP, HWND, HICON, HINSTANCE, HRSRC) is the
// small number of its object's slot.
using System.Collections.Generic;

internal static unsafe class Handles
{
    static readonly List<object> table = new List<object> { null };

    // The object's handle, given a free slot the first time
    public static void* Of(object o)
    {
        int h = table.IndexOf(o);
        if (h > 0) return (void*)h;
        h = table.IndexOf(null, 1);
        if (h < 0) table.Add(o);
        else table[h] = o;
        return (void*)(h < 0 ? table.Count - 1 : h);
    }

    public static object Get(void* h) => (nint)h > 0 && (nint)h < table.Count ? table[(int)h] : null;

    public static void Remove(void* h) => table[(int)h] = null;
}
