/*
 * Mutable ordered list of virtual memory pages that also exposes, for each priority, the index of
 * the page to allocate from.
 */
namespace Calbelia.StreamPoint.Device.Vmm
{
internal interface IVirtualMemoryPageList : IVirtualMemoryPageReadOnlyList
{
    IMemoryPageIndexesByPriority MemoryPageIndexesByPriority { get; }

    int Add(IMemoryPage page);
    void AddRange(IMemoryPage[] pages);
    void Insert(int index, IMemoryPage page);
    void Remove(IMemoryPage page);
    void Clear();
}
}
