/*
 * Memory block for one attribute, with a settable link to the next attribute block and to a
 * resource block.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IAttributeMemoryObject : IMemoryBlock
    {
        IAttribute Attribute { get; }


        /// <summary>
        /// Settable next link that chains attribute blocks into a singly linked list.
        /// </summary>
        IAttributeMemoryObject NextMemoryObject { get; set; }
        IResourceMemoryObject ResourceMemoryObject { get; set; }
    }
}
