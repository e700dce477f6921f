using System;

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

        event EventHandler Idle;
        event EventHandler PoweringOff;
        event EventHandler PoweredOn;
    }
}
