/*
 * Manages a virtual address space of up to PageMaxCount pages of PageSize bytes each. It creates
 * pages on demand when a caller allocates and hands out a Pointer to the free space of the chosen
 * page. Pages are kept sorted by virtual base address in VirtualMemoryPageList, which also tracks,
 * for each priority, the index of the page to allocate from next; MemoryPageIndexesByPriority
 * shifts those indexes as pages are inserted or removed. Page faults are served by loading the
 * missing page through the IPhysicalMemoryManagement, evicting a page chosen by GetPageToOverwrite
 * when every frame is taken. PageMaxCount, Pages, GetPage, Allocate and Free() lock SyncRoot,
 * which is the manager itself.
 */
using System;
using System.ComponentModel;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;

namespace Calbelia.StreamPoint.Device.Vmm
{
/// <summary>
/// Public contract of the virtual memory manager: sizing, page lookup, allocation overloads,
/// release, page events and the physical memory it loads pages into.
/// </summary>
public interface IVirtualMemoryManagement
{
    object SyncRoot { get; }

    int Size { get; }
    int FreeSize { get; }
    int PageMaxCount { get; }
    int PageSize { get; }
    IMemoryPage[] Pages { get; }

    IMemoryPage GetPage(int virtualBaseAddress);
    Pointer Allocate(int priority, int requestedSize, out int availableSize);
    Pointer Allocate(int priority, int minSize, int requestedSize, out int availableSize);
    Pointer Allocate(int priority, int requestedSize, bool newPage, out int availableSize);
    Pointer Allocate(int priority, int minSize, int requestedSize, bool newPage, out int availableSize);
    void Free();

    event PageCreatedDelegate PageCreated;
    event PageRemovedDelegate PageRemoved;
    event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed;
    IPhysicalMemoryManagement PhysicalMemory { get; }
}

public abstract class VirtualMemoryManager : IVirtualMemoryManagement
{
    [NonSerialized]
    protected static Log Log = new Log();

    /// <summary>
    /// Value that means no page is recorded for a priority, matching the -1 the priority map
    /// returns, and the starting value while searching for a free base address.
    /// </summary>
    private const int NoIndex = -1;

    /// <summary>
    /// Pages sorted by ascending virtual base address; Allocate relies on this order to find a gap.
    /// </summary>
    private IVirtualMemoryPageList m_pages;
    private int m_pageSize;
    private IPhysicalMemoryManagement m_physicalMemory;

    /// <summary>
    /// Subclass hook that picks the resident page to evict when a page fault finds every frame in
    /// use; the faulting page reuses its frame.
    /// </summary>
    protected abstract IMemoryPage GetPageToOverwrite();

    // events
    private PageCreatedDelegate PageCreatedEvent;
    /// <stereotype>event</stereotype>
    public event PageCreatedDelegate PageCreated
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { PageCreatedEvent += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { PageCreatedEvent -= value; }
    }

    private PageRemovedDelegate PageRemovedEvent;
    /// <stereotype>event</stereotype>
    public event PageRemovedDelegate PageRemoved
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { PageRemovedEvent += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { PageRemovedEvent -= value; }
    }

    private PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessedEvent;
    /// <stereotype>event</stereotype>
    public event PageFaultAlreadyProcessedDelegate PageFaultAlreadyProcessed
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { PageFaultAlreadyProcessedEvent += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { PageFaultAlreadyProcessedEvent -= value; }
    }

    public VirtualMemoryManager(IPhysicalMemoryManagement physicalMemory, int pageMaxCount, int pageSize)
    {
        // Page count is limited to 1..65536 and page size to 1..256 bytes; the list's capacity
        // becomes PageMaxCount.
        Assert.InRange(pageMaxCount, "pageMaxCount", 1, 65536);
        Assert.InRange(pageSize, "pageSize", 1, 256);

        m_pageSize= pageSize;

        m_pages = new VirtualMemoryPageList(pageMaxCount);
        m_physicalMemory = physicalMemory;
    }

    /// <summary>
    /// Returns the manager itself, so outside code that locks SyncRoot is serialised with the
    /// locked members here.
    /// </summary>
    public object SyncRoot
    { get { return this; } }

