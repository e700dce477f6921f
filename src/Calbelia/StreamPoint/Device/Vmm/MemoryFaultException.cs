/*
 * Serializable MemoryException subtype; MemoryPage's write checks name it as the exception to
 * raise.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [Serializable]
    public class MemoryFaultException : MemoryException
    {
        public MemoryFaultException()
        {
        }
        public MemoryFaultException(string message)
            : base(message)
        {
        }
        public MemoryFaultException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
