using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using tsRenbevia;

namespace Sage.Data
{
    public class DbqCrystalData : IDisposable
    {
        private unsafe dbqCrystalData* m_data;
        private unsafe bz* m_dbqif;

        public unsafe DbqCrystalData()
        {
            *(m_data = (dbqCrystalData*)Marshal.AllocHGlobal(sizeof(dbqCrystalData))) = default;
            *(m_dbqif = (bz*)Marshal.AllocHGlobal(sizeof(bz))) = default;
        }

        /// <summary>
        /// Each field is nulled after freeing, so a repeat call does nothing.
        /// </summary>
        private unsafe void ReleaseNativeData()
        {
            bz* m;
            bz* @object;
            dbqCrystalData* dbqCrystalData = m_data;
            if (dbqCrystalData != null)
            {
                // The block is 1889 bytes, so the keep-files-open byte at offset 1888 is its last.
                Module1.delete((void*)dbqCrystalData, 1889u);
                m_data = null;
            }
            @object = m_dbqif;
            if (@object != null)
            {
                m = @object;
                // aia runs on the block before its 56 bytes are deleted.
                Module1.aia(m);
                Module1.delete((void*)m, 56u);
                m_dbqif = null;
            }
        }

        public unsafe string DataFolder
        {
            get
            {
                return Marshal.PtrToStringAnsi((IntPtr)(void*)m_data);
            }
            set
            {
                Module1.ahx(value, (sbyte*)m_data, 260);
            }
        }

        public unsafe DescriptionModeEnum DescriptionMode
        {
            get
            {
                // This int sits right after the 260-byte folder buffer.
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
                // Record-security entries are 81-byte slots starting at offset 268, so index 2
                // starts at 268 + 2 × 81 = 430.
                return Marshal.PtrToStringAnsi((IntPtr)(void*)(index * 81 + (nint)m_data + 268));
            }
        }

        public unsafe int AddRecordSecurityDisable(string disable)
        {
            // The count is bumped before the copy, and the old count is the slot index returned;
            // 80 is passed as the copy length for an 81-byte slot.
            int num = *(int*)((nint)m_data + 264);
            int num2 = num;
            *(int*)((nint)m_data + 264) = num + 1;
            Module1.ahx(disable, (sbyte*)(num2 * 81 + (nint)m_data + 268), 80);
            return num2;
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
