/*
 * Puts a queue between the base manager's low-level callbacks and the public events. Each On...
 * override logs its arguments, wraps the address (or the satellite and master address pair) in an
 * activation item and hands it to the ActivationQueue, which later runs the matching Handle...
 * method. Those handlers keep a table of Dongle and Satellite objects keyed by address, locked on
 * the table itself, adding and removing entries before raising events. Events go through
 * RaiseEvent overloads, which marshal to an optional Control's thread. Stop queues a stop for
 * every known device, clears the table and waits for the queue to drain before the base manager
 * stops.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.IO.Bluetooth;
using Calbelia.Win32;
using Calbelia.Threading;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Proxy that exposes events asynchronously.
	/// </summary>
	public class DeviceManager : Wrapper.DeviceManager
	{
		/// <summary>
		/// One log shared by every instance, used for entry and exit tracing in the callbacks and
		/// handlers.
		/// </summary>
		static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();

		#region Events

		/// <summary>
		/// Triggered when a device managed by this manager has stopped.
		/// </summary>
		public event DeviceHandler DeviceStopped;

		/// <summary>
		/// Triggered when a dongle has arrived.
		/// </summary>
		public event DongleHandler DongleArrival;

		/// <summary>
		/// Triggered when a dongle has been removed.
		/// </summary>
		public event DongleHandler DongleRemoval;

		/// <summary>
		/// Triggered when the flash of a dongle has been erased.
		/// </summary>
		public event DongleHandler DongleFlashErased;

		/// <summary>
		/// Triggered when the pairing has failed.
		/// </summary>
		public event DongleHandler DonglePairingFailed;

		/// <summary>
		/// Triggered when the pairing has been canceled.
		/// </summary>
		public event DongleHandler DonglePairingCanceled;

		/// <summary>
		/// Triggered when a busy reply has been received from a dongle while in pairing mode.
		/// </summary>
		public event DongleHandler DongleBusySeeking;

		/// <summary>
		/// Triggered when a satellite has been paired.
		/// </summary>
		public event PairingHandler SatellitePaired;

		/// <summary>
		/// Triggered when a satellite has been unpaired.
		/// </summary>
		public event PairingHandler SatelliteUnpaired;

		/// <summary>
		/// Triggered when pairing has been declined as the satellite is already paired with that master.
		/// </summary>
		public event PairingHandler SatelliteAlreadyPaired;

		/// <summary>
		/// Triggered when the dongle could not establish a link to the satellite.
		/// </summary>
		public event PairingHandler SatelliteConnectionFailed;

		/// <summary>
		/// Triggered when pairing has been declined as the satellite is already connected to that master.
		/// </summary>
		public event PairingHandler SatelliteAlreadyConnected;

		/// <summary>
		/// Triggered when a satellite has arrived.
		/// </summary>
		public event SatelliteHandler SatelliteArrival;

		/// <summary>
		/// Triggered when a satellite has been removed.
		/// </summary>
		public event SatelliteHandler SatelliteRemoval;

		#endregion

		/// <summary>
		/// Dongles and satellites share this one table, keyed by Address, so an address already
		/// held by one kind is never added again as the other. The table also serves as the lock
		/// object returned by SyncDevices.
		/// </summary>
		private Hashtable m_devices = new Hashtable();
		/// <summary>
		/// Every On... callback is deferred through this queue. DoStop waits on it to be empty
		/// before the base manager stops.
		/// </summary>
		private ActivationQueue m_queue;
		/// <summary>
		/// When set, events are raised on this control's thread through Control.Invoke. When null,
		/// they run on whatever thread runs the queued item.
		/// </summary>
		private Control m_control;

		/// <summary>
		/// ObjectHandler takes a single object, so the two addresses of satellite callbacks travel
		/// together in this holder.
		/// </summary>
		private class SatelliteAddress
		{
			public Address Address;
			public Address MasterAddress;

			public SatelliteAddress(Address address, Address masterAddress)
			{
				Address = address;
				MasterAddress = masterAddress;
			}
		}


		public DeviceManager():
			this(null, null) {
		}

		public DeviceManager(Control control):
			this(null, control) {
		}

		public DeviceManager(ActivationQueue queue):
			this(queue, null) {
		}

		/// <summary>
		/// A null queue is replaced by a fresh ActivationQueue, so m_queue is never null. A null
		/// control is kept and disables marshalling.
		/// </summary>
		public DeviceManager(ActivationQueue queue, Control control)
		{
			m_queue = (queue == null ? new ActivationQueue() : queue);
			m_control = control;
		}

		#region IDisposable Members

		/// <summary>
		/// Devices still in the table are disposed and dropped under the lock, and only when
		/// disposing is true. Handlers still queued afterwards find an empty table and raise no
		/// dongle or satellite events.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				lock (SyncDevices) {
					foreach (IDisposable device in m_devices.Values)
						device.Dispose();
					m_devices.Clear();
				}
			}
			base.Dispose(disposing);
		}

		#endregion 

		#region IManager Members

		public override void Refresh()
		{
			// The base refresh runs inside DoRefresh, passed as a WindowMessageHandler to
			// WindowMessageDispatcher.Invoke; Restart uses the same path.
			WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoRefresh));
		}

		public override void Stop()
		{
			// The asynchronous path is taken only when the control exists, has a window handle and
			// the caller is already on its thread. In every other case DoStop is invoked directly.
			if (m_control != null && m_control.IsHandleCreated && !m_control.InvokeRequired)
			{
				// On the control's thread the stop runs on another thread while messages are
				// pumped here, so queued events marshalled to this thread can still run.
				System.Threading.ThreadStart stop = delegate { WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoStop)); };
				IAsyncResult stopped = stop.BeginInvoke(null, null);
				// Polls in 10 ms slices, pumping messages with Application.DoEvents between waits,
				// until the background stop completes.
				while (!stopped.AsyncWaitHandle.WaitOne(10))
				{
					Application.DoEvents();
				}
				// EndInvoke finishes the asynchronous call and rethrows here any exception thrown
				// by DoStop on the other thread.
				stop.EndInvoke(stopped);
			}
			else
			{
				WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoStop));
			}
		}

		public override void Restart()
		{
			WindowMessageDispatcher.Invoke(new WindowMessageHandler(DoRestart));
		}

		#endregion

		#region Properties

		object SyncDevices { get { return m_devices; } }
		
		/// <summary>
		/// Address.Null returns null without touching the table. A known address returns its entry,
		/// or null if the entry is not an IDevice. An unknown address throws
		/// DeviceNotAvailableException, which is raised after the lock is released.
		/// </summary>
		public IDevice this[Address address]
		{
			get {
				if (address == Address.Null)
					return null;

				lock (SyncDevices) {
					if (m_devices.Contains(address))
						return m_devices[address] as IDevice;
				}

				throw new DeviceNotAvailableException();
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// None of the On... overrides touch the device table. They only log and queue, so the
		/// table changes in callback order, on the queue's schedule.
		/// </summary>
		public override void OnDongleArrival(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDongleArrival), address));
		}
		public override void OnDongleRemoval(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDongleRemoval), address));
		}
		public override void OnDonglePairingFailed(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDonglePairingFailed), address));
		}
		public override void OnDonglePairingCanceled(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDonglePairingCanceled), address));
		}
		public override void OnDongleFlashErased(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDongleFlashErased), address));
		}
		public override void OnDongleBusySeeking(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDongleBusySeeking), address));
		}

		/// <summary>
		/// Satellite callbacks carry two addresses, so both are packed into a SatelliteAddress
		/// before queuing.
		/// </summary>
		public override void OnSatelliteArrival(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteArrival), sa));
		}
		public override void OnSatelliteRemoval(Address address)
		{
			Log.LogMethodEntry(address);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteRemoval), address));
		}

		public override void OnSatellitePaired(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatellitePaired), sa));
		}
		public override void OnSatelliteUnpaired(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteUnpaired), sa));
		}
		public override void OnSatelliteAlreadyPaired(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteAlreadyPaired), sa));
		}
		public override void OnSatelliteConnectionFailed(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteConnectionFailed), sa));
		}
		public override void OnSatelliteAlreadyConnected(Address address, Address masterAddress)
		{
			Log.LogMethodEntry(address, masterAddress);
			SatelliteAddress sa = new SatelliteAddress(address, masterAddress);
			m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleSatelliteAlreadyConnected), sa));
		}
		
		#endregion

		#region Helper methods

		/// <summary>
		/// The master lookup runs before the try, so an unknown master address makes the indexer
		/// throw DeviceNotAvailableException out of this method. A master that is not a Dongle
		/// fails Require.IsNotNull. Inside the try, IndexOf returning -1 means the satellite is
		/// missing from the dongle's paired list, which fails Require.IsFalse.
		/// </summary>
		private void CheckIfDongleHasPairedSatellite(Address address, Address masterAddress)
		{
			Log.MethodEntry(address, masterAddress);

			Dongle dongle = this[masterAddress] as Dongle;
			Require.IsNotNull(dongle);

			try {
				Address[] pairedAddresses = dongle.PairedAddresses;
				Require.IsFalse(Array.IndexOf(pairedAddresses, address) < 0);
			} catch (DeviceNotAvailableException) {
				// We deliberately try to update the PairedAddresses, that fail indicates our satellite might not actually be paired with that dongle
			}
		}

		
		/// <summary>
		/// A null handler means no subscribers, so nothing is raised. Control.Invoke blocks until
		/// the control's thread has run the handler, and exceptions from the handler reach the
		/// caller, which is a queued Handle... method.
		/// </summary>
		private void RaiseEvent(DeviceHandler handler, IDevice device)
		{
			if (handler == null)
				return;

			if (m_control != null && m_control.InvokeRequired)
				m_control.Invoke(handler, new object[]{device});
			else
				handler(device);
		}
		
		private void RaiseEvent(DongleHandler handler, Dongle dongle)
		{
			if (handler == null)
				return;

			if (m_control != null && m_control.InvokeRequired)
				m_control.Invoke(handler, new object[]{dongle});
			else
				handler(dongle);
		}

		private void RaiseEvent(SatelliteHandler handler, Satellite satellite)
		{
			if (handler == null)
				return;

			if (m_control != null && m_control.InvokeRequired)
				m_control.Invoke(handler, new object[]{satellite});
			else
				handler(satellite);
		}

		/// <summary>
		/// The dongle is resolved only when there are subscribers. An unknown master throws
		/// DeviceNotAvailableException before any handler runs. Address.Null gives handlers a null
		/// dongle.
		/// </summary>
		private void RaiseEvent(PairingHandler handler, Address address, Address masterAddress)
		{
			if (handler == null)
				return;

			Dongle dongle = this[masterAddress] as Dongle;

			if (m_control != null && m_control.InvokeRequired)
				m_control.Invoke(handler, new object[]{address, dongle});
			else
				handler(address, dongle);
		}

		#endregion

		#region Asynchronous event handlers

		/// <summary>
		/// The Do... methods match the WindowMessageHandler signature. Their message and
		/// callDefWndProc parameters are not used.
		/// </summary>
		private void DoRefresh(ref Message m, ref bool callDefWndProc)
		{
			try {
				Log.LogMethodEntry();
				base.Refresh();
			} finally {
				Log.LogMethodExit();
			}
		}

		private void DoStop(ref Message m, ref bool callDefWndProc)
		{
			try {
				Log.LogMethodEntry();
				// Stop items are queued and the table is cleared under one lock, so later arrival
				// or removal handlers cannot see, or raise removal events for, the devices being
				// stopped.
				lock (SyncDevices) {
					foreach (IDevice device in m_devices.Values) {
						//we'll raise the event of it's removal later on.
						m_queue.BeginStart(new ObjectActivationItem(new Delegates.ObjectHandler(HandleDeviceStop), device));
					}
					m_devices.Clear();
				}

				Log.LogInfo("Waiting...");
				// Blocks until the queue is empty, covering the stop items just queued and any
				// events queued before them. Only then does the base manager stop.
				m_queue.WaitEmpty();
				base.Stop();
			} finally {
				Log.LogMethodExit();
			}
		}

		private void DoRestart(ref Message m, ref bool callDefWndProc)
		{
			try {
				Log.LogMethodEntry();
				base.Restart();
			} finally {
				Log.LogMethodExit();
			}
		}

		/// <summary>
		/// A null or non-IDevice argument is ignored. Otherwise DeviceStopped is raised and the
		/// device is disposed in finally, even if a handler throws.
		/// </summary>
		private void HandleDeviceStop(object deviceObject)
		{
			IDevice device = deviceObject as IDevice;
			if (device != null) {
				try {
					RaiseEvent(DeviceStopped, device);
				} finally {
					device.Dispose();
				}
			}
		}

		/// <summary>
		/// A repeated arrival for an address already in the table creates nothing and raises no
		/// event. The event is raised after the lock is released, so the lock is not held while
		/// Control.Invoke waits on a thread that might itself want the lock through the indexer.
		/// </summary>
		private void HandleDongleArrival(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;


			lock (SyncDevices) {

				if (!m_devices.ContainsKey(address))
					m_devices[address] = (dongle = new Dongle(this, address));
			}

			if (dongle != null)
				RaiseEvent(DongleArrival, dongle);
		}

		/// <summary>
		/// The entry is removed only if it is a Dongle, so a satellite stored at the same address
		/// stays. Subscribers see the dongle before it is disposed in finally.
		/// </summary>
		private void HandleDongleRemoval(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address)) {
					dongle = m_devices[address] as Dongle;
					if (dongle != null)
						m_devices.Remove(address);
				}
			}

			if (dongle != null) {
				try {
					RaiseEvent(DongleRemoval, dongle);
				} finally {
					dongle.Dispose();
				}
			}
		}

		/// <summary>
		/// The pairing-failed, pairing-canceled, flash-erased and busy-seeking handlers only look
		/// up. An unknown address, or one holding a satellite, raises nothing.
		/// </summary>
		private void HandleDonglePairingFailed(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address))
					dongle = m_devices[address] as Dongle;
			}

			if (dongle != null)
				RaiseEvent(DonglePairingFailed, dongle);
		}
	
		private void HandleDonglePairingCanceled(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address))
					dongle = m_devices[address] as Dongle;
			}

			if (dongle != null)
				RaiseEvent(DonglePairingCanceled, dongle);
		}

		private void HandleDongleFlashErased(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address))
					dongle = m_devices[address] as Dongle;
			}

			if (dongle != null)
				RaiseEvent(DongleFlashErased, dongle);
		}

		private void HandleDongleBusySeeking(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Dongle dongle = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address))
					dongle = m_devices[address] as Dongle;
			}

			if (dongle != null)
				RaiseEvent(DongleBusySeeking, dongle);
		}

		/// <summary>
		/// Only a new address gets a satellite. The pairing check runs inside the lock, and its
		/// indexer call takes the same lock again, which Monitor allows on the same thread. If the
		/// check throws, no entry is stored and no event is raised.
		/// </summary>
		private void HandleSatelliteArrival(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			Satellite satellite = null;
			lock (SyncDevices) {

				if (!m_devices.ContainsKey(address)) {
					//Check if satellite is paired (as we have no idea the satellite is paired with that dongle)
					CheckIfDongleHasPairedSatellite(address, masterAddress);
					m_devices[address] = (satellite = new Satellite(this, address, masterAddress));
				}
			}

			if (satellite != null)
				RaiseEvent(SatelliteArrival, satellite);
		}

		/// <summary>
		/// The mirror of dongle removal: only a Satellite entry is removed, raised and then
		/// disposed in finally.
		/// </summary>
		private void HandleSatelliteRemoval(object addressObject)
		{
			Address address = (Address)addressObject;

			Log.LogMethodEntry(address);

			Satellite satellite = null;
			lock (SyncDevices) {

				if (m_devices.ContainsKey(address)) {
					satellite = m_devices[address] as Satellite;
					if (satellite != null)
						m_devices.Remove(address);
				}
			}

			if (satellite != null) {
				try {
					RaiseEvent(SatelliteRemoval, satellite);
				} finally {
					satellite.Dispose();
				}
			}
		}
		
		/// <summary>
		/// The paired, unpaired, already-paired, connection-failed and already-connected handlers
		/// leave the table unchanged. They pass both addresses on, and RaiseEvent resolves the
		/// master dongle.
		/// </summary>
		private void HandleSatellitePaired(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			RaiseEvent(SatellitePaired, address, masterAddress);
		}
		private void HandleSatelliteUnpaired(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			RaiseEvent(SatelliteUnpaired, address, masterAddress);
		}
		private void HandleSatelliteAlreadyPaired(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			RaiseEvent(SatelliteAlreadyPaired, address, masterAddress);
		}
		private void HandleSatelliteConnectionFailed(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			RaiseEvent(SatelliteConnectionFailed, address, masterAddress);
		}
		private void HandleSatelliteAlreadyConnected(object sa)
		{
			Address address = (sa as SatelliteAddress).Address;
			Address masterAddress = (sa as SatelliteAddress).MasterAddress;

			Log.LogMethodEntry(address, masterAddress);

			RaiseEvent(SatelliteAlreadyConnected, address, masterAddress);
		}

		#endregion
	}
}
