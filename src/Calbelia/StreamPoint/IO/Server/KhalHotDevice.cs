/*
 * Adds a HOT data stream on top of the Khal device. On connect it subscribes to the proxy's two
 * HOT notifications, and once connected it applies the stored auto-flush delay to the proxy's
 * stream. Incoming HOT data is raised asynchronously as HotDeviceEvent values, and writes go to
 * the proxy under SyncIo.
 */
using System;

using Calbelia.IO;
using Calbelia.Runtime.Remoting;

using Calbelia.Khal.Proxy;

namespace Calbelia.StreamPoint.IO.Server
{
  [Serializable]
  abstract class KhalHotDevice : KhalDevice, IHotDevice
  {
    /// <summary>
    /// Starts at -1. It is kept here so it survives reconnects and is reapplied in OnPostConnected.
    /// </summary>
    long m_autoFlushDelay = -1;

    public KhalHotDevice(Calbelia.Khal.Proxy.Device khalProxy, IDeviceId id)
    :
      base(khalProxy, id)
    {
      Init();
    }

    public KhalHotDevice(IDeviceId id)
    :
      base(id)
    {
      Init();
    }

    protected override bool OnPreConnected()
    {
      try
      {
        if (base.OnPreConnected())
        {
          Calbelia.Khal.Proxy.Device proxy = KhalProxy;

          proxy.HotNotification += OnHotNotification;
          proxy.HotRequestNotification += OnHotRequestNotification;

          return true;
        }
      }
      catch (Calbelia.IO.DeviceNotAvailableException)
      {
      }

      return false;
    }

    protected override void OnPostConnected()
    {
      base.OnPostConnected();

      try
      {
        // A missing proxy is ignored, so a failed delay update does not abort the rest of the
        // connect sequence.
        KhalProxy.HotStream.AutoFlushDelay = m_autoFlushDelay;
      }
      catch (Calbelia.IO.DeviceNotAvailableException)
      {
      }
    }

    long IHotDevice.AutoFlushDelay
    {
      get
      {
        return m_autoFlushDelay;
      }

      // The value is always stored. It is pushed to the stream only while connected; otherwise the
      // next connect applies it.
      set
      {
        m_autoFlushDelay = value;

        if (IsConnected)
        {
          try
          {
            HotStream.AutoFlushDelay = value;
          }
          catch (Calbelia.IO.DeviceNotAvailableException)
          {
          }
        }
      }
    }

    void IHotDevice.Write(byte[] data, int offset, int count)
    {
      lock (SyncIo)
      {
        KhalProxy.HotWrite(data, offset, count);
      }
    }

    /// <summary>
    /// Both constructors call this to register the virtual OnHotNotification(object, EventArgs)
    /// with this device's EventReceiver under HotDeviceEvent.RequestNotification.
    /// </summary>
    void Init()
    {
      EventReceiver.Get(this).AddEvent((int)HotDeviceEvent.RequestNotification, new EventHandler(OnHotNotification));
    }

    HotStream HotStream
    {
      get
      {
        return KhalProxy.HotStream;
      }
    }

    void OnHotNotification(byte[] data)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString(data));
      
      BeginRaiseEvent((int)HotDeviceEvent.RequestNotification, this, new DataArgs(data));

      Device.Log.MethodExit();
    }

    /// <summary>
    /// The proxy's HotRequestNotification is raised as HotDeviceEvent.ResponseNotification.
    /// </summary>
    void OnHotRequestNotification(byte[] data)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString(data));

      BeginRaiseEvent((int)HotDeviceEvent.ResponseNotification, this, new DataArgs(data));

      Device.Log.MethodExit();
    }

    protected virtual void OnHotNotification(object sender, EventArgs args)
    {
    }
  }
}
