using System;
using Calbelia.IO.Bluetooth;

namespace Calbelia.IO.Hidpp.Registers
{
	/// <summary>
	/// Whether the receiver works for the host software (Khal) or on its own (peer).
	/// </summary>
	public class ReceiverMode : Register
	{
		public ReceiverMode(Register register) : base(register) {}

		public Hidpp.ReceiverMode Mode
		{
			get { return (Hidpp.ReceiverMode)this[0]; }
		}

		public static Register CreateReadRegister()
		{
			return new Register(DeviceIndex.Receiver, SubId.GetRegister, RegisterAddress.ReceiverMode, null);
		}

		public static Register CreateWriteRegister(Hidpp.ReceiverMode mode)
		{
			return new Register(DeviceIndex.Receiver, SubId.SetRegister, RegisterAddress.ReceiverMode, new byte[] { (byte)mode });
		}
	}

	/// <summary>
	/// The device the next connect or discovery acts on: its slot and Bluetooth address.
	/// </summary>
	public class CurrentDevice : Register
	{
		public CurrentDevice(Register register) : base(register) {}

		public static Register CreateWriteRegister(Address address, DeviceIndex deviceIndex)
		{
			byte[] payload = new byte[LongPayloadLength];
			payload[0] = (byte)deviceIndex;
			Array.Copy(address.ToByteArray(), 0, payload, 1, Calbelia.IO.Bluetooth.Address.Length);
			return new Register(DeviceIndex.Receiver, SubId.SetLongRegister, RegisterAddress.CurrentDevice, payload);
		}
	}

	/// <summary>
	/// Connects, disconnects or forgets the current device; the timeout is in seconds, at most
	/// 255.
	/// </summary>
	public class ConnectDevice : Register
	{
		public ConnectDevice(Register register) : base(register) {}

		public static Register CreateWriteRegister(ConnectDeviceAction action, ConnectDeviceSecurity security, int timeout)
		{
			return new Register(DeviceIndex.Receiver, SubId.SetRegister, RegisterAddress.ConnectDevice,
				new byte[] { (byte)action, (byte)security, (byte)Math.Min(Math.Max(timeout, 0), 0xFF) });
		}
	}

	/// <summary>
	/// Starts or stops a search for devices; the timeout is in seconds, at most 255.
	/// </summary>
	public class DiscoverDevice : Register
	{
		public DiscoverDevice(Register register) : base(register) {}

		public static Register CreateWriteRegister(Hidpp.DiscoverDevice action, int timeout)
		{
			return new Register(DeviceIndex.Receiver, SubId.SetRegister, RegisterAddress.DiscoverDevice,
				new byte[] { (byte)action, (byte)Math.Min(Math.Max(timeout, 0), 0xFF) });
		}
	}

	/// <summary>
	/// The device a slot of the receiver is bound to: slot, plug state, Bluetooth address.
	/// </summary>
	public class VirtualCable : Register
	{
		public VirtualCable(Register register) : base(register) {}

		public Address Address
		{
			get
			{
				byte[] bytes = new byte[Calbelia.IO.Bluetooth.Address.Length];
				for (int i = 0; i < bytes.Length; i++)
				{
					bytes[i] = this[2 + i];
				}
				return new Address(bytes);
			}
		}

		public VirtualCablePlugState PlugState
		{
			get { return (VirtualCablePlugState)this[1]; }
			set { this[1] = (byte)value; }
		}

		public static Register CreateReadRegister(DeviceIndex deviceIndex)
		{
			return new Register(DeviceIndex.Receiver, SubId.GetLongRegister, RegisterAddress.VirtualCable, new byte[] { (byte)deviceIndex });
		}
	}

	/// <summary>
	/// What the current device tells of itself in its service record: vendor and product id.
	/// </summary>
	public class CurrentDeviceSdpInfo : Register
	{
		public CurrentDeviceSdpInfo(Register register) : base(register) {}

		public int VendorId
		{
			get { return this[0] << 8 | this[1]; }
		}

		public int ProductId
		{
			get { return this[2] << 8 | this[3]; }
		}

		public static Register CreateReadRegister()
		{
			return new Register(DeviceIndex.Receiver, SubId.GetLongRegister, RegisterAddress.CurrentDeviceSdpInfo, null);
		}
	}

	/// <summary>
	/// A part of a device's firmware version: major and minor, or the build number.
	/// </summary>
	public class FirmwareVersion : Register
	{
		public FirmwareVersion(Register register) : base(register) {}

		public int Major
		{
			get { return this[1]; }
		}

		public int Minor
		{
			get { return this[2]; }
		}

		public int Build
		{
			get { return this[1] << 8 | this[2]; }
		}

		public static Register CreateReadRegister(DeviceIndex deviceIndex, FwVersionPart part)
		{
			return new Register(deviceIndex, SubId.GetRegister, RegisterAddress.FirmwareVersion, new byte[] { (byte)part });
		}
	}
}
