/*
 * A page of virtual memory into which memory blocks are packed from offset 0. FreeOffset acts as a
 * bump pointer: Reserve raises it by each block's size and Free(IMemoryBlock) lowers it only when
 * the freed block ends there. When the last block leaves, the page hands itself back to the
 * VirtualMemoryManager. The page holds no bytes between calls. GetContent creates a buffer, has
 * every block write itself into it through the Write overloads, and returns a copy. A second group
 * of members tracks the physical copy of the page: its state, physical base address and dirty
 * flag. SetDirty and Virtualize update these. Most mutations lock the manager's SyncRoot.
 */
using System;
using System.ComponentModel;
using System.Text;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Device.Vmm
{
    public sealed class MemoryPage : IMemoryPage
    {
        /// <summary>
        /// -1 marks a page with no physical slot; the constructor, Virtualize and
        /// PhysicalMemoryImage.Clear set it.
        /// </summary>
        public const int NoPhysicalBaseAddress = -1;
        public const int NoVirtualBaseAddress = -1;

        /// <summary>
        /// FragmentationRate returns this when the page has no blocks.
        /// </summary>
        private const float NoFragmentionRate = 0f;

        #region Class Fields
        [NonSerialized]
        private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
        #endregion

        #region Instance Constructor/Destructor

        // Internal use only. Creation of memory pages must be done through IVirtualMemoryManagement
        internal MemoryPage(int virtualBaseAddress, int priority, IVirtualMemoryManagement virtualMemory)
        {
            // A new page starts empty, with no block list, and as VirtualOnly with no physical
            // address and no dirty flag.
            m_freeOffset = 0;
            m_virtualBaseAddress = virtualBaseAddress;
            m_priority = priority;
            m_virtualMemory = virtualMemory;

            m_physicalBaseAddress = NoPhysicalBaseAddress;
            m_physicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
            m_isDirtyInPhysicalMemory = false;
        }

        #endregion

        /// <summary>
        /// For example, a validated page gives "[VBA=0x0012, PBA=0x03 V]". A VirtualOnly page shows
        /// "VO" and no physical address, and an unknown state shows an empty marker.
        /// </summary>
        public override string ToString()
        {
            string prefix = string.Empty;
            string text = string.Empty;

            switch (PhysicalMemoryState)
            {
                case PhysicalMemoryPageState.Transferred:
                    prefix = "T";
                    text = string.Format("[VBA=0x{0:X04}, PBA=0x{1:X02} {2}]", VirtualBaseAddress, PhysicalBaseAddress, prefix);
                    break;
                case PhysicalMemoryPageState.Validated:
                    prefix = "V";
                    text = string.Format("[VBA=0x{0:X04}, PBA=0x{1:X02} {2}]", VirtualBaseAddress, PhysicalBaseAddress, prefix);
                    break;
                case PhysicalMemoryPageState.VirtualOnly:
                    prefix = "VO";
                    text = string.Format("[VBA=0x{0:X04}, {1}]", VirtualBaseAddress, prefix);
                    break;
                default: // Illegal state
                    text = string.Format("[VBA=0x{0:X04}, {1}]", VirtualBaseAddress, prefix);
                    break;
            }

            return text;
        }

        #region IEquatable<MemoryPage> Members
        /// <summary>
        /// Two pages are equal when their virtual base addresses match, whatever their blocks or
        /// physical state.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(obj, null) == true)
                return false;

            MemoryPage page = (MemoryPage)obj;
            return page.VirtualBaseAddress == VirtualBaseAddress;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Two null references or the same reference give true; a null left side with a non-null
        /// right side gives false; otherwise Equals decides.
        /// </summary>
        public static bool operator == (MemoryPage page1, MemoryPage page2)
        {
            if (object.ReferenceEquals(page1, page2) == true)
                return true;

            if (object.ReferenceEquals(page1, null) == true)
                return false;

            return page1.Equals(page2);
        }

        public static bool operator != (MemoryPage page1, MemoryPage page2)
        {
            return (!(page1 == page2));
        }
        #endregion

        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        [Category("Content")]
        public int Size
        {
            get
            {
                // The page size belongs to the owning manager, not to the page.
                return m_virtualMemory.PageSize;
            }
        }

        public byte[] GetContent()
        {
            // The virtual base address is logged as four hex digits, as in ToString.
            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress));

            byte[] clonedContent;
            lock (m_virtualMemory.SyncRoot)
            {
                // The buffer is sized to FreeOffset, not to the page size, so the image ends after
                // the last placed byte; bytes in gaps between blocks stay zero.
                m_content = new byte[FreeOffset];
                // Each block writes itself back through the public Write overloads, which copy
                // into m_content at the block's offset.
                Write();
                clonedContent = m_content.Clone() as byte[];
                // m_content is reset once the copy is taken, so the Write overloads only have a
                // buffer during GetContent.
                m_content = null;

                Log.MethodExitId(VirtualBaseAddress, ToString(clonedContent));
            }

            return clonedContent;
        }

        /// <summary>
        /// Hex dump for the log, one space before each byte: {0x0A, 0xFF} gives " 0A FF".
        /// </summary>
        private string ToString(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
            {
                sb.AppendFormat(" {0:X02}", b);
            }

            return sb.ToString();
        }

        #region Instance Properties
        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        [Category("Content")]
        public int FreeSize
        {
            get
            {
                // With a page size of 0x100 and a free offset of 0x30, 0xD0 bytes remain at the
                // end.
                return Size - FreeOffset;
            }
        }

        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        [Category("Content")]
        public int FragmentedSize
        {
            get
            {
                // Sums the gaps between blocks, taking list order as address order. Blocks at 0
                // (size 4) and 6 (size 2) leave a gap of 2.
                Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress));

                // A page that never had a block has no list, so it reports no gaps.
                if (m_memoryBlocks == null)
                    return 0;

                int expectedOffset = 0;
                int fragmentedSize = 0;
                foreach (IMemoryBlock memoryBlock in MemoryBlocks.ToArray())
                {
                    // Gap between the end of the previous listed block and the start of this one.
                    fragmentedSize += memoryBlock.Offset - expectedOffset;
                    expectedOffset = memoryBlock.Offset + memoryBlock.Size;
                }

                Log.MethodExitId(VirtualBaseAddress, fragmentedSize);
                return fragmentedSize;
            }
        }

        [Category("Content")]
        public bool IsEmpty
        {
            get
            {
                // Based on the free offset, not the block list, so freeing a block that does not
                // end the page leaves it non-empty.
                return FreeOffset == 0;
            }
        }

        [Category("Content")]
        public bool IsFull
        {
            get
            {
                // True once the blocks reach exactly the page size.
                return FreeOffset == Size;
            }
        }

        [Category("Content")]
        [ReadOnly(true)]
        [TypeConverter(typeof(Int32ToHexa1TypeConverter))]
        public int FreeOffset
        {
            // This is the next unused byte, and every reserved block lies below it.
            get
            {
                return m_freeOffset;
            }
            set
            {
                m_freeOffset = value;
            }
        }

        /// <summary>
        /// Callers of the interface get the block list only through its read-only view.
        /// </summary>
        IMemoryBlockReadOnlyList IMemoryPage.MemoryBlocks
        {
            get
            {
                return MemoryBlocks;
            }
        }

        public bool Contains(IMemoryBlock memoryBlock)
        {
            return MemoryBlocks.Contains(memoryBlock);
        }

        [Category("Content")]
        public bool IsFragmented
        {
            get
            {
                // Stops at the first block that starts after the end of the previous one; blocks
                // at 0 (size 4) and 4 (size 2) give false.
                Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress));

                if (m_memoryBlocks == null)
                {
                    Log.MethodExitId(VirtualBaseAddress, false);
                    return false;
                }

                int expectedOffset = 0;
                lock (m_virtualMemory.SyncRoot)
                {
                    foreach (IMemoryBlock memoryBlock in MemoryBlocks.ToArray())
                    {
                        if (memoryBlock.Offset > expectedOffset)
                        {
                            Log.MethodExitId(VirtualBaseAddress, true);
                            return true;
                        }

                        expectedOffset = memoryBlock.Offset + memoryBlock.Size;
                    }
                }

                Log.MethodExitId(VirtualBaseAddress, false);
                return false;
            }
        }

        [Category("Content")]
        public float FragmentationRate
        {
            get
            {
                // Share of blocks preceded by a gap. Blocks at 0 (size 4), 6 (size 2) and 8 (size
                // 1) give 1/3.
                Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress));

                if (m_memoryBlocks == null)
                    return NoFragmentionRate;

                int nbMemoryBlocks;
                int fragmentedMemoryBlocks = 0;
                int expectedOffset;

                lock (m_virtualMemory.SyncRoot)
                {
                    nbMemoryBlocks = MemoryBlocks.Count;
                    // An empty list returns early, which keeps the division below away from zero.
                    if (nbMemoryBlocks == 0)
                        return NoFragmentionRate;

                    expectedOffset = 0;
                    foreach (IMemoryBlock memoryBlock in MemoryBlocks.ToArray())
                    {
                        if (memoryBlock.Offset > expectedOffset)
                            fragmentedMemoryBlocks++;

                        expectedOffset = memoryBlock.Offset + memoryBlock.Size;
                    }
                }

                Log.MethodExitId(VirtualBaseAddress, (float)fragmentedMemoryBlocks / nbMemoryBlocks);
                return (float)fragmentedMemoryBlocks / nbMemoryBlocks;
            }
        }

        [Category("Identification")]
        public int Priority
        {
            get
            {
                return m_priority;
            }
            set
            {
                m_priority = value;
            }
        }

        [Category("Identification")]
        [TypeConverter(typeof(Int32ToHexa3TypeConverter))]
        public int VirtualAddress
        {
            get
            {
                // With virtual base 3 and a page size of 0x100, this gives 0x300.
                return VirtualBaseAddress * Size;
            }
        }

        [Category("Identification")]
        [TypeConverter(typeof(Int32ToHexa2TypeConverter))]
        public int VirtualBaseAddress
        {
            get
            {
                return m_virtualBaseAddress;
            }
        }
        #endregion

        #region Instance Methods
        // Free logical association between all memory blocks and this memory page.
        public void Free()
        {
            if (m_memoryBlocks != null)
            {
                lock (m_virtualMemory.SyncRoot)
                {
                    // The loop ends because each block's Free calls back into Free(IMemoryBlock),
                    // which removes it from this list. The last removal also frees the page in the
                    // manager.
                    while(MemoryBlocks.Count > 0)
                        MemoryBlocks[0].Free();
                }
            }
        }
        #endregion

        #region Internal Use Only

        #region Instance Methods
        /// <summary>
        /// The block's own offset comes from its Pointer; this only advances the free offset past
        /// it and lists it.
        /// </summary>
        public void Reserve(IMemoryBlock memoryBlock)
        {
            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress), memoryBlock);
            lock (m_virtualMemory.SyncRoot)
            {
                FreeOffset += memoryBlock.Size;
                MemoryBlocks.Add(memoryBlock);
                SetDirty(); // Caution: must be called after the adding of the memoryBlock
            }
            Log.MethodExitId(VirtualBaseAddress);
        }

        public void Free(IMemoryBlock memoryBlock)
        {
            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress), memoryBlock);
            lock (m_virtualMemory.SyncRoot)
            {
                // The free offset is lowered only for the block that ends it. With free offset
                // 0x30, a block at 0x20 of size 0x10 brings it back to 0x20. A block freed from
                // the middle leaves a gap, which the fragmentation properties count.
                if (FreeOffset == (memoryBlock.Offset + memoryBlock.Size))
                    FreeOffset -= memoryBlock.Size;

                MemoryBlocks.Remove(memoryBlock);
                // An empty page is handed back to the manager, which needs the concrete
                // VirtualMemoryManager type here.
                if (MemoryBlocks.Count == 0)
                    (m_virtualMemory as VirtualMemoryManager).Free(this);

                SetDirty(); // Caution: must be called after the removing of the memoryBlock
            }
            Log.MethodExitId(VirtualBaseAddress);
        }

		/// <summary>
		/// Meant to be called from a block's Write during GetContent, when m_content exists.
		/// </summary>
		public void Write(IMemoryBlock block, byte[] src, int srcOffset, int dstInsideBlockOffset, int count)
		{
            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress), block, src.Length, srcOffset, dstInsideBlockOffset, count);
			// Bounds are left to Buffer.BlockCopy, which throws when the range falls outside
			// either array.
			Buffer.BlockCopy(src, srcOffset, m_content, (block.Offset + dstInsideBlockOffset), count);
            Log.MethodExitId(VirtualBaseAddress);
		}
        public void Write(IMemoryBlock block, int insideBlockOffset, byte[] bytes)
        {
            // The bytes must fit inside the block: for a block of size 8 and 3 bytes, valid
            // offsets run from 0 to 5. The check names MemoryFaultException as its exception type.
            Assert.InRange(insideBlockOffset, "insideBlockOffset", 0, (block.Size - bytes.Length), string.Format("Failed to write {0} byte(s) in {1} at offset=0x{2:X02})",
                bytes.Length, this, block.Offset + insideBlockOffset), typeof(MemoryFaultException));

            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress), block, insideBlockOffset, bytes.Length);
            bytes.CopyTo(m_content, block.Offset + insideBlockOffset);
            Log.MethodExitId(VirtualBaseAddress);
        }

        public void Write(IMemoryBlock block, int insideBlockOffset, byte singleByte)
        {
            // A single byte may go anywhere from 0 to Size-1 within the block.
            Assert.InRange(insideBlockOffset, "insideBlockOffset", 0, block.Size - 1, string.Format("Failed to write 1 byte in {0} at offset=0x{1:X02})",
                this, block.Offset + insideBlockOffset), typeof(MemoryFaultException));

            Log.MethodEntryId(string.Format("0x{0:X04}", VirtualBaseAddress), block, insideBlockOffset, singleByte);
            m_content[block.Offset + insideBlockOffset] = singleByte;
            Log.MethodExitId(VirtualBaseAddress);
        }
        #endregion

        #region Instance Properties
        private IMemoryBlockList MemoryBlocks
        {
            get
            {
                // Created on first use; the properties that test m_memoryBlocks for null treat a
                // missing list as a page without blocks.
                if (m_memoryBlocks == null)
                    return m_memoryBlocks = new MemoryBlockList();

                return m_memoryBlocks;
            }
        }
        #endregion

        #region IPhysicalMemoryPage Members
        public int PhysicalBaseAddress
        {
            get
            {
                return m_physicalBaseAddress;
            }
            set
            {
                m_physicalBaseAddress = value;
            }
        }

        public int PhysicalAddress
        {
            get
            {
                // This scales the slot number by the page size: slot 2 with a 0x100 page gives
                // 0x200.
                return PhysicalBaseAddress * Size;
            }
        }

        public PhysicalMemoryPageState PhysicalMemoryState
        {
            get
            {
                return m_physicalMemoryState;
            }
            set
            {
                // Every state change is logged with the page's ToString text.
                Log.MethodEntryId(this, value);
                m_physicalMemoryState = value;
            }
        }
        #endregion

        public bool IsDirtyInPhysicalMemory
        {
            get
            {
                return m_isDirtyInPhysicalMemory;
            }
            set
            {
                Log.MethodEntryId(this, value);
                m_isDirtyInPhysicalMemory = value;
            }
        }
        #endregion

        /// <summary>
        /// Returns the physical side to its initial state; the blocks and the free offset are
        /// untouched.
        /// </summary>
        public void Virtualize()
        {
            PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
            PhysicalBaseAddress = NoPhysicalBaseAddress;
            IsDirtyInPhysicalMemory = false;
        }

        #region Instance Fields
        private IVirtualMemoryManagement m_virtualMemory;
        private int m_priority;
        private int m_freeOffset;
        private int m_virtualBaseAddress;

        /// <summary>
        /// Non-null only while GetContent is running.
        /// </summary>
        private byte[] m_content;
        private IMemoryBlockList m_memoryBlocks;

        private int m_physicalBaseAddress;
        private PhysicalMemoryPageState m_physicalMemoryState;
        private bool m_isDirtyInPhysicalMemory;
        #endregion

        #region Private
        internal void SetDirty()
        {
            // A VirtualOnly page has no physical copy to mark. Skipping an already dirty page
            // avoids a repeated logged set.
            if (PhysicalMemoryState != PhysicalMemoryPageState.VirtualOnly && IsDirtyInPhysicalMemory == false)
                IsDirtyInPhysicalMemory = true;
        }

        private void Write()
        {
            // A snapshot is iterated, so the list is not read through its live enumerator while
            // blocks write.
            foreach (IMemoryBlock memoryBlock in MemoryBlocks.ToArray())
            {
                memoryBlock.Write();
            }
        }
        #endregion
    }
}
