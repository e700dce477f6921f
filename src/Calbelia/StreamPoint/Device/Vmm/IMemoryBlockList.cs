/*
 * Indexed collections of memory blocks: a read-only view that looks blocks up by position, by
 * offset or by identity, and a mutable list that adds insertion, removal, clearing and sorting on
 * top of that view.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
public interface IMemoryBlockReadOnlyList : IEnumerable
{
    int Count { get; }

    IMemoryBlock this[int index] { get; }
    IMemoryBlock GetFromOffset(int offset);
    IMemoryBlock[] ToArray();

    bool Contains(IMemoryBlock memoryBlock);
    int IndexOf(IMemoryBlock memoryBlock);
}

public interface IMemoryBlockList : IMemoryBlockReadOnlyList
{
    int Add(IMemoryBlock memoryBlock);
    void AddRange(IMemoryBlock[] memoryBlocks);
    void Insert(int index, IMemoryBlock memoryBlock);
    void Remove(IMemoryBlock memoryBlock);
    void RemoveAt(int index);
    void Clear();
    void Sort();
}
}
