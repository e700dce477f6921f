// Stand-in for the Khal HID++ driver and the devices behind it: a simulated Bluetooth receiver
// (a HID++ receiver that is itself a speaker-class device, model 0x03000024) and a simulated
// media remote with an LCD behind it (model 0x0200004F). Each answers HID++ register requests
// from its own state; the remote also speaks the Saga protocol on its Hot channel (SimulatedMediaRemote).
// A test or a run attaches and detaches them and raises session events here.
using System;
using System.Collections;
using System.Threading;
using Calbelia.IO;
using Calbelia.IO.Bluetooth;
using Calbelia.IO.Hidpp;
using Calbelia.Khal;

namespace Calbelia.Stubs.Khal
{
	/// <summary>
	/// A device the driver reaches: its identity, its subscribers, and its HID++ registers.
	/// </summary>
	public abstract class SimulatedHidDevice
	{
		public enum Channel { Hidpp, HidppResponse, Hot }

		public IntPtr Duid;
		public DeviceType DeviceType;
		public uint Model;
		public string Name;
		public string Id;
		public IntPtr Parent = HidMessageReceiver.InvalidDuid;
		public bool Attached = true;
		/// <summary>Whether it waits to be found by a discovery (its connect button pressed).</summary>
		public bool Pairable;
		public Version FirmwareVersion = new Version(1, 2, 34);
		/// <summary>The vendor and product ids of its Bluetooth service record (SDP).</summary>
		public int VendorId, ProductId;

		private ArrayList[] m_subscribers = { new ArrayList(), new ArrayList(), new ArrayList() };

		public void Subscribe(Calbelia.Khal.Wrapper.Device device, Channel channel)
		{
			lock (m_subscribers)
			{
				if (!m_subscribers[(int)channel].Contains(device))
				{
					m_subscribers[(int)channel].Add(device);
				}
			}
		}

		public void Unsubscribe(Calbelia.Khal.Wrapper.Device device, Channel channel)
		{
			lock (m_subscribers)
			{
				m_subscribers[(int)channel].Remove(device);
			}
		}

		public void UnsubscribeAll(Calbelia.Khal.Wrapper.Device device)
		{
			foreach (Channel channel in Enum.GetValues(typeof(Channel)))
			{
				Unsubscribe(device, channel);
			}
		}

		/// <summary>
		/// Answers a register request in place; an error leaves its code in data[0] and throws.
		/// </summary>
		public void Request(bool get, RegisterAddress address, byte[] data)
		{
			if (!Attached)
			{
				throw new DeviceNotAvailableException();
			}
			ErrorCode error;
			lock (this)
			{
				error = get ? GetRegister(address, data) : SetRegister(address, data);
			}
			if (error != ErrorCode.Success)
			{
				data[0] = (byte)error;
				throw new DeviceException("HID++ error " + error, (int)error);
			}
			byte[] report = new byte[Register.HeaderLength + data.Length];
			report[0] = data.Length > Register.ShortPayloadLength ? Register.LongReportId : Register.ShortReportId;
			report[1] = (byte)Calbelia.IO.Hidpp.DeviceIndex.Receiver;
			report[2] = (byte)(get ? (data.Length > Register.ShortPayloadLength ? SubId.GetLongRegister : SubId.GetRegister)
				: (data.Length > Register.ShortPayloadLength ? SubId.SetLongRegister : SubId.SetRegister));
			report[3] = (byte)address;
			Array.Copy(data, 0, report, Register.HeaderLength, data.Length);
			Notify(Channel.HidppResponse, report);
		}

		protected virtual ErrorCode GetRegister(RegisterAddress address, byte[] data)
		{
			if (address == RegisterAddress.FirmwareVersion)
			{
				bool major = data[0] == (byte)FwVersionPart.Major;
				data[1] = (byte)(major ? FirmwareVersion.Major : FirmwareVersion.Build >> 8);
				data[2] = (byte)(major ? FirmwareVersion.Minor : FirmwareVersion.Build);
				return ErrorCode.Success;
			}
			return ErrorCode.InvalidAddress;
		}

