/*
 * Main service contract: exposes configuration, sources, update coordinator, remote device
 * configuration and engine, looks up data providers by class name, and toggles PC control mode.
 */
using System;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Source.Core;

namespace Calbelia.StreamPoint.Core
{
    public interface IStreamPoint
    {
        IStreamPointConfiguration Configuration { get; }
        ISourceCollection Sources { get; }
        IUpdateCoordinator UpdateCoordinator { get; }
        DeviceConfiguration MediaRemoteConfiguration { get; }
        IStreamPointEngine StreamPointEngine { get; }
        bool ShuffleMaximizeArtistVariety { get; }
        bool PCControlModeOn { get; }

        IDataProvider GetDataProvider(string className);
        void EnterPCControlMode();
        /// <summary>
        /// Exiting takes a prompt result string, and the exit event uses a prompt-answered handler.
        /// </summary>
        void ExitPCControlMode(string promptResult);
        event EventHandler PCControlModeEntered;
        event PromptAnsweredEventHandler PCControlModeExited;
    }
}
