/*
 * Memory block for a menu component that links to its previous and next items, both as menu items
 * and as memory objects, each with a pointer virtual address.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IMenuMemoryObject : IMemoryBlock
    {
        IMenuBase MenuComponent { get; }

        IMenuItem PreviousItem { get; }
        IMenuMemoryObject PreviousItemMemoryObject { get; }
        /// <summary>
        /// Settable, unlike PreviousItemMemoryObject, so another neighbour block can be assigned
        /// here.
        /// </summary>
        IMenuMemoryObject OverridenPreviousItemMemoryObject { get; set; }
        int PreviousItemPointerVirtualAddress { get; }

        IMenuItem NextItem { get; }
        IMenuMemoryObject NextItemMemoryObject { get; }
        IMenuMemoryObject OverridenNextItemMemoryObject { get; set; }
        int NextItemPointerVirtualAddress { get; }
        int Attribute0VirtualAddress { get; }

    }

}
