/*
 * Ties the Device lifecycle to a Khal proxy. When the device connects, or is restarted with a new
 * proxy, it subscribes to the proxy's three HID++ notification streams and reads the proxy's name
 * and firmware version. Each incoming byte array is wrapped in a HID++ report and raised
 * asynchronously as the matching HidppDeviceEvent. Stops reported through NotifyStopped go to
 * HandleStopEvent.
 */
using System;

using Calbelia.Diagnostics.Log;
using Calbelia.Runtime.Remoting;

using Calbelia.IO.Hidpp;
using HidReport = Calbelia.IO.Hidpp.Report;
using Calbelia.IO;

using Calbelia.Khal.Proxy;
using Calbelia.Khal.Wrapper;

namespace Calbelia.StreamPoint.IO.Server
{
  [Serializable]
  abstract class KhalDevice : Device, IHidppDevice
  {
    public KhalDevice(Calbelia.Khal.Proxy.Device khalProxy, IDeviceId id)
    :
      base(khalProxy, id)
    {
    }

    public KhalDevice(IDeviceId id)
    :
      base(id)
    {
    }

    internal abstract DeviceIndex DeviceIndex { get; }
    
    internal override void NotifyStopped()
    {
      HandleStopEvent();
    }

    /// <summary>
    /// A DeviceNotAvailableException or a TimeoutException (which is logged) yields false.
    /// Device.PreConnected then marks the device Disconnected and drops its proxy.
    /// </summary>
    protected override bool OnPreConnected()
    {
      try
      {
        if (base.OnPreConnected())
        {
          Calbelia.Khal.Proxy.Device proxy = KhalProxy;

          proxy.HidppNotification += OnHidppNotification;
          proxy.HidppResponseNotification += OnHidppResponseNotification;
          proxy.HidppRequestNotification += OnHidppRequestNotification;

          UpdateFriendlyName(proxy.Name);

          // The firmware query is device I/O, so it takes SyncIo like the HOT writes and Saga
          // sends in the subclasses.
          lock (SyncIo)
          {
            UpdateFirmwareVersion(proxy.GetFirmwareVersion(DeviceIndex));
          }

          return true;
        }
      }
      catch (Calbelia.IO.DeviceNotAvailableException)
      {
      }
      catch (Calbelia.TimeoutException e)
      {
        Device.Log.LogWarning(e);
      }

      return false;
    }

    /// <summary>
    /// Casts DeviceProxy, so it throws DeviceNotAvailableException when no proxy is set.
    /// </summary>
    internal Calbelia.Khal.Proxy.Device KhalProxy
    {
      get
      {
        return (Calbelia.Khal.Proxy.Device)DeviceProxy;
      }
    }

    protected void UpdateFriendlyName()
    {
      UpdateFriendlyName(KhalProxy.Name);
    }

    void OnHidppNotification(byte[] data)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString(data));

      HidReport report = new HidReport(data);

      // An invalid report is logged but still raised to subscribers.
      if (!report.IsValid)
      {
        Device.Log.Error("HID++ report format not valid: {0}", report);
      }

      BeginRaiseEvent((int)HidppDeviceEvent.Notification, this, new ReportArgs(report));

      Device.Log.MethodExit();
    }

    void OnHidppResponseNotification(byte[] data)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString(data));

      HidReport report = new HidReport(data);

      if (!report.IsValid)
      {
        Device.Log.Error("HID++ report format not valid: {0}", report);
      }

      BeginRaiseEvent((int)HidppDeviceEvent.ResponseNotification, this, new ReportArgs(report));

      Device.Log.MethodExit();
    }

    void OnHidppRequestNotification(byte[] data)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString(data));

      HidReport report = new HidReport(data);

      if (!report.IsValid)
      {
        Device.Log.Error("HID++ report format not valid: {0}", report);
      }

      BeginRaiseEvent((int)HidppDeviceEvent.RequestNotification, this, new ReportArgs(report));

      Device.Log.MethodExit();
    }
  }
}
