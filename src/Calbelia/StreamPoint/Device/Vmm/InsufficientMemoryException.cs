/*
 * A serializable MemoryException subtype with the three usual constructors, each passing its
 * arguments straight to the base; it adds no state.
 */
using System;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [Serializable]
    public class InsufficientMemoryException : MemoryException
    {
        public InsufficientMemoryException()
            : base()
        {
        }
        public InsufficientMemoryException(string message)
            : base(message)
        {
        }
        public InsufficientMemoryException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
