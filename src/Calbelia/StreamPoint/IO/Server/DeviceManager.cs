/*
 * Tracks the server's devices by merging three driver sources, a KHAL proxy, a DOCO proxy and a
 * wave-out mixer proxy, into one Hashtable of Device objects keyed by IDeviceId. Driver callbacks
 * do little themselves. They queue work on EventsQueue, where a Pre callback creates or updates
 * the Device under the table's lock, and for arrivals PostDeviceArrival then tells the device it
 * is connected. A DOCO dongle and the wave-out mixer carrying the transmitter's name arrive
 * separately, so MixerRendezvous makes each wait for the other by name and pairs them into one
 * device. Stop and Restart take the proxies down and bring them back up in mirrored order, and
 * KHAL session events are raised again on the engine.
 */
namespace Calbelia.StreamPoint.IO.Server {
    using System;
    using System.Collections;
    using Calbelia.Collections;
    using Calbelia.Diagnostics.DesignByContract;
    using Calbelia.Diagnostics.Log;
    using static Calbelia.Delegates;
    using Calbelia.Runtime;
    using Calbelia.Runtime.Remoting;
    using Calbelia.Threading;
    using Calbelia.IO;
    using Calbelia.IO.Hidpp;
    using Calbelia.IO.Audio;
    using Calbelia.IO.Audio.Proxy;
	using Calbelia.IO.Bluetooth;
    using Calbelia.Khal;
    using Calbelia.Khal.Proxy;
    using Calbelia.Doco;
    using Calbelia.Doco.Proxy;
    using Calbelia.Khal.Wrapper;
    using IDevice = Calbelia.StreamPoint.IO.IDevice;
    using KhalSessionEvent = Calbelia.StreamPoint.IO.DeviceEngineEvent;

    /// <summary>
    /// Builds on EventSender, whose inherited RaiseEvent, BeginRaiseEvent, EventsQueue and
    /// subscription locking carry the notifications made below.
    /// </summary>
    public class DeviceManager : EventSender, IDeviceManager {
        /// <summary>
        /// Static and independent of any instance: asks the KHAL, DOCO and audio mixer wrapper
        /// layers, in that order, to terminate their CRT DLLs.
        /// </summary>
        static public void TerminateCrtDlls() {
            Calbelia.Khal.Wrapper.DeviceManager.TerminateCrtDll();
            Calbelia.Doco.Wrapper.DeviceManager.TerminateCrtDll();
            Calbelia.IO.Audio.Wrapper.Mixers.TerminateCrtDll();
        }

        private object SyncRoot {
            get { return this; }
        }

        #region DIAGNOSTICS
        [NonSerialized]
        static private Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        #endregion

