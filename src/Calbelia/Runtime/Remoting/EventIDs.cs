/*
 * Gives the device events' ids constant names, cast from the enums of the device manager, devices,
 * Bluetooth and mixers, for EventReceiver.SubscribeEvent.
 */
using Calbelia.StreamPoint.IO;

namespace Calbelia.Runtime.Remoting
{
	/// <summary>
	/// Ids of the device events, for subscribing with an EventReceiver.
	/// </summary>
	public sealed class EventIDs
	{
		private EventIDs() {}

		/// <summary>
		/// NEW_DEVICE, CONNECTED and DISCONNECTED equal EventReceiver.Event's three ids.
		/// </summary>
		public const int NEW_DEVICE = (int)DeviceManagerEvent.NewDevice;
		public const int CONNECTED = (int)DeviceEvent.Connected;
		public const int DISCONNECTED = (int)DeviceEvent.Disconnected;
		public const int GATEWAY_PAIRED = (int)BluetoothEvent.Paired;
		public const int GATEWAY_UNPAIRED = (int)BluetoothEvent.Unpaired;
		public const int VALUE_CHANGED = (int)MixerControlEvent.ValueChanged;
		public const int MIXER_SELECTED = (int)MixerEvent.Selected;
	}
}
