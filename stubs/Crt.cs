// Stand-in for the C runtime heap of the 32-bit program (malloc, free, new, delete): the program keeps
// block addresses in ints, so every block is its own anonymous mapping below 2 GB, and free unmaps it.
using System.Runtime.InteropServices;

internal static unsafe class Crt
{
    [DllImport("libc")] static extern nint mmap(nint addr, nint length, int prot, int flags, int fd, nint offset);
    [DllImport("libc")] static extern int munmap(nint addr, nint length);

    const long Low = 0x10000000, Top = 0x80000000;
    static long next = Low;

    public static void* malloc(uint size)
    {
        // A 16-byte header keeps the mapping's length
        long length = (size + 16 + 4095) & ~4095L;
        for (long tried = 0; tried < Top - Low; tried += 4096)
        {
            if (next + length > Top) next = Low;
            // PROT_READ | PROT_WRITE; MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE (x86 and Arm alike)
            nint block = mmap((nint)next, (nint)length, 3, 0x100022, -1, 0);
            if (block == next)
            {
                next += length;
                *(long*)block = length;
                return (void*)(block + 16);
            }
            // Taken already: a kernel without MAP_FIXED_NOREPLACE maps elsewhere instead
            if (block != -1) munmap(block, (nint)length);
            next += 4096;
        }
        return null;
    }

    public static void free(void* p)
    {
        if (p != null) munmap((nint)p - 16, *(nint*)((nint)p - 16));
    }
}
