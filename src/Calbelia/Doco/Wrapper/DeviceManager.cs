/*
 * Entry point for device events and C runtime lifetime. The static constructor starts the C
 * runtime once, before the type is first used, while TerminateCrtDll has to be called explicitly
 * to stop it. The On… methods are empty virtual hooks that a subclass overrides to react to dongle
 * and satellite events.
 */
namespace Calbelia.Doco.Wrapper
{
    using Calbelia.Diagnostics.Log;
    using Calbelia.IO.Bluetooth;
    using System;
    using System.Runtime.CompilerServices;

    public partial class DeviceManager : Component
    {
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        private unsafe NativeDeviceManager* m_native;

        /// <summary>
        /// Runs once per application domain. If Initialize throws, the type fails to initialize and
        /// every later use of DeviceManager throws TypeInitializationException.
        /// </summary>
        static DeviceManager()
        {
            CrtDll.Initialize();
        }

        /// <summary>
        /// Not tied to disposal, so the caller chooses when the runtime stops, after all native
        /// objects are released.
        /// </summary>
        public static void TerminateCrtDll()
        {
            CrtDll.Terminate();
        }

        /// <summary>
        /// Dongle hooks take one address. Most satellite hooks also take masterAddress;
        /// OnSatelliteRemoval takes only one.
        /// </summary>
        public virtual void OnDongleArrival(Address address)
        {
        }

        public virtual void OnDongleBusySeeking(Address address)
        {
        }

        public virtual void OnDongleFlashErased(Address address)
        {
        }

        public virtual void OnDonglePairingCanceled(Address address)
        {
        }

        public virtual void OnDonglePairingFailed(Address address)
        {
        }

        public virtual void OnDongleRemoval(Address address)
        {
        }

        public virtual void OnSatelliteAlreadyConnected(Address address, Address masterAddress)
        {
        }

        public virtual void OnSatelliteAlreadyPaired(Address address, Address masterAddress)
        {
        }

        public virtual void OnSatelliteArrival(Address address, Address masterAddress)
        {
        }

        public virtual void OnSatelliteConnectionFailed(Address address, Address masterAddress)
        {
        }

        public virtual void OnSatellitePaired(Address address, Address masterAddress)
        {
        }

        public virtual void OnSatelliteRemoval(Address address)
        {
        }

        public virtual void OnSatelliteUnpaired(Address address, Address masterAddress)
        {
        }
    }
}
