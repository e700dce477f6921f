/*
 * Performance fixture that times loading, saving and querying the music repository's XML
 * persistence. A RepositoryXmlPersistence instance is created once per fixture and receives every
 * lifecycle call. Each SetUp fills it with 1000 items before the test runs. Every test calls
 * Log.Reset just before the operation it measures, and TearDown logs the figures before tearing
 * down the persistence test.
 */
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Core.Performances;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class MusicRepository : StreamPointMusicFixture {
		const int ItemCount = 1000; 
		RepositoryXmlPersistence m_repositoryXmlPersistenceUnitTest;

		[TestFixtureSetUp]
		public void FixtureSetUp() {
			m_repositoryXmlPersistenceUnitTest = new RepositoryXmlPersistence();
			m_repositoryXmlPersistenceUnitTest.FixtureSetUp();
		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {
			m_repositoryXmlPersistenceUnitTest.FixtureTearDown();
		}
	
		[SetUp]
		public void SetUp() {	
			m_repositoryXmlPersistenceUnitTest.SetUp();
			// Filling happens in SetUp, before any test's Log.Reset, so it is never part of a
			// measurement.
			m_repositoryXmlPersistenceUnitTest.Populate(ItemCount);
		}
		
		[TearDown]
		public void TearDown() {
			Log.Elapsed("Time                  ", "The time to do T={The time to act upon repository}");
			Log.IncrementalMemory("IncrementalMemory     ", "The incremental memory used to do T");
			Log.TotalMemory("TotalMemory           ", "The total memory used to do T");
			Log.IncrementalWorkingSet("IncrementalWorkingSet ", "The incremental working set used to do T");
			Log.TotalWorkingSet("TotalWorkingSet       ", "The total working set used to do T");
			m_repositoryXmlPersistenceUnitTest.TearDown();
		}
	
		[Test(TestType.Functional,"Measure the time to load the Music repository from the Xml file")]
		public void Load() {
			// Saves first so the XML file exists; Reset comes after it so only Load is timed.
			m_repositoryXmlPersistenceUnitTest.Save();
			Log.Reset();
			m_repositoryXmlPersistenceUnitTest.Load();
		}

		[Test(TestType.Functional,"Measure the time to save the Music repository into the Xml file")]
		public void Save() {
			Log.Reset();
			m_repositoryXmlPersistenceUnitTest.Save();
		}

		[Test(TestType.Functional,"Measure the time to query the Music repository in memory : one item out of ten, sorted by artist")]
		public void Query() {
			Log.Reset();
			m_repositoryXmlPersistenceUnitTest.Query();
		}
	}
}