        /// <summary>
        /// Creates the device table and the mixer rendezvous before creating any proxy or hooking
        /// any handler, so a handler that runs as soon as it is hooked finds both already set.
        /// </summary>
        public DeviceManager() {
            // initialize attributes
            m_devices = new Hashtable();
            m_mixerRendezvous = new MixerRendezvous();

            // KHAL device manager
            m_khalProxy = new Calbelia.Khal.Proxy.DeviceManager();

            // filter for only relevant devices
            m_khalProxy.DeviceFilter.Include.Add(Khal.Proxy.DeviceFilter.ZootBulge.Instance);
            // Only these two KHAL device kinds are added to the include filter, and
            // PreKhalDeviceArrival uses just the IsZootBulge test to choose between them.
            m_khalProxy.DeviceFilter.Include.Add(Khal.Proxy.DeviceFilter.AtlantaMediaRemote.Instance);

            // hookup KHAL event handlers
            m_khalProxy.DeviceStopped += new Khal.Proxy.DeviceHandler(OnKhalDeviceStopped);
            m_khalProxy.DeviceArrival += new Khal.Proxy.DeviceHandler(OnKhalDeviceArrival);
            m_khalProxy.DeviceRemoval += new Khal.Proxy.DeviceHandler(OnKhalDeviceRemoval);
            m_khalProxy.SessionEvent  += new Khal.Proxy.SessionEventHandler(OnKhalSessionEvent);

            // DOCO device manager
            m_docoProxy = new Calbelia.Doco.Proxy.DeviceManager();

            // DOCO event handlers
            m_docoProxy.DeviceStopped += new Doco.Proxy.DeviceHandler(OnDocoDeviceStopped);
            // Dongle and satellite arrivals go through the queued Pre/Post arrival path; the other
            // DOCO notices queue a lookup by DocoDeviceId.
            m_docoProxy.DongleArrival += new Doco.Proxy.DongleHandler(OnDocoDongleArrival);
            m_docoProxy.DongleRemoval += new Doco.Proxy.DongleHandler(OnDocoDongleRemoval);
            m_docoProxy.DonglePairingFailed += new Doco.Proxy.DongleHandler(OnDocoDonglePairingFailed);
            m_docoProxy.DonglePairingCanceled += new Doco.Proxy.DongleHandler(OnDocoDonglePairingCanceled);
            m_docoProxy.DongleBusySeeking += new Doco.Proxy.DongleHandler(OnDocoDongleBusySeeking);
            m_docoProxy.SatellitePaired += new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatellitePaired);
            m_docoProxy.SatelliteUnpaired += new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteUnpaired);
            m_docoProxy.SatelliteAlreadyPaired += new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteAlreadyPaired);
            m_docoProxy.SatelliteConnectionFailed += new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteConnectionFailed);
            m_docoProxy.SatelliteArrival += new Doco.Proxy.SatelliteHandler(OnDocoSatelliteArrival);
            m_docoProxy.SatelliteRemoval += new Doco.Proxy.SatelliteHandler(OnDocoSatelliteRemoval);
            
            // MIXER device manager
            m_waveOutMixers = new Calbelia.IO.Audio.Proxy.Mixers(MixerObjectType.WaveOut);

            // MIXER event handlers
            m_waveOutMixers.MixerArrival += new MixerHandler(OnMixerArrival);
            m_waveOutMixers.MixerRemoval += new MixerHandler(OnMixerRemoval);
            m_waveOutMixers.MixerUpdate += new MixerHandler(OnMixerUpdate);
            m_waveOutMixers.MixerSelected += new MixerHandler(OnMixerSelect);
            m_waveOutMixers.MixerUnselected += new MixerHandler(OnMixerUnselect);
            m_waveOutMixers.MixerLineChanged += new MixerLineChangeHandler(OnMixerLineChange);
            m_waveOutMixers.MixerControlChanged += new MixerControlChangeHandler(OnMixerControlChange);
        }

        /// <summary>
        /// Each removal builds a new delegate, which still unhooks the one added in the constructor
        /// because delegates compare equal when their target and method match.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                // unhook driver event handler
                m_khalProxy.DeviceStopped -= new Khal.Proxy.DeviceHandler(OnKhalDeviceStopped);
                m_khalProxy.DeviceArrival -= new Khal.Proxy.DeviceHandler(OnKhalDeviceArrival);
                m_khalProxy.DeviceRemoval -= new Khal.Proxy.DeviceHandler(OnKhalDeviceRemoval);
                m_khalProxy.SessionEvent  -= new Khal.Proxy.SessionEventHandler(OnKhalSessionEvent);		

                // DOCO event handlers
                m_docoProxy.DeviceStopped -= new Doco.Proxy.DeviceHandler(OnDocoDeviceStopped);
                m_docoProxy.DongleArrival -= new Doco.Proxy.DongleHandler(OnDocoDongleArrival);
                m_docoProxy.DongleRemoval -= new Doco.Proxy.DongleHandler(OnDocoDongleRemoval);
                m_docoProxy.DonglePairingFailed -= new Doco.Proxy.DongleHandler(OnDocoDonglePairingFailed);
                m_docoProxy.DonglePairingCanceled -= new Doco.Proxy.DongleHandler(OnDocoDonglePairingCanceled);
                m_docoProxy.DongleBusySeeking -= new Doco.Proxy.DongleHandler(OnDocoDongleBusySeeking);
                m_docoProxy.SatellitePaired -= new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatellitePaired);
                m_docoProxy.SatelliteUnpaired -= new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteUnpaired);
                m_docoProxy.SatelliteAlreadyPaired -= new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteAlreadyPaired);
                m_docoProxy.SatelliteConnectionFailed -= new Calbelia.Doco.Proxy.PairingHandler(OnDocoSatelliteConnectionFailed);
                m_docoProxy.SatelliteArrival -= new Doco.Proxy.SatelliteHandler(OnDocoSatelliteArrival);
                m_docoProxy.SatelliteRemoval -= new Doco.Proxy.SatelliteHandler(OnDocoSatelliteRemoval);

				// unhook waveout event handlers
                m_waveOutMixers.MixerArrival -= new MixerHandler(OnMixerArrival);
                m_waveOutMixers.MixerRemoval -= new MixerHandler(OnMixerRemoval);
                m_waveOutMixers.MixerUpdate -= new MixerHandler(OnMixerUpdate);
                m_waveOutMixers.MixerSelected -= new MixerHandler(OnMixerSelect);
                m_waveOutMixers.MixerUnselected -= new MixerHandler(OnMixerUnselect);
                m_waveOutMixers.MixerLineChanged -= new MixerLineChangeHandler(OnMixerLineChange);
                m_waveOutMixers.MixerControlChanged -= new MixerControlChangeHandler(OnMixerControlChange);
                    
                // Disposing the rendezvous disposes each per-name Rendezvous and clears its table,
                // before the devices are disposed.
                m_mixerRendezvous.Dispose();

                // Devices are disposed under the table lock but are not removed from m_devices.
                lock(SyncDevices) {

                    foreach(Device device in m_devices.Values) {
                        device.Dispose();
                    }
                }

                // The proxies are disposed last, after every handler was unhooked above, so events
                // they raise no longer reach this object.
                m_khalProxy.Dispose();
                m_docoProxy.Dispose();
                m_waveOutMixers.Dispose();
            }

            base.Dispose(disposing);
        }

        //************************************
        // IDeviceManager implementation
        //************************************
        //**********************************
        // Managed property: engine
        // 
        // -the singleton device engine
        //**********************************
        public IDeviceEngine Engine {
            get {
                // Every manager returns the same engine instance, which OnKhalSessionEvent and
                // KhalSessionSubscriptionActive use as the target of session events.
                return Server.Engine.Instance;
            }
        }

        /// <summary>
        /// All access to m_devices locks the Hashtable's own SyncRoot. Monitor locks are
        /// re-entrant, so helpers such as GetDevice can lock again while a caller already holds it.
        /// </summary>
        private object SyncDevices {
            get {
                return m_devices.SyncRoot;
            }
        }

        //**********************************
        // Indexed property: indexer
        // 
        // -component accessor
        //**********************************
        public IDevice this [IDeviceId id] {
            get {
                IDevice device;
                lock(SyncDevices) {
                    device = GetDevice(id);
                }

                return device;
            }
        }

        //************************************
        // Managed property: components
        // -enumeration of components
        //************************************
        public IDevice[] Devices {
            get {
                ArrayList container;
                IDevice[] devices;

                lock(SyncDevices) {
                    // Copies the values into a new array under the lock, so callers get a snapshot
                    // that later arrivals do not change; the order follows Hashtable enumeration
                    // and is not fixed.
                    container = new ArrayList(m_devices.Values);
                    devices = (IDevice[])container.ToArray(typeof(IDevice));
                }

                return devices;
            }
        }

