using System;
using System.Runtime.Serialization;

namespace Calbelia
{
	/// <summary>
	/// A wait that ran out of time.
	/// </summary>
	[Serializable]
	public class TimeoutException : Exception
	{
		public TimeoutException() : base("The operation timed out")
		{
		}

		public TimeoutException(string message) : base(message)
		{
		}

		protected TimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
