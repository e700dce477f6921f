namespace Calbelia.StreamPoint.IO
{
    using Calbelia.Runtime.Remoting;

    /// <summary>
    /// A device that plays the PC's audio, through its mixer.
    /// </summary>
    public interface IAudioOutput : IDevice, IMixable, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// The PC's own audio device.
    /// </summary>
    public interface ILocalAudioDevice : IAudioOutput, IDevice, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// The media remote that navigates the music.
    /// </summary>
    public interface INavigator : IAtlantaMediaRemote, IBluetoothSlave, IDevice, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// The receiver the media remote is reached through.
    /// </summary>
    public interface INavigatorDongle : IDongle, IBluetoothMaster, IDevice, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// A music receiver the PC's audio is streamed to.
    /// </summary>
    public interface IGateway : IBluetoothSlave, IAudioOutput, IDevice, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// The music transmitter dongle that streams to the receivers.
    /// </summary>
    public interface IGatewayDongle : IDongle, IBluetoothMaster, IMixable, IDevice, IEventSender, IRemoteObject
    {
    }

    /// <summary>
    /// A receiver or transmitter dongle plugged in the PC.
    /// </summary>
    public interface IDongle : IDevice, IEventSender, IRemoteObject
    {
    }
}
