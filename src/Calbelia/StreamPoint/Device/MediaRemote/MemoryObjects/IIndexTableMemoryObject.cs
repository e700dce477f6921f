/*
 * Memory block for an index table, giving access to the root menu collection block, the character
 * map resource block and the permanent bindings block.
 */
using Calbelia.Menu;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IIndexTableMemoryObject : IMemoryBlock
    {
        IMenuItemCollectionMemoryObject RootMenuMemoryObject { get; }
        IResourceMemoryObject CharacterMapMemoryObject { get; }
        /// <summary>
        /// Typed only as IMemoryBlock, unlike the other two references.
        /// </summary>
        IMemoryBlock PermanentBindingsMemoryObject { get; }

        IIndexTable IndexTable { get; }
    }
}
