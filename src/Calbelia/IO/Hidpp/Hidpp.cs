namespace Calbelia.IO.Hidpp
{
	/// <summary>
	/// Index of the device a HID++ report is for: the receiver itself, or a device behind it.
	/// </summary>
	public enum DeviceIndex : byte
	{
		Invalid = 0x00,
		Left = 0x01,
		Right = 0x02,
		BluetoothDevice3 = 0x03,
		Core = 0x04,
		Cable0 = 0x05,
		Cable1 = 0x06,
		Cable2 = 0x07,
		Receiver = 0xFF,
		SATELLITE = BluetoothDevice3,
		PERSONALAIRDONGLE = Receiver,
	}

	/// <summary>
	/// The kind of a HID++ report.
	/// </summary>
	public enum SubId : byte
	{
		DeviceDiscovery = 0x41,
		SetRegister = 0x80,
		GetRegister = 0x81,
		SetLongRegister = 0x82,
		GetLongRegister = 0x83,
		ErrorNotification = 0x8F,
	}

	/// <summary>
	/// The registers of the receiver and its devices.
	/// </summary>
	public enum RegisterAddress : byte
	{
		ReceiverMode = 0xB0,
		CurrentDevice = 0xB1,
		ConnectDevice = 0xB2,
		DiscoverDevice = 0xB3,
		VirtualCable = 0xB4,
		CurrentDeviceSdpInfo = 0xB5,
		FirmwareVersion = 0xF1,
	}

	/// <summary>
	/// HID++ error codes.
	/// </summary>
	public enum ErrorCode : byte
	{
		Success = 0x00,
		InvalidSubId = 0x01,
		InvalidAddress = 0x02,
		InvalidValue = 0x03,
		ConnectFail = 0x04,
		TooManyDevices = 0x05,
		AlreadyExists = 0x06,
		Busy = 0x07,
		UnknownDevice = 0x08,
		ResourceError = 0x09,
		RequestUnavailable = 0x0A,
		InvalidParameterValue = 0x0B,
	}

	public enum ReceiverMode : byte
	{
		Khal = 0x00,
		Peer = 0x01,
	}

	public enum DiscoverDevice : byte
	{
		Stop = 0x00,
		Start = 0x01,
	}

	public enum ConnectDeviceAction : byte
	{
		Connect = 0x01,
		Disconnect = 0x02,
		DisconnectReconnect = 0x03,
		Forget = 0x04,
		AddLink = 0x05,
	}

	public enum ConnectDeviceSecurity : byte
	{
		NoOptions = 0x00,
		None = NoOptions,
		Authenticate = 0x01,
	}

	/// <summary>
	/// Which part of the firmware version a read of the firmware register gives.
	/// </summary>
	public enum FwVersionPart : byte
	{
		Major = 0x01,
		Minor = 0x02,
	}

	public enum VirtualCablePlugState : byte
	{
		Unplug = 0x00,
		Plug = 0x01,
	}
}
