/*
 * Exception thrown by the Mixers name indexer when no mixer with the requested name is held; the
 * protected constructor lets it be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.IO.Audio.Proxy {
	[Serializable]
	public class InvalidDeviceException : System.ApplicationException {
		
		public InvalidDeviceException() {
		}
		
		public InvalidDeviceException(string message) : base(message) {
		}
		
		public InvalidDeviceException(string message, Exception innerException) : base (message, innerException) {
		}
		
		protected InvalidDeviceException(SerializationInfo info, StreamingContext context) : base (info, context) {
		}
		
	}
}
