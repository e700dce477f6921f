/*
 * Performance fixture that times appending every repository track to the DJ list through
 * MusicSequencerTest. The inner test is created once per fixture and receives each lifecycle call.
 * The test fills the repository with 3000 items and then resets the log baselines, so filling is
 * not measured. TearDown logs a label and the time and memory figures before it tears down the
 * inner test.
 */
using System;

using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Device.MediaRemote;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.LCD;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Application;
using Calbelia.StreamPoint.Source.Music.Engine.Performances;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting {
	public class MusicSequencer : StreamPointMusicFixture {

		const int RepositoryItemCount = 3000; 
		MusicSequencerTest m_musicSequencerTest;

		[TestFixtureSetUp]
		public void FixtureSetUp() {
			m_musicSequencerTest = new MusicSequencerTest();
			m_musicSequencerTest.FixtureSetUp();
		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {
			m_musicSequencerTest.FixtureTearDown();
		}
	
		[SetUp]
		public void SetUp() {	
			m_musicSequencerTest.SetUp();
		}
		
		[TearDown]
		public void TearDown() {
			// The label text is the one used by the collection-append fixture, paired here with
			// 3000 items.
			Log.Value(String.Format("AppendCollectionToDJList({0} tracks)", RepositoryItemCount), "", "");
			Log.Elapsed("Time                  ", "");
			Log.IncrementalMemory("IncrementalMemory     ", "");
			Log.TotalMemory("TotalMemory           ", "");
			Log.IncrementalWorkingSet("IncrementalWorkingSet ", "");
			Log.TotalWorkingSet("TotalWorkingSet       ", "");
			m_musicSequencerTest.TearDown();
		}
	
		[Test(TestType.Functional,"Measure the time and memory used to append the whole repository to DJList")]
		public void AppendWholeRepositoryToDJList()	{
			// Filling comes before Log.Reset so the figures cover only the append.
			m_musicSequencerTest. PopulateRepository(RepositoryItemCount); 
			Log.Reset();
			m_musicSequencerTest.DoAppendAllRepositoryTracksToDJList(0);
		}
	}
}
