/*
 * Memory block that carries a byte key and a raw payload, reports whether it is splitable, and
 * links to a continuation block.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IResourceMemoryObject : IMemoryBlock
    {
        byte Key { get; }
        byte[] Payload { get; }
        bool IsSplitable { get; }
        IResourceMemoryObject ContinuationMemoryObject { get; }
    }
}
