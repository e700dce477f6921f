/*
 * Wraps one native device handle as a proxy that its DeviceManager owns. The proxy fans incoming
 * HID++ and hot-channel reports out to subscribers, and announces outgoing requests and writes
 * through the matching request events. HID++ register requests go through HidppStandardRequest,
 * which may reroute them to the parent device, and are then run one at a time under a dedicated
 * lock. Register-level commands are built on top of it: firmware version, virtual cable, current
 * device, connect, unlink and unpair. A lazily created HotStream receives hot notifications
 * directly, and the SagaClient is layered on it; both are torn down on Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Calbelia.Collections;
using static Calbelia.Delegates;
using Calbelia.Diagnostics;
using Calbelia.IO;
using Calbelia.IO.Hidpp;
using Calbelia.IO.Hidpp.Registers;
using Calbelia.IO.Hidpp.Reports;

namespace Calbelia.Khal.Proxy
{
	public class Device : Khal.Wrapper.Device, IHotSink
	{
		/// <summary>
		/// One static logger is shared by every Device instance.
		/// </summary>
		private static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();

		/// <summary>
		/// Default timeout for the three-argument HotWrite and for forwarding hot notifications
		/// into the HotStream.
		/// </summary>
		private const int IoTimeout = 30000;

		private DeviceManager m_manager;
		/// <summary>
		/// Created lazily by Properties; Dispose sets it back to null.
		/// </summary>
		private IDictionary m_properties;

		private DataHandler m_hidppNotification;
        private DataHandler m_hidppRequestNotification;
        private DataHandler m_hidppResponseNotification;
        private DataHandler m_hotNotification;
        private DataHandler m_hotRequestNotification;

		/// <summary>
		/// Separate from SyncRoot so that a long HID++ round trip does not block event subscription
		/// or stream creation, which lock SyncRoot.
		/// </summary>
		private object m_hidppLock = new object();
		
		private HotStream       m_hotStream;
		private SagaClient      m_sagaClient;

		/// <summary>
		/// The instance itself is the lock for subscriber lists, lazy members and disposal of the
		/// stream and client.
		/// </summary>
		private object SyncRoot
		{
			get { return this; }
		}

        private object SyncHidpp
        {
            get { return m_hidppLock; }
        }

        public event DataHandler HidppNotification
		{
			add
			{
				lock (SyncRoot)
				{
					// Removing before adding means a handler that is added twice is still held
					// once, so it gets each report once.
					m_hidppNotification -= value;
					m_hidppNotification += value;

					// Called on every add, not only the first, while the SyncRoot lock is held.
					SubscribeToHidppNotification();
				}
			}
			remove
			{
				lock (SyncRoot)
				{
					m_hidppNotification -= value;

					// The native subscription is dropped only when the last handler has gone.
					if (m_hidppNotification == null)
                    {
						UnsubscribeFromHidppNotification();
					}
				}
			}
		}

        /// <summary>
        /// No native subscription is needed here: this event is raised locally by
        /// HidppStandardRequestHelper before each register request is sent.
        /// </summary>
        public event DataHandler HidppRequestNotification
        {
            add
            {
                lock (SyncRoot)
                {
                    m_hidppRequestNotification -= value;
                    m_hidppRequestNotification += value;
                }
            }
            remove 
            {
                lock (SyncRoot)
                {
                    m_hidppRequestNotification -= value;
                }
            }
        }

        public event DataHandler HidppResponseNotification
		{
			add 
            {
				lock (SyncRoot)
				{
					m_hidppResponseNotification -= value;
					m_hidppResponseNotification += value;

					SubscribeToHidppResponseNotification();
				}
			}
			remove 
            {
				lock (SyncRoot)
				{
					m_hidppResponseNotification -= value;

					if (m_hidppResponseNotification == null)
                    {
						UnsubscribeFromHidppResponseNotification();
					}
				}
			}
		}

        public event DataHandler HotNotification
		{
			add 
            {
				lock (SyncRoot)
				{
					m_hotNotification -= value;
					m_hotNotification += value;

					SubscribeToHotNotification();
				}
			}
			remove 
            {
				lock (SyncRoot)
				{
					m_hotNotification -= value;

					if (m_hotNotification == null)
                    {
						UnsubscribeFromHotNotification();
					}
				}
			}
		}

        /// <summary>
        /// Raised locally after each non-empty HotWrite or BeginHotWrite, with a copy of the bytes
        /// that were written.
        /// </summary>
        public event DataHandler HotRequestNotification
        {
            add 
			{
				lock (SyncRoot)
				{
					m_hotRequestNotification -= value;
					m_hotRequestNotification += value;
				}
			}
			remove 
            {
				lock (SyncRoot)
				{
					m_hotRequestNotification -= value;
				}
			}
        }

        public Device(DeviceManager manager, IntPtr duid) : base(duid) {
            // DeviceType, Model and Name come from the base wrapper, so they can be read before
            // m_manager is set.
            Log.LogMethodEntry(
                    duid,
                    DeviceType,
                    Model,
                    Name);
			m_manager = manager;
        }

	    protected override void Dispose(bool disposing)
	    {
		    if (disposing)
		    {
			    Log.LogMethodEntryId(
                        Duid,
                        Name);

			    // Detaches the internal stream forwarder through the event accessor, which
			    // unsubscribes natively if no other hot handler remains.
			    HotNotification -= OnHotNotificationInternal;

			    m_hidppNotification = null;
			    m_hidppRequestNotification = null;
			    m_hidppResponseNotification = null;
			    m_hotNotification = null;
			    m_properties = null;

			    // The SagaClient is built on the HotStream, so it is disposed before that stream.
			    DisposeSagaClient();
			    DisposeHotStream();

			    Log.LogMethodExitId(Duid);
		    }

		    base.Dispose(disposing);
	    }

	    public override bool Equals(object obj)
        {
            if(base.Equals(obj))
            {
                return true;
            }

            Device other = obj as Device;

            if(other == null)
            {
                return false;
            }

            // Compares only the low 32 bits of each Duid, matching GetHashCode, so equal devices
            // always hash alike.
            return unchecked((int)Duid.ToInt64()) == unchecked((int)other.Duid.ToInt64());
        }

        public override int GetHashCode()
        {
            return unchecked((int)Duid.ToInt64());
        }

        public override string ToString()
        {
			return string.Format("{0} - {1}", Id, Name);
        }

        public override void OnHidppNotification(byte[] data)
	    {
            if (Log.IsInfoEnabled)
            {
                Log.MethodEntry(Calbelia.Collections.ArrayServices.ToString(data));
            }
		    // Raises the event on the caller's thread; an exception from a handler is logged, not
		    // thrown.
		    RaiseDataEvent(m_hidppNotification, data);
	    }

	    public override void OnHidppResponseNotification(byte[] data)
	    {
            if (Log.IsInfoEnabled)
            {
                Log.MethodEntry(Calbelia.Collections.ArrayServices.ToString(data));
            }
		    RaiseDataEvent(m_hidppResponseNotification, data);
	    }

	    public override void OnHotNotification(byte[] data)
	    {
            if (Log.IsInfoEnabled)
            {
                Log.MethodEntry(Calbelia.Collections.ArrayServices.ToString(data));
            }
		    RaiseDataEvent(m_hotNotification, data);
	    }

	    /// <summary>
	    /// Throws if the device is disposed; a count of zero or less does nothing and raises no
	    /// event.
	    /// </summary>
	    public override void HotWrite(byte[] data, int offset, int count, int timeout)
	    {
		    if (Disposed)
		    {
			    throw new DeviceNotAvailableException();
		    }

		    if (count > 0)
            {
			    if (Log.IsInfoEnabled)
			    {
				    Log.LogMethodEntry(
                        Calbelia.Collections.ArrayServices.ToString(data, offset, count),
                        timeout);
			    }
			    
                base.HotWrite(data, offset, count, timeout);
				// The request event is raised only after the base write returns without throwing.
				RaiseDataEvent(m_hotRequestNotification, data, offset, count);
		    }
	    }

	    public override void BeginHotWrite(
            byte[] data, 
            int offset, 
            int count, 
            int timeout)
	    {
		    if (Disposed)
		    {
			    throw new DeviceNotAvailableException();
		    }

		    if (count > 0)
            {
			    if (Log.IsInfoEnabled)
			    {
				    Log.LogMethodEntry(
                        Calbelia.Collections.ArrayServices.ToString(data, offset, count),
                        timeout);
			    }

			    base.BeginHotWrite(data, offset, count, timeout);
				// Raised right after the begin call returns, which may be before the write has
				// finished.
				RaiseDataEvent(m_hotRequestNotification, data, offset, count);
		    }
	    }

	    /// <summary>
        /// Write data to a HotStream with default timeout.
        /// </summary>
        public void HotWrite(byte[] data, int offset, int count)
        {
            HotWrite(
                    data,
                    offset,
                    count,
                    IoTimeout);
        }

        public DeviceManager Manager
        {
            get { return m_manager; }
        }

        /// <summary>
        /// Resolves the native parent handle through the manager: null for the invalid handle, and
        /// InvalidDeviceException if the manager does not hold it.
        /// </summary>
        public Device Parent
        {
            get { return m_manager[base.Parent]; }
        }

        public IDictionary Properties
        {
            get 
            {
                // Double-checked lazy creation; the synchronized Hashtable also guards each later
                // read and write.
                IDictionary properties = m_properties;
                if(properties == null)
                {
	                lock (SyncRoot)
	                {
		                if (m_properties == null)
		                {
			                m_properties = Hashtable.Synchronized(new Hashtable());
		                }
		                properties = m_properties;
	                }
                }

                return properties;
            }
        }

		/// <summary>
		/// Synchronized access to the HotStream object.
		/// A HotStream object can be created or disposed.
		/// </summary>
		public HotStream HotStream
		{
			get
			{
				if (m_hotStream == null)
				{
					// The check is repeated inside the lock so that two threads racing here still
					// create one stream.
					lock (SyncRoot)
					{
						if (m_hotStream == null)
						{
							// A disposed device never gets a new stream; this throws instead.
							if (Disposed)
							{
								throw new DeviceNotAvailableException();
							}

							m_hotStream = new HotStream(this);
						}
					}
				}

				return m_hotStream;
			}
		}

		/// <summary>
		/// Synchronized access to the SagaClient object.
		/// A SagaClient object can be created or disposed.
		/// </summary>
		public SagaClient SagaClient
		{
			get
			{
				if (m_sagaClient == null)
				{
					lock (SyncRoot)
					{
						if (m_sagaClient == null)
						{
							if (Disposed)
							{
								throw new DeviceNotAvailableException();
							}

							// Reads HotStream, which may take the SyncRoot lock again; Monitor
							// locks are re-entrant on the same thread.
							m_sagaClient = new SagaClient(HotStream);
						}
					}
				}

				return m_sagaClient;
			}
		}

		public bool IsAtlantaMediaRemote
		{
			// True only for a remote control whose model matches this fixed value.
			get { return (DeviceType == DeviceType.RemoteControl) && ((int)Model == 0x0200004F); }
		}

		public bool IsZootBulge
		{
			// True only for a speaker whose model matches this fixed value.
			get { return (DeviceType == DeviceType.Speaker) && ((int)Model == 0x03000024); }
		}

		/// <summary>
		/// Get the cable information for a device
		/// </summary>
		/// <param name="deviceIndex">The DeviceIndex of the device we want the Virtual Cable from.</param>
		/// <returns>The VirtualCable for the device.</returns>
		public VirtualCable GetVirtualCable(DeviceIndex deviceIndex)
		{
			Log.MethodEntry();
			// One read register round trip; the response register is parsed into the VirtualCable.
			return new VirtualCable(HidppStandardRequest(VirtualCable.CreateReadRegister(deviceIndex)));
		}

		/// <summary>
		/// Get the device bt info from the SDP record
		/// </summary>
		public CurrentDeviceSdpInfo GetCurrentDeviceSdpInfo()
		{
			Log.MethodEntry();
			return new CurrentDeviceSdpInfo(HidppStandardRequest(CurrentDeviceSdpInfo.CreateReadRegister()));
		}

		/// <summary>
		/// Get the FW version
		/// </summary>
		/// <param name="deviceIndex">The DeviceIndex of the device we want the FW version from.</param>
		/// <returns>The firmware version of the device.</returns>
		public Version GetFirmwareVersion(DeviceIndex deviceIndex)
		{
			Log.MethodEntry();

			Version version = null;
			try
			{
				// The first register read supplies major and minor; a second read of the other
				// part supplies build.
				FirmwareVersion fwVersion = new FirmwareVersion(HidppStandardRequest(FirmwareVersion.CreateReadRegister(deviceIndex, FwVersionPart.Major)));
				int major = fwVersion.Major;
				int minor = fwVersion.Minor;
				fwVersion = new FirmwareVersion(HidppStandardRequest(FirmwareVersion.CreateReadRegister(deviceIndex, FwVersionPart.Minor)));
				int build = fwVersion.Build;

				version = new Version(major, minor, build);
			}
			finally
			{
				// Logs null when either read threw, since version is assigned only after both
				// succeed.
				Log.MethodExit(version);
			}

			return version;
		}

		/// <summary>
		/// Whether a secondary or a peer receiver.
		/// </summary>
		public IO.Hidpp.ReceiverMode ReceiverMode
		{
			get
			{
				// Each get costs one read register round trip, and each set one write; nothing is
				// cached.
				return new IO.Hidpp.Registers.ReceiverMode(HidppStandardRequest(IO.Hidpp.Registers.ReceiverMode.CreateReadRegister())).Mode;
			}
			set
			{
				HidppStandardRequest(IO.Hidpp.Registers.ReceiverMode.CreateWriteRegister(value));
			}
		}

		/// <summary>
		/// Update register with current device address
		/// </summary>
		/// <param name="btAddress">Bluetooth (BT) address of the device</param>
		public void SetCurrentDevice(Calbelia.IO.Bluetooth.Address btAddress)
		{
            // With no index given, the Left slot is used.
            SetCurrentDevice(btAddress, DeviceIndex.Left);
		}

        /// <summary>
        /// Update register with current device address
        /// </summary>
        /// <param name="btAddress">Bluetooth (BT) address of the device</param>
        /// <param name="deviceIndex">Id of the device to set as current</param>
		public void SetCurrentDevice(Calbelia.IO.Bluetooth.Address btAddress, DeviceIndex deviceIndex)
		{
			Log.MethodEntry();
            HidppStandardRequest(CurrentDevice.CreateWriteRegister(btAddress, deviceIndex));
		}

		public void Initialize()
		{
			HotNotification += OnHotNotificationInternal;
		}

        public void Connect(ConnectDeviceAction action)
		{
			// These overloads pass Int32.MaxValue as the timeout, and the two-argument one uses
			// NoOptions security.
			Connect(action, ConnectDeviceSecurity.NoOptions, Int32.MaxValue);
		}

		public void Connect(ConnectDeviceAction action, ConnectDeviceSecurity security)
		{
			Connect(action, security, Int32.MaxValue);
		}
		
		/// <summary>
		/// Connection command for the current device
		/// </summary>
		public void Connect(ConnectDeviceAction action, ConnectDeviceSecurity security, int timeout)
		{
			Log.MethodEntry();
			HidppStandardRequest(ConnectDevice.CreateWriteRegister(action, security, timeout));
		}

		public void Unlink(Calbelia.IO.Bluetooth.Address address, DeviceIndex deviceIndex, int delayBeforeReconnection)
		{
			Log.MethodEntry();
			try
			{
				// Selects the device first, because the connect command acts on the current
				// device.
				SetCurrentDevice(address, deviceIndex);
                Connect(ConnectDeviceAction.DisconnectReconnect, ConnectDeviceSecurity.NoOptions, delayBeforeReconnection);
			}
			catch (HidppErrorMessageException ex)
			{
                // A device-unknown HID++ error means the device is not connected, so there is
                // nothing to unlink; any other error is rethrown.
                if (ex.ReasonDeviceUnknown)
                {
                    //That device is not connected, we are done here.
                }
                else
                {
                    throw;
                }
			}
		}

		public void Unpair(Calbelia.IO.Bluetooth.Address address, DeviceIndex deviceIndex)
		{
			// Only indexes from Left to Core inclusive are acted on; any other index returns
			// without sending anything.
			if ((deviceIndex < DeviceIndex.Left) || (deviceIndex > DeviceIndex.Core))
			{
				//The peer device cannot forget itself.
				return;
			}

			SetCurrentDevice(address, deviceIndex);
			try
			{
                // Uses the two-argument Connect, so the timeout is Int32.MaxValue.
                Connect(ConnectDeviceAction.Forget);
			}
			catch (HidppErrorMessageException e)
			{
				if (e.ReasonDeviceUnknown)
				{
					//This is an ugly patch to the fact forget does not always work
                    Connect(ConnectDeviceAction.Disconnect);
                    VirtualCable cable = GetVirtualCable(deviceIndex);
                    if (cable.Address == address)
                    {
                        cable.PlugState = VirtualCablePlugState.Unplug;
                        Register unplug = new Register(cable);
                        // Builds a register from the changed cable, overrides its sub-id with
                        // 0x82, then sends it.
                        unplug.SubId = (SubId)0x82;
                        HidppStandardRequest(unplug);
                    }
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Discovery command for the current device
		/// </summary>
		public void DiscoverDevice(IO.Hidpp.DiscoverDevice action)
		{
            DiscoverDevice(action, Int32.MaxValue);
		}

        /// <summary>
        /// Discovery command for the current device
        /// </summary>
        public void DiscoverDevice(IO.Hidpp.DiscoverDevice action, int timeout)
		{
			Log.MethodEntry();
            HidppStandardRequest(IO.Hidpp.Registers.DiscoverDevice.CreateWriteRegister(action, timeout));
		}

        /// <summary>
        /// Every register command goes through here; OperationCanceledException from the round trip
        /// is turned into DeviceNotAvailableException.
        /// </summary>
        Register HidppStandardRequest(Register register)
        {
            try
            {
                //Some HID++ requests need to be sent to a peer devive, but through its receiver
                //PairingInformation and DeviceFriendlyName are examples.
                //Whenever we send such requests, the device index is set to Receiver (0xFF)
                //Here, we reroute the request to the peer device directly
                if (register.DeviceIndex == DeviceIndex.Receiver)
                {
                    // Parent may throw InvalidDeviceException; if it returns null, the request
                    // falls through to this device.
                    Device parent = Parent;
                    if(parent != null)
                    {
                        return parent.HidppStandardRequestHelper(register);
                    }
                }

                return HidppStandardRequestHelper(register);
            }
            catch (OperationCanceledException ex)
            {
                throw new DeviceNotAvailableException("HID++ standard request canceled", ex);
            }
        }

        /// <summary>
        /// Runs a single register round trip under SyncHidpp, so requests on this device never
        /// interleave.
        /// </summary>
        Register HidppStandardRequestHelper(Register register)
        {
            if (Disposed)
            {
                throw new DeviceNotAvailableException();
            }

            byte[] data = null;
            int length;
            int responseLength;

            lock (SyncHidpp)
            {
                data = null;

                // Subscribers see the full request register before it is sent.
                OnHidppRequestNotification(register);

                try
                {
                    // The payload starts at byte 4 of the register. For a get, the buffer is sized
                    // for the response and prefilled with the request payload. For example, a
                    // request length of 3 and a response length of 16 gives a 16-byte buffer with
                    // the first 3 bytes copied.
                    length = register.RequestPayloadLength;
                    if (register.IsGetRegister)
                    {
                        responseLength = register.ResponsePayloadLength;
                        data = new byte[responseLength];
                        Array.Copy(register, 4, data, 0, Math.Min(length, responseLength));
                        HidppGetRegister(register.Address, data);
                    }
                    else
                    {
                        data = new byte[length];
                        Array.Copy(register, 4, data, 0, length);
                        HidppSetRegister(register.Address, data);
                    }
                }
                catch (DeviceException e)
                {
                    Log.LogWarning(e);
                    // The error message is rebuilt from the address and whatever buffer existed,
                    // so data may still be null if the failure came before allocation.
                    throw new HidppErrorMessageException(ErrorMessage.Recreate(register.Address, data), e);
                }

                // For a get, data now holds the device's reply; for a set, it holds the payload
                // that was sent.
                return Register.RecreateResponse(register, data);
            }
        }

	    void DisposeHotStream()
	    {
		    HotStream hotStream;
		    // The field is swapped to null under the lock, and Dispose runs outside it, so each
		    // stream is disposed once even if two threads tear down together.
		    lock (SyncRoot)
		    {
			    hotStream = m_hotStream;
			    m_hotStream = null;
		    }
		    if (hotStream != null)
		    {
			    hotStream.Dispose();
		    }
	    }

	    void DisposeSagaClient()
	    {
		    SagaClient sagaClient;
		    lock (SyncRoot)
		    {
			    sagaClient = m_sagaClient;
			    m_sagaClient = null;
		    }
		    if (sagaClient != null)
		    {
			    sagaClient.Dispose();
		    }
	    }

	    delegate void RaiseDataEventHandler(DataHandler handler, byte[] data);
		/// <summary>
		/// Hands the subscribers a copy of exactly count bytes from offset, so they neither see the
		/// rest of the caller's buffer nor share it.
		/// </summary>
		void RaiseDataEvent(DataHandler handler, byte[] data, int offset, int count)
		{
			if (handler == null)
			{
				return;
			}

			byte[] copy = new byte[count];
			Array.Copy(data, offset, copy, 0, count);

			RaiseDataEvent(handler, copy);
		}

		void RaiseDataEvent(DataHandler handler, byte[] data)
		{
			try
			{
				Delegate[] invocationList;

			    // handler is a snapshot passed in by value; the lock only guards the read of its
			    // invocation list.
			    lock(SyncRoot)
			    {
				    if (handler == null)
					    return;

				    invocationList = handler.GetInvocationList();
			    }

			    // The catch wraps the whole loop, so if one subscriber throws, the rest of the
			    // list is skipped and the error is logged.
			    foreach (DataHandler target in invocationList)
			    {
				    target(data);
			    }
			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}

		void OnHidppRequestNotification(byte[] data)
		{
            if (Log.IsInfoEnabled)
            {
                Log.MethodEntry(Calbelia.Collections.ArrayServices.ToString(data));
            }
			RaiseDataEvent(m_hidppRequestNotification, data);
		}

		/// <summary>
		/// Added by Initialize and removed by Dispose. It forwards each hot report to the current
		/// stream, if one exists, bypassing RaiseDataEvent.
		/// </summary>
		void OnHotNotificationInternal(byte[] data)
		{
			//"Shortcut" the RaiseEvent mechanism and directly invoke the HotStream
			//m_hotStream definition is not by itself thread-safe but an object 
            //that is immediately referenced into a local variable 
            //as in this code is thread-safe
			try
			{
			    HotStream hotStream = m_hotStream;
			    if (hotStream != null)
			    {
				    // If no stream has been created yet, the report is dropped here.
				    hotStream.HotAdvise(data, 0, data.Length, IoTimeout);
			    }
			}
			catch (OperationCanceledException)
			{
				// Clears a canceled stream so that the next HotStream read creates a fresh one.
				m_hotStream = null;
			}
		}
	}
}
