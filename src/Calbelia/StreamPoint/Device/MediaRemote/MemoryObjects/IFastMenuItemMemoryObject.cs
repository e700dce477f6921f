/*
 * Exposes the fast-previous and fast-next neighbours of a menu item, each both as the menu item
 * and as its memory object.
 */
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IFastMenuItemMemoryObject
    {
        IMenuItem FastPreviousItem { get; }
        IMenuMemoryObject FastPreviousItemMemoryObject { get; }

        IMenuItem FastNextItem { get; }
        IMenuMemoryObject FastNextItemMemoryObject { get; }
    }
}
