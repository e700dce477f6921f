/*
 * Abstract base for a block of bytes placed in a memory page. A block's location is held in a
 * Pointer, which gives the page, the offset and the virtual address. Reserve asks the virtual
 * memory manager for a location when the block is not yet mapped, then registers the block with
 * that page. Free unregisters the block and resets the Pointer to Pointer.Null. When the page
 * builds its content, it calls each block's Write, which a derived class implements. The remaining
 * properties expose the block's position and state through Monitor and ComponentModel attributes.
 */
using System;
using System.ComponentModel;

using Calbelia.Collections;

namespace Calbelia.StreamPoint.Device.Vmm
{
    [MonitorAction("Display memory page", "ShowMemoryPage")]
    public abstract class MemoryBlock : IMemoryBlock
    {
        private Pointer m_pointer;

        protected MemoryBlock()
        {
            m_pointer = Pointer.Null;
        }

        [Category("Identification")]
        [MonitorProperty("Properties", false)]
        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        public int Offset
        {
            get
            {
                return Pointer.Offset;
            }
        }

        [MonitorProperty("Properties", "Virtual Address", false)]
        [Category("Identification")]
        [TypeConverter(typeof(Int32ToHexa3TypeConverter))]
        public int VirtualAddress
        {
            get
            {
                return Pointer.VirtualAddress;
            }
        }

        /// <summary>
        /// For debugging only
        /// </summary>
        public bool IsMapped
        {
            get
            {
                // A block counts as mapped whenever its Pointer is not null, even if the page no
                // longer lists it.
                return !Pointer.IsNull;
            }
        }

        /// <summary>
        /// For both resource monitoring and debugging
        /// </summary>
        [Category("Reservation & Writing")]
        [MonitorProperty("Properties", "Reserved", false)]
        public virtual bool IsReserved
        {
            get
            {
                // An unmapped block has no page to ask, so it short-circuits to false.
                if (IsMapped == false)
                    return false;

                // Mapped but not reserved happens before Reserve registers the block or after the
                // page drops it.
                return Pointer.Page.Contains(this);
            }
        }

        /// <summary>
        /// Sometimes a memory block is spread between two consecutive memory pages.
        /// This is the case, for example, of a RgbBmp which is put at the end of a page.
        /// </summary>
        public virtual Set Pages
        {
            // The base version returns an empty set when unmapped and otherwise the one page of
            // the Pointer; derived classes may override it to add a following page.
            get
            {
                Set pages = new Set();
                if (IsMapped == true)
                    pages.Add(Pointer.Page);

                return pages;
            }
        }

        public virtual int GetMinSizeToAllocate(IVirtualMemoryManagement virtualMemory)
        {
            // Reserve passes this value to Allocate, so an override can ask for more room than
            // Size.
            return Size;
        }

        /// <summary>
        /// For internal use only (VirtualMemoryManager)
        /// </summary>
        [Browsable(false)]
        public Pointer Pointer
        {
            get
            {
                return m_pointer;
            }
            set
            {
                m_pointer = value;
            }
        }

        public virtual void Reserve(IVirtualMemoryManagement virtualMemory, int priority)
        {
            int offsetInHeap;
            // All allocation and page bookkeeping for one manager is serialized on its SyncRoot.
            lock (virtualMemory.SyncRoot)
            {
                // An already mapped block keeps its existing location and is only registered again
                // with its page.
                if (IsMapped == false)
                    Pointer = virtualMemory.Allocate(priority, GetMinSizeToAllocate(virtualMemory), out offsetInHeap);

                // The page then advances its free offset by Size and adds this block to its list.
                Pointer.Page.Reserve(this);
            }
        }

        public virtual void Free()
        {
            // The page must be told first, while the Pointer still holds the offset;
            // MemoryPage.Free reads it to decide whether to lower its free offset.
            Pointer.Page.Free((IMemoryBlock)this);
            Pointer = Pointer.Null;
        }

        /// <summary>
        /// Marks the owning page dirty; MemoryPage only does this when the page has a physical
        /// copy.
        /// </summary>
        public void SetDirty()
        {
            (Pointer.Page as MemoryPage).SetDirty();
        }

        /// <summary>
        /// For resource monitoring only
        /// </summary>
        [Category("Identification")]
        protected string TypeName
        {
            get
            {
                return GetType().Name;
            }
        }

        /// <summary>
        /// For resource monitoring only
        /// </summary>
        [MonitorProperty("Properties", "Physical Address", false)]
        public int PhysicalAddress
        {
            get
            {
                int physicalAddress = -1;
                // The result is -1 unless the block is reserved and its page is Validated; with
                // physical base 0x03 and offset 0x10, it gives 0x310.
                if (IsReserved == true)
                {
                    if (Pointer.Page.PhysicalMemoryState == PhysicalMemoryPageState.Validated)
                        physicalAddress = (Pointer.Page.PhysicalBaseAddress << 8) + Offset;
                }

                return physicalAddress;
            }
        }

        /// <summary>
        /// For resource monitoring only
        /// </summary>
        [MonitorProperty("Properties", "Priority", false)]
        protected int Priority
        {
            get
            {
                // -1 stands for an unmapped block, which has no page priority.
                if (IsMapped == false)
                    return -1;

                return Pointer.Page.Priority;
            }
        }

        [MonitorProperty("Properties", false)]
        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        [Category("Identification")]
        public abstract int Size
        {
            get;
        }

        public abstract void Write();
    }
}
