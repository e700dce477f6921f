/*
 * Adds a Saga client on top of the HOT device. On connect it subscribes to the client's
 * notification, request and response events, and it starts the client only after the connect hooks
 * have run. Outgoing requests and packets are sent under SyncIo, in Normal mode by default, and a
 * canceled operation surfaces as DeviceNotAvailableException. Plain notifications are both raised
 * as SagaDeviceEvent.Notification and handed to the subclass through DispatchSagaNotification.
 */
using System;

using Calbelia.IO;

namespace Calbelia.StreamPoint.IO.Server
{
  [Serializable]
  abstract class KhalSagaDevice : KhalHotDevice, ISagaDevice
  {
    /// <summary>
    /// Called on the notification callback's thread, right after BeginRaiseEvent for the same
    /// packet.
    /// </summary>
    protected abstract void DispatchSagaNotification(SagaPacket packet);

    public KhalSagaDevice(Calbelia.Khal.Proxy.Device khalProxy, IDeviceId id)
    :
      base(khalProxy, id)
    {
    }

    public KhalSagaDevice(IDeviceId id)
    :
      base(id)
    {
    }

    /// <summary>
    /// Read from KhalProxy on every access, so it throws DeviceNotAvailableException when there is
    /// no proxy and follows a replaced proxy.
    /// </summary>
    SagaClient SagaClient
    {
      get
      {
        return KhalProxy.SagaClient;
      }
    }

    protected override bool OnPreConnected()
    {
      try
      {
        if (base.OnPreConnected())
        {
          SagaClient sagaClient = SagaClient;

          sagaClient.Notification += OnSagaNotification;
          sagaClient.RequestNotification += OnSagaRequestNotification;
          sagaClient.ResponseNotification += OnSagaResponseNotification;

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
        // Started after OnPreConnected attached the handlers above. A missing proxy is ignored, as
        // in the base hooks.
        SagaClient.Start();
      }
      catch (Calbelia.IO.DeviceNotAvailableException)
      {
      }
    }

    public void Send(ISagaRequest request)
    {
      Send(request, SagaWriteMode.Normal);
    }

    /// <summary>
    /// The lock orders Saga sends with HOT writes and other device I/O. A cancellation is rethrown
    /// as DeviceNotAvailableException, with the original as the inner exception.
    /// </summary>
    public void Send(ISagaRequest request, SagaWriteMode mode)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString((byte[])request.RequestPacket));

      try
      {
        lock (SyncIo)
        {
          SagaClient.Send(request, mode);
        }
      }
      catch (Calbelia.OperationCanceledException e)
      {
        throw new DeviceNotAvailableException("saga request canceled", e);
      }

      Device.Log.MethodExit();
    }

    public void Send(SagaPacket packet)
    {
      Send(packet, SagaWriteMode.Normal);
    }

    public void Send(SagaPacket packet, SagaWriteMode mode)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString((byte[])packet));

      try
      {
        lock (SyncIo)
        {
          SagaClient.Send(packet, mode);
        }
      }
      catch (Calbelia.OperationCanceledException e)
      {
        throw new DeviceNotAvailableException("saga request canceled", e);
      }

      Device.Log.MethodExit();
    }

    /// <summary>
    /// Unlike Send, Flush does not take SyncIo; a cancellation is reported as the client being
    /// closed.
    /// </summary>
    public void Flush()
    {
      try
      {
        SagaClient.Flush();
      }
      catch (Calbelia.OperationCanceledException e)
      {
        throw new DeviceNotAvailableException("saga client closed", e);
      }
    }

    void OnSagaNotification(object sender, SagaPacket packet)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString((byte[])packet));

      BeginRaiseEvent((int)SagaDeviceEvent.Notification, this, new SagaPacketArgs(packet));

      DispatchSagaNotification(packet);

      Device.Log.MethodExit();
    }

    void OnSagaRequestNotification(object sender, SagaPacket packet)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString((byte[])packet));

      BeginRaiseEvent((int)SagaDeviceEvent.RequestNotification, this, new SagaPacketArgs(packet));

      Device.Log.MethodExit();
    }

    void OnSagaResponseNotification(object sender, SagaPacket packet)
    {
      if (Device.Log.IsInfoEnabled) Device.Log.MethodEntry(Collections.ArrayServices.ToString((byte[])packet));

      BeginRaiseEvent((int)SagaDeviceEvent.ResponseNotification, this, new SagaPacketArgs(packet));

      Device.Log.MethodExit();
    }
  }
}
