/*
 * Contract for one fixed-size page of virtual memory: the blocks reserved in it, its free and
 * fragmented space, its virtual address and allocation priority, and its state in physical memory,
 * where PhysicalMemoryManager records the frame in PhysicalBaseAddress, moves PhysicalMemoryState
 * through transfer and validation, and clears IsDirtyInPhysicalMemory.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
public interface IMemoryPage
{
    int Size { get; }
    byte[] GetContent();

    int FreeSize { get; }
    int FragmentedSize { get; }
    bool IsEmpty { get; }
    bool IsFull { get; }
    int FreeOffset { get; }

    IMemoryBlockReadOnlyList MemoryBlocks { get; }
    bool Contains(IMemoryBlock memoryBlock);

    bool IsFragmented { get; }
    float FragmentationRate { get; }

    int Priority { get; set; }
    int VirtualAddress { get; }
    int VirtualBaseAddress { get; }

    void Free();
    void Free(IMemoryBlock memoryBlock);
    void Reserve(IMemoryBlock memoryBlock);

    void Write(IMemoryBlock block, byte[] src, int srcOffset, int dstInsideBlockOffset, int count);
    void Write(IMemoryBlock block, int insideBlockOffset, byte[] bytes);
    void Write(IMemoryBlock block, int insideBlockOffset, byte singleByte);


    int PhysicalBaseAddress { get; set; }
    int PhysicalAddress { get; }

    PhysicalMemoryPageState PhysicalMemoryState { get; set; }
    bool IsDirtyInPhysicalMemory { get; set; }
    void Virtualize();
}
}