    [TypeConverter(typeof(Int32ToHexaTypeConverter))]
    [Category("Content")]
    public int Size
    { get { return (this.PageMaxCount * PageSize); } }

    [Category("Content")]
    [TypeConverter(typeof(Int32ToHexaTypeConverter))]
    public int FreeSize
    {
        // Adds the free bytes of each existing page to a full PageSize for each page not yet
        // created: with MaxCount 4, PageSize 256 and two pages having 10 and 0 free bytes, the
        // result is 10 + 2 * 256 = 522.
        get
        {
            int freeSize = 0;

            foreach (IMemoryPage memoryPage in m_pages)
                freeSize += memoryPage.FreeSize;

            return (freeSize + (m_pages.MaxCount - m_pages.Count) * PageSize);
        }
    }

    public int PageMaxCount
    {
        get
        {
            int pageMaxCount;
            lock (SyncRoot)
            { pageMaxCount = m_pages.MaxCount; }
            return pageMaxCount;
        }
    }

    public int PageSize
    { get { return m_pageSize; } }

    [Browsable(false)]
    public IMemoryPage[] Pages
    {
        get
        {
            IMemoryPage[] pages;
            lock (SyncRoot)
            { pages = m_pages.ToArray(); }
            return pages;
        }
    }

    /// <summary>
    /// Returns the page with exactly this base address, or null when none exists.
    /// </summary>
    public IMemoryPage GetPage(int virtualBaseAddress)
    {
        IMemoryPage page;
        lock (SyncRoot)
        { page = m_pages.GetPage(virtualBaseAddress); }
        return page;
    }

    public Pointer Allocate(int priority, int requestedSize, out int availableSize)
    { return this.Allocate(priority, requestedSize, false, out availableSize); }

    public Pointer Allocate(int priority, int minSize, int requestedSize, out int availableSize)
    { return this.Allocate(priority, minSize, requestedSize, false, out availableSize); }

    /// <summary>
    /// Uses the requested size as the minimum size as well.
    /// </summary>
    public Pointer Allocate(int priority, int requestedSize, bool newPage, out int availableSize)
    { return this.Allocate(priority, requestedSize, requestedSize, newPage, out availableSize); }

