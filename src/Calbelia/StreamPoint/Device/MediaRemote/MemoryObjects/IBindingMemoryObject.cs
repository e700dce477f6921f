/*
 * Memory block for one binding, with a settable link to the next binding block so that bindings
 * form a chain.
 */
using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects
{
    public interface IBindingMemoryObject : IMemoryBlock
    {
        IBinding Binding { get; }

        IBindingMemoryObject NextMemoryObject { get; set; }
    }
}
