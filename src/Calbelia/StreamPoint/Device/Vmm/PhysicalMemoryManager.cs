/*
 * Keeps the record of which virtual pages occupy which physical frames, numbered 0 to MaxCount -
 * 1, and drives a device through four abstract Do methods that a subclass implements. A page is
 * loaded in two steps: Transfer writes its content to a frame and records it as Transferred, then
 * Validate(page, true) marks it Validated, while Validate(page, false) evicts it and frees the
 * frame. EnsurePagesAreInPhysicalMemory loads the virtual-only pages of a set, evicting resident
 * pages outside that set when no frame is free. The bulk operations catch
 * DeviceNotAvailableException and reset page state to virtual-only, and PageTransferred and
 * PageValidated report each step.
 */
using System;
using Calbelia.Collections;
using Calbelia.Diagnostics;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;

namespace Calbelia.StreamPoint.Device.Vmm
{
/// <summary>
/// Contract used by VirtualMemoryManager: the frame table, single and bulk loads, cancellation,
/// validation and invalidation, and an event for each step.
/// </summary>
public interface IPhysicalMemoryManagement
{
    IPhysicalMemoryPages Pages { get; }
    void Transfer(IMemoryPage page, int physicalBaseAddress);
    void EnsurePagesAreInPhysicalMemory(Set pages, SortOrder sortOrder);
    void EnsurePagesAreInPhysicalMemory(Set pages, SortOrder sortOrder, bool isCancelable);
    void EnsurePagesAreInPhysicalMemory(System.Collections.ArrayList pages, bool isCancelable);
    void CancelTransfer();
    void Validate(IMemoryPage page, bool validate);
    void InvalidateAllPages();
    int InvalidateDirtyPages();

    event PageTransferDelegate PageTransferred;
    event PageValidationDelegate PageValidated;
	}

public abstract class PhysicalMemoryManager : IPhysicalMemoryManagement
{
    [NonSerialized]
    private static Log Log = new Log();

    /// <summary>
    /// Frame table from frame number to resident page, sized by the constructor's pageMaxCount.
    /// </summary>
    private IPhysicalMemoryPages m_pages;
    /// <summary>
    /// Set by CancelTransfer, cleared when a bulk transfer starts, and checked after each loaded
    /// page only when that transfer is cancelable.
    /// </summary>
    private bool m_transferIsCanceled;

    // abstract
    public abstract void DoTransferPage(int physicalBaseAddress, byte[] byteContent);
    /// <summary>
    /// Subclass device hooks: DoValidatePage makes a frame usable as the given virtual page,
    /// DoInvalidatePage releases one frame and DoInvalidateAllPages releases all of them; callers
    /// here expect DeviceNotAvailableException from them.
    /// </summary>
    public abstract void DoValidatePage(int physicalBaseAddress, int virtualBaseAddress);
    public abstract void DoInvalidatePage(int physicalBaseAddress);
    public abstract void DoInvalidateAllPages();
    // ~abstract

    private PageTransferDelegate PageTransferredEvent;
    private PageValidationDelegate PageValidatedEvent;

    protected PhysicalMemoryManager(int pageMaxCount)
    {
        m_pages = new PhysicalMemoryImage(pageMaxCount);
        PageTransferredEvent = null;
        PageValidatedEvent = null;
    }

    public IPhysicalMemoryPages Pages
    {
        get { return m_pages; }
    }

    /// <summary>
    /// The frame must lie in 0..MaxCount-1. The device write happens before the frame is recorded,
    /// so a device failure leaves the table unchanged. Afterwards the page is only Transferred; the
    /// bulk path and ProcessPageFault follow with Validate(page, true).
    /// </summary>
    public void Transfer(IMemoryPage page, int physicalBaseAddress)
    {
        Assert.InRange(physicalBaseAddress, "physicalBaseAddress", 0, Pages.MaxCount - 1);
        Log.MethodEntry(page, "0x" + physicalBaseAddress.ToString("X02"));

        byte[] byteContent = page.GetContent();

        // physical transfer
        DoTransferPage(physicalBaseAddress, byteContent);

        // The frame table throws if this frame is already occupied, so callers free a frame before
        // passing it here.
        Pages.Add(physicalBaseAddress, page);

        // page must be virtualized
        page.PhysicalMemoryState = PhysicalMemoryPageState.Transferred;

        page.PhysicalBaseAddress = physicalBaseAddress;
        RaisePageTransferred(page.VirtualAddress, physicalBaseAddress);
    }

    public void EnsurePagesAreInPhysicalMemory(Set usefulPages, SortOrder sortOrder)
    {
        Log.MethodEntry(usefulPages.Count, sortOrder);
        EnsurePagesAreInPhysicalMemory(usefulPages, sortOrder, false);
        Log.MethodExit();
    }

