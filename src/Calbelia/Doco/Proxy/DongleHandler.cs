using System;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Delegate of dongle.
	/// </summary>
	public delegate void DongleHandler(Dongle dongle);
}
