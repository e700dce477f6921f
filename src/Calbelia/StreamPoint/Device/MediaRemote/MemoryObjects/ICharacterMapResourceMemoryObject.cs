/*
 * Resource memory block that also exposes the character map resource it holds.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface ICharacterMapResourceMemoryObject : IResourceMemoryObject, IMemoryBlock
    {
        ICharacterMapResource CharacterMapResource { get; }
    }
}
