using System;
using System.Runtime.Serialization;

namespace Calbelia.IO
{
	/// <summary>A device, or a part of it such as a mixer line or control, cannot be reached or used.</summary>
	[Serializable]
	public class DeviceException : Exception
	{
		public DeviceException() : base("Device error") {}
		public DeviceException(string message) : base(message) {}
		public DeviceException(string message, Exception inner) : base(message, inner) {}
		protected DeviceException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
