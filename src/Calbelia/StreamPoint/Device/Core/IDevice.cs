namespace Calbelia.StreamPoint.Device.Core
{
    /// <summary>
    /// Contract every controlled device implements, exposing its name and a power-off request.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Name of the device
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Request power off
        /// </summary>
        void RequestPowerOff();

        /// <summary>
        /// Settings of the device
        /// </summary>
        DeviceConfiguration Configuration { get; }

        /// <summary>
        /// Raised when the device has been left unused, is about to power off, has powered on
        /// </summary>
        event System.EventHandler Idle;
        event System.EventHandler PoweringOff;
        event System.EventHandler PoweredOn;
    }
}
