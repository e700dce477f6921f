using System;
using Calbelia.IO.Bluetooth;

namespace Calbelia.IO.Hidpp.Reports
{
	/// <summary>
	/// The receiver found a device while discovering: its Bluetooth address and class of device.
	/// Report bytes: id, index, sub id, then the address (6 bytes) and the class (3 bytes).
	/// </summary>
	public class DeviceDiscovery
	{
		private Address m_address;
		private int m_deviceClass;

		public DeviceDiscovery(byte[] report)
		{
			byte[] address = new byte[Address.Length];
			Array.Copy(report, 3, address, 0, address.Length);
			m_address = new Address(address);
			m_deviceClass = report[9] << 16 | report[10] << 8 | report[11];
		}

		public Address Address
		{
			get { return m_address; }
		}

		public int DeviceClass
		{
			get { return m_deviceClass; }
		}
	}
}