		protected virtual ErrorCode SetRegister(RegisterAddress address, byte[] data)
		{
			return ErrorCode.InvalidAddress;
		}

		/// <summary>
		/// Bytes the host sent on the Hot channel.
		/// </summary>
		public virtual void HotReceive(byte[] data)
		{
		}

		/// <summary>
		/// Hands data to the subscribers of a channel, on a thread of the driver.
		/// </summary>
		protected void Notify(Channel channel, byte[] data)
		{
			Calbelia.Khal.Wrapper.Device[] subscribers;
			lock (m_subscribers)
			{
				subscribers = (Calbelia.Khal.Wrapper.Device[])m_subscribers[(int)channel].ToArray(typeof(Calbelia.Khal.Wrapper.Device));
			}
			foreach (Calbelia.Khal.Wrapper.Device subscriber in subscribers)
			{
				switch (channel)
				{
					case Channel.Hidpp: subscriber.OnHidppNotification(data); break;
					case Channel.HidppResponse: subscriber.OnHidppResponseNotification(data); break;
					case Channel.Hot: subscriber.OnHotNotification(data); break;
				}
			}
		}
	}

	/// <summary>
	/// The Bluetooth receiver: its mode, the device its connect and discover registers act on,
	/// and the devices bound to its cables.
	/// </summary>
	public class SimulatedKhalReceiver : SimulatedHidDevice
	{
		public Calbelia.IO.Hidpp.ReceiverMode Mode = Calbelia.IO.Hidpp.ReceiverMode.Khal;
		public Address CurrentAddress = Address.Null;
		public Calbelia.IO.Hidpp.DeviceIndex CurrentIndex;
		/// <summary>The address bound to each cable (DeviceIndex.Cable0 onwards).</summary>
		public Address[] Cables = { Address.Null, Address.Null, Address.Null };
		public bool Discovering;

		protected override ErrorCode GetRegister(RegisterAddress address, byte[] data)
		{
			switch (address)
			{
				case RegisterAddress.ReceiverMode:
					data[0] = (byte)Mode;
					return ErrorCode.Success;
				case RegisterAddress.VirtualCable:
				{
					int cable = data[0] - (int)Calbelia.IO.Hidpp.DeviceIndex.Cable0;
					if (cable < 0 || cable >= Cables.Length)
					{
						return ErrorCode.InvalidValue;
					}
					data[1] = (byte)(Cables[cable].IsNull ? VirtualCablePlugState.Unplug : VirtualCablePlugState.Plug);
					Array.Copy(Cables[cable].ToByteArray(), 0, data, 2, Address.Length);
					return ErrorCode.Success;
				}
				case RegisterAddress.CurrentDeviceSdpInfo:
				{
					SimulatedHidDevice device = KhalDriver.FindByAddress(CurrentAddress);
					if (device == null)
					{
						return ErrorCode.UnknownDevice;
					}
					data[0] = (byte)(device.VendorId >> 8); data[1] = (byte)device.VendorId;
					data[2] = (byte)(device.ProductId >> 8); data[3] = (byte)device.ProductId;
					return ErrorCode.Success;
				}
			}
			return base.GetRegister(address, data);
		}

		protected override ErrorCode SetRegister(RegisterAddress address, byte[] data)
		{
			switch (address)
			{
				case RegisterAddress.ReceiverMode:
					Mode = (Calbelia.IO.Hidpp.ReceiverMode)data[0];
					return ErrorCode.Success;
				case RegisterAddress.CurrentDevice:
				{
					byte[] bytes = new byte[Address.Length];
					Array.Copy(data, 1, bytes, 0, bytes.Length);
					CurrentIndex = (Calbelia.IO.Hidpp.DeviceIndex)data[0];
					CurrentAddress = new Address(bytes);
					return ErrorCode.Success;
				}
				case RegisterAddress.ConnectDevice:
					return Connect((ConnectDeviceAction)data[0]);
				case RegisterAddress.DiscoverDevice:
					Discovering = data[0] == (byte)Calbelia.IO.Hidpp.DiscoverDevice.Start;
					if (Discovering)
					{
						ThreadPool.QueueUserWorkItem(new WaitCallback(Discover));
					}
					return ErrorCode.Success;
			}
			return base.SetRegister(address, data);
		}

