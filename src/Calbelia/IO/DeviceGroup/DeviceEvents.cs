using Calbelia.StreamPoint.IO;

namespace Calbelia.IO.DeviceGroup
{
	/// <summary>
	/// Ids of the discovery events of a Bluetooth master device.
	/// </summary>
	public sealed class DeviceEvents
	{
		public const int DeviceDiscoveryStarted = (int)BluetoothEvent.DeviceDiscoveryStarted;
		public const int DeviceDiscoveryDone = (int)BluetoothEvent.DeviceDiscoveryDone;
		public const int DeviceDiscoveryBusy = (int)BluetoothEvent.DeviceDiscoveryBusySeeking;

		private DeviceEvents()
		{
		}
	}

	/// <summary>
	/// Ids of the HID++ events of a device.
	/// </summary>
	public sealed class HidppEvents
	{
		public const int Notification = (int)HidppDeviceEvent.HidppNotification;

		private HidppEvents()
		{
		}
	}
}