#region DRIVER MANAGEMENT        
        /// <summary>
        /// StopPerformed is raised in the finally block even if a step throws, so listeners always
        /// see the end of a stop.
        /// </summary>
        public void Stop() {
            Log.LogMethodEntry();

            try {         
                // Raised before any work, so listeners see the request even when a later step
                // fails.
                RaiseEvent((int)DeviceManagerEvent.StopRequest, this);

                // inform watching devices this is happening
                lock (SyncDevices) {
                    foreach (Device device in m_devices.Values) {
                        // Every known device is told it is stopping under the table lock, before
                        // any driver proxy is stopped.
                        device.NotifyStopped();
                    }
                }

                m_docoProxy.Stop();
                // Adding the transmitter filter to Exclude and refreshing keeps that mixer out of
                // the wave-out list while DOCO is down; Restart removes this same filter instance.
                m_waveOutMixers.Filter.Exclude.Add(DocoMixerFilter.Instance);
                m_waveOutMixers.Refresh();
                
                // Passes the value of KhalSessionSubscriptionActive, which tells whether the
                // engine has any handler for one of the six session events.
                m_khalProxy.Stop(KhalSessionSubscriptionActive);
            }
            finally {
                RaiseEvent((int)DeviceManagerEvent.StopPerformed, this);

                Log.LogMethodExit();
            }
        }

        /// <summary>
        /// Runs in the reverse order of Stop: KHAL first, then the transmitter filter is removed
        /// and the mixers are refreshed, and DOCO last. RestartPerformed is raised even when a step
        /// throws.
        /// </summary>
        public void Restart() {
            Log.LogMethodEntry();

            try {
                RaiseEvent((int)DeviceManagerEvent.RestartRequest, this);

                m_khalProxy.Restart();
                // Removing the filter and refreshing lets the transmitter mixer be listed again
                // before DOCO restarts.
                m_waveOutMixers.Filter.Exclude.Remove(DocoMixerFilter.Instance);
                m_waveOutMixers.Refresh();

                m_docoProxy.Restart();
            }
            finally {
                RaiseEvent((int)DeviceManagerEvent.RestartPerformed, this);

                Log.LogMethodExit();
            }
        }

        //**********************************
        // Interactions with Server Device Engine
        //**********************************
        override protected string DoFormatEvent(int eventId) {
            // Turns an event id into its DeviceManagerEvent name. An id with no matching member
            // comes out as its number, because that is what Enum.ToString returns for undefined
            // values.
            return ((DeviceManagerEvent)eventId).ToString();
        }
        
        /// <summary>
        /// A late subscriber to NewDevice is sent one NewDevice event for each device already
        /// known, so it does not miss devices that arrived earlier. It subscribes under
        /// SyncSubscribe, which an arrival holds from the taking of its handlers to the adding of
        /// its device: it is told of that device either way, once.
        /// </summary>
        override public void SubscribeEvent(int id, RemoteEvent handler) {
            lock(SyncSubscribe) {
                base.SubscribeEvent(id, handler);

                // Only NewDevice gets a replay; a subscription to any other event just registers
                // the handler.
                switch((DeviceManagerEvent)id) {
                case DeviceManagerEvent.NewDevice:
                    lock(SyncDevices) {
                        foreach(Device device in m_devices.Values) {
                            // The replay goes only to the new handler, through SubscriptionQueue,
                            // with one NewDeviceArgs per device in the table; an empty table sends
                            // nothing.
                            base.Invoke(SubscriptionQueue, handler, id, this, new NewDeviceArgs(device));
                        }
                    }
                    break;
                }
            }
        }