		/// <summary>
		/// Acts on the current device: a device not bound to a cable is unknown.
		/// </summary>
		private ErrorCode Connect(ConnectDeviceAction action)
		{
			int cable = Array.IndexOf(Cables, CurrentAddress);
			SimulatedHidDevice device = KhalDriver.FindByAddress(CurrentAddress);
			switch (action)
			{
				case ConnectDeviceAction.Forget:
					if (cable < 0)
					{
						return ErrorCode.UnknownDevice;
					}
					Cables[cable] = Address.Null;
					if (device != null)
					{
						ThreadPool.QueueUserWorkItem(delegate { KhalDriver.Detach(device); });
					}
					return ErrorCode.Success;
				case ConnectDeviceAction.Disconnect:
				case ConnectDeviceAction.DisconnectReconnect:
					if (device == null || !device.Attached)
					{
						return ErrorCode.UnknownDevice;
					}
					ThreadPool.QueueUserWorkItem(delegate
					{
						KhalDriver.Detach(device);
						if (action == ConnectDeviceAction.DisconnectReconnect)
						{
							KhalDriver.Attach(device);
						}
					});
					return ErrorCode.Success;
				case ConnectDeviceAction.AddLink:
				{
					int free = Array.IndexOf(Cables, Address.Null);
					if (device == null || (cable < 0 && free < 0))
					{
						return ErrorCode.ConnectFail;
					}
					if (cable < 0)
					{
						Cables[free] = CurrentAddress;
					}
					device.Pairable = false;
					ThreadPool.QueueUserWorkItem(delegate { KhalDriver.Attach(device); });
					return ErrorCode.Success;
				}
				default:
					return cable < 0 ? ErrorCode.ConnectFail : ErrorCode.Success;
			}
		}

		/// <summary>
		/// Reports the first device waiting to be found, by its address and class of device (a
		/// keyboard-class remote); a report without address ends a search that found none.
		/// </summary>
		private void Discover(object state)
		{
			Thread.Sleep(KhalDriver.DiscoveryTime);
			byte[] report = new byte[Register.HeaderLength + Register.LongPayloadLength];
			lock (this)
			{
				if (!Discovering)
				{
					return;
				}
				Discovering = false;
				report[0] = Register.LongReportId;
				report[1] = (byte)Calbelia.IO.Hidpp.DeviceIndex.Receiver;
				report[2] = (byte)SubId.DeviceDiscovery;
				foreach (SimulatedHidDevice device in KhalDriver.AllDevices)
				{
					if (device.Pairable && device.Id.IndexOf(':') > 0)
					{
						Array.Copy(new Address(device.Id, ':').ToBeFormat().ToByteArray(), 0, report, 3, Address.Length);
						report[10] = 0x25;
						report[11] = 0x0C;
						break;
					}
				}
			}
			Notify(Channel.Hidpp, report);
		}
	}

	public sealed class KhalDriver
	{
		public static readonly SimulatedKhalReceiver Receiver;
		public static readonly SimulatedMediaRemote Remote;

		/// <summary>How long a discovery searches before it reports, in milliseconds.</summary>
		public static int DiscoveryTime = 200;

		private static object s_syncRoot = new object();
		private static ArrayList s_devices = new ArrayList();
		private static ArrayList s_managers = new ArrayList();
		private static ArrayList s_sessionManagers = new ArrayList();

