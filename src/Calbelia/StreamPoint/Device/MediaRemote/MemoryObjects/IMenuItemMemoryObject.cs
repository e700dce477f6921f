/*
 * Adds to a menu memory object its parent, a byte stencil id, and a settable ushort menu index
 * together with that index's virtual address.
 */
namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IMenuItemMemoryObject : IMenuMemoryObject, IFastMenuItemMemoryObject
    {
        IMenuMemoryObject ParentMenuMemoryObject { get; }
        byte StencilId { get; }
        ushort MenuIndex { get; set; }
        int MenuIndexVirtualAddress { get; }
    }
}
