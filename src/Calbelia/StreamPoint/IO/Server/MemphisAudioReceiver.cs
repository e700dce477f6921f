/*
 * Models a Bluetooth slave receiver bound to a master device, which it finds in the device manager
 * through its proxy's parent dongle or is given directly. The paired state is an int flag that is
 * flipped with Interlocked, so each transition raises its Paired or Unpaired event only once.
 * Handle*Event methods take outside notifications, update the master and the flag, and raise
 * Bluetooth events. Connection failures trigger a bounded number of relink attempts, and the
 * budget is refilled on disconnect. The mixer is borrowed from the master.
 */
using System;
using System.Threading;

using Calbelia.IO;
using Calbelia.IO.Bluetooth;

using DocoSatellite = Calbelia.Doco.Proxy.Satellite;

namespace Calbelia.StreamPoint.IO.Server
{
	[Serializable]
	internal class MemphisAudioReceiver : Device, IBluetoothSlave, IBluetoothDevice, IGateway, IAudioOutput, IMixable
	{
		/// <summary>
		/// Requires Id to be a BluetoothDeviceId, because the explicit cast throws for any other id
		/// type.
		/// </summary>
		Address IBluetoothDevice.Address {get {return ((BluetoothDeviceId)Id).Address;}}

		/// <summary>
		/// The master is resolved from the satellite proxy's parent dongle before Init checks it.
		/// </summary>
		public MemphisAudioReceiver(DocoSatellite proxy, IDeviceId id) : base(proxy, id)
		{
			Init(GetMaster(proxy));
			Device.Log.LogMethodEntryId(this);

		}

		public MemphisAudioReceiver(IBluetoothMaster master, IDeviceId id) : base(id)
		{
			Init(master);
			Device.Log.LogMethodEntryId(this);
		}

		/// <summary>
		/// Both constructors end here, and m_paired starts at 0, so every new receiver moves to
		/// paired and queues one Paired event. A missing master aborts construction with
		/// DeviceNotAvailableException.
		/// </summary>
		private void Init(IBluetoothMaster master)
		{
			if (master == null) {throw new DeviceNotAvailableException("Master not available");}			
			m_btMaster = master;
			UpdateFriendlyName("Memphis Audio Receiver");

			GotoPaired(true);
		}

		#region remoting
		/// <summary>
		/// Replays the current state to a late subscriber: a Paired handler is called at once if
		/// already paired, and an Unpaired handler if not. Other event ids are only registered.
		/// </summary>
		public override void SubscribeEvent(int id, Calbelia.Delegates.RemoteEvent handler)
		{
			base.SubscribeEvent (id, handler);
			try
			{
				switch ((BluetoothEvent)id)
				{
				case BluetoothEvent.Paired:
					if (IsPaired) 
						Invoke(SubscriptionQueue, handler, id, this);
					break;
				case BluetoothEvent.Unpaired:
					if (!IsPaired)  
						Invoke(SubscriptionQueue, handler, id, this);
					break;
				}
			}
			catch (DeviceNotAvailableException){}
		}
		#endregion remoting
		
		#region IDevice methods
		internal override void NotifyStopped()
		{
			HandleStopEvent();
		}
		/// <summary>
		/// On a successful base connect, refreshes the master from the current proxy and marks the
		/// device paired, raising the event directly. A DeviceNotAvailableException from the base
		/// or from resolving the master is reported as false.
		/// </summary>
		protected override bool OnPreConnected()
		{
			try
			{
				if(base.OnPreConnected())
				{
					m_btMaster = GetMaster(DocoProxy);
					GotoPaired(false);
					return true;
				}
			}
			catch (DeviceNotAvailableException){}

			return false;
		}
		protected override void OnPostDisconnected()
		{
			// Refills the retry budget so that the next connection gets its own relink attempts.
			m_connectionRetries = ConnectionRetries;
			base.OnPostDisconnected();
		}
		#endregion IDevice methods

		#region IBluetoothDevice
		public IBluetoothMaster Master
		{
			get {return m_btMaster;}
		}

		public bool IsPaired
		{
			get {return (m_paired != 0);}
		}

		public bool HasUnlinkSupport
		{
			get {return false;}
		}
		public void Unlink(int delayBeforeReconnect)
		{
			throw new NotSupportedException("Unlink method not supported for MemphisAudioReciever");
		}
		#endregion IBluetoothDevice

