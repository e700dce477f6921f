/*
 * Runs the music component against an empty configuration file and checks that it reports no
 * applications. Setup for each test copies the empty configuration into the test folder under a
 * fixed name. It then wires a mock stream point to a mock source collection that holds a mock
 * engine under the key "Engine", and creates and initializes the component over that copy.
 * Teardown disposes the component. TestFolderPath and RepositoryFilePath come from the TestCase
 * base.
 */
#region Using Directives

using System;
using System.IO;

using NUnit.Framework;

using Loli.Extensions;

using Calbelia.IO;
using Calbelia.Runtime;
using Calbelia.Testing;

using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Core;

using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Device.Core;

#endregion

namespace Calbelia.StreamPoint.Source.Music.Engine.Configuration
{
	/// <summary>
    /// Configuration test class using empty configuration file.
	/// </summary>
	[TestFixture]
	public class EmptyConfigurationTest : TestCase
	{
        #region Resource Files Definition

        /// <summary>
        /// Environment.ExpandEnvironmentVariables replaces %Streampoint% with that variable's
        /// value. If the variable is not set, the text stays literal and the source file below will
        /// not be found.
        /// </summary>
        static private readonly String ConfigurationFilesFolderPath = Environment.ExpandEnvironmentVariables ( "%Streampoint%\\" +
            "Application\\Sources\\Music\\Engine\\Test\\Resource\\" );

        static private readonly String EmptyConfigurationFilePath = ConfigurationFilesFolderPath + "EmptyConfiguration.xml";

        static private readonly String ConfigurationFileName = "Configuration.xml";

		/// <summary>
		/// The copy always carries the fixed name Configuration.xml inside the base class's test
		/// folder, whatever the source file is called.
		/// </summary>
		static private readonly String ConfigurationFilePath = TestFolderPath + ConfigurationFileName;

        #endregion Resource Files Definition

        #region Test Helper Objects Definition

        IMusic              m_music;

        IStreamPoint         m_streamPoint;
        MockStreamPoint      m_mockStreamPoint;


        ISourceCollection    m_sourceCollection;
        MockSourceCollection m_mockSourceCollection;

        IEngine              m_sourceEngine;
        MockSourceEngine     m_mockSourceEngine;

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
        /// Copy the config file and create and initialize the music component.
        /// </remarks>
        [SetUp]
        public override void SetUp()
        {
            base.SetUp();
            // File.Copy without an overwrite flag throws IOException if the destination already
            // exists, so setup fails if an earlier Configuration.xml is still in the test folder.
            File.Copy(EmptyConfigurationFilePath, ConfigurationFilePath);
            FileServices.EnableDeletion(ConfigurationFilePath);

			// Each mock is held twice. The interface reference is what gets handed to the
			// component, and the cast reference reaches the mock-only setters used for the wiring
			// below.
			m_streamPoint         = new MockStreamPoint();
			m_mockStreamPoint     = m_streamPoint as MockStreamPoint;

            m_sourceCollection    = new MockSourceCollection();
            m_mockSourceCollection = m_sourceCollection as MockSourceCollection;

            m_sourceEngine        = new MockSourceEngine();
            m_mockSourceEngine    = m_sourceEngine as MockSourceEngine;


            // The chain stream point, Sources, "Engine" entry and SoundController is complete
            // before Component.Create runs. Anything the component reads from the stream point
            // while it is created or initialized is therefore already in place.
            m_mockStreamPoint.Sources = m_sourceCollection;

            m_mockSourceCollection["Engine"] = m_mockSourceEngine;

            m_mockSourceEngine.SoundController = NullObject.ForType( typeof( ISoundController ) ) as ISoundController;

            m_music              = Component.Create( ConfigurationFilePath,
                RepositoryFilePath,
                NullObject.ForType(typeof(IFilePersistence)) as IFilePersistence,
                m_streamPoint);

            // The test body only reads state, so the component must be fully initialized here.
            m_music.Initialize ();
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

		#region Reading Tests

		/// <summary>
		/// Adapter read test.
		/// </summary>
		[Test]
		public void Read()
		{
            // The empty configuration must yield an empty Applications collection rather than
            // null. A null collection would fail on Count with NullReferenceException instead of
            // an assertion message.
            Assert.AreEqual( 0, m_music.Applications.Count );
        }

        #endregion Reading Tests
    }
}