    /// <summary>
    /// Only pages still virtual-only are loaded, ordered by virtual base address in sortOrder; the
    /// whole usefulPages set, resident pages included, is passed on so none of them is evicted to
    /// make room. A device failure ends the loop silently and leaves the pages already loaded in
    /// place.
    /// </summary>
    public void EnsurePagesAreInPhysicalMemory(Set usefulPages, SortOrder sortOrder, bool isCancelable)
    {
        Log.MethodEntry(usefulPages.Count, sortOrder, isCancelable);
        try
        {
            System.Collections.ArrayList listPages = new System.Collections.ArrayList();
            foreach (IMemoryPage page in usefulPages)
            {
                if (page.PhysicalMemoryState == PhysicalMemoryPageState.VirtualOnly)
                    listPages.Add(page);
            }

            listPages.Sort(new MemoryPageVirtualBaseAddressComparer(sortOrder));
            Transfer(usefulPages, listPages, isCancelable);
        }
        catch (DeviceNotAvailableException) { }
        Log.MethodExit();
    }

    /// <summary>
    /// Loads pages in the list's own order with no sorting; a Set built from the list serves as the
    /// set of pages that must not be evicted.
    /// </summary>
    public void EnsurePagesAreInPhysicalMemory(System.Collections.ArrayList usefulPages, bool isCancelable)
    {
        Log.MethodEntry(usefulPages.Count, isCancelable);
        try
        {
            System.Collections.ArrayList listPages = new System.Collections.ArrayList();
            foreach (IMemoryPage page in usefulPages)
            {
                if (page.PhysicalMemoryState == PhysicalMemoryPageState.VirtualOnly)
                    listPages.Add(page);
            }

            Set uniquePages = new Set();
            uniquePages.Add(usefulPages);
            Transfer(uniquePages, listPages, isCancelable);
        }
        catch (DeviceNotAvailableException) { }
        Log.MethodExit();
    }

    private class MemoryPageVirtualBaseAddressComparer : System.Collections.IComparer
    {
        private SortOrder m_sortOrder;

        public MemoryPageVirtualBaseAddressComparer(SortOrder sortOrder)
        {
            m_sortOrder = sortOrder;
        }
        private MemoryPageVirtualBaseAddressComparer() { }
        /// <summary>
        /// The difference of base addresses is negated for descending order, and a null entry
        /// counts as base 0. Example: descending with bases 5 and 2 gives -1 * 3 = -3, so base 5
        /// sorts first.
        /// </summary>
        public int Compare(object x, object y)
        {
            int ascending = m_sortOrder == SortOrder.Ascending ? 1 : -1;
            return ascending * ((x != null ? ((IMemoryPage) x).VirtualBaseAddress : 0) - (y != null ? ((IMemoryPage) y).VirtualBaseAddress : 0));
        }
    };

    /// <summary>
    /// Only takes effect in a cancelable bulk transfer, which stops after finishing its current
    /// page.
    /// </summary>
    public void CancelTransfer()
    {
        m_transferIsCanceled = true;
    }

    public void Validate(IMemoryPage page, bool validate)
    {
        // The page must already hold a frame in 0..MaxCount-1.
        Assert.InRange(page.PhysicalBaseAddress, "page.PhysicalBaseAddress", 0, Pages.MaxCount - 1);
        Log.MethodEntry(page, validate);

        /* "page.PhysicalBaseAddress" is the frame where the page has been transferred. From this, the virtual address of the page can be computed but it is
        useless here: contrary to virtual memory the transfer from virtual memory to physical one is under our control.
        */
        int physicalBaseAddress = page.PhysicalBaseAddress;

        // The frame is read into a local first because the invalidate branch resets
        // PhysicalBaseAddress to -1, and the event must still report the old frame.
        if (validate)
        {
            // physical transferring
            DoValidatePage(page.PhysicalBaseAddress, page.VirtualBaseAddress);
            // the page is now Virtualized and ready to be executed
            page.PhysicalMemoryState = PhysicalMemoryPageState.Validated;
        }
        else
        {
            // physical transferring
            DoInvalidatePage(page.PhysicalBaseAddress);
            
            // Removing the page from the frame table lets later transfers reuse its frame.
            Pages.Remove(page);
        
            page.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
            page.PhysicalBaseAddress = -1;
        }

        page.IsDirtyInPhysicalMemory = false;
        RaisePageValidated(page.VirtualAddress, physicalBaseAddress, validate);
    }

