using System;

namespace Calbelia.IO.Hidpp
{
	/// <summary>
	/// A HID++ register request or answer: report id, device index, sub id and register address,
	/// then the payload (3 bytes in a short report, 16 in a long one).
	/// </summary>
	[Serializable]
	public class Register
	{
		public const int HeaderLength = 4;
		public const int ShortPayloadLength = 3;
		public const int LongPayloadLength = 16;
		public const byte ShortReportId = 0x10;
		public const byte LongReportId = 0x11;

		private byte[] m_bytes;

		public Register(DeviceIndex deviceIndex, SubId subId, RegisterAddress address, byte[] payload)
		{
			bool isLong = subId == SubId.SetLongRegister || (payload != null && payload.Length > ShortPayloadLength);
			m_bytes = new byte[HeaderLength + (isLong ? LongPayloadLength : ShortPayloadLength)];
			m_bytes[0] = isLong ? LongReportId : ShortReportId;
			m_bytes[1] = (byte)deviceIndex;
			m_bytes[2] = (byte)subId;
			m_bytes[3] = (byte)address;
			if (payload != null)
			{
				Array.Copy(payload, 0, m_bytes, HeaderLength, Math.Min(payload.Length, m_bytes.Length - HeaderLength));
			}
		}

		public Register(Register other)
		{
			m_bytes = (byte[])other.m_bytes.Clone();
		}

		public DeviceIndex DeviceIndex
		{
			get { return (DeviceIndex)m_bytes[1]; }
		}

		public SubId SubId
		{
			get { return (SubId)m_bytes[2]; }
			set { m_bytes[2] = (byte)value; }
		}

		public RegisterAddress Address
		{
			get { return (RegisterAddress)m_bytes[3]; }
		}

		public bool IsGetRegister
		{
			get { return SubId == SubId.GetRegister || SubId == SubId.GetLongRegister; }
		}

		public int RequestPayloadLength
		{
			get { return m_bytes.Length - HeaderLength; }
		}

		/// <summary>
		/// A long register read is asked with a short report and answered with a long one.
		/// </summary>
		public int ResponsePayloadLength
		{
			get { return SubId == SubId.GetLongRegister || SubId == SubId.SetLongRegister ? LongPayloadLength : ShortPayloadLength; }
		}

		/// <summary>
		/// The payload byte at that index.
		/// </summary>
		public byte this[int index]
		{
			get { return m_bytes[HeaderLength + index]; }
			set { m_bytes[HeaderLength + index] = value; }
		}

		/// <summary>
		/// The answer to a request: the request's header with the data received.
		/// </summary>
		public static Register RecreateResponse(Register request, byte[] data)
		{
			Register response = new Register(request.DeviceIndex, request.SubId, request.Address, null);
			if (data != null && data.Length > response.RequestPayloadLength)
			{
				response = new Register(request.DeviceIndex, request.SubId, request.Address, new byte[LongPayloadLength]);
			}
			if (data != null)
			{
				Array.Copy(data, 0, response.m_bytes, HeaderLength, Math.Min(data.Length, response.m_bytes.Length - HeaderLength));
			}
			return response;
		}

		public static implicit operator byte[](Register register)
		{
			return register.m_bytes;
		}

		public override string ToString()
		{
			return Calbelia.Collections.ArrayServices.ToString(m_bytes);
		}
	}
}
