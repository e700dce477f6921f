/*
 * Menu item memory object holding the heads of its binding and attribute chains; the remaining
 * elements follow each block's NextMemoryObject link.
 */
using Calbelia.StreamPoint.Device.MediaRemote.MemoryBuilders;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface ILeafMenuItemMemoryObject : IMenuItemMemoryObject
    {
        IBindingMemoryObject FirstBindingMemoryObject { get; }
        IAttributeMemoryObject FirstAttributeMemoryObject { get; }
    }
}
