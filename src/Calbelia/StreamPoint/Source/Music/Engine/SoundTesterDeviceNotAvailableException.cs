/*
 * Plain exception with the standard constructors, passing message and inner exception on to
 * Exception. The Serializable attribute and the protected serialization constructor let instances
 * be serialized and rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint.Source.Music.Engine
{
	[Serializable]
	public class SoundTesterDeviceNotAvailableException : Exception
	{
		public SoundTesterDeviceNotAvailableException()
		{
		}

		public SoundTesterDeviceNotAvailableException(string message) 
			: base(message)
		{
		}

		public SoundTesterDeviceNotAvailableException(string message, Exception inner) 
			: base(message, inner)
		{
		}

		protected SoundTesterDeviceNotAvailableException(SerializationInfo info, StreamingContext context) 
			: base(info, context) 
		{
		}
	}
}
