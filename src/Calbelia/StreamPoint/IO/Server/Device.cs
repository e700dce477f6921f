/*
 * Holds the shared lifecycle of a server-side device: a connection state (New, Connected,
 * Disconnected), a running flag, a stopped/restarted flag, and identity data such as id, vendor
 * and product ids, name and firmware version. Each transition is raised as an event through a pre
 * callback, which updates the state and returns whether subscribers are notified, and a post
 * callback that runs the subclass's On... hook. Connect and disconnect requests are queued on
 * EventsQueue and applied later, while stop and restart are raised directly. Assigning a non-null
 * device proxy triggers the restart path, and late subscribers get the current state replayed on
 * SubscriptionQueue.
 */
namespace Calbelia.StreamPoint.IO.Server
{
  using System;
  using System.Collections;

  using Calbelia.Diagnostics.Log;
  using Calbelia.Runtime.Remoting;

  using Calbelia.Khal.Proxy;
  using Calbelia.IO.Usb;


  /// <summary>
  /// Serializable, but the state, the properties table and the proxy are excluded, so a
  /// deserialized instance has no proxy until one is assigned.
  /// </summary>
  [Serializable]
  internal abstract class Device : EventSender, IDevice
  {
    /// <summary>
    /// Shared by all devices; the subclasses log through Device.Log.
    /// </summary>
    [NonSerialized]
    protected static Log Log = new Log();

    /// <summary>
    /// Subclasses report a stop through this; the Khal subclasses route it to HandleStopEvent.
    /// </summary>
    internal abstract void NotifyStopped();

    enum State
    {
      New,
      Connected,
      Disconnected
    }

    public Device(IDeviceId id)
    {
      m_id = id;
    }

    public Device(IDisposable deviceProxy, IDeviceId id)
    {
      m_deviceProxy = deviceProxy;
      m_id = id;
    }

    /// <summary>
    /// SyncRoot and SyncIo both return this instance, so a lock on either one blocks the other, and
    /// Properties creation shares one monitor with the subclasses' device I/O.
    /// </summary>
    public object SyncRoot
    {
      get
      {
        return this;
      }
    }

    protected object SyncIo
    {
      get
      {
        return this;
      }
    }

    public override string ToString()
    {
      Version version = FirmwareVersion;

      // new Version() has Major and Minor 0 and Build and Revision -1, so a device whose firmware
      // version was never updated prints as "id - name" with no version part.
      if (version.Major <= 0 && version.Minor <= 0 && version.Build <= 0 && version.Revision <= 0)
      {
        return String.Format("{0} - {1}", Id, FriendlyName);
      }

      return String.Format("{0} - {1} - Version {2}", Id, FriendlyName, version);
    }

    /// <summary>
    /// Negative ids go to the base formatter. Any other id is mapped to the first enum in the chain
    /// whose Count exceeds it, so the chain relies on each Count being higher than the one tested
    /// before it. An id at or past AtlantaMediaRemoteEvent.Count throws.
    /// </summary>
    protected override string DoFormatEvent(int eventId)
    {
      if (eventId < 0)
      {
        return FormatEvent(eventId);
      }
      else if (eventId < (int)DeviceEvent.Count)
      {
        return ((DeviceEvent)eventId).ToString();
      }
      else if (eventId < (int)AudioOutputEvent.Count)
      {
        return ((AudioOutputEvent)eventId).ToString();
      }
      else if (eventId < (int)BluetoothEvent.Count)
      {
        return ((BluetoothEvent)eventId).ToString();
      }
      else if (eventId < (int)HidppDeviceEvent.Count)
      {
        return ((HidppDeviceEvent)eventId).ToString();
      }
      else if (eventId < (int)HotDeviceEvent.Count)
      {
        return ((HotDeviceEvent)eventId).ToString();
      }
      else if (eventId < (int)SagaDeviceEvent.Count)
      {
        return ((SagaDeviceEvent)eventId).ToString();
      }
      else if (eventId < (int)AtlantaMediaRemoteEvent.Count)
      {
        return ((AtlantaMediaRemoteEvent)eventId).ToString();
      }

      throw new ArgumentOutOfRangeException("eventId", eventId, "Unknown event id");
    }

