/*
 * Menu item memory object that has children: besides the heads of its binding and attribute
 * chains, it tracks the selected child, that child's row offset and the number of children.
 */
using Calbelia.Menu;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IMenuItemCollectionMemoryObject : IMenuItemMemoryObject, IMenuMemoryObject
    {
        IBindingMemoryObject FirstBindingMemoryObject { get; }
        IAttributeMemoryObject FirstAttributeMemoryObject { get; }

        IMenuItem SelectedChildItem { get; set; }
        void ResetSelectedChildItem();
        IMenuMemoryObject SelectedChildItemMemoryObject { get; }
        /// <summary>
        /// Gives a virtual address beside the value, as SelectedRowOffsetVirtualAddress does for
        /// the row offset.
        /// </summary>
        int SelectedChildItemMemoryObjectVirtualAddress { get; }

        int SelectedRowOffset { get; set; }
        int SelectedRowOffsetVirtualAddress { get; }

        /// <summary>
        /// A ushort, so the child count cannot exceed 65535.
        /// </summary>
        ushort ChildrenMenuItemsCount { get; set; }
    }
}
