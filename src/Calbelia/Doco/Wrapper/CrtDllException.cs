/*
 * Exception type for failures to start or stop the C runtime, with the standard four constructors.
 */
namespace Calbelia.Doco.Wrapper
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// The attribute, together with the (SerializationInfo, StreamingContext) constructor, lets
    /// instances be serialized across boundaries.
    /// </summary>
    [Serializable]
    public class CrtDllException : ApplicationException
    {
        public CrtDllException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public CrtDllException(string message) : base(message)
        {
        }

        public CrtDllException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public CrtDllException()
        {
        }
    }
}
