/*
 * Wraps a dongle proxy as a device that acts as Bluetooth master for audio receivers and owns a
 * gateway mixer. Public discovery and pairing calls only queue work on EventsQueue; the queued Do*
 * handlers then share the m_discoveringDevices flag. A run starts with DeviceDiscoveryStarted and
 * is closed by whichever handler first clears the flag and raises DeviceDiscoveryDone. Every proxy
 * call is made under the SyncIo lock. Connection hooks register paired satellites with the manager
 * before connect, tell them they are paired after connect, and tell them they are unpaired after
 * disconnect.
 */
namespace Calbelia.StreamPoint.IO.Server {
	using System;
	using System.Collections;
	using Calbelia.Runtime.Remoting;
	using Calbelia.Doco.Proxy;
	using Calbelia;
	using Calbelia.IO;
	using Calbelia.IO.Bluetooth;
	using Calbelia.IO.Audio;
	using Calbelia.IO.Audio.Proxy;
	using Calbelia.IO.DeviceGroup;
	using Calbelia.Configuration;
	using Calbelia.Diagnostics;
	using Calbelia.Diagnostics.Log;
	using Calbelia.Threading;
	using IDevice = Calbelia.StreamPoint.IO.IDevice;
	
	internal class ZootBox : Device, IBluetoothMaster, IGatewayDongle
	{
		/// <summary>
		/// Set only by DoDiscoverDevices; each path that raises DeviceDiscoveryDone clears it
		/// first, and the guards on it turn repeat requests and late events into no-ops.
		/// </summary>
		[NonSerialized] private bool m_discoveringDevices;
		private Mixer m_mixer;
		
		public ZootBox(Dongle docoProxy, IDeviceId id, Calbelia.IO.Audio.Proxy.Mixer mixerProxy)
		  : base(docoProxy, id)
		{
			// Product id, name and firmware version are all read from the proxy under the same
			// lock that guards every other proxy call here.
			lock(SyncIo)
			{
				UpdateProductId(DevicesConf.CalbeliaVendorId, DocoProxy.ProductId);
				UpdateFriendlyName(DocoProxy.Name);
				UpdateFirmwareVersion(DocoProxy.FirmwareVersion);
			}
			
			Log.MethodEntryId(this);

			// mixer
			m_mixer = new Mixer(this, mixerProxy);
			m_mixer.AutoSelectable = false;
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Calls the handler directly instead of queuing it, so an open discovery is
				// cancelled and its Done event raised before the mixer is released.
				DoCancelDiscovery();
				
				((EventSenderBase)m_mixer).Dispose();
				m_mixer = null;
			}
			base.Dispose(disposing);
		}
		
		internal override void NotifyStopped()
		{
			HandleStopEvent();
		}
		
		// === Device =============================================
		
		protected override bool OnPreConnected()
		{
			try
			{
				// Satellites are registered only after base pre-connection succeeds; a
				// DeviceNotAvailableException from either step makes the attempt report false.
				if (base.OnPreConnected())
				{
					AddSatellites();
					return true;
				}
			}
			catch (DeviceNotAvailableException) {}
			return false;
		}
		
		protected override void OnPostConnected()
		{
			// A DeviceNotAvailableException while notifying satellites is swallowed so that base
			// post-connect still runs.
			try { PairSatellites(); } catch (DeviceNotAvailableException) {}
			base.OnPostConnected();
		}
		
		protected override void OnPostDisconnected()
		{
			// Closes any open discovery as DeviceNotAvailable, then tells every receiver whose
			// master is this box that it is unpaired.
			try { StopDiscovery(DeviceDiscoveryStatus.DeviceNotAvailable); UnpairSatellites(); } catch (DeviceNotAvailableException) {}
			base.OnPostDisconnected();
		}
		
		protected override void OnPostStopped()
		{
			StopDiscovery(DeviceDiscoveryStatus.Canceled);
			base.OnPostStopped();
		}
		
		// === IBluetoothDevice implementation ====================
		
		Address IBluetoothDevice.Address
		{
			// The address comes from the device id, so Id must be a BluetoothDeviceId or the cast
			// throws.
			get { return ((BluetoothDeviceId)Id).Address; }
		}

		// === IBluetoothMaster implementation ====================
		
		public bool HasLinkSupport { get { return true; } }
		
		public bool IsDiscoveringDevices { get { return m_discoveringDevices; } }

