using System.Collections;
using System.Diagnostics;

namespace Calbelia.Diagnostics
{
	// =========================================================================
	public class ProcessModuleSnapshot : ArrayList{   
		// ---------------------------------------------------------------------
		public ProcessModuleSnapshot(int processId, Process p){
			// Create a new module snapshot.
			Toolhelp32Snapshot ths = new Toolhelp32Snapshot(Toolhelp32Snapshot.SnapShotFlag.TH32CS_SNAPMODULE, processId);

			// Get the first module
			ProcessModule pm = ths.ModuleFirst(p);

			// While we havenot done yet
			while (pm != null){
				// Add the new module to this list
				this.Add(pm);	
					
				// Get the next module.
				pm = ths.ModuleNext(p);
			}

			// Release the snapshot.
			ths.Dispose();
		}
	}
	// =========================================================================

}
