using System;
using System.Runtime.InteropServices;

namespace tsRenbevia
{
    /// <summary>
    /// The native parameter block: folder, description mode, record-security disables, keep-files-open.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1889)]
    public struct dbqCrystalData
    {
    }

    /// <summary>
    /// The native 56-byte object kept beside the parameter block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    public struct dbqif
    {
    }

    public static class NativeBlock
    {
        /// <summary>
        /// Frees a block made with Marshal.AllocHGlobal; the size is that of the block.
        /// </summary>
        public static unsafe void Delete(void* p, uint size)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>
        /// Copies s as ANSI into the n-byte buffer at dest; n counts the closing NUL, so at most n - 1
        /// characters are kept.
        /// </summary>
        public static unsafe void CopyAnsi(string s, sbyte* dest, int n)
        {
            sbyte* ansi = (sbyte*)Marshal.StringToHGlobalAnsi(s);
            int i = 0;
            for (; i < n - 1 && ansi[i] != 0; i++)
            {
                dest[i] = ansi[i];
            }
            dest[i] = 0;
            Marshal.FreeHGlobal((IntPtr)ansi);
        }

        /// <summary>
        /// Releases what the dbqif block holds; it holds nothing beyond its own bytes, which are cleared.
        /// </summary>
        public static unsafe void Destroy(dbqif* p)
        {
            *p = default;
        }
    }
}
