namespace Calbelia.StreamPoint.IO
{
    using Calbelia.Runtime.Remoting;

    /// <summary>
    /// Identifies a device across processes (BluetoothDeviceId, StringDeviceId).
    /// </summary>
    public interface IDeviceId
    {
    }

    /// <summary>
    /// A device reached through HID++ reports (the Hot and Saga devices build on it).
    /// </summary>
    public interface IHidppDevice : IDevice, IEventSender, IRemoteObject
    {
    }
}
