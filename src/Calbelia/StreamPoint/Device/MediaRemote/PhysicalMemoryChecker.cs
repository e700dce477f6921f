/*
 * Mirrors the device's physical memory pages in software and checks the page protocol carried by
 * SAGA response packets. A page is written, then validated (bound to a virtual base address), then
 * invalidated. The handler throws PhysicalMemoryException when a packet breaks that order: writing
 * a validated page, validating a page that is already valid or was never written, binding one
 * virtual base address to two pages, or invalidating a page that is not valid. Tokens other than
 * the four handled ones are ignored.
 */
using System;
using Calbelia.Collections;
using Calbelia.Diagnostics.Log;
using Calbelia.IO;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Device.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.IO.Atlanta;

namespace Calbelia.StreamPoint.Device.MediaRemote
{
	#region [rgn] PhysicalMemory Class

	/// <summary>
	/// This class checks the validity of the physical memory. It also simulates it.
	/// </summary>
	/// 
	internal sealed class PhysicalMemoryChecker : Disposable
	{
		#region [rgn] PhysicalMemoryPage Class

		/// <summary>
		/// Tracks one page's content, its written and validated flags, and the virtual base address
		/// it is bound to. The private parameterless constructor keeps pages from being made
		/// without a content buffer.
		/// </summary>
		private class PhysicalMemoryPage
		{
			#region [rgn] Constructors
			public PhysicalMemoryPage(int physicalBaseAddress, int pageSize)
			{
				m_physicalBaseAddress = physicalBaseAddress;
				m_content = new byte[pageSize];
			}

			private PhysicalMemoryPage()
			{
			}
			#endregion

			#region [rgn] Public Properties

			public int PhysicalBaseAddress
			{
				get {return m_physicalBaseAddress;}
			}

			public bool Validated
			{
				get {return m_validated;}
			}

			public bool Written
			{
				get {return m_written;}
			}

			public byte[] Content
			{
				get {return m_content;}
			}

			public int VirtualBaseAddress
			{
				get {return m_virtualBaseAddress;}
			}
			#endregion

			#region [rgn] Public Methods

			/// <summary>
			/// Copies data into the page at offset. Array.Copy throws if offset plus data length
			/// passes the page size, e.g. 10 bytes at offset 250 of a 256-byte page.
			/// </summary>
			public void Write(int offset, byte[] data)
			{
				Array.Copy(data,0, this.Content, offset, data.Length);
				m_written = true;
			}

			public void Invalidate()
			{
				// Written is cleared too, so a page must be written again before it can be
				// validated again.
				m_validated = false;
				m_written = false;
				m_virtualBaseAddress = -1;
			}

			public void Validate(int virtualBaseAddress)
			{
				// Performs no checks itself; OnSagaRequestNotification does them before calling.
				m_validated = true;
				m_virtualBaseAddress = virtualBaseAddress;
			}
			#endregion

			#region [rgn] Private Fields

			private int m_physicalBaseAddress;
			private bool m_validated;
			private bool m_written;
			private byte[] m_content;
			private int m_virtualBaseAddress;
			#endregion
		}
		#endregion

		#region [rgn] Constructor

		/// <summary>
		/// Constructor. It also associates the physical memory with a device and subscribes to memory related SAGA requests 
		/// </summary>
		/// <param name="pageMaxCount">There is a maximum number of pages available in physical memory.</param>
		public PhysicalMemoryChecker(int pageMaxCount, int pageSize, IAtlantaMediaRemote device)
		{
			m_physicalMemory = new PhysicalMemoryPage[pageMaxCount];
			// m_pageSize must be set before Reset, which uses it to size each page's buffer.
			m_pageSize = pageSize;
			Reset();
			m_device = device;
			// We just have to get the Saga received notifications because the TransferAnalyser will receive write data notifications.
			EventReceiver.Get(device).AddEvent((byte)SagaToken.Response, new EventHandler(OnSagaRequestNotification), true);

		}

		#endregion

		
		#region [rgn] Private fields
		private IAtlantaMediaRemote m_device;

		private PhysicalMemoryPage[] m_physicalMemory;
		private int m_pageSize;
		#endregion

		#region [rgn] Disposable Overridable Region

