using System;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Delegate of satellite handlers.
	/// </summary>
	public delegate void SatelliteHandler(Satellite satellite);
}
