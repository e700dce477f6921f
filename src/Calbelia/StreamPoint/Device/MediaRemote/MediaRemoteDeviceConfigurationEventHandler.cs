/*
 * Delegate signature for handlers that receive the sender and a
 * MediaRemoteDeviceConfigurationEventArgs.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote
{
    public delegate void MediaRemoteDeviceConfigurationEventHandler(object sender, MediaRemoteDeviceConfigurationEventArgs e);

}
