using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint
{
	/// <summary>A music application or its server cannot be reached (not installed, not running, or failing).</summary>
	[Serializable]
	public class ApplicationNotAvailableException : StreampointException
	{
		public ApplicationNotAvailableException() {}
		public ApplicationNotAvailableException(string message) : base(message) {}
		public ApplicationNotAvailableException(string message, Exception inner) : base(message, inner) {}
		protected ApplicationNotAvailableException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
