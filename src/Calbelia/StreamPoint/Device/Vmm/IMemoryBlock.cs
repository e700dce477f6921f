/*
 * Contract for a block of bytes inside a memory page: its size, offset and virtual address, the
 * pages it covers, the Pointer to it, and how it is reserved, written, freed and marked dirty.
 */
using Calbelia.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
public interface IMemoryBlock
{
    int Size { get; }
    int Offset { get; }
    int VirtualAddress { get; }

    bool IsMapped { get; }
    bool IsReserved { get; }

    Set Pages { get; }

    int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory);

    Pointer Pointer { get; set; }
    void Reserve(IVirtualMemoryManagement virtualMemory, int priority);
    void Write();
    void Free();

    // has the block content been directly modified?
    void SetDirty();
}
}
