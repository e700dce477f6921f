using System.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
public interface IPhysicalMemoryPages : IEnumerable
{
    int Count { get; }
    int MaxCount { get; }
    bool IsFull { get; }
    bool IsEmpty { get; }
    /// <summary>
    /// The frame index used when the memory is not full.
    /// </summary>
    int FirstFreeBaseAddress { get; }

    // maybe quite slow
    bool Contains(IMemoryPage page);
    // return null if physicalBaseAddress is not already used
    IMemoryPage this[int physicalBaseAddress] { get; }
    IMemoryPage GetFromVirtualBaseAddress(int virtualBaseAddress);

    IMemoryPage Oldest { get; }  // page with the oldest transfer-time
    IMemoryPage[] ToArray();

    // throw an exception if physicalBaseAddress is already used
    void Add(int physicalBaseAddress, IMemoryPage page);
    void Remove(IMemoryPage page);
    void Clear();
}
}