		/// <summary>
		/// Recomputed on every read from the proxy's address list, keeping only the addresses that
		/// the manager knows as slaves.
		/// </summary>
		public IBluetoothSlave[] PairedDevices { get { return GetPairedDevices(); } }

		public Address[] PairedAddresses
		{
			get
			{
				Address[] result;
				lock(SyncIo)
				{
					result = DocoProxy.PairedAddresses;
				}
				return result;
			}
		}

		public Address[] UnsupportedPairedAddresses
		{
			get
			{
				// Always an empty array.
				Address[] result = new Address[0];
				return result;
			}
		}

		public void DiscoverDevices()
		{
			// Only queues the work, so IsDiscoveringDevices can still be false right after this
			// returns.
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoDiscoverDevices)));
		}
		
		public void CancelDiscovery()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoCancelDiscovery)));
		}
		
		public void Link(IBluetoothSlave device)
		{
			Log.LogMethodEntryId(this, device);
			lock(SyncIo)
			{
				DocoProxy.Link(device.Address);
			}
		}

		public void Unpair(IBluetoothSlave device)
		{
			Log.LogMethodEntryId(this, device);
			// A device that is not paired is ignored, with no proxy call and no event.
			if (!device.IsPaired)
			{
				return;
			}
			lock(SyncIo)
			{
				DocoProxy.Unpair(device.Address);
			}
			(device as MemphisAudioReceiver).HandleUnpairedEvent(this);
		}
		
		public void Unpair(Address address)
		{
			Log.LogMethodEntryId(this, address);
			// If the manager knows the address, the device overload unpairs it and notifies the
			// receiver; otherwise only the dongle is told to unpair.
			IBluetoothSlave device = GetPairedDevice(address);
			if (null == device)
			{
				lock(SyncIo)
				{
					DocoProxy.Unpair(address);
				}
			}
			else
			{
				Unpair(device);
			}
		}

		// === IGatewayDevice implementation ======================
		
		public IMixer Mixer { get { return m_mixer; } }

		// === ZootBox specific ===================================
		
		internal void HandlePairingFailedEvent()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoHandlePairingFailedEvent)));
		}

		internal void HandlePairingCanceledEvent()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoHandlePairingCanceledEvent)));
		}
		
		internal void HandleBusySeekingEvent()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoHandleBusySeekingEvent)));
		}

		internal void OnSatellitePaired(IBluetoothSlave device)
		{
			// The device is passed as an object to DoOnSatellitePaired, which runs on the events
			// queue.
			EventsQueue.Start(new ObjectActivationItem(new Delegates.ObjectHandler(DoOnSatellitePaired), device));
		}
		
	    // === Internal ===========================================
		
		// Properties --------------------------
		
		private Dongle DocoProxy { get { return (Dongle)DeviceProxy; } }
		
		// Methods -----------------------------

		private IBluetoothSlave GetPairedDevice(Address address)
		{
			// Returns null when the manager has no device with this id or the device is not an
			// IBluetoothSlave.
			return Manager[new BluetoothDeviceId(address)] as IBluetoothSlave;
		}

		private IBluetoothSlave[] GetPairedDevices()
		{
			// Example: if the dongle reports three addresses and the manager knows two of them,
			// the result holds those two devices.
			Address[] addresses = PairedAddresses;
			ArrayList pairedDevices = new ArrayList(addresses.Length);
			foreach (Address address in addresses)
			{
				IBluetoothSlave device = GetPairedDevice(address);
				if (null != device)
				{
					pairedDevices.Add(device);
				}
			}
			return (IBluetoothSlave[])pairedDevices.ToArray(typeof(IBluetoothSlave));
		}
		
		// Events -------------------------------

		// IBluetoothMaster.DiscoverDevices
		private void DoDiscoverDevices()
		{
			// A second start request during a run is dropped, so each run raises only one
			// DeviceDiscoveryStarted.
			if (m_discoveringDevices)
			{
				// already discovering
				return;
			}
			
			Log.LogMethodEntryId(this);
			
			m_discoveringDevices = true;
			RaiseEvent(DeviceEvents.DeviceDiscoveryStarted, this);
			
			StartDiscovery();
		}

		// IBluetoothMaster.CancelDiscovery
		private void DoCancelDiscovery()
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			Log.LogMethodEntryId(this);
			
			// The status is Canceled unless the proxy throws DeviceNotAvailableException; either
			// way the flag is cleared and Done is raised.
			DeviceDiscoveryStatus status = DeviceDiscoveryStatus.Canceled;
			try
			{
				lock (SyncIo)
				{
					DocoProxy.CancelDiscovery();
				}
			}
			catch (DeviceNotAvailableException)
			{
				status = DeviceDiscoveryStatus.DeviceNotAvailable;
			}
			
			m_discoveringDevices = false;
			
			RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status));
		}

		// HandlePairingFailedEvent
		private void DoHandlePairingFailedEvent()
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			// A failed pairing during a run re-issues discovery on the dongle without raising
			// Started again, so the same run continues.
			lock (SyncIo)
			{
				DocoProxy.DiscoverDevices();
			}
		}

		// HandlePairingCanceledEvent
		private void DoHandlePairingCanceledEvent()
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			// A cancelled pairing ends the run with status Canceled.
			m_discoveringDevices = false;
			
			RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(DeviceDiscoveryStatus.Canceled));
		}

		// HandleBusySeekingEvent
		private void DoHandleBusySeekingEvent()
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			RaiseEvent(DeviceEvents.DeviceDiscoveryBusy, this);
			
			// Runs off the queue so that the 500 ms sleep does not block other queued handlers.
			Delegates.AsyncInvoke(new Delegates.Void(DoHandleBusySeekingEventAsync));
		}

		// HandleBusySeekingEvent
		private void DoHandleBusySeekingEventAsync()
		{
			// First sleep for a while (since satellite will timeout in very short time again) ...
			System.Threading.Thread.Sleep(500);
			
			// ... then queue restart of device discovery!
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(RestartDiscovery)));
		}

		// OnSatellitePaired
		private void DoOnSatellitePaired(object deviceObject)
		{
			IBluetoothSlave device = deviceObject as IBluetoothSlave;
			
			Log.LogMethodEntryId(this, device);
			
			// Ends the run with status Done and attaches the paired satellite's address.
			ProcessDiscoveryDone(device.Address, DeviceDiscoveryStatus.Done);
		}

		// Low level streampoint dongle commands ------

		private void StartDiscovery()
		{
			try
			{
				lock (SyncIo)
				{
					DocoProxy.DiscoverDevices();
				}
    		}
			catch (DeviceNotAvailableException)
			{
				// If the dongle is gone at start, the run ends at once, so DeviceDiscoveryStarted
				// is still followed by DeviceDiscoveryDone.
				m_discoveringDevices = false;
				RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(DeviceDiscoveryStatus.DeviceNotAvailable));
			}
		}

		private void RestartDiscovery()
		{
			// The flag is checked again because the run may have been cancelled or ended during
			// the delay before this restart.
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			StartDiscovery();
		}

		private void StopDiscovery(DeviceDiscoveryStatus status)
		{
			// When no run is open, this raises nothing.
			if (m_discoveringDevices)
			{
				m_discoveringDevices = false;
				RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status));
			}
		}
		
		// Client processing of low level events ------

		private void ProcessDiscoveryDone(Address address, DeviceDiscoveryStatus status)
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			m_discoveringDevices = false;
			RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status, address));
		}
		
		/// <summary>
		/// Hands every address paired on the dongle to the manager, which creates the satellite
		/// devices.
		/// </summary>
		private void AddSatellites()
		{
			(Manager as DeviceManager).AddDocoSatellites(this, PairedAddresses);
		}

		private void PairSatellites()
		{
			IBluetoothSlave[] devices = PairedDevices;
			foreach (IBluetoothSlave device in devices)
			{
				// Each paired device must be a MemphisAudioReceiver; the cast throws otherwise.
				MemphisAudioReceiver satellite = (MemphisAudioReceiver)device;
				satellite.HandlePairedEvent(this);
			}
		}

		private void UnpairSatellites()
		{
			// Walks every device in the manager instead of asking the dongle, and selects
			// receivers whose Master is this box.
			IDevice[] devices = (Manager as DeviceManager).Devices;
			foreach (IDevice device in devices)
			{
				if (device is MemphisAudioReceiver)
				{
					if ((device as IBluetoothSlave).Master == this)
					{
						(device as MemphisAudioReceiver).HandleUnpairedEvent(this);
					}
				}
			}
		}
	}
}
