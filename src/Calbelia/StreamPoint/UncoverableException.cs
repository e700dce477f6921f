using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint
{
	/// <summary>
	/// This exception is raised when an unexpected error occurs.
	/// </summary>
	[Serializable]
	public class UncoverableException : StreampointException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public UncoverableException()
		{}

		/// <summary>
		/// Constructor with message.
		/// </summary>
		/// <param name="message">Message inside the exception</param>
		public UncoverableException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Constructor with message and inner exception.
		/// </summary>
		/// <param name="message">Message inside the exception</param>
		/// <param name="inner">Inner exception</param>
		public UncoverableException(string message, Exception inner)
			: base(message, inner)
		{
		}

		/// <summary>
		/// Constructor with storage parameters. This constructor is used for serialization.
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Serialization context</param>
		protected UncoverableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
