/*
 * Signals an unreachable device. The parameterless constructor supplies a default message, and the
 * protected one rebuilds an instance from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.IO
{
	/// <summary>A device was removed, or does not answer.</summary>
	[Serializable]
	public class DeviceNotAvailableException : Exception
	{
		public DeviceNotAvailableException() : base("Device not available") {}
		public DeviceNotAvailableException(string message) : base(message) {}
		public DeviceNotAvailableException(string message, Exception inner) : base(message, inner) {}
		protected DeviceNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
