/*
 * Managed view of a dongle backed by a native structure. Name, FirmwareVersion and ProductId are
 * read from that structure on each access, and Dispose releases it.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.Diagnostics.Log;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class Dongle : Device
    {
        private unsafe NativeDongle* m_native;
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();

        protected unsafe override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The pointer is cleared before freeing, so a second call sees null and frees nothing.
            NativeDongle* ptrArg = this.m_native;
            this.m_native = (NativeDongle*) null;
            if (ptrArg != null)
            {
                // The contents are deleted first, then the native block itself is freed.
                delete_container(ptrArg);
                FreeNative(ptrArg);
            }
        }

        public unsafe string FirmwareVersion
        {
            get
            {
                return Marshal.ToManaged(this.m_native->firmwareVersion);
            }
        }

        public unsafe string Name
        {
            get
            {
                return Marshal.ToManaged(this.m_native->name);
            }
        }

        public unsafe int ProductId
        {
            get
            {
                return this.m_native->productId;
            }
        }

        /// <summary>
        /// A fixed constant, not read from the native structure like ProductId.
        /// </summary>
        public int VendorId
        {
            get
            {
                return 0x46d;
            }
        }
    }
}
