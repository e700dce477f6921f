#region System
#endregion

#region Calbelia
using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.Menu;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.Core;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;
using Calbelia.StreamPoint.Xml;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;

using Calbelia.StreamPoint.Source.Core;

#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
    /// <summary>
    /// This is the reset control interface.
    /// </summary>
    internal interface IResetControl
    {
        /// <summary>
        /// Process the hot reset.
        /// </summary>
        void ProcessHotReset();

        /// <summary>
        /// Process the cold reset
        /// </summary>
        /// <returns></returns>
        bool ProcessColdReset();

        /// <summary>
        /// Reset the menu if the source has changed.
        /// </summary>
        void ResetMenuIfSourceChanged();
    }
}
