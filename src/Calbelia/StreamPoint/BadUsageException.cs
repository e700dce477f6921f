using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint
{
	/// <summary>A member is called when the object's state does not allow it.</summary>
	[Serializable]
	public class BadUsageException : StreampointException
	{
		public BadUsageException() {}
		public BadUsageException(string message) : base(message) {}
		public BadUsageException(string message, Exception inner) : base(message, inner) {}
		protected BadUsageException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
