/*
 * Wraps a base-station dongle so that each of its operations is run as a message handler through
 * WindowMessageDispatcher. Each public method wraps a private Do handler in a WindowMessageHandler
 * and passes any arguments in the message: an address as a pinned-free GCHandle in WParam, and a
 * small number in LParam. Results come back the same way, as a GCHandle in the message result. The
 * caller always allocates or frees the handle around the dispatch. The instance also carries a
 * lazily created, synchronized property bag and compares equal to other dongles by Id.
 */
using System;
using System.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.IO.Bluetooth;
using Calbelia.Win32;
using IDB = Calbelia.Doco.Wrapper;

using gc = System.Runtime.InteropServices.GCHandle;

namespace Calbelia.Doco.Proxy {
    public class Dongle : IDB.Dongle, IDevice {
        #region Implementation
        private static Log Log = new Log();

        private DeviceManager m_manager;

        /// <summary>
        /// Locks on the instance itself, so Dispose and the lazy Properties initializer serialize
        /// against each other.
        /// </summary>
        private object SyncRoot {
            get { return this; }
        }
        #endregion
        #region Constructors and Destructor
        public Dongle(DeviceManager manager, Address address) : base(address) {
            m_manager = manager;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Dropping the property bag under the lock means a later Properties read builds a fresh
        /// empty one.
        /// </summary>
        override protected void Dispose(bool disposing) {
            if (disposing) {
                lock (SyncRoot) {
                    m_properties = null;
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Equality is by device Id only, so two proxies for the same address are equal even if
        /// they are distinct objects; GetHashCode hashes the same Id to stay consistent.
        /// </summary>
        public override bool Equals(object obj) {
            if (object.ReferenceEquals(this, obj)) return true;
            if (!(obj is Dongle)) return false;
            Dongle item = (Dongle)obj;
            return this.Id == item.Id;
        }
        public override int GetHashCode() {
            return Id.GetHashCode();
        }
        public override string ToString() {
            return string.Format("{0} - {1}", Id, Name);
        }
        #endregion
        #region Properties
        override public Address[] PairedAddresses {
            get {
								// DoGetPairedAddresses allocates a handle around the array and
								// stores it as the message result. This getter reads the Target
								// and must free that handle, otherwise the array stays rooted.
								gc Handle = (gc)WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoGetPairedAddresses));
								Address[] result =(Address[])Handle.Target;
                Handle.Free();
                return result;
            }
        }
        #endregion
        #region Methods
        override public void DiscoverDevices() {
            WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoDiscoverDevices));
        }
        override public void CancelDiscovery() {
            WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoCancelDiscovery));
        }
        /// <summary>
        /// The handle is freed in finally only after Invoke returns, so the handler may read Target
        /// only during the dispatch. It is freed even when the base call throws.
        /// </summary>
        override public void Link(Address address) {
            gc Handle = gc.Alloc(address);
            try {
                WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoLink), (IntPtr)Handle);
            } finally {
                Handle.Free();
            }
        }
        override public void Unpair(Address address) {
            gc Handle = gc.Alloc(address);
            try {
                WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoUnpair), (IntPtr)Handle);
            } finally {
                Handle.Free();
            }
        }
        override public void EraseFlash() {
            WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoEraseFlash));
        }
        /// <summary>
        /// The device type is passed by value in LParam. For example, 5 becomes IntPtr 5 and is
        /// read back by DoBond as 5 via ToInt32 and a byte cast.
        /// </summary>
        override public void Bond(Address address, byte deviceType) {
            gc Handle = gc.Alloc(address);
            try {
                WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoBond), (IntPtr)Handle, new IntPtr(deviceType));
            } finally {
                Handle.Free();
            }
        }
        /// <summary>
        /// Unlike the other handlers this has no try/finally, so if base.PairedAddresses throws, no
        /// handle is allocated and the exit log is skipped.
        /// </summary>
        private void DoGetPairedAddresses(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            Log.LogMethodEntry();
						Address[] addresses = base.PairedAddresses;
						gc handle = gc.Alloc(addresses);
						m.Result = (IntPtr)handle;
						Log.LogMethodExit(addresses);
        }
        #endregion
        #region Message Processing
        private void DoDiscoverDevices(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            Log.LogMethodEntry();
            try  {
                base.DiscoverDevices();
            } finally {
            	Log.LogMethodExit();
            }
        }
        private void DoCancelDiscovery(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            Log.LogMethodEntry();
            try {
                base.CancelDiscovery();
            } finally {
            	Log.LogMethodExit();
            }
        }
        private void DoLink(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            // WParam holds the GCHandle allocated by Link, which is still alive because Link frees
            // it only after Invoke returns.
            gc Handle = (gc)(IntPtr)(m.WParam);
            Address address = (Address)Handle.Target;
            Log.LogMethodEntry(address);
            try {
                base.Link(address);
            } finally {
            	Log.LogMethodExit();
            }
        }
        private void DoUnpair(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            gc Handle = (gc)(IntPtr)(m.WParam);
            Address address = (Address)Handle.Target;
            Log.LogMethodEntry(address);
            try {
                base.Unpair(address);
            } finally {
            	Log.LogMethodExit();
            }
        }
        private void DoEraseFlash(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            Log.LogMethodEntry();
            try {
                base.EraseFlash();
            } finally {
            	Log.LogMethodExit();
            }
        }
        private void DoBond(ref System.Windows.Forms.Message m, ref bool callDefWndProc) {
            gc Handle = (gc)(IntPtr)(m.WParam);
            Address address = (Address)Handle.Target;
            // The byte was widened into an IntPtr by Bond, so narrowing it back loses nothing.
            byte newDeviceType = (byte)(m.LParam.ToInt32());
            Log.LogMethodEntry(address, newDeviceType);
            try {
                base.Bond(address, newDeviceType);
            } finally {
            	Log.LogMethodExit();
            }
        }
        #endregion
        #region DeviceManager Properties
        public DeviceManager Manager {
            get { return m_manager; }
        }
        #endregion
        #region IProxy Properties
        /// <summary>
        /// Created on first use and cleared by Dispose; Hashtable.Synchronized makes individual
        /// reads and writes on the bag thread-safe.
        /// </summary>
        private IDictionary m_properties;
        public IDictionary Properties {
            get {
                // Double-checked initialization. Reading into a local first means a concurrent
                // Dispose nulling the field cannot make this getter return null once a bag was
                // seen.
                IDictionary properties = m_properties;
                if (properties == null) {
                    lock (SyncRoot) {
                        if (m_properties == null) {
                            m_properties = Hashtable.Synchronized(new Hashtable());
                        }
                        properties = m_properties;
                    }
                }
                return properties;
            }
        }
        #endregion
        #region IDevice Members
        /// <summary>
        /// Explicit IDevice members forward to the inherited Id and Name.
        /// </summary>
        Address IDevice.Id { get { return Id; } }
        string IDevice.Name { get { return Name; } }
        #endregion
				#region BaseStation
        public Version FirmwareVersion{
            get{
                // Keeps only the text before the first colon, e.g. "1.2.3:xyz" gives Version
                // 1.2.3. With no colon the whole string is parsed, and text that is not a valid
                // version makes the Version constructor throw.
                string[] Strings = base.FirmwareVersion.Split(':');

                return new Version(Strings[0]);
            }
        }
				#endregion
    }
}
