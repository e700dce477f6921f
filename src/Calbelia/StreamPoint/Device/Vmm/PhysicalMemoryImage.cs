/*
 * Physical memory table with a fixed number of page slots. An array indexed by physical base
 * address holds the page in each slot. A queue, in order of Add, gives the age order, so Oldest is
 * the page added earliest that is still present. Add and Remove must keep the two in step. Remove
 * finds the slot through the page's own PhysicalBaseAddress. Clear returns every queued page to
 * the VirtualOnly state and empties both structures.
 */
using System;
using System.Collections;
using System.Text;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;

namespace Calbelia.StreamPoint.Device.Vmm
{
	public sealed class PhysicalMemoryImage : IPhysicalMemoryPages, IEnumerable
	{
		#region Class Fields
		[NonSerialized]
		private static Calbelia.Diagnostics.Log.Log Log = new Calbelia.Diagnostics.Log.Log();
		#endregion

		#region Instance Constructor/Destructor

		public PhysicalMemoryImage(int maxCount)
		{
			// maxCount fixes the slot count and the initial queue capacity, which MaxCount
			// reports.
			m_pageQueue = new ArrayList(maxCount);
			m_pages = new IMemoryPage[maxCount];
		}

		#endregion

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(10000);

			sb.Append("[PhysicalMemoryImage (m_pages): ");
			// Slots are listed in address order, then the queue in age order.
			for (int pbAddr = 0; pbAddr < m_pages.Length; pbAddr++)
			{
				IMemoryPage memoryPage = m_pages[pbAddr];
				if (memoryPage == null)
					continue;

				sb.Append(memoryPage.ToString());
			}
			sb.Append("]");

			if (m_pageQueue != null)
			{
				if (m_pageQueue.Count > 0)
				{
					sb.Append("[ (m_pageQueue): ");
					foreach (IMemoryPage memoryPage in m_pageQueue)
					{
						sb.Append(memoryPage.ToString());
					}
					sb.Append("]");
				}
			}

			return sb.ToString();
		}

		#region IMemoryPageEnumerable Members
		public IEnumerator GetEnumerator()
		{
			return m_pageQueue.GetEnumerator();
		}
        public int Count
        {
            get
            {
                return m_pageQueue.Count;
            }
        }
		#endregion

		#region IPhysicalMemoryPages Members

		public int MaxCount
		{
			get
			{
				return m_pageQueue.Capacity;
			}
		}

		public bool IsFull
		{
			get
			{
				return Count == MaxCount;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return Count == 0;
			}
		}

		/// <summary>
		/// Index of the first empty slot: with slots [A, null, B] this is 1. When every slot is
		/// filled it is -1.
		/// </summary>
		public int FirstFreeBaseAddress
		{
			get
			{
				int baseAddress = 0;
				foreach (IMemoryPage memoryPage in m_pages)
				{
					if (memoryPage == null)
						return baseAddress;

					baseAddress++;
				}

				return -1;
			}
		}
		#endregion

		#region IPhysicalMemoryModifiable Members

		#region Instance Properties
		public IMemoryPage this[int physicalBaseAddress]
		{
			get
			{
				Assert.InRange(physicalBaseAddress, "physicalBaseAddress", 0, MaxCount-1);
				// An empty slot returns null.
				return m_pages[physicalBaseAddress];
			}
		}

		public bool Contains(IMemoryPage page)
		{
			return m_pageQueue.Contains(page);
		}

		public IMemoryPage GetFromVirtualBaseAddress(int virtualBaseAddress)
		{
			foreach (IMemoryPage memoryPage in m_pageQueue)
			{
				if (memoryPage.VirtualBaseAddress == virtualBaseAddress)
					return memoryPage;
			}

			return null;
		}

		public IMemoryPage Oldest
		{
			get
			{
				// The first queue entry is the page added longest ago, or null when nothing is
				// held.
				if (Count <= 0)
					return null;

				return m_pageQueue[0] as IMemoryPage;
			}
		}

		public IMemoryPage[] ToArray()
		{
			return m_pageQueue.ToArray(typeof(IMemoryPage)) as IMemoryPage[];
		}
		#endregion

		public void Add(int physicalBaseAddress, IMemoryPage page)
		{
			Assert.InRange(physicalBaseAddress, "physicalBaseAddress", 0, MaxCount - 1);

			// The slot is written and the page becomes the newest entry in the queue.
			m_pages[physicalBaseAddress] = page;
			m_pageQueue.Add(page);			
		}

		public void Remove(IMemoryPage page)
		{
			// The page must still carry its slot number. Calling this after Virtualize or after
			// resetting the page's PhysicalBaseAddress would fail the range check.
			Assert.InRange(page.PhysicalBaseAddress, "page.PhysicalBaseAddress", 0, MaxCount - 1);
			m_pageQueue.Remove(page);
			m_pages[page.PhysicalBaseAddress] = null;
		}

		public void Clear()
		{
			foreach (IMemoryPage memoryPage in m_pageQueue)
			{
				// The same reset as MemoryPage.Virtualize, done through the interface.
				memoryPage.PhysicalMemoryState = PhysicalMemoryPageState.VirtualOnly;
				memoryPage.IsDirtyInPhysicalMemory = false;
				memoryPage.PhysicalBaseAddress = MemoryPage.NoPhysicalBaseAddress;
			}

			m_pageQueue.Clear();

			for (int i = 0; i < m_pages.Length; i++)
			{
				IMemoryPage page = m_pages[i];
				if (page == null)
					continue;

				m_pages[i] = null;
			}
		}

		#endregion

		#region Instance Fields
		private IMemoryPage[] m_pages;
		private ArrayList m_pageQueue;
		#endregion
	}
}
