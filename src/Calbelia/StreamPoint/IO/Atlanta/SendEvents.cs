namespace Calbelia.StreamPoint.IO.Atlanta
{
    using System;

    /// <summary>
    /// Ids of the remote's events that a client receives through its EventReceiver.
    /// </summary>
    public enum EventId
    {
        /// <summary>
        /// An event the remote sends on its own (a key press, a menu item selected); the
        /// EventReceivedArgs packet holds the SendEventToken and its parameters.
        /// </summary>
        SendEvent = AtlantaMediaRemoteEvent.EventReceived
    }

    /// <summary>
    /// The first byte of a device event packet.
    /// </summary>
    [Serializable]
    public enum DeviceCommandSet : byte
    {
        /// <summary>
        /// A key of the remote was pressed; the second byte is its KeyCodes value.
        /// </summary>
        SendEvent = SendEventToken.KeyPressed
    }

    /// <summary>
    /// Codes of the remote's keys, as sent after DeviceCommandSet.SendEvent.
    /// </summary>
    [Serializable]
    public enum KeyCodes : byte
    {
        /// <summary>
        /// The scroll wheel pressed (OK).
        /// </summary>
        RemoteKeyOk = 0x01
    }
}
