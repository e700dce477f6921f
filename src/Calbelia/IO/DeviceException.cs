using System;
using System.Runtime.Serialization;

namespace Calbelia.IO
{
	/// <summary>
	/// A device refused a request; ErrorCode is the code it answered with.
	/// </summary>
	[Serializable]
	public class DeviceException : Exception
	{
		private int m_errorCode;

		public DeviceException(string message) : base(message) {}
		public DeviceException(string message, int errorCode) : base(message) { m_errorCode = errorCode; }
		public DeviceException(string message, Exception inner) : base(message, inner) {}
		protected DeviceException(SerializationInfo info, StreamingContext context) : base(info, context) {}

		public int ErrorCode
		{
			get { return m_errorCode; }
		}
	}
}
