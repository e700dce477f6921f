using System;

namespace Calbelia.IO.Hidpp
{
	/// <summary>
	/// A HID++ report as received: report id, device index, sub id, then its data. It is valid
	/// when its length matches its report id.
	/// </summary>
	[Serializable]
	public class Report
	{
		private byte[] m_bytes;

		public Report(byte[] data)
		{
			m_bytes = data == null ? new byte[0] : data;
		}

		public bool IsValid
		{
			get
			{
				return (m_bytes.Length == Register.HeaderLength + Register.ShortPayloadLength && m_bytes[0] == Register.ShortReportId)
					|| (m_bytes.Length == Register.HeaderLength + Register.LongPayloadLength && m_bytes[0] == Register.LongReportId);
			}
		}

		public DeviceIndex DeviceIndex
		{
			get { return (DeviceIndex)m_bytes[1]; }
		}

		public SubId SubId
		{
			get { return (SubId)m_bytes[2]; }
		}

		/// <summary>
		/// The bytes after the sub id.
		/// </summary>
		public byte[] Data
		{
			get
			{
				byte[] data = new byte[Math.Max(0, m_bytes.Length - 3)];
				Array.Copy(m_bytes, 3, data, 0, data.Length);
				return data;
			}
		}

		public static implicit operator byte[](Report report)
		{
			return report.m_bytes;
		}

		public override string ToString()
		{
			return Calbelia.Collections.ArrayServices.ToString(m_bytes);
		}
	}
}
