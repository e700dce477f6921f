/*
 * Wraps a HID++ receiver as a Bluetooth master and navigator dongle whose paired remotes sit in
 * numbered virtual cable slots read through the proxy. The constructor subscribes to HID++
 * notifications and to system power-mode changes; Khal receiver mode is forced before connecting
 * and again on resume. Discovery requests are queued. Discovery reports arrive as notifications
 * and are queued to DoOnDeviceDiscovery, which connects a matching device, ends the run with a
 * status, or restarts discovery. Queued handlers share the m_discoveringDevices flag, and each
 * path that clears it also raises DeviceDiscoveryDone.
 */
namespace Calbelia.StreamPoint.IO.Server {
	using System;
	using System.Collections;
	using Calbelia.Runtime.Remoting;
	using Calbelia.Khal.Proxy;
	using Calbelia;
	using Calbelia.IO;
	using Calbelia.IO.Hidpp;
	using Calbelia.IO.Bluetooth;
	using Calbelia.IO.DeviceGroup;
	using Calbelia.IO.Hidpp.Reports;
	using Calbelia.Configuration;
	using Calbelia.Diagnostics;
	using Calbelia.Diagnostics.Log;
	using Calbelia.Threading;
	
	[Serializable]
	internal class ZootBulge : KhalDevice, IBluetoothMaster, INavigatorDongle
	{
		/// <summary>
		/// This index is what the DeviceIndex property returns.
		/// </summary>
		internal const DeviceIndex HidppDeviceIndex = DeviceIndex.Receiver;
		
		/// <summary>
		/// Set by DoDiscoverDevices and cleared by whichever handler ends the run; the guards drop
		/// late reports and repeat requests.
		/// </summary>
		[NonSerialized] private bool m_discoveringDevices;
		
		public ZootBulge(Calbelia.Khal.Proxy.Device proxy, IDeviceId id)
			: base(proxy, id)
		{
			// HID++ notifications go to OnHidppNotification, which passes discovery reports on to
			// the events queue.
			EventReceiver.Get(this).AddEvent(HidppEvents.Notification, new EventHandler(OnHidppNotification));
			
			// This is a static event, so it keeps a reference to this instance until Dispose
			// removes the handler.
			Microsoft.Win32.SystemEvents.PowerModeChanged += new Microsoft.Win32.PowerModeChangedEventHandler(OnPowerModeChanged);

			UpdateFriendlyName(proxy.Name);
			
			// product id is statically defined
			UpdateProductId(DevicesConf.CalbeliaVendorId, 0xC711);
			
			Log.LogMethodEntryId(this);
		}

		protected override void Dispose(bool disposing)
		{
			// Only queues the cancellation; the handler runs later on the events queue.
			CancelDiscovery();
			Microsoft.Win32.SystemEvents.PowerModeChanged -= new Microsoft.Win32.PowerModeChangedEventHandler(OnPowerModeChanged);
			base.Dispose(disposing);
		}
		
		// === Device implementation ==============================
		
		internal override DeviceIndex DeviceIndex { get { return HidppDeviceIndex; } }
		
