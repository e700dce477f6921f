/*
 * Exception thrown by the DeviceManager indexer when a handle is not registered, or does not map
 * to a Device.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.Khal.Proxy
{
    [Serializable]
    public class InvalidDeviceException : ApplicationException
    {
	    public InvalidDeviceException(): base() {}
	    public InvalidDeviceException(string message): base(message) {}
	    public InvalidDeviceException(string message, Exception innerException) : base(message, innerException) {}
	    /// <summary>
	    /// Lets the exception be rebuilt during deserialization, to go with the Serializable
	    /// attribute.
	    /// </summary>
	    protected InvalidDeviceException(SerializationInfo info, StreamingContext context) : base (info, context) {}
    }
}
