using System.Collections;

using Calbelia.StreamPoint.Device.Vmm;

namespace Calbelia.StreamPoint.Monitor
{
	/// <summary>
	/// Interface to support a Virtual Memeory Display.
	/// </summary>
	public interface IMemoryDisplay
	{
		void DumpVirtualMemory();
		void Clear();
		/// <summary>
		/// Highlights highlightCount units starting at highlightOffset within the given page.
		/// </summary>
		void DisplayVirtualMemoryContent(IMemoryPage memoryPage, int highlightOffset, int highlightCount);
        /// <summary>
        /// Returns an untyped list; callers cast the elements.
        /// </summary>
        ArrayList GetChildNodes();
	}
}
