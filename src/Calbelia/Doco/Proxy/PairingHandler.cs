using Calbelia.IO.Bluetooth;

namespace Calbelia.Doco.Proxy
{
	/// <summary>
	/// Delegate of pairing handlers.
	/// </summary>
	public delegate void PairingHandler(Address address, Dongle dongle);
}
