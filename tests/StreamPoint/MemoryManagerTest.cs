using Calbelia.Collections;
using Calbelia.StreamPoint.Device.Vmm;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Tests
{
	/// <summary>
	/// Pages are created in order as memory is allocated; a page made useful goes to a free
	/// frame, or takes the frame of a page no longer useful.
	/// </summary>
	[TestFixture]
	public class MemoryManagerTest
	{
		private class Remote : PhysicalMemoryManager
		{
			public string Trace = "";
			public bool Unavailable;

			/// <summary>
			/// Two physical frames, numbered 0 and 1 in the traces.
			/// </summary>
			public Remote() : base(2)
			{
			}

			public override void DoTransferPage(int physicalBaseAddress, byte[] byteContent) { Trace += "T" + physicalBaseAddress + ";"; }
			public override void DoValidatePage(int physicalBaseAddress, int virtualBaseAddress)
			{
				if (Unavailable)
					throw new Calbelia.IO.DeviceNotAvailableException();
				Trace += "V" + physicalBaseAddress + "=" + virtualBaseAddress + ";";
			}
			public override void DoInvalidatePage(int physicalBaseAddress) { Trace += "I" + physicalBaseAddress + ";"; }
			public override void DoInvalidateAllPages() { Trace += "IA;"; }
		}

		private class Memory : VirtualMemoryManager
		{
			public Memory(IPhysicalMemoryManagement physicalMemory) : base(physicalMemory, 4, 16)
			{
			}

			/// <summary>
			/// Gives no page to overwrite.
			/// </summary>
			protected override IMemoryPage GetPageToOverwrite() { return null; }
		}

		/// <summary>Pages 0 to 2: the first 16 bytes, then 8 bytes twice, each on a page of its own.</summary>
		private static int AllocateThreePages(Memory memory)
		{
			int available;
			memory.Allocate(0, 16, out available);
			memory.Allocate(0, 8, 16, true, out available);
			memory.Allocate(0, 8, 16, true, out available);
			return available;
		}

		[Test]
		public void AllocatesPagesAndPagesThemIntoFrames()
		{
			Remote remote = new Remote();
			Memory memory = new Memory(remote);
			int available = AllocateThreePages(memory);
			IMemoryPage[] pages = memory.Pages;
			Assert.AreEqual(3, pages.Length);
			// The virtual base address is the page's number in allocation order.
			Assert.AreEqual(2, pages[2].VirtualBaseAddress);
			Assert.AreEqual(16, available);

			Set useful = new Set();
			useful.Add(pages[0]);
			useful.Add(pages[1]);
			remote.EnsurePagesAreInPhysicalMemory(useful, SortOrder.Ascending);
			// Ascending order puts page 0 in frame 0 and page 1 in frame 1, each transferred
			// before it is validated.
			Assert.AreEqual("T0;V0=0;T1;V1=1;", remote.Trace);

			remote.Trace = "";
			useful.Remove(pages[0]);
			useful.Add(pages[2]);
			remote.EnsurePagesAreInPhysicalMemory(useful, SortOrder.Ascending);
			// Page 0 is no longer useful, so its frame 0 is invalidated and reused for page 2;
			// page 1 stays in frame 1 with no calls.
			Assert.AreEqual("I0;T0;V0=2;", remote.Trace);
			Assert.AreEqual(PhysicalMemoryPageState.VirtualOnly, pages[0].PhysicalMemoryState);
			Assert.AreEqual(PhysicalMemoryPageState.Validated, pages[2].PhysicalMemoryState);
		}

		[Test]
		public void ReusesTheNumberOfAFreedFirstPage()
		{
			Memory memory = new Memory(new Remote());
			AllocateThreePages(memory);
			// Frees page 0, leaving a gap at the start.
			memory.Free(memory.Pages[0]);

			int available;
			memory.Allocate(0, 8, 16, true, out available);
			IMemoryPage[] pages = memory.Pages;
			Assert.AreEqual(3, pages.Length);
			Assert.AreEqual(0, pages[0].VirtualBaseAddress);
			Assert.AreEqual(1, pages[1].VirtualBaseAddress);
			// The new page takes the freed number 0, and the list stays three pages in order.
			Assert.AreEqual(2, pages[2].VirtualBaseAddress);
		}

		[Test]
		public void FreesTheFrameOfAPageTheRemoteDidNotValidate()
		{
			Remote remote = new Remote();
			Memory memory = new Memory(remote);
			AllocateThreePages(memory);
			IMemoryPage[] pages = memory.Pages;

			Set useful = new Set();
			useful.Add(pages[0]);
			remote.Unavailable = true;
			// Validation throws, but EnsurePagesAreInPhysicalMemory returns normally, so the
			// failure is handled inside.
			remote.EnsurePagesAreInPhysicalMemory(useful, SortOrder.Ascending);

			// Back in range: both frames are free for the next pages.
			remote.Unavailable = false;
			remote.Trace = "";
			useful = new Set();
			useful.Add(pages[1]);
			useful.Add(pages[2]);
			remote.EnsurePagesAreInPhysicalMemory(useful, SortOrder.Ascending);
			// Page 0 was never validated and holds no frame, so pages 1 and 2 get frames 0 and 1
			// with no invalidation first.
			Assert.AreEqual("T0;V0=1;T1;V1=2;", remote.Trace);
		}
	}
}