		static KhalDriver()
		{
			Receiver = new SimulatedKhalReceiver();
			Receiver.Duid = new IntPtr(0x101);
			Receiver.DeviceType = DeviceType.Speaker;
			Receiver.Model = 0x03000024;
			Receiver.Name = "Bluetooth Receiver";
			Receiver.Id = "000761A00001";

			Remote = new SimulatedMediaRemote();
			Remote.Duid = new IntPtr(0x102);
			Remote.DeviceType = DeviceType.RemoteControl;
			Remote.Model = 0x0200004F;
			Remote.Name = "Media Remote";
			Remote.Id = "00:07:61:A0:00:02";
			Remote.VendorId = 0x046D;
			Remote.ProductId = 0xB30A;
			Remote.Parent = Receiver.Duid;
			Receiver.Cables[2] = new Address(Remote.Id, ':').ToBeFormat();

			s_devices.Add(Receiver);
			s_devices.Add(Remote);
		}

		private KhalDriver()
		{
		}

		public static SimulatedHidDevice[] Devices
		{
			get
			{
				lock (s_syncRoot)
				{
					ArrayList attached = new ArrayList();
					foreach (SimulatedHidDevice device in s_devices)
					{
						if (device.Attached)
						{
							attached.Add(device);
						}
					}
					return (SimulatedHidDevice[])attached.ToArray(typeof(SimulatedHidDevice));
				}
			}
		}

		/// <summary>
		/// Every device known, in range or not.
		/// </summary>
		public static SimulatedHidDevice[] AllDevices
		{
			get
			{
				lock (s_syncRoot)
				{
					return (SimulatedHidDevice[])s_devices.ToArray(typeof(SimulatedHidDevice));
				}
			}
		}

		public static SimulatedHidDevice GetDevice(IntPtr duid)
		{
			foreach (SimulatedHidDevice device in Devices)
			{
				if (device.Duid == duid)
				{
					return device;
				}
			}
			throw new DeviceNotAvailableException("No device " + duid);
		}

		/// <summary>
		/// The device whose over-the-air address (bytes reversed from its id) is given.
		/// </summary>
		public static SimulatedHidDevice FindByAddress(Address address)
		{
			lock (s_syncRoot)
			{
				foreach (SimulatedHidDevice device in s_devices)
				{
					if (device.Id.IndexOf(':') > 0 && new Address(device.Id, ':').ToBeFormat() == address)
					{
						return device;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The device comes in range: the managers are told of its arrival.
		/// </summary>
		public static void Attach(SimulatedHidDevice device)
		{
			device.Attached = true;
			foreach (Calbelia.Khal.Wrapper.DeviceManager manager in Managers(s_managers))
			{
				manager.OnDeviceArrival(device.Duid);
			}
		}

		public static void Detach(SimulatedHidDevice device)
		{
			device.Attached = false;
			foreach (Calbelia.Khal.Wrapper.DeviceManager manager in Managers(s_managers))
			{
				manager.OnDeviceRemoval(device.Duid);
			}
		}

		public static void RaiseSessionEvent(SessionEvent sessionEvent)
		{
			foreach (Calbelia.Khal.Wrapper.DeviceManager manager in Managers(s_sessionManagers))
			{
				manager.OnSessionEvent(sessionEvent);
			}
		}

		internal static void Register(Calbelia.Khal.Wrapper.DeviceManager manager)
		{
			lock (s_syncRoot)
			{
				if (!s_managers.Contains(manager))
				{
					s_managers.Add(manager);
				}
				if (!s_sessionManagers.Contains(manager))
				{
					s_sessionManagers.Add(manager);
				}
			}
		}

		internal static void Unregister(Calbelia.Khal.Wrapper.DeviceManager manager, bool devicesOnly)
		{
			lock (s_syncRoot)
			{
				s_managers.Remove(manager);
				if (!devicesOnly)
				{
					s_sessionManagers.Remove(manager);
				}
			}
		}

		private static Calbelia.Khal.Wrapper.DeviceManager[] Managers(ArrayList list)
		{
			lock (s_syncRoot)
			{
				return (Calbelia.Khal.Wrapper.DeviceManager[])list.ToArray(typeof(Calbelia.Khal.Wrapper.DeviceManager));
			}
		}
	}
}
