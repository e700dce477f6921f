/*
 * Abstract, serializable base of the virtual memory exceptions, derived from ApplicationException.
 * The SerializationInfo constructor lets derived exceptions be rebuilt during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Calbelia.StreamPoint.Device.Vmm
{
	#region MemoryException

	[Serializable]
    public abstract class MemoryException : ApplicationException
    {
        protected MemoryException()
            : base()
        {
        }
        protected MemoryException(string message)
            : base(message)
        {
        }
        protected MemoryException(string message, Exception inner)
            : base(message, inner)
        {
        }
        protected MemoryException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    #endregion
}
