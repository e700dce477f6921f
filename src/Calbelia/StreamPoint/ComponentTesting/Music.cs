/*
 * Performance fixture that times how long it takes to gather tracks from the file system.
 * Lifecycle calls are forwarded to a MusicTest that is created once per fixture. The test method
 * resets the log baselines just before DoAggregateTracks, so setup work is not counted. TearDown
 * logs a label row and the time and memory figures before tearing down the inner test.
 */
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.LCD;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Performances;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class Music : StreamPointMusicFixture {

		MusicTest m_musicTest;

		[TestFixtureSetUp]
		public void FixtureSetUp() {
			m_musicTest = new MusicTest();
			m_musicTest.FixtureSetUp();
		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {
			m_musicTest.FixtureTearDown();
		}
	
		[SetUp]
		public void SetUp() {	
			m_musicTest.SetUp();
		}
		
		[TearDown]
		public void TearDown() {
			// The label row has an empty value and only names the measurement that follows.
			Log.Value("Aggregate tracks from file system", "", "");
			Log.Elapsed("Time                  ", "");
			Log.IncrementalMemory("IncrementalMemory     ", "");
			Log.TotalMemory("TotalMemory           ", "");
			Log.IncrementalWorkingSet("IncrementalWorkingSet ", "");
			Log.TotalWorkingSet("TotalWorkingSet       ", "");
			// Runs after the metrics are logged, so teardown stays out of the figures.
			m_musicTest.TearDown();
		}
	
		[Test(TestType.Functional,"Measure the time to aggregate xK tracks from FileSystem")]
		public void Aggregate() {
			Log.Reset();
			m_musicTest.DoAggregateTracks(0);
		}
	}
}
