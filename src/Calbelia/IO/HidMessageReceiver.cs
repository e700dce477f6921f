using System;

namespace Calbelia.IO
{
	/// <summary>
	/// Receives the HID messages of the devices, each known by its device unique id (duid).
	/// </summary>
	public sealed class HidMessageReceiver
	{
		/// <summary>The duid of no device.</summary>
		public static readonly IntPtr InvalidDuid = IntPtr.Zero;

		private HidMessageReceiver()
		{
		}
	}
}