    /// <summary>
    /// After registering the handler, this replays the event at once on SubscriptionQueue if the
    /// device is already in the matching state, so a late subscriber still learns that the device
    /// is connected, running, stopped and so on. Ids outside these five DeviceEvent values are only
    /// registered. A DeviceNotAvailableException raised during the replay is swallowed and the
    /// subscription stays in place.
    /// </summary>
    public override void SubscribeEvent(int id, Calbelia.Delegates.RemoteEvent handler)
    {
      base.SubscribeEvent(id, handler);

      try
      {
        switch ((DeviceEvent)id)
        {
        case DeviceEvent.Connected :
          if (IsConnected)
          {
            Invoke(SubscriptionQueue, handler, id, this);
          }
          break;
        case DeviceEvent.Disconnected :
          if (IsDisconnected)
          {
            Invoke(SubscriptionQueue, handler, id, this);
          }
          break;
        case DeviceEvent.Running :
          if (m_running == 1)
          {
            Invoke(SubscriptionQueue, handler, id, this);
          }
          break;
        case DeviceEvent.Stopped :
          if (m_stopped == 1)
          {
            Invoke(SubscriptionQueue, handler, id, this, new DeviceStoppedArgs(IsConnected, IsRunning));
          }
          break;
        case DeviceEvent.Restarted :
          // m_stopped is 0 only after a stop followed by a restart; its initial -1 means a new
          // device reports neither Stopped nor Restarted.
          if (m_stopped == 0)
          {
            Invoke(SubscriptionQueue, handler, id, this, new DeviceRestartedArgs(IsConnected, IsRunning));
          }
          break;
        }
      }
      catch (Calbelia.IO.DeviceNotAvailableException)
      {
      }
    }

    public IDeviceEngine Engine
    {
      get
      {
        return IO.Server.Engine.Instance;
      }
    }

    public IDeviceManager Manager
    {
      get
      {
        return Engine.DeviceManager;
      }
    }

    public IDeviceId Id
    {
      get
      {
        return m_id;
      }
    }

    public virtual int VendorId
    {
      get
      {
        return m_vendorId;
      }
    }

    public int ProductId
    {
      get
      {
        return m_productId;
      }
    }
    
    public VidPid VidPid
    {
      get
      {
        return new VidPid(m_vendorId, m_productId);
      }
    }
    
    public string FriendlyName
    {
      get
      {
        return m_friendlyName;
      }
    }

    public Version FirmwareVersion
    {
      get
      {
        return m_firmwareVersion;
      }
    }

    public bool IsConnected
    {
      get
      {
        return m_state == State.Connected;
      }
    }

    public bool IsDisconnected
    {
      get
      {
        return m_state == State.Disconnected;
      }
    }
    
    public bool IsRunning
    {
      get
      {
        return m_running == 1;
      }
    }

    public bool IsStopped
    {
      get
      {
        return m_stopped == 1;
      }
    }

    public bool IsRestarted
    {
      get
      {
        return m_stopped == 0;
      }
    }

