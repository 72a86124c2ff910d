/*
 * Keeps a record of data-folder settings in a zero-filled native block and reads and writes each
 * field at a fixed byte offset, with strings held as fixed-width ANSI buffers. A second 56-byte
 * native block is allocated alongside it. Dispose frees both blocks and nulls the pointers, so
 * properties must not be used afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using tsRenbevia;

namespace Sage.Data
{
    public class DbqCrystalData : IDisposable
    {
        /// <summary>
        /// Block layout: folder text at 0, mode int at 260, entry count at 264, 81-byte entries
        /// from 268 up to the flag byte at 1888, which leaves room for 20 entries.
        /// </summary>
        private unsafe dbqCrystalData* m_data;
        private unsafe dbqif* m_dbqif;

        /// <summary>
        /// Zero-filling means a new instance has an empty folder, a count of zero and KeepFilesOpen
        /// false.
        /// </summary>
        public unsafe DbqCrystalData()
        {
            *(m_data = (dbqCrystalData*)Marshal.AllocHGlobal(sizeof(dbqCrystalData))) = default;
            *(m_dbqif = (dbqif*)Marshal.AllocHGlobal(sizeof(dbqif))) = default;
        }

        /// <summary>
        /// Each pointer is nulled after release, so a second call does nothing.
        /// </summary>
        private unsafe void ReleaseNativeData()
        {
            if (m_data != null)
            {
                NativeBlock.Delete(m_data, 1889u);
                m_data = null;
            }
            if (m_dbqif != null)
            {
                // Destroy runs on the block before its 56 bytes are deleted.
                NativeBlock.Destroy(m_dbqif);
                NativeBlock.Delete(m_dbqif, 56u);
                m_dbqif = null;
            }
        }

        public unsafe string DataFolder
        {
            get
            {
                // Reads up to the first zero byte in the 260-byte buffer.
                return Marshal.PtrToStringAnsi((IntPtr)m_data);
            }
            set
            {
                NativeBlock.CopyAnsi(value, (sbyte*)m_data, 260);
            }
        }

        public unsafe DescriptionModeEnum DescriptionMode
        {
            get
            {
                return (DescriptionModeEnum)(*(int*)((nint)m_data + 260));
            }
            set
            {
                *(int*)((nint)m_data + 260) = (int)value;
            }
        }

        public unsafe int NumRecordSecurityDisables
        {
            get
            {
                return *(int*)((nint)m_data + 264);
            }
        }

        [IndexerName("RecordSecurityDisables")]
        public unsafe string this[int index]
        {
            get
            {
                // For index 2 the entry starts at 268 + 2 * 81 = 430.
                return Marshal.PtrToStringAnsi(index * 81 + (nint)m_data + 268);
            }
        }

        public unsafe int AddRecordSecurityDisable(string disable)
        {
            // The old count is the slot written and returned: with a count of 0 the text goes to
            // offset 268, the count becomes 1 and 0 is returned.
            int index = *(int*)((nint)m_data + 264);
            *(int*)((nint)m_data + 264) = index + 1;
            // Copying at most 80 characters leaves the 81st byte of the slot for the terminator.
            NativeBlock.CopyAnsi(disable, (sbyte*)(index * 81 + (nint)m_data + 268), 80);
            return index;
        }

        public unsafe bool KeepFilesOpen
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                *(byte*)((nint)m_data + 1888) = (value ? ((byte)1) : ((byte)0));
            }
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return *(byte*)((nint)m_data + 1888) != 0;
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native blocks are freed only on this path.
            if (disposing)
            {
                ReleaseNativeData();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
