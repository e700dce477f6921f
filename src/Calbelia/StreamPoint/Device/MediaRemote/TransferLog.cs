/*
 * Exposes seven logging switches that read and write named settings in the media remote device
 * configuration, and handlers that report page activity. The handlers that count pages keep
 * running totals for virtual and physical memory and update them whatever the switches say. Every
 * handler records method entry and exit, and writes an info line only when its matching switch is
 * on. Addresses arrive either as full virtual addresses or as base addresses; full ones are
 * shifted right by 8 bits before logging.
 */
using System;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote.MemoryObjects;
using Calbelia.StreamPoint.Xml;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	/// <summary>
	/// Summary description for TransferLog.
	/// </summary>
	public class TransferLog : Disposable, ITransferLog
	{
		/// <summary>
		/// Net pages added minus removed in virtual memory; decrements are not clamped, so it goes
		/// negative if removals outnumber additions.
		/// </summary>
		private int m_pagesUsedInVirtualMemory;
		/// <summary>
		/// Net validations minus invalidations in physical memory.
		/// </summary>
		private int m_pagesUsedInPhysicalMemory;

		[NonSerialized] private static Log LogToFile = null;

		MediaRemoteDeviceConfiguration m_mediaRemoteDeviceConfiguration = null;

		private TransferLog()
		{
		}

		public TransferLog(IStreamPoint streamPoint, int devIndex)
		{
		}

		protected override void Dispose(bool disposing)
		{
		}

		#region ITransferLog Members

		/// <summary>
		/// Each switch is stored under its own name, so the getter and setter must use the same
		/// string.
		/// </summary>
		public bool LogPageTransfer {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogPageTransfer");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogPageTransfer", value);
			}
		}

		public bool LogPageValidation {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogPageValidation");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogPageValidation", value);
			}
		}

		public bool LogPageCreation {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogPageCreation");
			}
			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogPageCreation", value);
			}
		}

		public bool LogPageDeletion {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogPageDeletion");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogPageDeletion", value);
			}
		}

		public bool LogPageFault {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogPageFault");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogPageFault", value);
			}
		}

		public bool LogMenuPosition {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogMenuPosition");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogMenuPosition", value);
			}
		}

		public bool LogDataSent {
			get{
				return m_mediaRemoteDeviceConfiguration.IsLogSettingEnabled("LogDataSent");
			}

			set{
				m_mediaRemoteDeviceConfiguration.ChangeLogSetting("LogDataSent", value);
			}
		}

		#endregion

		#region ITransferLog event handlers

		private void OnPageTransferred(int virtualAddress, int physicalBaseAddress) {
			LogToFile.MethodEntry(physicalBaseAddress);
			if (this.LogPageTransfer)
			{
				// Drops the low byte to get the page base: virtual address 0x1A3F gives 0x1A,
				// logged as 0x001A.
				int virtualBaseAddress = virtualAddress >> 8;

				LogToFile.LogInfo(string.Format("Page transferred at VBA 0x{0:X04}, physical BA 0x{1:X02}", virtualBaseAddress, physicalBaseAddress));
			}
			LogToFile.MethodExit();
		}

		private void OnPageValidated(int virtualAddress, int physicalBaseAddress, bool validation) {
			LogToFile.MethodEntry(physicalBaseAddress, validation);

			int virtualBaseAddress = virtualAddress >> 8;
			// A true validation counts one more physical page and a false one counts one fewer;
			// the message shows the count after the change.
			if (validation) {
				m_pagesUsedInPhysicalMemory++;

				if (this.LogPageValidation)
				{
                    LogToFile.LogInfo(string.Format("Page validated at VBA 0x{0:X04}, physical BA 0x{1:X02} [{2} page(s)]", virtualBaseAddress, physicalBaseAddress, m_pagesUsedInPhysicalMemory));

				}
			}
			else {
				m_pagesUsedInPhysicalMemory--;

				if (this.LogPageValidation)
				{
					LogToFile.LogInfo(string.Format("Page invalidated at VBA 0x{0:X04}, physical BA 0x{1:X02} [{2} page(s)]", virtualBaseAddress, physicalBaseAddress, m_pagesUsedInPhysicalMemory));
				}
			}

			LogToFile.MethodExit();
		}

		private void OnPageCreated(int virtualBaseAddress) {
			LogToFile.MethodEntry(virtualBaseAddress);

			// Counted before the switch is checked, so the total stays right even with creation
			// logging off.
			m_pagesUsedInVirtualMemory++;
			if (this.LogPageCreation)
			{
				LogToFile.LogInfo(string.Format("Page added in VMM at VBA 0x{0:X04} [{1} page(s)]", virtualBaseAddress, m_pagesUsedInVirtualMemory));
			}

			LogToFile.MethodExit();
		}

		private void OnPageRemoved(int virtualBaseAddress) {
			LogToFile.MethodEntry(virtualBaseAddress);

			// Mirrors OnPageCreated, decrementing before logging.
			m_pagesUsedInVirtualMemory--;
			if (this.LogPageDeletion)
			{
				LogToFile.LogInfo(string.Format("Page removed in VMM at VBA 0x{0:X04} [{1} page(s)]", virtualBaseAddress, m_pagesUsedInVirtualMemory));
			}
			LogToFile.MethodExit();
		}

		private void OnPageFault(int virtualAddress) {
            LogToFile.MethodEntry(virtualAddress);

			if (this.LogPageFault)
			{
				int virtualBaseAddress = virtualAddress >> 8;

				LogToFile.LogInfo(string.Format("Page fault at VBA 0x{0:X04}", virtualBaseAddress));
			}
			LogToFile.MethodExit();
		}

		private void OnPageFaultAlreadyProcessed(int virtualBaseAddress) {
			LogToFile.MethodEntry(virtualBaseAddress);

			// Shares LogPageFault with OnPageFault, so one switch controls both fault messages.
			if (this.LogPageFault)
			{
				LogToFile.LogInfo(string.Format("Page fault ALREADY PROCESSED at VBA 0x{0:X04}", virtualBaseAddress));
			}
			LogToFile.MethodExit();
		}

		private void OnDataSent()
		{
			LogToFile.MethodEntry();

			// Unlike the page handlers, this one changes no counter.
			if (this.LogDataSent)
			{
				LogToFile.LogInfo("Data sent (to Khal or socket)");
			}

			LogToFile.MethodExit();
		}

		#endregion
	}
}
