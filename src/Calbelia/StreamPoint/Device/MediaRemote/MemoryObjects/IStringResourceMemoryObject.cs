/*
 * Resource memory block that also exposes its content as an ASCII string.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IStringResourceMemoryObject : IResourceMemoryObject, IMemoryBlock
    {
        string AsciiString { get; }
    }
}