    // [index-based dichotomy algorithm]
    public Pointer Allocate(int priority, int minSize, int requestedSize, bool newPage, out int availableSize)
    {
        // minSize must fit in one page. Unless newPage forces a fresh page, the page recorded for
        // this priority is reused when it still has at least minSize free bytes; the returned
        // Pointer addresses its FreeOffset, and availableSize reports its whole free space.
        // Otherwise a new page is created in a free base address slot.
        Assert.InRange(minSize, "minSize", 1, this.PageSize);

        Pointer allocatedPointer;
        lock (SyncRoot)
        {
            IMemoryPage memoryPage = null;
            if (!newPage && m_pages.MemoryPageIndexesByPriority[priority] != NoIndex)
                memoryPage = m_pages[m_pages.MemoryPageIndexesByPriority[priority]];

            if ((memoryPage != null) && (minSize <= memoryPage.FreeSize))
            {
                availableSize = memoryPage.FreeSize;
                allocatedPointer = Pointer.Create(memoryPage, memoryPage.FreeOffset);
            }
            else
            {
                // An empty list takes base 0 at index 0; otherwise both values are chosen below.
                int pageCount = m_pages.Count;
                int newPageVirtualBaseAddress = pageCount > 0 ? NoIndex : 0;
                int newPageIndex = pageCount > 0 ? NoIndex : 0;

                IMemoryPage lastPage = pageCount > 0 ? m_pages[pageCount - 1] : null;

                // When the last page's base equals Count - 1, the bases run from 0 without a gap,
                // so the new page goes at the end with base Count; for example, bases 0, 1, 2 give
                // base 3 at index 3.
                if ((lastPage != null) && (pageCount < m_pages.MaxCount) && (pageCount == lastPage.VirtualBaseAddress + 1))
                {
                    // a page can be inserted at the end of the array
                    newPageVirtualBaseAddress = pageCount;
                    newPageIndex = pageCount;
                }
                else
                {
                    // a page have to be inserted between : search for the insertion point
                    // dichotomy algorithm
                    int fromIndex = 0;
                    int toIndex = pageCount - 1;
                    int index = 0;
                    int virtualBaseAddress = 0;
                    // Binary search for a gap: a page at index i whose base exceeds i shows a
                    // missing base at or before i, so toIndex moves down; otherwise fromIndex
                    // moves up, and the loop stops when the two are adjacent. With bases 0, 1, 3,
                    // 4: index 1 moves fromIndex to 1, index 2 has base 3 > 2 so toIndex becomes
                    // 2, and the new page gets base 2 at index 2.
                    if (pageCount > 0)
                    {
                        // When the list already holds MaxCount pages, allocation fails with
                        // InsufficientMemoryException.
                        if (pageCount == m_pages.MaxCount)
                            throw new InsufficientMemoryException();
                        while ((index = (fromIndex + toIndex) / 2) > fromIndex)
                        {
                            virtualBaseAddress = m_pages[index].VirtualBaseAddress;
                            if (virtualBaseAddress > index)
                                toIndex = index;
                            else
                                fromIndex = index;
                        }
                        newPageVirtualBaseAddress = m_pages[fromIndex].VirtualBaseAddress + 1;
                        newPageIndex = fromIndex + 1;
                        // The search never tests for a gap before the first page, so a first page
                        // whose base is above 0 sends the new page to base 0 at index 0.
                        if (m_pages[0].VirtualBaseAddress > 0)
                        {
                            newPageVirtualBaseAddress = 0;
                            newPageIndex = 0;
                        }
                    }
                }
                // Inserting the page records its index as its priority's current page and shifts
                // the recorded indexes of the pages after it; listeners learn the new base before
                // the pointer is returned.
                IMemoryPage createdPage = new MemoryPage(newPageVirtualBaseAddress, priority, this);
                m_pages.Insert(newPageIndex, createdPage);

                RaisePageCreated(newPageVirtualBaseAddress);

                availableSize = createdPage.FreeSize;
                allocatedPointer = Pointer.Create(createdPage, createdPage.FreeOffset);
            }
        }
        return allocatedPointer;
    }

    public void Free()
    {
        lock (SyncRoot)
        {
            // free all pages
            while (m_pages.Count > 0)
                m_pages[0].Free();
            m_pages.Clear();
        }
    }

    public IPhysicalMemoryManagement PhysicalMemory
    { get { return m_physicalMemory; } }

    /// <summary>
    /// Removes the page from the sorted list, which also adjusts the priority index map, and raises
    /// PageRemoved with its base address.
    /// </summary>
    public void Free(IMemoryPage page)
    {
        int index = m_pages.IndexOf(page);

        m_pages.Remove(page);

        RaisePageRemoved(page.VirtualBaseAddress);
    }

    private void RaisePageCreated(int virtualBaseAddress)
    {
        if (PageCreatedEvent != null)
            PageCreatedEvent(virtualBaseAddress);
    }

    private void RaisePageRemoved(int virtualBaseAddress)
    {
        if (PageRemovedEvent != null)
            PageRemovedEvent(virtualBaseAddress);
    }

    private void RaisePageFaultAlreadyProcessed(int virtualBaseAddress)
    {
        if (PageFaultAlreadyProcessedEvent != null)
            PageFaultAlreadyProcessedEvent(virtualBaseAddress);
    }

