/*
 * Tracks proxy Device objects by native handle as the wrapper reports arrivals and removals.
 * Arrival, removal and stop handling runs as items on an ActivationQueue, so handlers are called
 * off the native callback thread and in order. The m_devices table is guarded by its own lock, and
 * events are raised outside that lock. If a Control is given, events are marshalled to its thread
 * with Invoke. Stop waits for the queue to drain, pumping messages if it runs on that control's
 * thread.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Calbelia.Collections;
using static Calbelia.Delegates;
using Calbelia.Diagnostics;
using Calbelia.IO;
using Calbelia.IO.Hidpp.Reports;
using Calbelia.Threading;

namespace Calbelia.Khal.Proxy
{
	public delegate void DeviceHandler(Device device);
	public delegate void RegisterHandler(IO.Hidpp.RegisterAddress address, byte[] data);
    public delegate void SessionEventHandler(SessionEvent sessionEvent);

    public class DeviceManager : Khal.Wrapper.DeviceManager
    {
        static readonly IntPtr InvalidDuid = Calbelia.IO.HidMessageReceiver.InvalidDuid;

        static Diagnostics.Log.Log Log = new Diagnostics.Log.Log();

		/// <summary>
		/// Keyed by native handle (IntPtr), with Device values; SyncDevices locks it.
		/// </summary>
		Hashtable m_devices = new Hashtable();
        CompoundFilter m_deviceFilter;
		ActivationQueue m_queue;
		Control m_control;

		object SyncDevices
		{
			get { return m_devices; }
		}

		public event DeviceHandler DeviceStopped;
		public event DeviceHandler DeviceArrival;
		public event DeviceHandler DeviceRemoval;
        public event SessionEventHandler SessionEvent; 

        /// <summary>
        /// Instantiate DeviceManager.
        /// </summary>
        public DeviceManager() : this(null, null)
		{
		}

        /// <summary>
        /// Instantiate DeviceManager.
        /// </summary>
        /// <param name="control">Control used to raise the events on its thread.</param>
        public DeviceManager(Control control) : this(null, control)
		{
		}

        /// <summary>
        /// Instantiate DeviceManager.
        /// </summary>
        /// <param name="queue">If queue is null, a new ActivationQueue is created.</param>
        public DeviceManager(ActivationQueue queue) : this(queue, null)
		{
		}
		
		/// <summary>
        /// Instantiate DeviceManager.
        /// </summary>
        /// <param name="queue">If queue is null, a new ActivationQueue is created.</param>
        /// <param name="control">Control used to raise the events on its thread.</param>
		public DeviceManager(ActivationQueue queue, Control control)
		{
			// A shared queue can be passed in; otherwise the manager owns a new one.
			m_queue = queue ?? new ActivationQueue();
            m_control = control;
		}

	    protected override void Dispose(bool disposing)
	    {
		    if (disposing)
		    {
			    lock (SyncDevices)
			    {
				    // Disposes devices directly, with no DeviceStopped or DeviceRemoval events,
				    // unlike Stop.
				    foreach (IDisposable device in m_devices.Values)
				    {
					    if (device != null)
					    {
						    device.Dispose();
					    }
				    }
				    m_devices.Clear();
			    }
		    }

		    base.Dispose(disposing);
	    }

		/// <summary>
		/// Stop detecting devices.
		/// </summary>
		/// <param name="devicesOnly">If true, events from device detection will be unregistered. 
		/// If false, all the wrapper events will be unregistered.</param>
		public override void Stop(bool devicesOnly)
		{
			try
			{
				Log.LogMethodEntry();

                UnregisterEvents(devicesOnly);

				lock (SyncDevices)
				{
					foreach (Device device in m_devices.Values)
					{
						// Each device gets a queued stop item that raises DeviceStopped and then
						// disposes it. The table is cleared at once, so lookups fail from here on.
						m_queue.BeginStart(new ObjectActivationItem(HandleDeviceStop, device));
					}
					m_devices.Clear();
				}

                Log.LogInfo("Waiting...");
				if (m_control != null && m_control.IsHandleCreated && !m_control.InvokeRequired)
				{
					// On the control's thread the wait runs on another thread while messages are
					// pumped here, so queued events marshalled to this thread can still run.
					using (System.Threading.ManualResetEvent emptied = new System.Threading.ManualResetEvent(false))
					{
						System.Threading.ThreadPool.QueueUserWorkItem(delegate
						{
							try
							{
								m_queue.WaitEmpty();
							}
							finally
							{
								emptied.Set();
							}
						});
						// Polls the drain every 10 ms while pumping messages. Queued handlers that
						// call m_control.Invoke need this thread to process them, or the wait
						// would never end.
						while (!emptied.WaitOne(10))
						{
							Application.DoEvents();
						}
					}
				}
				else
				{
					m_queue.WaitEmpty();
				}
				// Called only after every queued arrival, removal and stop item has run.
				base.Stop(devicesOnly);
			}
			finally
			{
				Log.LogMethodExit();
			}
		}

		public override void OnDeviceArrival(IntPtr duid)
		{
			Log.LogMethodEntry(duid);
			m_queue.BeginStart(new ObjectActivationItem(HandleDeviceArrival, duid));
		}

        public override void OnDeviceRemoval(IntPtr duid)
		{
			Log.LogMethodEntry(duid);
			m_queue.BeginStart(new ObjectActivationItem(HandleDeviceRemoval, duid));
		}

		public override void OnSessionEvent(SessionEvent sessionEvent) 
        {
            Log.LogMethodEntry(sessionEvent);
            try
            {
                RaiseEvent(SessionEvent, sessionEvent);
            }
            finally
            {
                Log.LogMethodExitId(sessionEvent);
            }
        }


		/// <summary>
		/// Gets the device with the specified duid.
		/// </summary>
		/// <param name="duid"></param>
		public Device this[IntPtr duid]
		{
			get 
			{
				// Returns null for the invalid handle; Device.Parent relies on this for devices
				// without a parent.
				if (duid == InvalidDuid)
				{
					return null;
				}

				lock(SyncDevices)
				{
					if (m_devices.Contains(duid))
					{
						Device device = m_devices[duid] as Device;
						if (device != null)
						{
							return device;
						}
					}
				}

				// Reached when the handle is unknown or its value is not a Device.
				throw new InvalidDeviceException();
			}
		}

        /// <summary>
        /// Created lazily on first read. Until then CreateDevice applies no filter, so every device
        /// is kept.
        /// </summary>
        public CompoundFilter DeviceFilter
        {
            get
            {
                if(m_deviceFilter == null)
                {
                    m_deviceFilter = new CompoundFilter();
                }

                return m_deviceFilter;
            }
        }

		//				OBJECT ACTIVATION QUEUE METHODS
		void HandleDeviceArrival(object duidObject)
		{
			IntPtr duid = (IntPtr)duidObject;
			Log.LogMethodEntry(duid);
			try
			{
				Device device = null;

				lock (SyncDevices)
				{
					// A duplicate arrival for a handle already held is ignored and raises no
					// event.
					if (!m_devices.ContainsKey(duid))
					{
						device = CreateDevice(duid);
						if (device != null)
						{
							m_devices[duid] = device;
						}
					}
				}

				if (device != null)
				{
					// Raised outside the table lock, so handlers can use the indexer without
					// deadlock.
					RaiseEvent(DeviceArrival, device);
				}
			}
			catch (Exception ex)
			{
				// Errors from creation or from DeviceArrival handlers are logged so that the queue
				// keeps running.
				Log.Error(ex);
			}
		}

		void HandleDeviceRemoval(object duidObject)
		{
			IntPtr duid = (IntPtr)duidObject;
			Log.LogMethodEntry(duid);
			try
			{
				Device device = null;

				lock (SyncDevices)
				{
					if (m_devices.ContainsKey(duid))
					{
						device = m_devices[duid] as Device;
						if (device != null)
						{
							// Removed before the event, so handlers can no longer find the device
							// through the indexer.
							m_devices.Remove(duid);
						}
					}
				}

				if (device != null)
				{
					try
					{
						RaiseEvent(DeviceRemoval, device);
					}
					finally
					{
						// Disposed even if a DeviceRemoval handler throws.
						device.Dispose();
					}
				}

			}
			catch (Exception ex)
			{
				Log.Error(ex);
			}
		}

		void HandleDeviceStop(object deviceObject)
		{
			Device device = deviceObject as Device;
			if (device != null)
			{
				try
				{
					RaiseEvent(DeviceStopped, device);
				}
				finally
				{
					device.Dispose();
				}
			}
		}

		//					PRIVATE METHODS
		Device CreateDevice(IntPtr duid)
		{
            try
            {
                Device device = new Device(this, duid);
                // A match on the filter means the device is excluded: it is disposed and not
                // stored.
                if (m_deviceFilter != null && m_deviceFilter.Filter(device))
                {
                    device.Dispose();
                    return null;
                }

                // Hooks the hot stream forwarder only for devices that are kept.
                device.Initialize();

                return device;
            }
            catch (DeviceNotAvailableException ex)
            {
                // A device that vanishes during creation is logged and skipped; null tells the
                // caller to store nothing.
                Log.Warning(ex);
                return null;
            }
		}

		void RaiseEvent(DeviceHandler handler, Device device)
		{
			if (handler == null)
			{
				return;
			}
			
			if (m_control != null && m_control.InvokeRequired)
			{
				// Invoke blocks the queue thread until the control's thread has run the handler.
				m_control.Invoke(handler, new object[] { device });
				return;
			}

			handler(device);
		}

        void RaiseEvent(SessionEventHandler handler, SessionEvent sessionEvent)
		{
			if (handler == null)
			{
				return;
			}
			
			// Same marshalling as the device overload; OnSessionEvent calls this directly, not
			// through the queue.
			if (m_control != null && m_control.InvokeRequired)
			{
				m_control.Invoke(handler, new object[] { sessionEvent });
				return;
			}

			handler(sessionEvent);
		}

	}
}
