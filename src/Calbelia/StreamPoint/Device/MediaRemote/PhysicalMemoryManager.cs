using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.Collections;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Device.Core;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// This class manages physical memory on the RME.
	/// </summary>
	/// 
    internal sealed class PhysicalMemoryManager : Vmm.PhysicalMemoryManager
    {
		#region [rgn] Constructor
	
		/// <summary>
		/// Associates the physical memory with a device.
		/// </summary>
		/// <param name="pageMaxCount">There is a maximum number of pages available in physical memory.</param>
		public PhysicalMemoryManager(int pageMaxCount, int pageSize, IAtlantaMediaRemote device, int startPhysicalBaseAddress) : base(pageMaxCount)
		{
			// pageSize is not stored; the base class only receives the page count. Frame n is the
			// device's physical page startPhysicalBaseAddress + n.
			m_device = device;
			m_startPhysicalBaseAddress = startPhysicalBaseAddress;

		}

		#endregion

		#region [rgn] PhysicalMemory Class implementation

		#region [rgn] Private fields
		private IAtlantaMediaRemote m_device;
		private int m_startPhysicalBaseAddress;
		#endregion

		#region [rgn] Public methods

		/// <summary>
		/// Physically transfers a memory page to the device.
		/// </summary>
		/// <param name="physicalBaseAddress">Page address on the RME.</param>
		/// <param name="byteContent">Data to be transfered.</param>
		public override void DoTransferPage(int physicalBaseAddress, byte[] byteContent)
		{
			// The Begin* device calls start the transfer and return without waiting for it to
			// complete.
			m_device.BeginWriteData(m_startPhysicalBaseAddress + physicalBaseAddress, 0, byteContent); // Will write the whole content since the offset is 0.
		}

		/// <summary>
		/// Physically validates a memory page on the device.
		/// </summary>
		/// <param name="physicalBaseAddress"></param>
		/// <param name="virtualBaseAddress"></param>
		public override void DoValidatePage(int physicalBaseAddress, int virtualBaseAddress)
		{
			m_device.BeginValidatePhysicalPage(m_startPhysicalBaseAddress + physicalBaseAddress, virtualBaseAddress);
		}

		/// <summary>
		/// Physically invalidate a memory page on the device.
		/// </summary>
		/// <param name="physicalBaseAddress"></param>
		public override void DoInvalidatePage(int physicalBaseAddress)
		{
			m_device.BeginInvalidatePhysicalPage(m_startPhysicalBaseAddress + physicalBaseAddress);
		}

		/// <summary>
		/// Physically invalidates all memory pages on the device.
		/// </summary>
		public override void DoInvalidateAllPages()
		{
			m_device.BeginInvalidateAllPhysicalPages();
		}
		
		#endregion

		#endregion
    }
}
