/*
 * Declares the engine contract: the device-engine members plus an Automate call taking string
 * arguments.
 */
using System;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.IO;

namespace Calbelia.StreamPoint
{
    public interface IStreamPointEngine : IDeviceEngine
    {
        #region Methods

        void Automate(String[] args);

        #endregion
    }
}
