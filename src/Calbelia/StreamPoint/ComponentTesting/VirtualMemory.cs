/*
 * A Functional fixture derived from StreamPointMediaRemoteFixture. Dummy calls each of the Log's
 * time, memory and working-set methods once with a label and a description, and CreateItems has an
 * empty body.
 */
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Device;
using Calbelia.StreamPoint.Source;
using Calbelia.StreamPoint.Core;

namespace Calbelia.StreamPoint.ComponentTesting
{
	/// <summary>
    /// Summary description for VirtualMemory.
	/// </summary>
	public class VirtualMemory : StreamPointMediaRemoteFixture
	{
        [Test(TestType.Functional, "A demo test for demo purpose")]
        public void Dummy()
        {
            // The labels are padded with spaces to the width of "IncrementalWorkingSet " so the
            // names line up. The second argument is free description text.
            Log.Elapsed         ("Time                  ","The time to do T={The total memory used by the system}");
            Log.IncrementalMemory("IncrementalMemory     ","The incremental memory used to do T" );
            Log.TotalMemory     ("TotalMemory           ","The total memory used to do T" );
            Log.IncrementalWorkingSet("IncrementalWorkingSet ","The incremental working set used to do T");
            Log.TotalWorkingSet ("TotalWorkingSet       ","The total working set used to do T");
        }

        [Test(TestType.Functional, "Performance of object creation in virtual memory")]
        public void CreateItems()
        {
        }
    }
}
