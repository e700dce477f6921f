/*
 * Performance fixture that times appending the whole music repository to the DJ list. It forwards
 * each fixture and per-test lifecycle call to an AppendCollectionToDJListTest instance that it
 * owns. The test fills the repository with 10000 items and resets the log baselines before it runs
 * the append command. TearDown logs time and memory and only then tears down the inner test, so
 * each figure covers the span from Log.Reset to the logging calls.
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
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Application.Commands.Routed;
using Calbelia.StreamPoint.Source.Music.Engine.Performances;
using Calbelia.StreamPoint.Xml;
using Calbelia.Threading;

namespace Calbelia.StreamPoint.ComponentTesting 
{
	public class AppendCollectionToDJList : StreamPointMusicFixture {

		/// <summary>
		/// Number of repository items created before each measurement; TearDown's label also
		/// reports it.
		/// </summary>
		const int RepositoryItemCount = 10000; 
		AppendCollectionToDJListTest m_appendCollectionToDJListTest;

		[TestFixtureSetUp]
		public void FixtureSetUp() {
			// The inner test object is created once per fixture and shared by every test in it.
			m_appendCollectionToDJListTest = new AppendCollectionToDJListTest();
			m_appendCollectionToDJListTest.FixtureSetUp();
		}
		
		[TestFixtureTearDown]
		public void FixtureTearDown() {
			m_appendCollectionToDJListTest.FixtureTearDown();
		}
	
		[SetUp]
		public void SetUp() {	
			m_appendCollectionToDJListTest.SetUp();
		}
		
		[TearDown]
		public void TearDown() {
			// The label row has an empty value. The metric rows below it read the baselines taken
			// by Log.Reset in the test method.
			Log.Value(String.Format("AppendCollectionToDJList({0} tracks)", RepositoryItemCount), "", "");
			Log.Elapsed("Time                  ", "");
			Log.IncrementalMemory("IncrementalMemory     ", "");
			Log.TotalMemory("TotalMemory           ", "");
			Log.IncrementalWorkingSet("IncrementalWorkingSet ", "");
			Log.TotalWorkingSet("TotalWorkingSet       ", "");
			// Runs after the metrics are logged, so the cost of tearing down stays out of the
			// figures.
			m_appendCollectionToDJListTest.TearDown();
		}
	
		[Test(TestType.Functional,"Measure the time and memory used to append the whole repository to DJList")]
		public void AppendWholeRepositoryToDJList()	{
			// Filling the repository comes before Log.Reset, so the 10000-item population is not
			// counted in the time or memory.
			m_appendCollectionToDJListTest. PopulateRepository(RepositoryItemCount);
			Log.Reset();
			m_appendCollectionToDJListTest.DoCallAppendCollectionToDJListCommand(0);
		}
	}
}
