/*
 * Read-only, non-generic view of memory pages with Count and MaxCount, indexed access, lookup by
 * virtual base address, membership, index search and array export.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
    internal interface IVirtualMemoryPageReadOnlyList : IEnumerable
    {
        int Count { get; }

        int MaxCount { get; }

        IMemoryPage this[int index] { get; }

        IMemoryPage GetPage( int virtualBaseAddress );

        IMemoryPage[] ToArray();

        bool Contains( IMemoryPage page );

        int IndexOf( IMemoryPage page );
    }
}
