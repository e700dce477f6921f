/*
 * Declares the program's base exception and its configuration failure, each with the standard
 * constructors. The protected constructors take SerializationInfo so that these Serializable types
 * can be rebuilt when deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint
{
	/// <summary>Base of the program's own exceptions.</summary>
	[Serializable]
	public class StreampointException : Exception
	{
		public StreampointException() {}
		public StreampointException(string message) : base(message) {}
		public StreampointException(string message, Exception inner) : base(message, inner) {}
		/// <summary>
		/// Deserialization calls this constructor; without it, a serialized instance could not be
		/// read back.
		/// </summary>
		protected StreampointException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}

	/// <summary>A configuration file cannot be read or used.</summary>
	[Serializable]
	public class ConfigurationException : StreampointException
	{
		public ConfigurationException() {}
		public ConfigurationException(string message) : base(message) {}
		public ConfigurationException(string message, Exception inner) : base(message, inner) {}
		protected ConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
