// Stand-in for the kernel32 functions the program calls: interlocked counts, ANSI string length and
// conversions, and the program's string table (res/Program.rc, a STRINGTABLE) served as RT_STRING blocks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

internal static unsafe class Kernel32
{
    public static int InterlockedExchange(int* p, int value) => Interlocked.Exchange(ref *p, value);
    public static int InterlockedIncrement(int* p) => Interlocked.Increment(ref *p);
    public static int InterlockedDecrement(int* p) => Interlocked.Decrement(ref *p);

    public static int lstrlenA(sbyte* s)
    {
        int n = 0;
        if (s != null) while (s[n] != 0) n++;
        return n;
    }

    // Code page 3 (CP_THREAD_ACP) is the thread's ANSI page
    static Encoding Ansi(uint codePage) => codePage == 3 ? Encoding.Default : Encoding.GetEncoding((int)codePage);

    // With no room given, the count the conversion needs; zero when the room is too small
    public static int MultiByteToWideChar(uint codePage, uint flags, sbyte* src, int srcLength, char* dest, int destLength)
    {
        int n = Ansi(codePage).GetCharCount((byte*)src, srcLength);
        if (destLength == 0) return n;
        return n > destLength ? 0 : Ansi(codePage).GetChars((byte*)src, srcLength, dest, destLength);
    }

    public static int WideCharToMultiByte(uint codePage, uint flags, char* src, int srcLength, sbyte* dest, int destLength, sbyte* defaultChar, int* usedDefault)
    {
        int n = Ansi(codePage).GetByteCount(src, srcLength);
        if (destLength == 0) return n;
        return n > destLength ? 0 : Ansi(codePage).GetBytes(src, srcLength, (byte*)dest, destLength);
    }

    // The program's string table, id to text, and its RT_STRING blocks by name; the module's HINSTANCE is
    // the handle of its blocks. Read when a string is first looked up.
    public static class StringTable
    {
        public static readonly Dictionary<uint, string> Strings = Read();
        static readonly Dictionary<uint, nint> blocks = Blocks();
        public static readonly HINSTANCE__* Instance = (HINSTANCE__*)Handles.Of(blocks);

        static Dictionary<uint, string> Read()
        {
            var strings = new Dictionary<uint, string>();
            var rc = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program.rc"));
            foreach (Match m in Regex.Matches(rc, "^\\s*(\\d+)\\s*,?\\s*\"(.*)\"", RegexOptions.Multiline))
                strings[uint.Parse(m.Groups[1].Value)] = m.Groups[2].Value;
            return strings;
        }

        // Block n holds ids 16(n-1) to 16n-1, each a 16-bit length and that many UTF-16 characters; its
        // handle is that of its memory and size
        static Dictionary<uint, nint> Blocks()
        {
            var result = new Dictionary<uint, nint>();
            foreach (uint name in Strings.Keys.Select(id => id / 16 + 1).Distinct())
            {
                var block = new MemoryStream();
                for (uint id = (name - 1) * 16; id < name * 16; id++)
                {
                    var text = Strings.TryGetValue(id, out var found) ? found : "";
                    block.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
                    block.Write(Encoding.Unicode.GetBytes(text), 0, 2 * text.Length);
                }
                nint memory = Marshal.AllocHGlobal((int)block.Length);
                Marshal.Copy(block.ToArray(), 0, memory, (int)block.Length);
                result[name] = (nint)Handles.Of(Tuple.Create(memory, (uint)block.Length));
            }
            return result;
        }
    }

    public static HRSRC__* FindResourceA(HINSTANCE__* instance, sbyte* name, sbyte* type)
    {
        // RT_STRING, named by number
        var named = (Dictionary<uint, nint>)Handles.Get(instance);
        return (nint)type == 6 && named != null && named.TryGetValue((uint)(nint)name, out var h) ? (HRSRC__*)h : null;
    }

    public static void* LoadResource(HINSTANCE__* instance, HRSRC__* resource) => resource;
    public static void* LockResource(void* data) => (void*)((Tuple<nint, uint>)Handles.Get(data)).Item1;
    public static uint SizeofResource(HINSTANCE__* instance, HRSRC__* resource) => ((Tuple<nint, uint>)Handles.Get(resource)).Item2;
}