    /// <summary>
    /// Serves a fault on virtualAddress by bringing its page into physical memory. The page number
    /// is the address shifted right by 8, so 0x000345 falls in page 3. The work holds a lock on the
    /// physical memory object, so faults handled here are serialised on it.
    /// </summary>
    protected void ProcessPageFault(int virtualAddress)
    {
        Log.MethodEntry(string.Format("0x{0:X06}", virtualAddress));

        int physicalBaseAddress;
        int virtualBaseAddress = virtualAddress >> 8;

        lock (PhysicalMemory)
        {
            // A page already resident needs no work; PageFaultAlreadyProcessed tells listeners so.
            foreach (IMemoryPage page in PhysicalMemory.Pages)
            {
                if (page.VirtualBaseAddress == virtualBaseAddress)
                {
                    // already validated
                    Log.Info("Page {0} has been already transferred", string.Format("0x{0:X06}", virtualAddress));
                    RaisePageFaultAlreadyProcessed(virtualBaseAddress);
                    return;
                }
            }

            // When every frame is taken, the subclass's chosen page is invalidated and its frame
            // reused; otherwise the first free frame reported by the frame table is used.
            if (PhysicalMemory.Pages.IsFull)
            {
                IMemoryPage pageToOverwrite = GetPageToOverwrite();
                physicalBaseAddress = pageToOverwrite.PhysicalBaseAddress;
                PhysicalMemory.Validate(pageToOverwrite, false);
            }
            else
                physicalBaseAddress = PhysicalMemory.Pages.FirstFreeBaseAddress;

            IMemoryPage pageToTransfer = this.GetPage(virtualBaseAddress);

            // No virtual page exists at this base, so nothing is loaded.
            if (pageToTransfer == null) return;

            // Transfer copies the content and records the frame, then Validate makes it usable. A
            // device that is not available leaves the page marked virtual-only with no frame, and
            // the fault ends without an exception.
            try
            {
                PhysicalMemory.Transfer(pageToTransfer, physicalBaseAddress);
                PhysicalMemory.Validate(pageToTransfer, true);
            }
            catch(DeviceNotAvailableException)
            {
                pageToTransfer.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
                pageToTransfer.PhysicalBaseAddress = -1;
                pageToTransfer.IsDirtyInPhysicalMemory = false;
            }
        }
    }
}

/// <summary>
/// Read-only view of the priority map: the list index of the page Allocate should try first for a
/// priority.
/// </summary>
internal interface IMemoryPageIndexesByPriority
{
    int this[int priority] { get; }
}

/// <summary>
/// Hashtable from priority to page index. The indexes must be shifted whenever a page is inserted
/// or removed at or before them, so that they keep pointing at the same page.
/// </summary>
internal sealed class MemoryPageIndexesByPriority : IMemoryPageIndexesByPriority
{
    private System.Collections.Hashtable m_memoryPageIndexesByPriority;

    public MemoryPageIndexesByPriority()
    {
        m_memoryPageIndexesByPriority = new System.Collections.Hashtable();
    }

    public int this[int priority]
    {
        get
        {
            // Priorities never recorded report -1, the same value as NoIndex.
            if (!m_memoryPageIndexesByPriority.ContainsKey(priority))
                return -1;
            return (int) m_memoryPageIndexesByPriority[priority];
        }
        set { m_memoryPageIndexesByPriority[priority] = value; }
    }

    /// <summary>
    /// Called before the new page's own entry is set: every recorded index at or after the
    /// insertion point moves up one. Example: entries {1: 0, 2: 3} with an insert at 2 become {1:
    /// 0, 2: 4}.
    /// </summary>
    public void Insert(int insertedPageIndex)
    {
        // Keys are copied to an array first because setting a value while enumerating a
        // Hashtable's Keys would invalidate the enumerator.
        int[] priorities = new int[m_memoryPageIndexesByPriority.Keys.Count];
        m_memoryPageIndexesByPriority.Keys.CopyTo(priorities, 0);
        foreach (int priority in priorities)
        {
            int index = this[priority];
            if (index >= insertedPageIndex)
                this[priority]++;
        }
    }

    /// <summary>
    /// Mirror of Insert: indexes at or after the removed position move down one.
    /// </summary>
    public void Remove(int removedPageIndex)
    {
        int[] priorities = new int[m_memoryPageIndexesByPriority.Keys.Count];
        m_memoryPageIndexesByPriority.Keys.CopyTo(priorities, 0);
        foreach (int priority in priorities)
        {
            int index = this[priority];
            if (index >= removedPageIndex)
                this[priority]--;
        }
    }

    public void Clear()
    {
        m_memoryPageIndexesByPriority.Clear();
    }
}

/// <summary>
/// ArrayList of pages kept sorted by virtual base address, paired with the priority map that Add,
/// Insert, Remove and Clear keep in step.
/// </summary>
internal sealed class VirtualMemoryPageList : IVirtualMemoryPageList
{
    private System.Collections.ArrayList m_pages;
    private MemoryPageIndexesByPriority m_memoryPageIndexesByPriority;