    /// <summary>
    /// A device that is not available is ignored: every listed page is still reset to virtual-only
    /// with no frame and the table is emptied. No PageValidated events are raised here.
    /// </summary>
    public void InvalidateAllPages()
    {
        Log.MethodEntry();

        try { DoInvalidateAllPages(); }
        catch (DeviceNotAvailableException) { }

        foreach (IMemoryPage page in Pages)
        {
            page.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
            page.IsDirtyInPhysicalMemory = false;
            page.PhysicalBaseAddress = -1;
        }
        Pages.Clear();

        Log.MethodExit();
    }

    /// <summary>
    /// Evicts each resident page whose dirty flag is set and returns how many there were. A
    /// snapshot is iterated because Validate removes pages from the table. If the device is
    /// unavailable the bookkeeping is reset directly, without an event, and the page still counts.
    /// </summary>
    public int InvalidateDirtyPages()
    {
        Log.MethodEntry();

        int dirtyPageCount = 0;
        foreach (IMemoryPage memoryPage in Pages.ToArray())
        {
            if (memoryPage.IsDirtyInPhysicalMemory)
            {
                try { Validate(memoryPage, false); }
                catch (DeviceNotAvailableException)
                {
                    Pages.Remove(memoryPage);
                    memoryPage.IsDirtyInPhysicalMemory = false;
                    memoryPage.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
                    memoryPage.PhysicalBaseAddress = -1;
                }
                dirtyPageCount++;
            }
        }

        Log.MethodExit(dirtyPageCount);
        return dirtyPageCount;
    }

    /// <summary>
    /// Raises an invalidation event for each page still in the table with its current frame, so it
    /// reports nothing once InvalidateAllPages has cleared the table.
    /// </summary>
    protected void OnAllPagesInvalidated()
    {
        foreach (IMemoryPage page in Pages)
            RaisePageValidated(page.VirtualAddress, page.PhysicalBaseAddress, false);
    }

    /// <stereotype>event</stereotype>
    public event PageTransferDelegate PageTransferred
    {
        // Synchronized accessors lock the instance, so subscriptions from several threads do not
        // overwrite each other.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { PageTransferredEvent += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { PageTransferredEvent -= value; }
    }

    /// <stereotype>event</stereotype>
    public event PageValidationDelegate PageValidated
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { PageValidatedEvent += value; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { PageValidatedEvent -= value; }
    }

    private void RaisePageTransferred(int virtualAddress, int physicalBaseAddress)
    {
        if (PageTransferredEvent != null)
            PageTransferredEvent(virtualAddress, physicalBaseAddress);
    }

    private void RaisePageValidated(int virtualAddress, int physicalBaseAddress, bool validated)
    {
        if (PageValidatedEvent != null)
            PageValidatedEvent(virtualAddress, physicalBaseAddress, validated);
    }

    /// <summary>
    /// Loads pagesToTransfer in order, one frame each. When the table is full, the first resident
    /// page in a snapshot that is not in usefulPages is evicted and its frame reused; if every
    /// resident page is useful, no frame is found and the loop stops early without error. Otherwise
    /// the first free frame is used.
    /// </summary>
    private void Transfer(Set usefulPages, System.Collections.ArrayList pagesToTransfer, bool isCancelable)
    {
        Log.MethodEntry(usefulPages.Count, pagesToTransfer.Count, isCancelable);
        m_transferIsCanceled = false;
        int transferredPageCount = 0;
        foreach (IMemoryPage page in pagesToTransfer)
        {
            int physicalBaseAddress = -1;
            if (Pages.IsFull)
            {
                // find a page to invalidate
                foreach (IMemoryPage memoryPage in Pages.ToArray())
                {
                    if (!usefulPages.Contains(memoryPage))
                    {
                        physicalBaseAddress = memoryPage.PhysicalBaseAddress;
                        Validate(memoryPage, false);
                        break;
                    }
                }
            }
            else
                physicalBaseAddress = Pages.FirstFreeBaseAddress;

            if (physicalBaseAddress == -1)
            {
                // there is no free page.
                break;
            }
            // If validation fails, the page is taken back out of the table and reset to
            // virtual-only, then the exception is rethrown to the public callers, which swallow it
            // and end the whole transfer.
            Transfer(page, physicalBaseAddress);
            try { Validate(page, true); }
            catch (DeviceNotAvailableException)
            {
                Pages.Remove(page);
                page.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
                page.PhysicalBaseAddress = -1;
                throw;
            }
            transferredPageCount++;

            // Checked after the page is counted, so a cancel always lets the current page finish.
            if (isCancelable && m_transferIsCanceled)
            {
                Log.Info("Transfer has been canceled.");
                break;
            }
        }
        Log.MethodExit(transferredPageCount);
    }
}
}
