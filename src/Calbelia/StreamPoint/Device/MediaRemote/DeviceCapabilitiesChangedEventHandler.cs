#region System
using System;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This is the delegate for the DeviceCapabilitiesChanged event on IPcMediaVersion.
	/// </summary>
	public delegate void DeviceCapabilitiesChangedEventHandler(object sender, EventArgs e);
}
