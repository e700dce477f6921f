using System;

namespace Calbelia.IO.Hidpp.Reports
{
	/// <summary>
	/// The HID++ error answer to a register request: the register and the error code.
	/// </summary>
	[Serializable]
	public class ErrorMessage
	{
		private RegisterAddress m_address;
		private ErrorCode m_errorCode;

		public ErrorMessage(RegisterAddress address, ErrorCode errorCode)
		{
			m_address = address;
			m_errorCode = errorCode;
		}

		public RegisterAddress Address
		{
			get { return m_address; }
		}

		public ErrorCode ErrorCode
		{
			get { return m_errorCode; }
		}

		/// <summary>
		/// The error as the driver leaves it in the request's buffer: the code in its first byte.
		/// </summary>
		public static ErrorMessage Recreate(RegisterAddress address, byte[] data)
		{
			return new ErrorMessage(address, data == null || data.Length == 0 ? ErrorCode.Success : (ErrorCode)data[0]);
		}
	}
}
