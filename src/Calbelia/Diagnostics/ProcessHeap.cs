/*
 * Wraps one HEAPLIST32 record from a toolhelp heap-list walk and exposes the owning process id and
 * the heap id, both read from the stored copy.
 */
namespace Calbelia.Diagnostics{
	// =========================================================================
	public class ProcessHeap{   
		// ---------------------------------------------------------------------
		private Toolhelp32Snapshot.HEAPLIST32 m_entry;

		// ---------------------------------------------------------------------
		public ProcessHeap(Toolhelp32Snapshot.HEAPLIST32 he){
			m_entry = he;
		}

		// ---------------------------------------------------------------------
		public int ProcessId{
			get{
				return m_entry.th32ProcessID;
			}
		}

		// =====
		public int HeapId{
			get{
				return m_entry.th32HeapID;
			}
		}
	}
	// =========================================================================

}