#endregion

        //************************************
        // Driver operations
        //************************************
        public static DeviceIndex GetHidppDeviceIndex(int productId) {
            // Maps a product id to a HID++ device index: the one id listed gives
            // PERSONALAIRDONGLE, and every other id, for example 0, gives SATELLITE.
            switch(productId) {
            case 0xB401:
                return DeviceIndex.PERSONALAIRDONGLE;
            default:
                return DeviceIndex.SATELLITE;
            }
        }

        /// <summary>
        /// Returns the mixer of the first IMixable device that reports Selected, or null when none
        /// does. Hashtable order is not fixed, so if several are selected, which one is returned is
        /// not defined.
        /// </summary>
        internal Mixer GetSelectedMixer() {
            lock (SyncDevices) {

                foreach (IDevice device in m_devices.Values) {
                    if (device is IMixable) {
                        Mixer mixer = (device as IMixable).Mixer as Mixer;
                        try {
                            // A mixer whose device is unavailable throws
                            // DeviceNotAvailableException here, and that device is skipped instead
                            // of ending the search.
                            if (mixer.Selected) {
                                return mixer;
                            }
                        } catch (DeviceNotAvailableException) {
                            // nothing to do
                        }
                    }
                }
                
                return null;
            }
        } 

        public void BeginRefresh() {
            // Runs Refresh through AsyncInvoke, so the caller does not wait for the three proxies.
            AsyncInvoke(new Calbelia.Delegates.Void(Refresh));
        }

        /// <summary>
        /// Refreshes KHAL, DOCO and the wave-out mixers in that order, on the calling thread.
        /// </summary>
        public void Refresh() {
            m_khalProxy.Refresh();
            m_docoProxy.Refresh();
            m_waveOutMixers.Refresh();
        }

        /// <summary>
        /// Queues creation of a KHAL remote known only by its Bluetooth address and master. No Post
        /// callback is passed, so unlike a driver arrival, no HandleConnectEvent follows.
        /// </summary>
        internal void AddKhalSatellite(IBluetoothMaster master, Address address) {
            BeginRaiseEvent(
                EventsQueue, 
                (int)DeviceManagerEvent.Modification, 
                this,
                PreAddKhalSatellite,
                new BluetoothComponent(master, address));
        }

        /// <summary>
        /// Skips null addresses and queues each remaining one on its own. A repeated address adds
        /// nothing the second time, because PreAddDocoSatellite adds only an id that is not yet in
        /// the table.
        /// </summary>
        internal void AddDocoSatellites(IBluetoothMaster master, Address[] addresses) {
            foreach (Address address in addresses) {
                if (!address.IsNull) {
                    AddDocoSatellite(master, address);
                }
            }
        }

        /// <summary>
        /// Follows the same path as AddKhalSatellite, but the id is a DocoDeviceId and the device
        /// created is a MemphisAudioReceiver.
        /// </summary>
        internal void AddDocoSatellite(IBluetoothMaster master, Address address) {
            BeginRaiseEvent(
                EventsQueue, 
                (int)DeviceManagerEvent.Modification, 
                this,
                PreAddDocoSatellite,
                new BluetoothComponent(master, address));
        }

        /// <summary>
        /// Passes a Disconnect to the KHAL proxy's OnSessionEvent instead of waiting for one from
        /// the driver.
        /// </summary>
        internal void SimulateKhalConsoleDisconnect() {
            m_khalProxy.OnSessionEvent(SessionEvent.Disconnect);
        }

        /// <summary>
        /// Carries the master and the address through the queue as context.Data for
        /// PreAddKhalSatellite and PreAddDocoSatellite.
        /// </summary>
        private class BluetoothComponent {
            public IBluetoothMaster Master;
            public Address Address;

            public BluetoothComponent(IBluetoothMaster master, Address address) {
                Master = master;
                Address = address;
            }
        }

        /// <summary>
        /// True when the engine has a handler for any of the six session events that
        /// OnKhalSessionEvent raises.
        /// </summary>
        private bool KhalSessionSubscriptionActive {
            get {
                IEventSender source = Engine;
                return source.HasEvent((int)KhalSessionEvent.Disconnect) ||
                    source.HasEvent((int)KhalSessionEvent.Locked) ||
                    source.HasEvent((int)KhalSessionEvent.Logoff) ||
                    source.HasEvent((int)KhalSessionEvent.Unlocked) ||
                    source.HasEvent((int)KhalSessionEvent.Connect) ||
                    source.HasEvent((int)KhalSessionEvent.Console);
            }
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing. Callers build ids afresh from
        /// proxies or addresses on each event, so a lookup finds an entry only when the new id
        /// equals the stored key under Equals and GetHashCode.
        /// </summary>
        private Device GetDevice(IDeviceId id) {
            Log.MethodEntry(id);

            Device device = null;
            lock(SyncDevices) {
                if(m_devices.Contains(id)) {
                    device = m_devices[id] as Device;
                }
            }

            Log.MethodExit(device);
            return device;
        }        

        /// <summary>
        /// Finds the mixer wrapper whose stored proxy Equals the given one. The select, line and
        /// control change handlers use it, and it returns null when no device matches.
        /// </summary>
        private Mixer GetMixer(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            lock(SyncDevices) {
                foreach(IDevice device in m_devices.Values) {
                    if(device is IMixable) {
                        Mixer mixer = (device as IMixable).Mixer as Mixer;

                        try {
                            if(mixer.MixerProxy.Equals(mixerProxy)) {
                                return mixer;
                            }
                        } catch(DeviceNotAvailableException) {
                            // nothing to do
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Matches by mixer name instead of by proxy, so a proxy object that differs from the
        /// stored one can still find its device; HandleMixerUpdate relies on this.
        /// </summary>
        private Mixer GetMixer(string name) {
            lock(SyncDevices) {
                foreach(IDevice device in m_devices.Values) {
                    if(device is IMixable) {
                        Mixer mixer = (device as IMixable).Mixer as Mixer;

                        try {
                            if(mixer.Name == name) {
                                return mixer;
                            }
                        }
                        catch(DeviceNotAvailableException) {
                            // nothing to do
                        }
                    }
                }

                return null;
            }
        }

        //***********************************
        // event handlers installed on the driver
        //***********************************

        // If we received device arrival events from the driver, there must be a device
        // that has been plugged in. If one already exists, we update the driver reference.
        // If one does not, we create a new instance of a device based on the device kind.
        // Creation and notification of devices is expensive, and must be handled
        // outside of the driver context - i.e. must not block driver callback.
        private void OnKhalDeviceArrival(Khal.Proxy.Device khalProxy) {
            Log.LogMethodEntry(khalProxy);

            // The Pre callback builds or updates the device under the table lock and
            // PostDeviceArrival sends the connect, both queued on EventsQueue instead of running
            // in this driver callback.
            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreKhalDeviceArrival, PostDeviceArrival, khalProxy);

            Log.LogMethodExit();
        }

        private void OnKhalDeviceStopped(Khal.Proxy.Device khalProxy) {
            Log.LogMethodEntry(khalProxy);

            IDeviceId deviceId = KhalDeviceId.Create(khalProxy);
            // Stops and removals are queued as SynchronousObjectActivationItem, while the pairing
            // and mixer change notices below use ObjectActivationItem.
            EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDeviceStopped), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnKhalDeviceRemoval(Khal.Proxy.Device khalProxy) {
            Log.LogMethodEntry(khalProxy);

            IDeviceId deviceId = KhalDeviceId.Create(khalProxy);
            EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDeviceRemoval), deviceId));
            
            Log.LogMethodExit();
        }

        /// <summary>
        /// Translates a KHAL session event into engine events, and a value that no case handles
        /// raises nothing. The entry is logged inside the try, so the finally always logs the exit.
        /// </summary>
        private void OnKhalSessionEvent(SessionEvent sessionEvent) {
            try {
                Log.LogMethodEntry(sessionEvent);

                EventSender source = Engine as EventSender;
                switch((SessionEvent)sessionEvent) {
                // a disconnect signals both disconnect and locked
                case SessionEvent.Disconnect:
                    source.RaiseEvent((int)KhalSessionEvent.Disconnect, source, EventArgs.Empty);     
                    source.RaiseEvent((int)KhalSessionEvent.Locked, source, EventArgs.Empty);     
                    break;
                // a connect signals both connect and unlocked
                case SessionEvent.Connect:
                    source.RaiseEvent((int)KhalSessionEvent.Connect, source, EventArgs.Empty);        
                    source.RaiseEvent((int)KhalSessionEvent.Unlocked, source, EventArgs.Empty); 
                    break;
                case SessionEvent.Logoff:
                    source.RaiseEvent((int)KhalSessionEvent.Logoff, source, EventArgs.Empty);             
                    break;
                case SessionEvent.Console:
                    source.RaiseEvent((int)KhalSessionEvent.Console, source, EventArgs.Empty);             
                    break;
                }
            }
            finally {
                Log.MethodExit();
            }
        }

        // If we received device arrival events from the driver, there must be a device
        // that has been plugged in. If one already exists, we update the driver reference.
        // If one does not, we create a new instance of a device.
        // Creation and notification of devices is expensive, and must be handled
        // outside of the driver context - i.e. must not block driver callback.
        private void OnDocoDongleArrival(Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(dongleProxy);

            // PreDocoDongleArrival may wait for the matching transmitter mixer, so that wait
            // happens on the queue and not in this callback.
            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoDongleArrival, PostDeviceArrival, dongleProxy);

            Log.LogMethodExit();
        }

        private void OnDocoDeviceStopped(Doco.Proxy.IDevice deviceProxy) {
            Log.LogMethodEntry(deviceProxy);
            // Calls CancelCurrent on the dongle seat of this name's rendezvous before queuing the
            // stop. This IDevice overload does nothing if no rendezvous exists yet for the name.
            m_mixerRendezvous.CancelCurrent(deviceProxy);

            IDeviceId deviceId = DocoDeviceId.Create(deviceProxy);
            EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDocoDeviceStopped), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnDocoDongleRemoval(Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(dongleProxy);
            // Dongle is the more specific overload, so this call uses the one that creates the
            // rendezvous if the name has none.
            m_mixerRendezvous.CancelCurrent(dongleProxy);

            IDeviceId deviceId = DocoDeviceId.Create(dongleProxy); 
            EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDocoDeviceRemoval), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnDocoDonglePairingFailed(Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(dongleProxy);

            IDeviceId deviceId = DocoDeviceId.Create(dongleProxy);
            // The failure, cancel and busy-seeking notices are queued by dongle id and handed to
            // that id's ZootBox; an id not in the table is ignored.
            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleDocoDonglePairingFailed), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnDocoDonglePairingCanceled(Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(dongleProxy);

            IDeviceId deviceId = DocoDeviceId.Create(dongleProxy);
            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleDocoDonglePairingCanceled), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnDocoDongleBusySeeking(Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(dongleProxy);

            IDeviceId deviceId = DocoDeviceId.Create(dongleProxy);
            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleDocoDongleBusySeeking), deviceId));
            
            Log.LogMethodExit();
        }

        private void OnDocoSatelliteArrival(Doco.Proxy.Satellite satelliteProxy) {
            Log.LogMethodEntry(satelliteProxy);

            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoSatelliteArrival, PostDeviceArrival, satelliteProxy);

            Log.LogMethodExit();
        }

        private void OnDocoSatelliteRemoval(Doco.Proxy.Satellite satelliteProxy) {
            Log.LogMethodEntry(satelliteProxy);

            // A satellite leaving uses the generic removal path: the device gets
            // HandleDisconnectEvent, and unlike with a dongle, no mixer proxy is cleared.
            IDeviceId deviceId = DocoDeviceId.Create(satelliteProxy);
            EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDeviceRemoval), deviceId));

            Log.LogMethodExit();
        }

        private void OnDocoSatellitePaired(Address address, Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(address);

            // Address and dongle travel boxed in a DocoDonglePairingInfo. No Post callback is
            // given, so pairing notices never trigger HandleConnectEvent.
            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoSatellitePaired, new DocoDonglePairingInfo(address, dongleProxy));

            Log.LogMethodExit();
        }

        private void OnDocoSatelliteUnpaired(Address address, Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(address);

            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoSatelliteUnpaired, new DocoDonglePairingInfo(address, dongleProxy));

            Log.LogMethodExit();
        }

        private void OnDocoSatelliteAlreadyPaired(Address address, Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(address);

            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoSatelliteAlreadyPaired, new DocoDonglePairingInfo(address, dongleProxy));

            Log.LogMethodExit();
        }

        private void OnDocoSatelliteConnectionFailed(Address address, Doco.Proxy.Dongle dongleProxy) {
            Log.LogMethodEntry(address);

            RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreDocoSatelliteConnectionFailed, new DocoDonglePairingInfo(address, dongleProxy));

            Log.LogMethodExit();
        }

        // the transmitter's own mixer only meets its dongle, every other mixer becomes a local audio device
        private void OnMixerArrival(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            Log.LogMethodEntry(mixerProxy);

            // Decides by mixer name alone: a name equal to DocoMixerFilter.DocoName marks the
            // transmitter's own mixer.
            if(DocoMixerFilter.Match(mixerProxy)) {
                try {
                    // Offers this mixer to the rendezvous under its own name, where
                    // PreDocoDongleArrival waits with the dongle of that name; the dongle returned
                    // is not used. A timeout is only logged, and the dongle side has its own
                    // fallback lookup.
                    m_mixerRendezvous.Meet(mixerProxy);
                } catch(Calbelia.OperationCanceledException) {
                    // nothing to do
                } catch(Calbelia.TimeoutException exception) {
                    Log.LogWarning(exception);
                }
            } else {
                // Any other mixer becomes a LocalAudioDevice through the same queued Pre/Post
                // arrival path as the drivers use.
                RaiseEvent(EventsQueue, (int)DeviceManagerEvent.Modification, this, PreMixerArrival, PostDeviceArrival, mixerProxy);
            }

            Log.LogMethodExit();
        }

        private void OnMixerRemoval(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            Log.LogMethodEntry(mixerProxy);

            // The transmitter mixer never gets its own table entry, so its removal only cancels
            // the mixer seat of its rendezvous.
            if(DocoMixerFilter.Match(mixerProxy)) {
                m_mixerRendezvous.CancelCurrent(mixerProxy);
            } else {
                IDeviceId deviceId = MixerDeviceId.Create(mixerProxy);
                EventsQueue.Start(new SynchronousObjectActivationItem( new ObjectHandler(HandleDeviceRemoval), deviceId));
            }

            Log.LogMethodExit();
        }

        private void OnMixerUpdate(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            Log.LogMethodEntry(mixerProxy);

            // Mixer changes queue the proxy itself instead of an id, because their handlers look
            // up the wrapper by proxy or by name.
            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleMixerUpdate), mixerProxy));

            Log.LogMethodExit();
        }

        private void OnMixerSelect(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            Log.LogMethodEntry(mixerProxy);

            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleMixerSelect), mixerProxy));

            Log.LogMethodExit();
        }

        private void OnMixerUnselect(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
            Log.LogMethodEntry(mixerProxy);

            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleMixerUnselect), mixerProxy));

            Log.LogMethodExit();
        }

        private void OnMixerLineChange(Calbelia.IO.Audio.Proxy.Mixer mixerProxy, int id) {
            Log.LogMethodEntry(mixerProxy, id);

            // Pairs the mixer and the line id in a MixerComponent, so the queued handler receives
            // both as one object.
            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleMixerLineChange), new Calbelia.IO.Audio.Proxy.MixerComponent(mixerProxy, id)));

            Log.LogMethodExit();
        }

        private void OnMixerControlChange(Calbelia.IO.Audio.Proxy.Mixer mixerProxy, int id) {
            Log.LogMethodEntry(mixerProxy, id);

            EventsQueue.Start(new ObjectActivationItem(new ObjectHandler(HandleMixerControlChange), new Calbelia.IO.Audio.Proxy.MixerComponent(mixerProxy, id)));

            Log.LogMethodExit();
        }

        /// <summary>
        /// Returns true only when a new device was created. Whether the device is new or known,
        /// context.Data is replaced with the Device, so PostDeviceArrival reconnects a device that
        /// re-arrives. If DeviceNotAvailableException is thrown, Data still holds the proxy, the
        /// "as Device" cast yields null, and no connect is sent.
        /// </summary>
        private bool PreKhalDeviceArrival(IRemoteInvokeContext context) {
            Khal.Proxy.Device khalProxy = context.Data as Khal.Proxy.Device;
            Log.LogMethodEntry(khalProxy);

            bool success = false;
            try {
                IDeviceId deviceId = KhalDeviceId.Create(khalProxy);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        // Anything that is not ZootBulge is built as AtlantaMediaRemote, the other
                        // kind the filter admits.
                        if(khalProxy.IsZootBulge) {
                            device = new ZootBulge(khalProxy, deviceId);
                        } else {
                            device = new AtlantaMediaRemote(khalProxy, deviceId);
                        }
                        m_devices[deviceId] = device;

                        // NewDeviceArgs is built only when the event has targets; otherwise no
                        // args are created.
                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                        success = true;
                    } else {
                        // A known id keeps its Device and only gets the fresh driver proxy, and
                        // success stays false.
                        device.DeviceProxy = khalProxy;
                    }

                    context.Data = device;
                }
            } catch(DeviceNotAvailableException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// Adds a remote by Bluetooth address only when the id is absent. An existing entry is left
        /// untouched, and context.Data stays the BluetoothComponent.
        /// </summary>
        private bool PreAddKhalSatellite(IRemoteInvokeContext context) {
            BluetoothComponent component = context.Data as BluetoothComponent;
            Log.LogMethodEntry(component.Address);

            bool success = false;
            try {
                IDeviceId deviceId = KhalDeviceId.Create(component.Address);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        device = new AtlantaMediaRemote(component.Master, deviceId);
                        m_devices[deviceId] = device;

                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                        success = true;
                    }
                }
            } catch(DeviceNotAvailableException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// Creates or refreshes a ZootBox, which needs both the dongle and the wave-out mixer of
        /// the same name, obtained through the rendezvous.
        /// </summary>
        private bool PreDocoDongleArrival(IRemoteInvokeContext context) {
            Calbelia.Doco.Proxy.Dongle dongleProxy = context.Data as Calbelia.Doco.Proxy.Dongle;
            Log.LogMethodEntry(dongleProxy);

            bool success = false;
            try {
                Calbelia.IO.Audio.Proxy.Mixer mixerProxy;
                try {
                    // On a timeout, the mixer is looked up by the dongle's name in the wave-out
                    // list, and Require.IsNotNull checks that one was found.
                    mixerProxy = m_mixerRendezvous.Meet(dongleProxy);
                } catch (Calbelia.TimeoutException exception) {
                    Log.LogWarning(exception);
                    mixerProxy = m_waveOutMixers[dongleProxy.Name];
                    Require.IsNotNull(mixerProxy);
                }

                IDeviceId deviceId = DocoDeviceId.Create(dongleProxy);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        // If OperationCanceledException or DeviceNotAvailableException reaches the
                        // catches below before this point, no ZootBox is added and success stays
                        // false.
                        device = new ZootBox(dongleProxy, deviceId, mixerProxy);
                        m_devices[deviceId] = device;

                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                        success = true;
                    } else {
                        // A re-arriving dongle keeps its ZootBox. Both the dongle proxy and the
                        // mixer wrapper's proxy are replaced, undoing the null that
                        // HandleDocoDeviceStopped and HandleDocoDeviceRemoval put in the mixer
                        // proxy.
                        device.DeviceProxy = dongleProxy;                        
                        ((Mixer)((IMixable)device).Mixer).MixerProxy = mixerProxy;
                    }

                    context.Data = device;
                }
            } catch(DeviceNotAvailableException) {
                // nothing to do
            } catch(Calbelia.OperationCanceledException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// These three handlers are queued by the matching On handlers and pass the driver notice
        /// to the ZootBox found by id.
        /// </summary>
        private void HandleDocoDonglePairingFailed(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                (device as ZootBox).HandlePairingFailedEvent();
            }

            Log.LogMethodExit();
        }

        private void HandleDocoDonglePairingCanceled(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                (device as ZootBox).HandlePairingCanceledEvent();
            }

            Log.LogMethodExit();
        }

        private void HandleDocoDongleBusySeeking(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                (device as ZootBox).HandleBusySeekingEvent();
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Follows the same create-or-refresh pattern as the other arrivals, making a
        /// MemphisAudioReceiver from the satellite proxy; success is true only for a new entry.
        /// </summary>
        private bool PreDocoSatelliteArrival(IRemoteInvokeContext context) {
            Calbelia.Doco.Proxy.Satellite satelliteProxy = context.Data as Calbelia.Doco.Proxy.Satellite;

            Log.LogMethodEntry(satelliteProxy);

            bool success = false;
            try {
                IDeviceId deviceId = DocoDeviceId.Create(satelliteProxy);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        device = new MemphisAudioReceiver(satelliteProxy, deviceId);
                        m_devices[deviceId] = device;

                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                        success = true;
                    } else {
                        device.DeviceProxy = satelliteProxy;
                    }

                    context.Data = device;
                }
            } catch(DeviceNotAvailableException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// The four pairing callbacks get or create the receiver, then pass the event and the
        /// dongle's master to it inside the Pre callback; the returned flag only reports whether a
        /// receiver was created.
        /// </summary>
        private bool PreDocoSatellitePaired(IRemoteInvokeContext context) {
            MemphisAudioReceiver device;
            IBluetoothMaster deviceMaster;
            bool success = PreDocoSatelliteEvent(context, out device, out deviceMaster);
            
            device.HandlePairedEvent(deviceMaster);

            return success;
        }

        private bool PreDocoSatelliteUnpaired(IRemoteInvokeContext context) {
            MemphisAudioReceiver device;
            IBluetoothMaster deviceMaster;
            bool success = PreDocoSatelliteEvent(context, out device, out deviceMaster);

            device.HandleUnpairedEvent(deviceMaster);

            return success;
        }

        private bool PreDocoSatelliteAlreadyPaired(IRemoteInvokeContext context) {
            MemphisAudioReceiver device;
            IBluetoothMaster deviceMaster;
            bool success = PreDocoSatelliteEvent(context, out device, out deviceMaster);
            
            device.HandleAlreadyPairedEvent(deviceMaster);

            return success;
        }

        private bool PreDocoSatelliteConnectionFailed(IRemoteInvokeContext context) {
            MemphisAudioReceiver device;
            IBluetoothMaster deviceMaster;
            bool success = PreDocoSatelliteEvent(context, out device, out deviceMaster);

            device.HandleConnectionFailedEvent(deviceMaster);

            return success;
        }

        /// <summary>
        /// A struct, so it is boxed when stored in context.Data and unboxed by the cast in
        /// PreDocoSatelliteEvent; a Data value of any other type makes that cast throw.
        /// </summary>
        private struct DocoDonglePairingInfo {
            public Doco.Proxy.Dongle DongleProxy;
            public Address          Address;
            
            public DocoDonglePairingInfo(Address address, Doco.Proxy.Dongle dongleProxy) {
                Address = address;
                DongleProxy = dongleProxy;
            }
        }

        /// <summary>
        /// Looks up the receiver by address and the master by the dongle's id, both under the table
        /// lock, and adds a receiver if the address has none.
        /// </summary>
        private bool PreDocoSatelliteEvent(IRemoteInvokeContext context, out MemphisAudioReceiver device, out IBluetoothMaster master) {
            DocoDonglePairingInfo pairing = (DocoDonglePairingInfo)context.Data;
            Address address = pairing.Address;
            Log.LogMethodEntry(address);

            bool success = false;
            device = null;
            master = null;

            IDeviceId deviceId = DocoDeviceId.Create(address);
            lock(SyncDevices) {
                // If the id maps to a device that is not a MemphisAudioReceiver, the cast gives
                // null and a new receiver overwrites that entry.
                device = GetDevice(deviceId) as MemphisAudioReceiver;                    
                // The master is null if the dongle's id is not in the table or its device is not
                // an IBluetoothMaster.
                master = GetDevice(DocoDeviceId.Create(pairing.DongleProxy.Id)) as IBluetoothMaster; 
                if(device == null) {
                    device = new MemphisAudioReceiver(master, deviceId);
                    m_devices[deviceId] = device;

                    if(context.Targets > 0) {
                        context.Args = new NewDeviceArgs(device);
                    }
                    success = true;
                }     
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// Mirrors PreAddKhalSatellite for DOCO ids, creating a MemphisAudioReceiver with the given
        /// master.
        /// </summary>
        private bool PreAddDocoSatellite(IRemoteInvokeContext context) {
            BluetoothComponent component = context.Data as BluetoothComponent;
            Log.LogMethodEntry(component.Address);

            bool success = false;
            try {
                IDeviceId deviceId = DocoDeviceId.Create(component.Address);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        device = new MemphisAudioReceiver(component.Master, deviceId);
                        m_devices[deviceId] = device;

                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                        success = true;
                    }
                }
            } catch (DeviceNotAvailableException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        /// <summary>
        /// Detaches the mixer proxy before the stop event, and PreDocoDongleArrival sets it again
        /// when the dongle comes back. The device stays in the table.
        /// </summary>
        private void HandleDocoDeviceStopped(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                ((device as IMixable).Mixer as Mixer).MixerProxy = null;
                device.HandleStopEvent();
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Same as the DOCO stop handler but ends with HandleDisconnectEvent. The entry stays in
        /// the table, so a later arrival with the same id reuses this device.
        /// </summary>
        private void HandleDocoDeviceRemoval(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                ((device as IMixable).Mixer as Mixer).MixerProxy = null;
                device.HandleDisconnectEvent();
            }

            Log.LogMethodExit();
        }

        //*****************
        // Driver interactions
        //*****************        
        // default is that this is a mixer/sound playback device of some kind
        private bool PreMixerArrival(IRemoteInvokeContext context) {
            // A mixer reaching here has already failed the transmitter name test in
            // OnMixerArrival.
            Calbelia.IO.Audio.Proxy.Mixer mixerProxy = context.Data as Calbelia.IO.Audio.Proxy.Mixer;
            Log.LogMethodEntry(mixerProxy);

            bool success = false;
            try {
                IDeviceId deviceId = MixerDeviceId.Create(mixerProxy);
                lock(SyncDevices) {
                    Device device = GetDevice(deviceId);
                    if(device == null) {
                        device = new LocalAudioDevice(mixerProxy, deviceId);
                        m_devices[deviceId] = device;

                        success = true;
                        if(context.Targets > 0) {
                            context.Args = new NewDeviceArgs(device);
                        }
                    } else {
                        device.DeviceProxy = mixerProxy;
                    }

                    context.Data = device;
                }
            } catch(DeviceNotAvailableException) {
                // nothing to do
            }

            Log.LogMethodExit(success);
            return success;
        }

        private void HandleMixerUpdate(object deviceProxy) {
            Calbelia.IO.Audio.Proxy.Mixer mixerProxy = deviceProxy as Calbelia.IO.Audio.Proxy.Mixer;
            Log.LogMethodEntry(mixerProxy);

            // Found by name, then the stored proxy is swapped for this one, so later lookups by
            // proxy Equals match the new object.
            Mixer device = GetMixer(mixerProxy.Name);
            if(device != null) {
                device.MixerProxy = mixerProxy;
            }

            Log.LogMethodExit();
        }

        private void HandleMixerSelect(object deviceProxy) {
            Calbelia.IO.Audio.Proxy.Mixer mixerProxy = deviceProxy as Calbelia.IO.Audio.Proxy.Mixer;
            Log.LogMethodEntry(mixerProxy);

            // Select and unselect only pass a flag to the wrapper found by proxy; a proxy held by
            // no device is ignored.
            Mixer device = GetMixer(mixerProxy);
            if(device != null) {
                device.OnSelected(true);
            }

            Log.LogMethodExit();
        }

        private void HandleMixerUnselect(object deviceProxy) {
            Calbelia.IO.Audio.Proxy.Mixer mixerProxy = deviceProxy as Calbelia.IO.Audio.Proxy.Mixer;
            Log.LogMethodEntry(mixerProxy);

            Mixer device = GetMixer(mixerProxy);
            if(device != null) {
                device.OnSelected(false);
            }

            Log.LogMethodExit();
        }

        private void HandleMixerLineChange(object mixerComponent) {
            Calbelia.IO.Audio.Proxy.MixerComponent component = (Calbelia.IO.Audio.Proxy.MixerComponent)mixerComponent;
            Log.LogMethodEntry(component.Mixer, component.Id);

            Mixer device = GetMixer(component.Mixer);
            if(device != null) {
                device.OnLineChange(component.Id);
            }

            Log.LogMethodExit();
        }

        private void HandleMixerControlChange(object mixerComponent) {
            Calbelia.IO.Audio.Proxy.MixerComponent component = (Calbelia.IO.Audio.Proxy.MixerComponent)mixerComponent;
            Log.LogMethodEntry(component.Mixer, component.Id);

            Mixer device = GetMixer(component.Mixer);
            if(device != null) {
                device.OnControlChange(component.Id);
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Runs only for driver arrivals and acts only when the Pre callback left a Device in
        /// context.Data, so an unavailable device gets no connect.
        /// </summary>
        private void PostDeviceArrival(IRemoteInvokeContext context) {
            Device device = context.Data as Device;
            if(device != null) {
                // NOTE: explicit device connect notification must follow instance notification
                device.HandleConnectEvent();
            }
        }

        /// <summary>
        /// Generic stop for KHAL ids: an id with no device is ignored, and nothing is removed from
        /// the table.
        /// </summary>
        private void HandleDeviceStopped(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                device.HandleStopEvent();
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Shared by KHAL, satellite and non-transmitter mixer removals. Nothing in this class
        /// removes an entry from m_devices, so the device is only told it is disconnected and is
        /// reused if an equal id arrives again.
        /// </summary>
        private void HandleDeviceRemoval(object deviceId) {
            IDeviceId id = deviceId as IDeviceId;
            Log.LogMethodEntry(id);

            Device device = GetDevice(id);
            if(device != null) {
                device.HandleDisconnectEvent();
            }

            Log.LogMethodExit();
        }

        /// <summary>
        /// Identifies the transmitter's wave-out mixer by exact name. The static Match overloads
        /// route mixers in the handlers, and the instance serves as a mixer list filter in Stop and
        /// Restart.
        /// </summary>
        private class DocoMixerFilter : IFilter {
            public const string DocoName = "Calbelia USB Music Transmitter";
            public static bool Match(string name) {
                return name == DocoName;
            }

            public static bool Match(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
                return Match(mixerProxy.Name);
            }

            /// <summary>
            /// Casts the item to a mixer proxy and tests its name; true means it is the transmitter
            /// mixer.
            /// </summary>
            public bool Filter(object item) {
                Calbelia.IO.Audio.Proxy.Mixer mixerProxy = item as Calbelia.IO.Audio.Proxy.Mixer;
                return Match(mixerProxy.Name);
            }

            /// <summary>
            /// A single shared instance, so Restart's Remove finds the same object that Stop added.
            /// </summary>
            public static IFilter Instance = new DocoMixerFilter();
        }

        /// <summary>
        /// Pairs a DOCO dongle with the wave-out mixer of the same name. Each name gets one
        /// two-seat Rendezvous: the dongle sits in seat 0 and the mixer in seat 1, and each Meet
        /// reads the object from the other seat.
        /// </summary>
        private class MixerRendezvous : IDisposable {
            public MixerRendezvous() {
                m_rendezvousTable = new Hashtable();
            }

            private object SyncRoot {
                get { return this; }
            }

            /// <summary>
            /// Disposes every Rendezvous and empties the table; later Meet or CancelCurrent calls
            /// create fresh ones through AddRendezvous.
            /// </summary>
            public void Dispose() {
                lock(SyncRoot) {
                    foreach(Rendezvous rendezvous in m_rendezvousTable.Values) {
                        rendezvous.Dispose();
                    }
                    m_rendezvousTable.Clear();
                }

                GC.SuppressFinalize(this);
            }

            public Calbelia.IO.Audio.Proxy.Mixer Meet(Calbelia.Doco.Proxy.Dongle dongleProxy) {
                Rendezvous rendezvous = AddRendezvous(dongleProxy.Name);

                // Waits with WaitTimeout; a null result from Rendezvous.Meet gives a null mixer
                // here.
                object[] meeting = rendezvous.Meet(dongleProxy, (int)SeatNo.DongleProxy, WaitTimeout);
                if(meeting == null) {
                    return null;
                }

                // The meeting array is indexed by seat, so the mixer is read from the MixerProxy
                // seat.
                return meeting[(int)SeatNo.MixerProxy] as Calbelia.IO.Audio.Proxy.Mixer;
            }

            /// <summary>
            /// Mirror of the dongle overload: the mixer takes seat 1 and reads the dongle from seat
            /// 0.
            /// </summary>
            public Calbelia.Doco.Proxy.Dongle Meet(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
                Rendezvous rendezvous = AddRendezvous(mixerProxy.Name);

                object[] meeting = rendezvous.Meet(mixerProxy, (int)SeatNo.MixerProxy, WaitTimeout);
                if(meeting == null) {
                    return null;
                }
                
                return meeting[(int)SeatNo.DongleProxy] as Calbelia.Doco.Proxy.Dongle;
            }

            /// <summary>
            /// Uses GetRendezvous, so if the name has no rendezvous, nothing is created and nothing
            /// is cancelled; the Dongle and Mixer overloads below create one first.
            /// </summary>
            public void CancelCurrent(Calbelia.Doco.Proxy.IDevice deviceProxy) {
                Rendezvous rendezvous = GetRendezvous(deviceProxy.Name);
                if(rendezvous != null) {
                    rendezvous.CancelCurrent((int)SeatNo.DongleProxy);
                }
            }

            public void CancelCurrent(Calbelia.Doco.Proxy.Dongle dongleProxy) {
                Rendezvous rendezvous = AddRendezvous(dongleProxy.Name);
                rendezvous.CancelCurrent((int)SeatNo.DongleProxy);
            }

            public void CancelCurrent(Calbelia.IO.Audio.Proxy.Mixer mixerProxy) {
                Rendezvous rendezvous = AddRendezvous(mixerProxy.Name);
                rendezvous.CancelCurrent((int)SeatNo.MixerProxy);
            }

            private Hashtable RendezvousTable {
                get {
                    return m_rendezvousTable;
                }
            }

            /// <summary>
            /// Returns the Rendezvous for a name, creating one on first use under the table lock.
            /// Entries stay until Dispose, so every name seen keeps its own.
            /// </summary>
            private Rendezvous AddRendezvous(string name) {
                Hashtable rendezvousTable = RendezvousTable;
                lock(rendezvousTable) {
                    Rendezvous rendezvous = rendezvousTable[name] as Rendezvous;
                    if(rendezvous == null) {
                        // The 2 is the seat count, one seat for each SeatNo.
                        rendezvousTable[name] = rendezvous = new Rendezvous(2);
                    }

                    return rendezvous;
                }
            }

            private Rendezvous GetRendezvous(string name) {
                Hashtable rendezvousTable = RendezvousTable;
                lock(rendezvousTable) {
                    return rendezvousTable[name] as Rendezvous;
                }
            }

            /// <summary>
            /// Seat numbers double as indexes into the array that Meet returns.
            /// </summary>
            private enum SeatNo : int {
                DongleProxy = 0,
                MixerProxy = 1
            }

            /// <summary>
            /// Passed as the wait limit to both Meet calls.
            /// </summary>
            private const int WaitTimeout = 5000;
            private Hashtable m_rendezvousTable;
        }

        //*****************
        // private instance member attributes
        //*****************
        // access to the main driver API
        private Calbelia.Khal.Proxy.DeviceManager m_khalProxy;
        /// <summary>
        /// Source of dongle and satellite events; Stop stops it before the mixers are filtered, and
        /// Restart restarts it last.
        /// </summary>
        private Calbelia.Doco.Proxy.DeviceManager m_docoProxy;
        /// <summary>
        /// Wave-out mixers only; the transmitter mixer among them is routed to the rendezvous
        /// instead of becoming a device.
        /// </summary>
        private Calbelia.IO.Audio.Proxy.Mixers m_waveOutMixers;

        // queryable collection of components
        private Hashtable m_devices;
        /// <summary>
        /// Owned by this manager and disposed in Dispose before the devices.
        /// </summary>
        private MixerRendezvous m_mixerRendezvous;
    }
}
