/*
 * Wraps a satellite device that hangs off a master dongle, adding a link back to the
 * DeviceManager, a lazily created synchronized property bag, and Id-based equality. Parent
 * resolves the master by looking up MasterAddress in the manager on each access, so it reflects
 * the manager's current contents.
 */
using System.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.IO.Bluetooth;

using IDB = Calbelia.Doco.Wrapper;

namespace Calbelia.Doco.Proxy {
    public class Satellite : IDB.Satellite, IDevice {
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
        public Satellite(DeviceManager manager, Address address, Address masterAddress) : base(address, masterAddress) {
            m_manager = manager;
        }
        #endregion
        #region Methods
        override protected void Dispose(bool disposing) {
            if (disposing) {
                lock (SyncRoot) {
                    m_properties = null;
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Equal only to another Satellite with the same Id, matching GetHashCode, which hashes
        /// that Id.
        /// </summary>
        public override bool Equals(object obj) {
            if (object.ReferenceEquals(this, obj)) return true;
            if (!(obj is Satellite)) return false;
            Satellite item = (Satellite)obj;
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
        public DeviceManager Manager {
            get { return m_manager; }
        }
        public Dongle Parent {
            // Returns null if the manager's entry for MasterAddress is not a Dongle, since the
            // as-cast yields null rather than throwing.
            get { return m_manager[MasterAddress] as Dongle; }
        }
        #endregion
        #region IProxy Properties
        private IDictionary m_properties;
        public IDictionary Properties {
            get {
                // Double-checked initialization: the local copy keeps the returned bag non-null
                // even if Dispose clears the field concurrently. Dispose setting it to null makes
                // the next read create a new empty bag.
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
        Address IDevice.Id { get { return Id; } }
        string IDevice.Name { get { return Name; } }
        #endregion
    }
}
