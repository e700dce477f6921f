/*
 * Orders memory blocks by ascending virtual address, using the difference of the two addresses;
 * MemoryBlockList.Sort uses it.
 */
using System.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
    internal sealed class MemoryBlockComparer : IComparer
    {
        public MemoryBlockComparer()
        {
        }

        #region IComparer Members

        public int Compare(object block1, object block2)
        {
            return (block1 as IMemoryBlock).VirtualAddress - (block2 as IMemoryBlock).VirtualAddress;
        }

        #endregion
    }
}
