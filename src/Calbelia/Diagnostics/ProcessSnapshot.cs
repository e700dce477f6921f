using System.Diagnostics;
using System.Collections;

namespace Calbelia.Diagnostics{
	// =========================================================================
	public class ProcessSnapshot : System.Collections.ArrayList{   
		// ---------------------------------------------------------------------
		public ProcessSnapshot(){
			// Create a new process snapshot.
			Toolhelp32Snapshot ths = new Toolhelp32Snapshot(Toolhelp32Snapshot.SnapShotFlag.TH32CS_SNAPPROCESS, 0);

			// Get the first running process
			Process ssp = ths.ProcessFirst();

			// While we havenot done yet
			while (ssp != null) {
				// Add the new process to this list
				Add(ssp);	
					
				// Get the next running process.
				ssp = ths.ProcessNext();
			}

			// Release the snapshot.
			ths.Dispose();
		}
	}
	// =========================================================================

}
