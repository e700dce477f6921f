/*
 * Wraps one Tool Help thread entry passed in at construction, and answers every property from that
 * stored entry with no further system call, so the values describe the thread as it was when the
 * snapshot was taken.
 */
namespace Calbelia.Diagnostics
{
	// =========================================================================
		public class ProcessThread{   
			/// <summary>
			/// Values match the Win32 relative thread priorities.
			/// </summary>
			public enum Priority : int
			{
				/// <summary>
				/// IDLE and TIME_CRITICAL are special levels that pin the thread to the bottom or
				/// top of its priority range, rather than shifting it by 15.
				/// </summary>
				THREAD_PRIORITY_IDLE = -15, 
				THREAD_PRIORITY_LOWEST = -2, 
				THREAD_PRIORITY_BELOW_NORMAL = -1, 
				THREAD_PRIORITY_NORMAL = 0, 
				THREAD_PRIORITY_ABOVE_NORMAL = 1, 
				THREAD_PRIORITY_HIGHEST = 2, 
				THREAD_PRIORITY_TIME_CRITICAL = 15}

			// ---------------------------------------------------------------------
			private Toolhelp32Snapshot.THREADENTRY32 m_entry;
			// ---------------------------------------------------------------------
			public ProcessThread(Toolhelp32Snapshot.THREADENTRY32 te)		{
				m_entry = te;
			}

			// ---------------------------------------------------------------------
			public int ProcessId{
				get{
					// This is the id of the process that owns the thread.
					return m_entry.th32OwnerProcessID;
				}
			}
			// =====
			public int Id{
				get{
					return m_entry.th32ThreadID;
				}
			}
			// =====
			public int BasePriority{
				get{
					// The kernel's base priority, 0 to 31 (8 for a thread of a normal process).
					return m_entry.tpBasePri;
				}
			}
		}// class ProcessThread ----------------------------------------------------
	// =========================================================================
}
