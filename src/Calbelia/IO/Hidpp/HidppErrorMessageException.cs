/*
 * Turns a HID++ error answer into a DeviceException whose message names the error code and
 * register. The base constructor used never sets the integer ErrorCode, so reading it through a
 * DeviceException reference gives 0.
 */
using System;
using System.Runtime.Serialization;
using Calbelia.IO.Hidpp.Reports;

namespace Calbelia.IO.Hidpp
{
	/// <summary>
	/// A device answered a register request with a HID++ error.
	/// </summary>
	[Serializable]
	public class HidppErrorMessageException : DeviceException
	{
		private ErrorCode m_errorCode;

		public HidppErrorMessageException(ErrorMessage message, Exception inner)
			: base(string.Format("HID++ error {0} on register {1}", message.ErrorCode, message.Address), inner)
		{
			m_errorCode = message.ErrorCode;
		}

		protected HidppErrorMessageException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		/// <summary>
		/// Because this is declared new, the static type of the reference decides which ErrorCode
		/// is read.
		/// </summary>
		public new ErrorCode ErrorCode
		{
			get { return m_errorCode; }
		}

		public bool ReasonConnectFail
		{
			get { return m_errorCode == ErrorCode.ConnectFail; }
		}

		public bool ReasonDeviceUnknown
		{
			get { return m_errorCode == ErrorCode.UnknownDevice; }
		}
	}
}
