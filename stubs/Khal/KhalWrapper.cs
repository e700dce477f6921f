// Stand-in for the Khal HID++ driver's managed wrapper (Calbelia.Khal.Wrapper, a native driver
// for the Bluetooth HID receiver). It hands the simulated devices of KhalDriver.cs to the
// program: arrivals and removals, HID++ register requests, notifications and the Hot channel.
using System;
using System.Threading;
using Calbelia.IO;
using Calbelia.IO.Hidpp;
using Calbelia.Stubs.Khal;

namespace Calbelia.Khal
{
	/// <summary>
	/// A change of the user's Windows session, as the driver reports it.
	/// </summary>
	public enum SessionEvent
	{
		Connect,
		Disconnect,
		Logoff,
		Console,
		Locked,
		Unlocked,
	}

	public enum DeviceType
	{
		Unknown,
		Receiver,
		RemoteControl,
		Speaker,
	}
}

namespace Calbelia.Khal.Wrapper
{
	public class DeviceManager : IDisposable
	{
		private int m_disposed;

		public DeviceManager()
		{
			KhalDriver.Register(this);
		}

		public static void TerminateCrtDll()
		{
		}

		/// <summary>
		/// Announces every device attached, each after its parent.
		/// </summary>
		public virtual void Refresh()
		{
			KhalDriver.Register(this);
			foreach (SimulatedHidDevice device in KhalDriver.Devices)
			{
				OnDeviceArrival(device.Duid);
			}
		}

		public virtual void Restart()
		{
			Stop(false);
			Refresh();
		}

		/// <summary>
		/// Stops the device callbacks; the session ones too unless devicesOnly.
		/// </summary>
		public virtual void Stop(bool devicesOnly)
		{
			UnregisterEvents(devicesOnly);
		}

		protected void UnregisterEvents(bool devicesOnly)
		{
			KhalDriver.Unregister(this, devicesOnly);
		}

		public virtual void OnDeviceArrival(IntPtr duid)
		{
		}

		public virtual void OnDeviceRemoval(IntPtr duid)
		{
		}

		public virtual void OnSessionEvent(SessionEvent sessionEvent)
		{
		}

		public void Dispose()
		{
			if (Interlocked.Exchange(ref m_disposed, 1) == 0)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			KhalDriver.Unregister(this, false);
		}
	}

	public class Device : IDisposable
	{
		private SimulatedHidDevice m_device;
		private IntPtr m_duid;
		private int m_disposed;

		/// <summary>
		/// Opens the device of that duid; one gone is not available.
		/// </summary>
		public Device(IntPtr duid)
		{
			m_device = KhalDriver.GetDevice(duid);
			m_duid = duid;
		}

		public IntPtr Duid
		{
			get { return m_duid; }
		}

		public DeviceType DeviceType
		{
			get { return m_device.DeviceType; }
		}

		public uint Model
		{
			get { return m_device.Model; }
		}

		public string Name
		{
			get { return m_device.Name; }
		}

		/// <summary>
		/// The device's Bluetooth address as text.
		/// </summary>
		public string Id
		{
			get { return m_device.Id; }
		}

		/// <summary>
		/// The duid of the receiver the device is reached through; InvalidDuid for a receiver.
		/// </summary>
		public IntPtr Parent
		{
			get { return m_device.Parent; }
		}

		public bool Disposed
		{
			get { return m_disposed != 0; }
		}

		public virtual void OnHidppNotification(byte[] data)
		{
		}

		public virtual void OnHidppResponseNotification(byte[] data)
		{
		}

		public virtual void OnHotNotification(byte[] data)
		{
		}

		protected void SubscribeToHidppNotification() { m_device.Subscribe(this, SimulatedHidDevice.Channel.Hidpp); }
		protected void UnsubscribeFromHidppNotification() { m_device.Unsubscribe(this, SimulatedHidDevice.Channel.Hidpp); }
		protected void SubscribeToHidppResponseNotification() { m_device.Subscribe(this, SimulatedHidDevice.Channel.HidppResponse); }
		protected void UnsubscribeFromHidppResponseNotification() { m_device.Unsubscribe(this, SimulatedHidDevice.Channel.HidppResponse); }
		protected void SubscribeToHotNotification() { m_device.Subscribe(this, SimulatedHidDevice.Channel.Hot); }
		protected void UnsubscribeFromHotNotification() { m_device.Unsubscribe(this, SimulatedHidDevice.Channel.Hot); }

		/// <summary>
		/// Reads a register: data holds the request's parameters and receives the answer. A HID++
		/// error throws DeviceException, its code left in data[0].
		/// </summary>
		public void HidppGetRegister(RegisterAddress address, byte[] data)
		{
			m_device.Request(true, address, data);
		}

		public void HidppSetRegister(RegisterAddress address, byte[] data)
		{
			m_device.Request(false, address, data);
		}

		/// <summary>
		/// Sends bytes on the device's Hot channel.
		/// </summary>
		public virtual void HotWrite(byte[] data, int offset, int count, int timeout)
		{
			if (!m_device.Attached)
			{
				throw new DeviceNotAvailableException();
			}
			byte[] bytes = new byte[count];
			Array.Copy(data, offset, bytes, 0, count);
			m_device.HotReceive(bytes);
		}

		public virtual void BeginHotWrite(byte[] data, int offset, int count, int timeout)
		{
			HotWrite(data, offset, count, timeout);
		}

		public void Dispose()
		{
			if (Interlocked.Exchange(ref m_disposed, 1) == 0)
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			m_device.UnsubscribeAll(this);
		}
	}
}
