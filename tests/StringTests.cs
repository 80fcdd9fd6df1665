/*
 * Exercises the program's CSimpleStringT routines against the malloc-based string manager, along
 * with its conversion, HRESULT and string resource helpers. Napis builds a string from .NET text,
 * Tekst reads the character pointer as a C string, and Naglowek reads a header field 16 bytes
 * before the characters. Together these let tests watch length, allocation and reference counts
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

// The program's globals and the stand-in's one handle table are shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StringTests
{
    internal static ATL.CSimpleStringT* Napis(string text)
    {
        var s = (ATL.CSimpleStringT*)Module.malloc((uint)sizeof(ATL.CSimpleStringT));
        Module.StringConstructor(s);
        fixed (byte* p = Encoding.Default.GetBytes(text + "\0")) Module.SetString(s, (sbyte*)p);
        return s;
    }

    internal static string Tekst(void* s) => new string((sbyte*)*(int*)s);

    // CStringData: length 4, allocated length 8, references 12
    static int Naglowek(ATL.CSimpleStringT* s, int offset) => *(int*)(*(int*)s - 16 + offset);

    [Fact]
    public void CopySharesTheDataUntilGetBufferForksIt()
    {
        var s = Napis("abc");
        var t = (ATL.CSimpleStringT*)Module.malloc((uint)sizeof(ATL.CSimpleStringT));
        Module.CopySimpleString(t, s);
        Assert.Equal(*(int*)s, *(int*)t);
        // The copy shares the block, so the reference count is 2. Writing through GetBuffer forks
        // t onto its own block and drops s back to 1.
        Assert.Equal(2, Naglowek(s, 12));
        Module.GetBuffer(t, 3)[0] = (sbyte)'X';
        Assert.Equal("abc", Tekst(s));
        Assert.Equal("Xbc", Tekst(t));
        Assert.Equal(1, Naglowek(s, 12));
    }

    [Theory]
    [InlineData(600, 601, 1200)]
    [InlineData(2000, 2001, 3024)]
    [InlineData(600, 1500, 1500)]
    public void PrepareWriteGrowsByTheRule(int allocated, int request, int grown)
    {
        var s = Napis("");
        Module.GetBuffer(s, allocated);
        // GetBuffer sets the allocation exactly to the asked length, so each case starts from a
        // known size.
        Assert.Equal(allocated, Naglowek(s, 8));
        // By the cases: 600 asked for 601 doubles to 1200; 2000 grows by 1024 to 3024; and a
        // request of 1500, beyond the doubled 1200, is taken as is.
        Module.PrepareWrite(s, request);
        Assert.Equal(grown, Naglowek(s, 8));
    }

    [Fact]
    public void SetStringAndAppendStringTakeTextEmptyAndNull()
    {
        var s = Napis("abc");
        fixed (byte* de = Encoding.Default.GetBytes("de\0"), empty = new byte[1])
        {
            Module.AppendString(s, (sbyte*)de);
            Module.AppendString(s, (sbyte*)empty);
            // An empty or a null source appends nothing.
            Module.AppendString(s, null);
            Assert.Equal("abcde", Tekst(s));
            // A source inside the string itself, which moves as it grows
            Module.AppendString(s, (sbyte*)*(int*)s + 3);
            Assert.Equal("abcdede", Tekst(s));
            // SetString also accepts a source inside its own characters: offset 5 of abcdede is
            // de.
            Module.SetString(s, (sbyte*)*(int*)s + 5);
            Assert.Equal("de", Tekst(s));
            // An empty source leaves length 0, and null also gives an empty string.
            Module.SetString(s, (sbyte*)empty);
            Assert.Equal(0, Naglowek(s, 4));
            Module.SetString(s, (sbyte*)de);
            Module.SetString(s, null);
            Assert.Equal("", Tekst(s));
        }
    }

    [DllImport("libc")] static extern int msync(nint addr, nint length, int flags);

    [Theory]
    [InlineData(200, true)]
    [InlineData(10, false)]
    public void ConversionTakesAHeapBlockOnlyBeyondTheInlineBuffer(int length, bool heap)
    {
        // The first field is pointed at the inline buffer just after it, at offset 4. An unchanged
        // pointer after InitConversion therefore means no heap block was taken: 10 characters fit
        // inline, 200 do not.
        var p = (ATL.CA2WEX*)Module.malloc((uint)sizeof(ATL.CA2WEX));
        *(int*)p = (int)((nint)p + 4);
        fixed (byte* text = Encoding.Default.GetBytes(new string('x', length) + "\0"))
            Module.InitConversion(p, (sbyte*)text, Module.GetConversionCodePage());
        var result = (char*)*(int*)p;
        Assert.Equal(new string('x', length), new string(result));
        Assert.Equal(heap, (nint)result != (nint)p + 4);
        Module.FreeConversionBuffer(p);
        // msync fails on memory that is no longer mapped
        Assert.Equal(heap, msync((nint)((long)result & ~4095L), 4096, 1) != 0);
    }

    [Fact]
    public void ThrowHResultGivesTheMemoryExceptionForOutOfMemoryElseTheOleExceptionWithTheCode()
    {
        // The out-of-memory HRESULT becomes OutOfMemoryException. Any other code, here 0x80004005,
        // becomes a COMException that carries it in ErrorCode.
        Assert.Throws<OutOfMemoryException>(() => Module.ThrowHResult(unchecked((int)0x8007000E)));
        Assert.Equal(unchecked((int)0x80004005), Assert.Throws<COMException>(() => Module.ThrowHResult(unchecked((int)0x80004005))).ErrorCode);
    }

    [Fact]
    public void LoadStringGivesTheTitleAndZeroForAnIdTheTableLacks()
    {
        var s = (ATL.CStringT*)Napis("");
        // The table holds 57344 but not 57345. The first loads Program, length 7, and returns 1;
        // the second returns 0.
        Assert.Equal(1, Module.LoadString(s, 57344)); // AFX_IDS_APP_TITLE
        Assert.Equal("Program", Tekst(s));
        Assert.Equal(7, Naglowek((ATL.CSimpleStringT*)s, 4));
        Assert.Equal(0, Module.LoadString(s, 57345));
    }

    [Fact]
    public void FindStringResourceImageFindsItsStringInABlockOfSeveral()
    {
        // Another module, whose block 3 (ids 32 to 47) holds 33 and 34 and ends after 35
        var bytes = new[] { "", "jeden", "dwa", "" }.SelectMany(t => BitConverter.GetBytes((ushort)t.Length).Concat(Encoding.Unicode.GetBytes(t))).ToArray();
        // Each entry is a ushort count followed by that many UTF-16 characters, so the four
        // entries are ids 32 to 35, with 32 and 35 empty.
        nint memory = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, memory, bytes.Length);
        // The module handle maps block number 3 to a handle on the block's address and byte
        // length.
        var instance = (HINSTANCE__*)Handles.Of(new Dictionary<uint, nint> { [3] = (nint)Handles.Of(Tuple.Create(memory, (uint)bytes.Length)) });
        // The result points at the entry's count, with its characters 2 bytes on.
        var image = Module.FindStringResourceImage(instance, 34);
        Assert.Equal("dwa", new string((char*)((nint)image + 2), 0, *(ushort*)image));
        // Null comes back for the empty entry 35, for 36 past the block's end, and for 48, whose
        // block 4 the module lacks.
        Assert.True(Module.FindStringResourceImage(instance, 35) == null);
        Assert.True(Module.FindStringResourceImage(instance, 36) == null);
        Assert.True(Module.FindStringResourceImage(instance, 48) == null);
    }
}
