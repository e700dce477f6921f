/*
 * Shared base for dongles and satellites, exposing the device's Bluetooth address.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.IO.Bluetooth;
    using System.Runtime.CompilerServices;

    public partial class Device : Component
    {
        private Address m_address;

        public Address Id
        {
            get
            {
                return this.m_address;
            }
        }
    }
}
