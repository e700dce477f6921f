/*
 * Runs a track aggregation with the music component under a performance configuration, driving it
 * through TestRunner. Setup copies PerformanceConfiguration.xml into the test folder as
 * Configuration.xml and wires the same mock stream point, source collection and engine as the
 * configuration tests. It then creates and initializes the component and subscribes to its
 * AggregationFinished and AggregationCanceled events. The aggregation case starts AggregateAll and
 * blocks on an AutoResetEvent that either event sets, then logs the repository's track count and
 * saves it. The Spike-category tests run a small allocation through TestRunner and check
 * Enum.Parse behaviour.
 */
#region Using Directives

using System;
using System.IO;
using System.Threading;

using NUnit.Framework;

using Loli.Extensions;

using Calbelia.IO;
using Calbelia.Runtime;
using Calbelia.Testing;

using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;

using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Device.Core;

using Calbelia.StreamPoint.Source.Music.Applications.Core;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine.Performances
{
	/// <summary>
    /// Performance test class using the performance configuration file.
	/// </summary>
    [TestFixture, Category("Performance")]
    public class MusicTest : TestCase
    {
        #region Resource Files Definition

        /// <summary>
        /// If %Streampoint% is not set, the text stays literal and the copy in SetUp fails.
        /// </summary>
        static private readonly String ConfigurationFilesFolderPath = Environment.ExpandEnvironmentVariables ( "%Streampoint%\\" +
            "Application\\Sources\\Music\\Engine\\Test\\Resource\\" );

        static private readonly String PerformanceConfigurationFilePath = ConfigurationFilesFolderPath + "PerformanceConfiguration.xml";

        static private readonly String ConfigurationFileName = "Configuration.xml";

		static private readonly String ConfigurationFilePath = TestFolderPath + ConfigurationFileName;

        #endregion Resource Files Definition

        #region Constants Definition

        /// <summary>
        /// RoundCount, RepetitionCount and Deterministic are passed in that order to the TestRunner
        /// constructor in SetUp.
        /// </summary>
        private const int RoundCount = 1;
        private const int RepetitionCount = 2;
        private const bool Deterministic = true;
        private const bool NonDeterministic = false;
        private const bool SummaryOnly = true;
        private const bool WithDetails = false;

        #endregion Constants Definition

        #region Test Helper Objects Definition

        /// <summary>
        /// The event starts unsignaled, and OnAggregationOver sets it. A successful WaitOne resets
        /// it automatically, so each wait consumes one completion. A Set that happens before
        /// WaitOne stays pending, so an aggregation that ends before the wait starts is not missed.
        /// </summary>
        private AutoResetEvent m_aggregationOver = new AutoResetEvent(false);

        IMusic              m_music;

        IStreamPoint         m_streamPoint;
        MockStreamPoint      m_mockStreamPoint;


        ISourceCollection    m_sourceCollection;
        MockSourceCollection m_mockSourceCollection;

        IEngine              m_sourceEngine;
        MockSourceEngine     m_mockSourceEngine;

        Performance          m_performance;
        TestRunner           m_testRunner;
        #endregion Test Helper Objects Defintion

		#region Test Initialized

		/// <summary>
		/// Test Fixture Setup
		/// </summary>
        [TestFixtureSetUp]
        public override void FixtureSetUp()
        {
			base.FixtureSetUp();
        }

        /// <summary>
		/// Test Fixture teardown
		/// </summary>
        [TestFixtureTearDown]
        public override void FixtureTearDown()
        {
            base.FixtureTearDown();
        }

        /// <summary>
		/// Per test setup
		/// </summary>
        /// <remarks>
        /// Copy the config file, create and initialize the music component and prepare the test runner.
        /// </remarks>
        [SetUp]
        public override void SetUp()
        {
            base.SetUp();
            // File.Copy without overwrite throws IOException if Configuration.xml is still present
            // from an earlier run.
            File.Copy(PerformanceConfigurationFilePath, ConfigurationFilePath);
            FileServices.EnableDeletion(ConfigurationFilePath);

			m_streamPoint         = new MockStreamPoint();
			m_mockStreamPoint     = m_streamPoint as MockStreamPoint;

            m_sourceCollection    = new MockSourceCollection();
            m_mockSourceCollection = m_sourceCollection as MockSourceCollection;

            m_sourceEngine        = new MockSourceEngine();
            m_mockSourceEngine    = m_sourceEngine as MockSourceEngine;


            m_mockStreamPoint.Sources = m_sourceCollection;

            m_mockSourceCollection["Engine"] = m_mockSourceEngine;

            m_mockSourceEngine.SoundController = NullObject.ForType( typeof( ISoundController ) ) as ISoundController;

            m_music              = Component.Create( ConfigurationFilePath,
                RepositoryFilePath,
                NullObject.ForType(typeof(IFilePersistence)) as IFilePersistence,
                m_streamPoint);

            m_music.Initialize ();

            // Subscribed after Initialize, so only events raised by later calls such as
            // AggregateAll reach the handler.
            m_music.AggregationFinished += new AggregationEventHandler(OnAggregationOver);
            // Both outcomes release the waiter, so a canceled aggregation also ends the wait and
            // passes the assertion.
            m_music.AggregationCanceled += new AggregationEventHandler(OnAggregationOver);

            m_testRunner          = new TestRunner(RoundCount, RepetitionCount, Deterministic);
            m_performance         = new Performance();
            m_performance.ComputeMemory = true;
        }

        /// <summary>
        /// Per test teardown
        /// </summary>
        /// <remarks>
        /// Dispose the music component.
        /// </remarks>
        [TearDown]
        public override void TearDown()
        {
            m_music.Dispose();

            base.TearDown();
        }
        #endregion Test Initialized

        #region Performance Tests

        [Test]
        public void AggregateTracks()
        {
            // DoAggregateTracks is registered under the name "AggregateTracks" and runs when
            // RunTests is called.
            m_testRunner.AddTestCase(
                new TestProcDelegate(DoAggregateTracks),"AggregateTracks");

            TestResults testRunnerResults = m_testRunner.RunTests();
            Functions.LogMessage ( testRunnerResults.ToString( false ) );

        }

        /// <summary>
        /// The int parameter is required to match TestProcDelegate and is not read.
        /// </summary>
        public void DoAggregateTracks(int i )
        {
            // The performance configuration must produce exactly one application, reachable under
            // the ForWindowsMediaPlayer11 id.
            Assert.AreEqual ( 1, m_music.Applications.Count );
            Assert.IsNotNull ( m_music.Applications[MusicApplicationIds.ForWindowsMediaPlayer11]);

            m_music.AggregateAll ();

            // 1,200,000 ms is 20 minutes. WaitOne returns false on timeout, which fails the next
            // assertion.
            bool success = m_aggregationOver.WaitOne ( 1200000, false );
            Assert.IsTrue ( success );

            // The count is read after the wait, so it reflects the completed or canceled
            // aggregation.
            Functions.LogMessage ( string.Format ( "Repository track #:{0}", m_music.Repository.GetMusicTrackCount ( ) ) );

            m_music.Repository.Save ();

        }

        [Test, Category("Spike")]
        public void RealMemoryAllocation()
        {

            m_testRunner.AddTestCase(
                new TestProcDelegate(AllocateMemory),"RealMemoryAllocation");

            TestResults testRunnerResults = m_testRunner.RunTests();
            Functions.LogMessage ( testRunnerResults.ToString( false ) );
        }

        byte[] m_allocatedMemory;
        public void AllocateMemory(int i)
        {
            byte[]  largeArray = new byte[1024];

            m_allocatedMemory = new byte[1024];
        }

        [Test, Category("Spike")]
        public void EnumParsingSuccess()
        {

            // ignoreCase is true, so the lowercase "red" matches the member Red.
            Color color = (Color)Enum.Parse( typeof(Color), "red", true );
            Assert.AreEqual( Color.Red, color );
        }

        [Test, Category("Spike")]
        public void EnuParsingFailure()
        {
            Color color;
            try
            {
                // "green" names no Color member, so Enum.Parse throws ArgumentException and the
                // catch falls back to Color.None.
                color = (Color)Enum.Parse( typeof(Color), "green", true );
            }
            catch ( ArgumentException )
            {
                color = Color.None;
            }
            Assert.AreEqual( Color.None, color );

        }
        /// <summary>
        /// Runs on whichever thread raises the event. It only signals the waiter and ignores e.
        /// </summary>
        private void OnAggregationOver(object sender, AggregationEventArgs e)
        {
            m_aggregationOver.Set();
        }


        /// <summary>
        /// None is the fallback used when parsing fails. The members take the values 0 to 3 in
        /// declaration order.
        /// </summary>
        private enum Color
        {
            Blue,
            White,
            Red,
            None
        };

        #endregion Performance Tests
    }
}
