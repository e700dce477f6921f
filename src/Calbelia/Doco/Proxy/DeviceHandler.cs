using System;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Delegate of device handlers.
	/// </summary>
	public delegate void DeviceHandler(IDevice device);
}