		#region IMixable
		public IMixer Mixer
		{
			// Requires the master to implement IMixable; the cast throws otherwise.
			get {return ((IMixable)m_btMaster).Mixer;}
		}
		#endregion IMixable

		private DocoSatellite  DocoProxy
		{
			get {return (DocoSatellite) DeviceProxy;}
		}

		private IBluetoothMaster GetMaster(Calbelia.Doco.Proxy.Dongle masterProxy)
		{
			IDeviceId id = DocoDeviceId.Create(masterProxy);
			return Manager[id] as IBluetoothMaster;
		}

		/// <summary>
		/// The manager lookup goes through a DocoDeviceId built from the parent dongle. The result
		/// is null if no entry exists or the entry is not an IBluetoothMaster.
		/// </summary>
		private IBluetoothMaster GetMaster(DocoSatellite proxy)
		{
			Calbelia.Doco.Proxy.Dongle masterProxy = proxy.Parent;
			IDeviceId id = DocoDeviceId.Create(masterProxy);
			return Manager[id] as IBluetoothMaster;
		}

		#region IBluetoothSlave event handling
		private void GotoPaired(bool queueEvent)
		{
			// Sets the flag only on a 0 to 1 change; if it was already 1, no second Paired event
			// is raised. queueEvent picks queued or direct delivery.
			if (Interlocked.CompareExchange(ref m_paired, 1, 0) == 1) {return;}
			// we want the startup sequence to not be asynchronous
			if (queueEvent) 
				RaiseEvent(EventsQueue, (int)BluetoothEvent.Paired, this);
			else
				RaiseEvent((int)BluetoothEvent.Paired, this);
		}
		private void GotoUnpaired()
		{
			// Acts only on a 1 to 0 change, and runs disconnect handling before the Unpaired event
			// is queued.
			if (Interlocked.CompareExchange(ref m_paired, 0, 1) == 0) {return;}
			HandleDisconnectEvent();
			RaiseEvent(EventsQueue, (int)BluetoothEvent.Unpaired, this);
		}
		
		internal void HandlePairedEvent(IBluetoothMaster master)
		{
			// A null master keeps the one already known.
			if (master != null) {m_btMaster = master;}
			((ZootBox) m_btMaster).OnSatellitePaired(this);
			GotoPaired(true);
		}
		internal void HandleUnpairedEvent(IBluetoothMaster master)
		{
			GotoUnpaired();
		}
		/// <summary>
		/// Example: if m_paired is already 1, the compare-exchange leaves it unchanged and
		/// Connecting is queued. If it is 0, it becomes 1 and Paired is queued instead.
		/// </summary>
		internal void HandleAlreadyPairedEvent(IBluetoothMaster master)
		{
			if (master != null) {m_btMaster = master;}
			((ZootBox) m_btMaster).OnSatellitePaired(this);
			// there is no way to ensure if Connected was delivered for this instance
			// if it is delivered to be already paired event, better to put it in connecting state
			// and wait linkManager notification.
			if (Interlocked.CompareExchange(ref m_paired, 1, 0) == 1) {RaiseEvent(EventsQueue, (int)BluetoothEvent.Connecting, this);}
			else RaiseEvent(EventsQueue, (int)BluetoothEvent.Paired, this);
		}

		internal void HandleConnectionFailedEvent(IBluetoothMaster master)
		{
			// The failure is always reported, and a relink follows only while the budget lasts.
			// With ConnectionRetries at 1, the first failure relinks once, and later failures only
			// report until OnPostDisconnected refills the budget.
			RaiseEvent(EventsQueue, (int)BluetoothEvent.ConnectionFailed, this);
			if (m_connectionRetries > 0)
			{
				m_connectionRetries--;
				m_btMaster.Link(this);
			}
		}
		#endregion IBluetoothSlave event handling


		#region Fields and Constants
		private const int ConnectionRetries = 1;
		private IBluetoothMaster m_btMaster = null;
		/// <summary>
		/// Kept as an int holding 0 or 1 so that Interlocked.CompareExchange can test and set it
		/// atomically.
		/// </summary>
		[NonSerialized] private int  m_paired;
		[NonSerialized] private int  m_connectionRetries = ConnectionRetries;
		#endregion Fields and Constants
    }
}