    /// <summary>
    /// Creates the synchronized Hashtable lazily with a double check. The unlocked read skips the
    /// lock once the table exists, and the second test under SyncRoot keeps two first callers from
    /// creating separate tables.
    /// </summary>
    public IDictionary Properties
    {
      get
      {
        IDictionary properties = m_properties;

        if (properties == null)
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

    public object ClientLayer
    {
      get
      {
        return Properties["ClientLayer"];
      }

      set
      {
        Properties["ClientLayer"] = value;
      }
    }

    /// <summary>
    /// Raised asynchronously; PreRunning turns a second call into a no-op while the device is
    /// already running.
    /// </summary>
    public void Run()
    {
      BeginRaiseEvent(EventsQueue, (int)DeviceEvent.Running, this, PreRunning, PostRunning); 
    }

    /// <summary>
    /// The getter throws DeviceNotAvailableException while no proxy is set, for example after a
    /// disconnect. In the setter, a non-null value starts the restart path, which notifies only if
    /// the device was stopped; null just drops the proxy.
    /// </summary>
    internal virtual IDisposable DeviceProxy
    {
      get
      {
        IDisposable deviceProxy = m_deviceProxy;

        if (deviceProxy == null)
        {
          throw new Calbelia.IO.DeviceNotAvailableException();
        }

        return deviceProxy;
      }

      set
      {
        m_deviceProxy = value;

        if (value != null)
        {
          HandleRestartEvent();
        }
      }
    }

    protected virtual bool OnPreConnected()
    {
      return true;
    }

    protected virtual void OnPostConnected()
    {
    }

    protected virtual bool OnPreDisconnected()
    {
      return true;
    }

    protected virtual void OnPostDisconnected()
    {
    }

    protected virtual bool OnPreRunning()
    {
      return true;
    }
    
    protected virtual void OnPostRunning()
    {
    }

    protected virtual bool OnPreStopped()
    {
      return true;
    }
    
    protected virtual void OnPostStopped()
    {
    }

    /// <summary>
    /// On a restart the connect hook is rerun when the device is connected, so subclasses attach to
    /// the newly assigned proxy. Its result is ignored and the restart always proceeds.
    /// </summary>
    protected virtual bool OnPreRestarted()
    {
      if (IsConnected)
      {
        OnPreConnected();
      }

      return true;
    }
    
    protected virtual void OnPostRestarted()
    {
      if (IsConnected)
      {
        OnPostConnected();
      }
    }

    /// <summary>
    /// Connect and disconnect are queued on EventsQueue, and m_state is checked when the queued
    /// item runs, not at the time of this call.
    /// </summary>
    internal void HandleConnectEvent()
    {
      Log.LogMethodEntryId(this);

      EventsQueue.Start(new Calbelia.Threading.WorkActivationItem(this.DoHandleConnectEvent));
    }

    internal void HandleDisconnectEvent()
    {
      Log.LogMethodEntryId(this);

      EventsQueue.Start(new Calbelia.Threading.WorkActivationItem(this.DoHandleDisconnectEvent));
    }

    internal void HandleStopEvent()
    {
      Log.LogMethodEntryId(this);

      RaiseEvent(EventsQueue, (int)DeviceEvent.Stopped, this, PreStopped, PostStopped);
    }

    internal void HandleRestartEvent()
    {
      Log.LogMethodEntryId(this);

      RaiseEvent(EventsQueue, (int)DeviceEvent.Restarted, this, PreRestarted, PostRestarted);
    }

    void DoHandleConnectEvent()
    {
      switch (m_state)
      {
      case State.New :
      case State.Disconnected :
        // A device can be re-connected after HandleDisconnectEvent called
        // but before DoHandleDisconnectEvent.
        GotoConnected();
        break;
      case State.Connected :
        // Very rare event, it has been observed once on a Bluetooth->Unifying device (j915)
        // Worked around with the above State.Disconnected: GotoConnected();
        break;
      }
    }

    /// <summary>
    /// Only a connected device moves to Disconnected; a disconnect for a New or already
    /// Disconnected device is dropped.
    /// </summary>
    void DoHandleDisconnectEvent()
    {
      switch (m_state)
      {
      case State.Connected :
        GotoDisconnected();
        break;
      }
    }

    void GotoConnected()
    {
      Log.LogMethodEntryId(this);

      RaiseEvent((int)DeviceEvent.Connected, this, PreConnected, PostConnected);
    }

    void GotoDisconnected()
    {
      Log.LogMethodEntryId(this);

      RaiseEvent((int)DeviceEvent.Disconnected, this, PreDisconnected, PostDisconnected);
    }

    protected void UpdateFriendlyName(string name)
    {
      m_friendlyName = name;
    }

    protected void UpdateFirmwareVersion(Version version)
    {
      m_firmwareVersion = version;
    }

    protected void UpdateProductId(int vendorId, int productId)
    {
      m_vendorId = vendorId;
      m_productId = productId;
    }

    protected void CheckDevice()
    {
      if (m_deviceProxy == null)
      {
        throw new Calbelia.IO.DeviceNotAvailableException();
      }
    }

    /// <summary>
    /// The stopped flag is set before the hook runs, so a repeated stop returns false at once. The
    /// event args are built only when there are subscribers (Targets &gt; 0).
    /// </summary>
    bool PreStopped(IRemoteInvokeContext context)
    {
      if (m_stopped == 1)
        return false; // do not notify multiple stopped event.

      m_stopped = 1;

      bool notify = OnPreStopped();

      if (context.Targets > 0)
      {
        context.Args = new DeviceStoppedArgs(IsConnected, IsRunning);
      }

      return notify;
    }

    /// <summary>
    /// The subclass hook is skipped when the context reports the event as denied; PostRestarted
    /// follows the same rule.
    /// </summary>
    void PostStopped(IRemoteInvokeContext context)
    {
      if (context.EventDenied)
        return;

      OnPostStopped();
    }

    /// <summary>
    /// This proceeds only from the stopped state (1). A restart on a new device (-1) or a repeated
    /// restart (0) returns false and nothing is notified; for example, assigning a proxy to a fresh
    /// device leaves m_stopped at -1.
    /// </summary>
    bool PreRestarted(IRemoteInvokeContext context)
    {
      if (m_stopped != 1)
        return false;

      m_stopped = 0;

      bool notify = OnPreRestarted();

      if (context.Targets > 0)
      {
        context.Args = new DeviceRestartedArgs(IsConnected, IsRunning);
      }

      return notify;
    }

    void PostRestarted(IRemoteInvokeContext context)
    {
      if (context.EventDenied)
        return;

      OnPostRestarted();
    }

    /// <summary>
    /// A false hook result marks the device Disconnected and drops the proxy instead of connecting.
    /// This includes a subclass hook that caught a device error.
    /// </summary>
    bool PreConnected(IRemoteInvokeContext context)
    {
      Log.LogMethodEntryId(this);

      bool connected = OnPreConnected();

      if (connected)
      {
        m_state = State.Connected;
      }
      else
      {
        m_state = State.Disconnected;
        DeviceProxy = null;
      }

      Log.LogMethodExitId(this, connected);

      return connected;
    }

    void PostConnected(IRemoteInvokeContext context)
    {
      Log.LogMethodEntryId(this);

      OnPostConnected();

      Log.LogMethodExitId(this);
    }

    /// <summary>
    /// State, running flag and proxy are cleared before the hook runs, so subclass hooks already
    /// see a disconnected device and DeviceProxy throws. The hook's result only decides whether
    /// subscribers are notified.
    /// </summary>
    bool PreDisconnected(IRemoteInvokeContext context)
    {
      Log.LogMethodEntryId(this);

      m_state = State.Disconnected;
      m_running = 0;
      DeviceProxy = null;

      return OnPreDisconnected();
    }

    void PostDisconnected(IRemoteInvokeContext context)
    {
      Log.MethodEntryId(this);

      OnPostDisconnected();
    }

    /// <summary>
    /// m_running is set from the hook, so a false result leaves the device not running and a later
    /// Run can try again.
    /// </summary>
    bool PreRunning(IRemoteInvokeContext context)
    {
      if (m_running == 1)
        return false;

      Log.LogMethodEntryId(this);

      bool running = OnPreRunning();

      m_running = running ? 1 : 0;

      Log.LogMethodExitId(this, running);

      return running;
    }

    void PostRunning(IRemoteInvokeContext context)
    {
      Log.LogMethodEntryId(this);

      OnPostRunning();

      Log.LogMethodExitId(this);
    }

    /// <summary>
    /// Not serialized; after deserialization it holds the enum default, New.
    /// </summary>
    [NonSerialized]
    State m_state = State.New;

    IDeviceId m_id;
    /// <summary>
    /// -1 until the first stop, 1 while stopped, 0 after a restart.
    /// </summary>
    int m_stopped = -1;
    int m_running = 0;
    string m_friendlyName;
    Version m_firmwareVersion = new Version();
    int m_vendorId = 0;
    int m_productId = 0;
    [NonSerialized]
    IDictionary m_properties;
    [NonSerialized]
    IDisposable m_deviceProxy;
  }
}
