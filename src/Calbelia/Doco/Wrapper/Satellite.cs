/*
 * Managed view of a satellite device backed by a native structure. It keeps the address of its
 * master device and frees the native structure once on Dispose.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.IO.Bluetooth;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class Satellite : Device
    {
        private Address m_masterAddress;
        private unsafe NativeSatellite* m_native;

        protected unsafe override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Clearing the field first makes a repeated Dispose free nothing, since the pointer is
            // then null.
            NativeSatellite* ptrArg = this.m_native;
            this.m_native = (NativeSatellite*) null;
            if (ptrArg != null)
            {
                delete_container(ptrArg);
                FreeNative(ptrArg);
            }
        }

        public Address MasterAddress
        {
            get
            {
                return this.m_masterAddress;
            }
        }
    }
}