		/// <summary>
		/// Disposes the instance of this class.
		/// </summary>
		/// <param name="disposing">Whether or not there are managed resources need to be cleaned.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				EventReceiver.Close(this);
			}
		}

		#endregion


		#region [rgn] Public methods

		public void Reset()
		{
			// Replaces every page with a fresh one whose physical base address is its array index,
			// with zeroed content and both flags false.
			for(int i = 0; i < m_physicalMemory.Length; i++)
			{
				m_physicalMemory[i] = new PhysicalMemoryPage(i, m_pageSize);
			}
		}

		#endregion

		#region [rgn] Event Handlers Region

		private void OnSagaRequestNotification(object sender, EventArgs args)
		{
			SagaPacket sagaPacket = ((SagaPacketArgs)args).Packet;
			switch((SagaToken)(sagaPacket.Token))
			{
				// Invalidates every page, without the already-invalid check of the single-page
				// case.
				case SagaToken.InvalidateAllPhysicalPages:
					for(int i = 0; i < m_physicalMemory.Length; i++)
					{
						m_physicalMemory[i].Invalidate();
					}
					break;
				case SagaToken.InvalidatePhysicalPage:
				{
					// The first packet byte indexes m_physicalMemory directly, so it must be below
					// pageMaxCount or an IndexOutOfRangeException is thrown.
					int physicalBaseAddress = (int)sagaPacket[0];
					if(!m_physicalMemory[physicalBaseAddress].Validated)
					{
						throw new PhysicalMemoryException(
							string.Format("Page of physical base address 0x{0:X02} is already invalidated.", physicalBaseAddress)
							);
					}
					m_physicalMemory[physicalBaseAddress].Invalidate();
					break;
				}
				case SagaToken.ValidatePhysicalPage:
				{
					int physicalBaseAddress = (int)sagaPacket[0];
					// Bytes 1 and 2 form the virtual base address, high byte first: 0x12 and 0x34
					// give 0x1234.
					int virtualBaseAddress = ((int)(sagaPacket[1])) << 8 | ((int) sagaPacket[2]);
					if(m_physicalMemory[physicalBaseAddress].Validated)
					{
						throw new PhysicalMemoryException(
							string.Format("Page of physical base address 0x{0:X02} is already validated and corresponds to virtual base address 0x{1:X04}.", physicalBaseAddress, virtualBaseAddress));
					}
					if(!m_physicalMemory[physicalBaseAddress].Written)
					{
						throw new PhysicalMemoryException(string.Format("Page of physical base address 0x{0:X02} has not been written.", physicalBaseAddress));
					}

					// Scans all pages so that a virtual base address is bound to at most one
					// validated physical page.
					foreach(PhysicalMemoryPage page in m_physicalMemory)
					{
						if(page.Validated && page.VirtualBaseAddress == virtualBaseAddress)
						{
							throw new PhysicalMemoryException(string.Format("Physical Memory already contains page of virtual base address 0x{0:X04} at physical base address 0x{1:X02}", virtualBaseAddress, page.PhysicalBaseAddress));
						}
					}
					m_physicalMemory[physicalBaseAddress].Validate(virtualBaseAddress);

					break;
				}
				case SagaToken.WriteData:
				{
					int physicalBaseAddress = (int)sagaPacket[0];
					if(m_physicalMemory[physicalBaseAddress].Validated)
					{
						throw new PhysicalMemoryException(string.Format("Page of physical base address 0x{0:X02} can not be written because it is validated.", physicalBaseAddress));
					}

					int offset = (int)sagaPacket[1];
					// The first two bytes are the physical page and the offset, and the rest is
					// data: an 18-byte packet carries 16 data bytes.
					int length = sagaPacket.Length - 2;
					
					byte[] data = new byte[length];
					Array.Copy((byte[])sagaPacket, 2, data, 0, length);
					m_physicalMemory[physicalBaseAddress].Write(offset, data);
			
					break;
				}
			}
		}
		
		#endregion 
	}

	#endregion

	#region [rgn] PhysicalMemoryException Class

	/// <summary>
	/// Exception for physical memory
	/// </summary>
	[Serializable]
	public class PhysicalMemoryException : System.ApplicationException
	{
		#region [rgn] Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public PhysicalMemoryException() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">exception's message</param>
		public PhysicalMemoryException(string message) : base(message) {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">exception's message</param>
		/// <param name="inner">inner exception</param>
		public PhysicalMemoryException(string message, Exception inner) : base(message, inner) {}

		#endregion
	}

	#endregion
}
