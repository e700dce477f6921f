/*
 * Base of all fixtures: holds the result log and two test counters, both starting at zero.
 */
namespace Calbelia.StreamPoint.ComponentTesting {
	public abstract class FixtureBase {

		public Log Log;
		
		internal int TestCount;
		internal int RunTestCount;

		public FixtureBase() {
			TestCount = RunTestCount = 0;		
		}
	}
}
