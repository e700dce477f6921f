/*
 * Wraps one MODULEENTRY32 record from a toolhelp module walk, together with the Process it was
 * listed for, and exposes its fields as read-only properties. The record is a copy held in the
 * object, so the values reflect the moment of the walk. FileVersionInfo reads version data from
 * the module's file each time it is accessed.
 */
using System;
using System.Diagnostics;

namespace Calbelia.Diagnostics
{
	// =========================================================================
		public class ProcessModule{   
			// ---------------------------------------------------------------------
			private Toolhelp32Snapshot.MODULEENTRY32 m_entry;
			/// <summary>
			/// The process whose module snapshot produced this record, passed in by the walk.
			/// </summary>
			private Process	m_process;

			// ---------------------------------------------------------------------
			public ProcessModule(Toolhelp32Snapshot.MODULEENTRY32 me, Process p){
				m_entry = me;
				m_process = p;
			}

			// ---------------------------------------------------------------------
			public Process Process{
				get{
					return m_process;
				}
			}
			// ---------------------------------------------------------------------
			public int BaseAddress{
				get{
					// The address is returned as a 32-bit int, so on 64-bit processes it is truncated.
					return unchecked((int)m_entry.BaseAddr.ToInt64());
				}
			}

			// =====
			public int BaseSize{
				get{
					return m_entry.BaseSize;
				}
			}

			// =====
			public IntPtr hModule{
				get{
					return m_entry.hModule;
				}
			}

			// =====
			public string Module{
				get{
					return m_entry.Module;
				}
			}

			// =====
			public string ExePath{
				get{
					return m_entry.ExePath;
				}
			}
			
			// ---------------------------------------------------------------------
			public System.Diagnostics.FileVersionInfo FileVersionInfo{
				get{
					// Reads from disk on every access; a missing file makes GetVersionInfo throw
					// FileNotFoundException.
					return System.Diagnostics.FileVersionInfo.GetVersionInfo(m_entry.ExePath);
				}
			}
		}// class ProcessModule ----------------------------------------------------
	// =========================================================================
}
