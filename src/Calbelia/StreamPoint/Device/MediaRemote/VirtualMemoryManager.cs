#region System
using System;
#endregion
#region Calbelia
using Calbelia.Collections;
using Calbelia.StreamPoint.Device.Vmm;
#endregion

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This class manages virtual memory on the RME.
	/// </summary>
    internal sealed class VirtualMemoryManager : Vmm.VirtualMemoryManager
    {
		#region [rgn] Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="pageMaxCount">There is a maximum number of pages available in virtual memory</param>
		/// <param name="pageSize">Each virtual memory page has a specific size</param>
		/// <param name="virtualMemoryControl">The control which returns always the next free page (cf it is a schedulable ressource)</param>
		public VirtualMemoryManager(Vmm.IPhysicalMemoryManagement physicalMemory,
        							int pageMaxCount,
        							int pageSize,
        							IVirtualMemoryControl virtualMemoryControl)
			: base(physicalMemory, pageMaxCount, pageSize)
		{
			// Page replacement is decided by this control, not by the base manager.
			m_virtualMemoryControl = virtualMemoryControl;
		}

		#endregion

		#region [rgn] Private fields

		private IVirtualMemoryControl m_virtualMemoryControl;
		#endregion

		#region [rgn] Vmm methods
		/// <summary>
		/// Gets the next page to overwrite from the Virtual Memory control.
		/// </summary>
		/// <returns>The page to overwrite</returns>
		protected override IMemoryPage GetPageToOverwrite()
		{
			return m_virtualMemoryControl.GetPageToOverwrite();
		}
		#endregion

		#region [rgn] Public Methods

		/// <summary>
		/// Call this method to inform the virtual memory manager that a
		/// page fault has occured and that it must be treated.
		/// </summary>
		/// <param name="virtualAddress">
		/// The virtual address at which the page fault occured.
		/// </param>
		public void TreatePageFault(int virtualAddress)
		{
			VirtualMemoryManager.Log.MethodEntry(String.Format("0x{0:X06}", virtualAddress));
		    // replace device monitor lock with device physical memory lock to solve dead lock situation
		    lock (this.PhysicalMemory)
			{
				this.ProcessPageFault(virtualAddress);
			}
			VirtualMemoryManager.Log.MethodExit();
		}

		#endregion
	}
}