		protected override bool OnPreConnected()
		{
			try
			{
				// Switches the receiver to Khal mode before base pre-connection; a
				// DeviceNotAvailableException from either step, or from registering satellites,
				// makes it return false.
				ChangeReceiverMode();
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
			try { PairSatellites(); } catch (DeviceNotAvailableException) {}
			base.OnPostConnected();
		}
		
		protected override void OnPostDisconnected()
		{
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
			get { return ((BluetoothDeviceId)Id).Address; }
		}

		// === IBluetoothMaster implementation ====================
		
		public bool HasLinkSupport { get { return false; } }
		
		public bool IsDiscoveringDevices { get { return m_discoveringDevices; } }

		/// <summary>
		/// These read different slot ranges: one slot from Cable2 for devices, three slots from
		/// Cable0 for paired addresses, and two from Cable0 for unsupported ones.
		/// </summary>
		public IBluetoothSlave[] PairedDevices { get { return GetPairedDevices(DeviceIndex.Cable2, 1); } }

		public Address[] PairedAddresses { get { return GetPairedAddresses(DeviceIndex.Cable0, 3); } }

		public Address[] UnsupportedPairedAddresses { get { return GetPairedAddresses(DeviceIndex.Cable0, 2); } }
	
		public void DiscoverDevices()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoDiscoverDevices)));
		}
		
		public void CancelDiscovery()
		{
			EventsQueue.Start(new WorkActivationItem(new WorkActivationHandler(DoCancelDiscovery)));
		}
		
		public void Link(IBluetoothSlave device)
		{
			// HasLinkSupport is false, so callers are expected not to reach this method.
			throw new NotSupportedException("Link method not supported on ZootBulge");
		}

		public void Unpair(IBluetoothSlave device)
		{
			if (!device.IsPaired)
			{
				return;
			}
			// The remote's own slot index is passed to the proxy, so only AtlantaMediaRemote
			// devices are accepted.
			Diagnostics.DesignByContract.Require.IsTrue(device is AtlantaMediaRemote, "device should be an AtlantaMediaRemote Media Remote");
			lock(SyncIo)
			{
				KhalProxy.Unpair(device.Address, (device as AtlantaMediaRemote).DeviceIndex);
			}
			(device as AtlantaMediaRemote).HandleUnpairedEvent();
		}
		
		public void Unpair(Address address)
		{
			IBluetoothSlave device = GetPairedDevice(address);
			if (null == device)
			{
				lock(SyncIo)
				{
					// The slot is found by scanning three slots from Cable0; if none matches,
					// DeviceIndex.Invalid is passed.
					KhalProxy.Unpair(address, AddressToDeviceIndex(address));
				}
			}
			else
			{
				Unpair(device);
			}
		}

		// === Hardware event processing ==========================
		
		private void OnHidppNotification(object sender, EventArgs args)
		{
			Report report = (args as ReportArgs).Report;
			SubId subId = report.SubId;
			// Notifications with any other sub id are ignored, and error notifications are
			// accepted but do nothing.
			switch (subId)
			{
				case SubId.DeviceDiscovery: OnDeviceDiscovery(report); break;
				case SubId.ErrorNotification: OnErrorNotification(report); break;
			}
		}
		
		private void OnDeviceDiscovery(Report report)
		{
			// Queues the report so that it is handled in order with the other discovery handlers
			// on the events queue.
			EventsQueue.Start(new ObjectActivationItem(new Delegates.ObjectHandler(DoOnDeviceDiscovery), report));
		}
		
		private void OnErrorNotification(Report report)
		{
		    // nothing to do
		}

		private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
		{
			switch (e.Mode)
			{
				// After a resume, the receiver is put back into Khal mode; other power modes are
				// ignored.
				case Microsoft.Win32.PowerModes.Resume: ChangeReceiverMode(); break;
			}
		}

		// === Public =============================================
		
		public Address GetPairedAddress(DeviceIndex index)
		{
			Address result;
			lock(SyncIo)
			{
				result = KhalProxy.GetVirtualCable(index).Address;
			}
			return result;
		}

		public Address[] GetPairedAddresses(DeviceIndex startIndex, int count)
		{
			ArrayList pairedAddresses = new ArrayList(count);
			// Example: startIndex Cable0 and count 3 query the three consecutive slot values from
			// Cable0; empty (null) addresses are skipped, so the result can be shorter than count.
			for (int i = (int)startIndex; i < ((int)startIndex + count); i++)
			{
				Address pairedAddress = GetPairedAddress((DeviceIndex)i);
				if (!pairedAddress.IsNull)
				{
					pairedAddresses.Add(pairedAddress);
				}
			}
			return (Address[])pairedAddresses.ToArray(typeof(Address));
		}

		public IBluetoothSlave GetPairedDevice(Address address)
		{
			return Manager[new BluetoothDeviceId(address)] as IBluetoothSlave;
		}
		
		public IBluetoothSlave[] GetPairedDevices(DeviceIndex startIndex, int count)
		{
			Address[] addresses = GetPairedAddresses(startIndex, count);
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
		
		public DeviceIndex AddressToDeviceIndex(Address address)
		{
			return AddressToDeviceIndex(address, DeviceIndex.Cable0, 3);
		}

		public DeviceIndex AddressToDeviceIndex(Address address, DeviceIndex startIndex, int count)
		{
			// Returns the first slot in the range whose address matches, or DeviceIndex.Invalid if
			// none does.
			for (int i = (int)startIndex; i < (int)startIndex + count; i++)
			{
				if (address == GetPairedAddress((DeviceIndex)i))
				{
				    return (DeviceIndex)i;
				}
			}
			return DeviceIndex.Invalid;
		}
		
		// === Internals: KhalDevice ===============================

		private void ChangeReceiverMode()
		{
			Log.MethodEntry();
			
			Calbelia.Khal.Proxy.Device proxy = KhalProxy;
			lock(SyncIo)
			{
				// The mode is written only when it differs from the current one.
				if (proxy.ReceiverMode != ReceiverMode.Khal)
				{
					proxy.ReceiverMode = ReceiverMode.Khal;
				}
			}
		}
		
		private void AddSatellites()
		{
			Log.MethodEntry();
			try
			{
				Address address;
				lock(SyncIo)
				{
					// Only the Cable2 slot is registered as a satellite; a HID++ error is logged
					// as a warning and does not fail pre-connection.
					address = KhalProxy.GetVirtualCable(DeviceIndex.Cable2).Address;
				}
				if (!address.IsNull)
				{
					(Manager as DeviceManager).AddKhalSatellite(this, address);
				}
			}
			catch (HidppErrorMessageException e)
			{
				Log.LogWarning(e);
			}
		}

		private void Connect(Calbelia.IO.Bluetooth.Address btAddress)
		{
			Log.MethodEntry();
			
			Calbelia.Khal.Proxy.Device proxy = KhalProxy;
			Calbelia.IO.Hidpp.Registers.CurrentDeviceSdpInfo info;
			DeviceIndex deviceIndex;
			
			lock (SyncIo)
			{
				// The device is selected by address alone to read its SDP info; only a matching
				// vendor id and a product id that maps to a HID++ index lead to a connect.
				proxy.SetCurrentDevice(btAddress);
				info = proxy.GetCurrentDeviceSdpInfo();
				
				if (info.VendorId == DevicesConf.CalbeliaVendorId)
				{
					deviceIndex = DeviceManager.GetHidppDeviceIndex(info.ProductId);
					if (DeviceIndex.Invalid != deviceIndex)
					{
						// Selects the device again with its index, then adds the link with no
						// security; otherwise it returns without error.
						proxy.SetCurrentDevice(btAddress, deviceIndex);
						proxy.Connect(ConnectDeviceAction.AddLink, ConnectDeviceSecurity.None);
					}
				}
			}
		}

		// === Internals: IBluetoothMaster implementation ==========
		
		private void StartDiscovery()
		{
			try
			{
				lock (SyncIo)
				{
					KhalProxy.DiscoverDevice(DiscoverDevice.Start, -1);
				}
    		}
			catch (DeviceNotAvailableException)
			{
				m_discoveringDevices = false;
				// If the receiver is gone at start, the run ends at once with DeviceNotAvailable.
				RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(DeviceDiscoveryStatus.DeviceNotAvailable));
			}
		}
		
		private void DoDiscoverDevices()
		{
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
		
		private void DoCancelDiscovery()
		{
			if (!m_discoveringDevices)
			{
				// not discovering
				return;
			}
			
			Log.LogMethodEntryId(this);
			
			DeviceDiscoveryStatus status = DeviceDiscoveryStatus.Canceled;
			try
			{
				lock (SyncIo)
				{
					KhalProxy.DiscoverDevice(DiscoverDevice.Stop);
				}
			}
			catch (DeviceNotAvailableException)
			{
				status = DeviceDiscoveryStatus.DeviceNotAvailable;
			}
			
			m_discoveringDevices = false;
			
			RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status));
		}

		private void DoOnDeviceDiscovery(object reportObject)
		{
			// Reports that arrive after the run has ended are dropped.
			if (!m_discoveringDevices)
			{
				return;
			}
			
			Report report = (Report)reportObject;
            DeviceDiscovery discovery = new DeviceDiscovery((byte[])report);
			
			Address address = discovery.Address;
			bool validDeviceClass = ((int)discovery.DeviceClass == 0x250C);
			
			// Three cases: the class matches, so connect and report Done; the address is null with
			// another class, so report ClassOfDeviceRejected; any other report restarts discovery.
			bool validDevice = validDeviceClass || address.IsNull;
			
			if (validDevice)
			{
				DeviceDiscoveryStatus status = DeviceDiscoveryStatus.Done;
				try
				{
					if (validDeviceClass)
					{
						Connect(address);
					}
					else
					{
						status = DeviceDiscoveryStatus.ClassOfDeviceRejected;
					}
				}
				catch (HidppErrorMessageException e)
				{
					// Connect failures and unknown devices map to ConnectFailed; other HID++
					// errors propagate, and finally still ends the run with the status as it
					// stood.
					if (e.ReasonConnectFail || e.ReasonDeviceUnknown)
					{
						status = DeviceDiscoveryStatus.ConnectFailed;
					}
					else
					{
						throw;
					}
				}
				catch (DeviceNotAvailableException)
				{
					status = DeviceDiscoveryStatus.DeviceNotAvailable;
				}
				finally
				{
					// In finally, so the run always ends and reports the address, whatever Connect
					// did.
					m_discoveringDevices = false;
					RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status, address));
				}
			}
			else
			{
				// A non-matching device is skipped by issuing start again within the same run.
				StartDiscovery();
			}
		}

		private void StopDiscovery(DeviceDiscoveryStatus status)
		{
			if (m_discoveringDevices)
			{
				m_discoveringDevices = false;
				RaiseEvent(DeviceEvents.DeviceDiscoveryDone, this, new DeviceDiscoveryDoneArgs(status));
			}
		}
		
		private void PairSatellites()
		{
			IBluetoothSlave[] devices = PairedDevices;
			foreach (IBluetoothSlave device in devices)
			{
				// Each paired device must be an AtlantaMediaRemote; the cast throws otherwise.
				AtlantaMediaRemote satellite = (AtlantaMediaRemote)device;
				satellite.HandlePairedEvent(this);
			}
		}

		private void UnpairSatellites()
		{
			// Scans the manager's devices instead of the receiver, selecting remotes whose Master
			// is this receiver.
			IDevice[] devices = (Manager as DeviceManager).Devices;
			foreach (IDevice device in devices)
			{
				if (device is AtlantaMediaRemote)
				{
					if ((device as IBluetoothSlave).Master == this)
					{
						(device as AtlantaMediaRemote).HandleUnpairedEvent();
					}
				}
			}
		}
	}
}