    public VirtualMemoryPageList(int maxCount)
    {
        m_pages = new System.Collections.ArrayList(maxCount);
        m_memoryPageIndexesByPriority = new MemoryPageIndexesByPriority();
    }

    public System.Collections.IEnumerator GetEnumerator()
    { return m_pages.GetEnumerator(); }

    public int Count
    { get { return m_pages.Count; } }

    /// <summary>
    /// The capacity given to the constructor serves as the page limit.
    /// </summary>
    public int MaxCount
    { get { return m_pages.Capacity; } }

    public IMemoryPage this[int index]
    {
        get
        {
            Assert.InRange(index, "index", 0, this.Count - 1);
            return m_pages[index] as IMemoryPage;
        }
    }

    /// <summary>
    /// Linear scan of the sorted list that stops at the first page whose base is at least the
    /// requested one, returning it only on an exact match and null otherwise. The argument must lie
    /// in 0..MaxCount-1.
    /// </summary>
    public IMemoryPage GetPage(int virtualBaseAddress)
    {
        Assert.InRange(virtualBaseAddress, "virtualBaseAddress", 0, this.MaxCount - 1);

        foreach (IMemoryPage page in this)
        {
            if (page.VirtualBaseAddress >= virtualBaseAddress)
            {
                if (page.VirtualBaseAddress != virtualBaseAddress)
                    break;
                return page;
            }
        }
        return null;
    }

    public IMemoryPage[] ToArray()
    {
        return m_pages.ToArray(typeof(IMemoryPage)) as IMemoryPage[];
    }

    public bool Contains(IMemoryPage page)
    {
        return m_pages.Contains(page);
    }

    public int IndexOf(IMemoryPage page)
    { return m_pages.IndexOf(page); }

    public IMemoryPageIndexesByPriority MemoryPageIndexesByPriority
    { get { return m_memoryPageIndexesByPriority; } }

    /// <summary>
    /// Keeps the list sorted, placing equal bases after existing ones: with bases 0, 2, 5 and a new
    /// base 2, the loop stops at 5 and the page lands at index 2. The page then becomes its
    /// priority's current page.
    /// </summary>
    public int Add(IMemoryPage page)
    {
        // Places the page before the first page whose base number is greater than this page's
        // base number.
        int index = 0;
        foreach(IMemoryPage p in m_pages)
        {
            if(p.VirtualBaseAddress > page.VirtualBaseAddress)
                break;
            index++;
        }

        m_pages.Insert(index, page);
        m_memoryPageIndexesByPriority.Insert(index);
        m_memoryPageIndexesByPriority[page.Priority] = index;

        return index;
    }

    public void AddRange(IMemoryPage[] pages)
    {
        foreach (IMemoryPage page in pages)
            Add(page);
    }

    /// <summary>
    /// Unlike Add, the caller chooses the position and must keep the list sorted; index may equal
    /// Count to append.
    /// </summary>
    public void Insert(int index, IMemoryPage page)
    {
        Assert.InRange(index, 0, this.Count);

        m_pages.Insert(index, page);
        m_memoryPageIndexesByPriority.Insert(index);
        m_memoryPageIndexesByPriority[page.Priority] = index;
    }

    /// <summary>
    /// If the removed page was its priority's current page, that entry is reset to -1 before the
    /// indexes after it shift down.
    /// </summary>
    public void Remove(IMemoryPage page)
    {
        int index = m_pages.IndexOf(page);

        m_pages.Remove(page);

        if (index == m_memoryPageIndexesByPriority[page.Priority])
            m_memoryPageIndexesByPriority[page.Priority] = -1;
        
        m_memoryPageIndexesByPriority.Remove(index);
    }

    /// <summary>
    /// Empties both the pages and the priority map, so no stale index survives.
    /// </summary>
    public void Clear()
    {
        m_pages.Clear();
        m_memoryPageIndexesByPriority.Clear();
    }
}
}
