/*
 * Tests the music engine component against a full configuration file. Each test starts from a
 * fresh copy of a source XML file, reads or changes application, library, repository,
 * player-priority and supported-file settings, and checks the results. SetUp copies the file into
 * the test folder, creates two repository folders, wires the mock stream point, source collection
 * and source engine together, then creates and initializes the component over the copy. The
 * Persistence tests run other tests' bodies on the same instance, save, create a second component
 * over the same file and check that the changes survived. TearDown disposes whatever component
 * m_music holds before the base class cleans up.
 */
using System;
using System.IO;
using System.Threading;
using Calbelia.IO;
using Calbelia.Runtime;
using Calbelia.Testing;
using Calbelia.StreamPoint;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using NUnit.Framework;

namespace Calbelia.StreamPoint.Source.Music.Engine.Configuration
{
	[TestFixture]
	public class CompleteConfigurationTest : TestCase
	{
		/// <summary>
		/// Folder holding the source configuration. ExpandEnvironmentVariables replaces
		/// %Streampoint% with that variable's value and leaves the text unchanged when the variable
		/// is not set, in which case the copy in SetUp throws because the source path does not
		/// exist.
		/// </summary>
		private static readonly string ConfigurationFilesFolderPath =
			(Environment.ExpandEnvironmentVariables(@"%Streampoint%\Application\Sources\Music\Engine\Test\Resource\"));
		/// <summary>
		/// Read-only source: the tests save only to the copy at ConfigurationFilePath, so each
		/// SetUp starts from the same unchanged content.
		/// </summary>
		private static readonly string CompleteConfigurationFilePath = ConfigurationFilesFolderPath + "CompleteConfiguration.xml";

		private static readonly string ConfigurationFileName = "Configuration.xml";
		/// <summary>
		/// Path the component is created with and saves to; the Persistence tests reload from it to
		/// see saved values.
		/// </summary>
		private static readonly string ConfigurationFilePath = TestCase.TestFolderPath + ConfigurationFileName;

		/// <summary>
		/// The first two repository paths are created as folders in SetUp and are the two entries
		/// the configuration is expected to list; the third is created only by tests that add it.
		/// </summary>
		private static readonly string Repository1Name = "MyMusic1";
		private static readonly string Repository1Path = TestCase.TestFolderPath + Repository1Name;

		private static readonly string Repository2Name = "MyMusic2";
		private static readonly string Repository2Path = TestCase.TestFolderPath + Repository2Name;

		/// <summary>
		/// Not listed in the configuration, so the repository indexer returns null for it until a
		/// test adds it.
		/// </summary>
		private static readonly string Repository3Name = "MyMusic3";
		private static readonly string Repository3Path = TestCase.TestFolderPath + Repository3Name;

		/// <summary>
		/// Fixed timestamp that OverWrite writes to LastAggregatedOn and expects to read back
		/// exactly, whole seconds included.
		/// </summary>
		private static DateTime LastAggregatedOnDate = new System.DateTime(2005, 8, 17, 12, 17, 52);

		private IMusic m_music;
		/// <summary>
		/// Same object as m_music, cast to the concrete engine Component to reach SupportedFiles,
		/// which the ComponentInternals tests use; the as cast yields null if Create returns
		/// another type.
		/// </summary>
		private Component m_musicComponent;
		private AutoResetEvent m_aggregationModeChangedOccured;
		/// <summary>
		/// Signalled by OnRepositoriesChanged; being auto reset, one WaitOne consumes one signal.
		/// </summary>
		private AutoResetEvent m_repositoriesChangedOccured;

		/// <summary>
		/// Each mock is kept twice, once as its interface for passing to the component and once as
		/// the concrete mock for setting its properties; both references point to the same object.
		/// </summary>
		private IStreamPoint m_streamPoint;
		private MockStreamPoint m_mockStreamPoint;
		private ISourceCollection m_sourceCollection;
		private MockSourceCollection m_mockSourceCollection;
		private IEngine m_sourceEngine;
		private MockSourceEngine m_mockSourceEngine;

		/// <summary>
		/// Timeout in milliseconds for waiting on an event signal; WaitOne returns false when it
		/// passes without a signal.
		/// </summary>
		static private int WaitDelay = 100; // msec

		[TestFixtureSetUp]
		public override void FixtureSetUp()
		{
			base.FixtureSetUp();
		}

		[TestFixtureTearDown]
		public override void FixtureTearDown()
		{
			base.FixtureTearDown();
		}

		[SetUp]
		public override void SetUp()
		{
			base.SetUp();
			// File.Copy without the overwrite flag throws if the destination already exists, so
			// each test depends on the previous test's copy having been removed before this runs.
			File.Copy(CompleteConfigurationFilePath, ConfigurationFilePath);
			FileServices.EnableDeletion(ConfigurationFilePath);
			// These two folders back the two repositories the configuration lists; Specificities
			// and Persistence look them up by these exact paths.
			Directory.CreateDirectory(Repository1Path);
			Directory.CreateDirectory(Repository2Path);

			m_streamPoint = new MockStreamPoint();
			m_mockStreamPoint = m_streamPoint as MockStreamPoint;
			m_sourceCollection = new MockSourceCollection();
			m_mockSourceCollection = m_sourceCollection as MockSourceCollection;
			m_sourceEngine = new MockSourceEngine();
			m_mockSourceEngine = m_sourceEngine as MockSourceEngine;

			// The mock graph is wired before Create, which receives m_streamPoint: the stream
			// point's sources are the collection, whose Engine entry is the source engine, whose
			// sound controller is a null object of ISoundController.
			m_mockStreamPoint.Sources = m_sourceCollection;
			m_mockSourceCollection["Engine"] = m_mockSourceEngine;
			m_mockSourceEngine.SoundController = NullObject.ForType(typeof(ISoundController)) as ISoundController;

			// Creates the component over the fresh copy with a null-object file persistence; every
			// Create in this class is followed by Initialize before any property is read.
			m_music = Component.Create(ConfigurationFilePath, TestCase.RepositoryFilePath,
			                           NullObject.ForType(typeof(Calbelia.StreamPoint.IO.IFilePersistence)) as
			                           StreamPoint.IO.IFilePersistence, m_streamPoint);
			m_music.Initialize();
			m_musicComponent = m_music as Calbelia.StreamPoint.Source.Music.Engine.Component;
			m_aggregationModeChangedOccured = new AutoResetEvent(false);
			m_repositoriesChangedOccured = new AutoResetEvent(false);
		}

		[TearDown]
		public override void TearDown()
		{
			// Disposes only the component currently in m_music, which in the Persistence tests is
			// the reloaded one.
			m_music.Dispose();
			base.TearDown();
		}

		[Test]
		public void Read()
		{
			// Five applications are configured; this test checks three of them plus the shuffle
			// flag, and the priority test reaches the other two.
			Assert.AreEqual(5, m_music.Applications.Count);

			// Windows Media
			Assert.AreEqual(MusicApplicationIds.WindowsMedia, m_music.Applications[MusicApplicationIds.WindowsMedia].Id);
			Assert.AreEqual("Windows Media", m_music.Applications[MusicApplicationIds.WindowsMedia].Name);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.WindowsMedia].Library);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.WindowsMedia].Player);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Player.UserVisible);
			Assert.AreEqual(
				AggregationMode.Automatic,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationMode);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.TracksAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.PlaylistsAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.RadiosAggregationEnabled);

			// Generic
			Assert.AreEqual(MusicApplicationIds.Generic, m_music.Applications[MusicApplicationIds.Generic].Id);
			// Generic has a player but no library, and that player is not user visible, the
			// reverse of FileSystem below, which has a library and no player.
			Assert.IsNull(m_music.Applications[MusicApplicationIds.Generic].Library);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.Generic].Player);
			Assert.IsFalse(m_music.Applications[MusicApplicationIds.Generic].Player.UserVisible);

			// FileSystem
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);
			Assert.IsNull(m_music.Applications[MusicApplicationIds.FileSystem].Player);
			Assert.AreEqual(
				AggregationMode.Manual,
				m_music.Applications[MusicApplicationIds.FileSystem].Library.AggregationMode);

			// Database
			Assert.IsTrue(m_music.ShuffleMaximizeArtistVariety);
		}

		[Test]
		public void OverWrite()
		{
			Assert.AreEqual(MusicApplicationIds.WindowsMedia, m_music.Applications[MusicApplicationIds.WindowsMedia].Id);
			Assert.AreEqual(
				AggregationMode.Automatic,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationMode);

			// Changing the mode leaves the three aggregation flags alone; they are still all true
			// just after.
			m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationMode = AggregationMode.Disabled;
			Assert.AreEqual(
				AggregationMode.Disabled,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationMode);

			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.TracksAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.PlaylistsAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.RadiosAggregationEnabled);
			// Playlists is set to true, its current value, so the later assertions show that only
			// the two flags set to false moved.
			m_music.Applications[MusicApplicationIds.WindowsMedia].Library.TracksAggregationEnabled = false;
			m_music.Applications[MusicApplicationIds.WindowsMedia].Library.PlaylistsAggregationEnabled = true;
			m_music.Applications[MusicApplicationIds.WindowsMedia].Library.RadiosAggregationEnabled = false;

			m_music.Applications[MusicApplicationIds.WindowsMedia].Library.LastAggregatedOn = LastAggregatedOnDate;
			Assert.AreEqual(
				LastAggregatedOnDate,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.LastAggregatedOn);

			Assert.IsFalse(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.TracksAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.PlaylistsAggregationEnabled);
			Assert.IsFalse(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.RadiosAggregationEnabled);

			// Persistence reuses this body, so its expectations after reload are these final
			// values: Disabled mode, tracks and radios off, playlists on, artist variety off.
			Assert.IsTrue(m_music.ShuffleMaximizeArtistVariety);
			m_music.ShuffleMaximizeArtistVariety = false;
			Assert.IsFalse(m_music.ShuffleMaximizeArtistVariety);
		}

		[Test]
		public void Specificities()
		{
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);

			// The as cast gives null if the library does not implement IFileSystemLibrary, which
			// the next assertion catches before any member is used.
			IFileSystemLibrary fileSystem = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			Assert.IsNotNull(fileSystem);
			Assert.IsTrue(fileSystem.IncludeSubfolders);

			// This change is not saved, and every test starts from a new copy, so other tests
			// still read true.
			fileSystem.IncludeSubfolders = false;
			Assert.IsFalse(fileSystem.IncludeSubfolders);

			Assert.AreEqual(2, fileSystem.Repositories.Count);
			Assert.IsNotNull(fileSystem.Repositories[Repository1Path]);
			Assert.IsNotNull(fileSystem.Repositories[Repository2Path]);
			Assert.IsNull(fileSystem.Repositories[Repository3Path]);

			// The library's own supported-file list has two entries, separate from the five the
			// component holds in Read_ComponentInternals; a listed type can be present but
			// disabled, as M4A is, while an unlisted one such as FLAC returns null.
			Assert.AreEqual(2, fileSystem.SupportedFiles.Count);
			Assert.IsNotNull(fileSystem.SupportedFiles["MP3"]);
			Assert.IsTrue(fileSystem.SupportedFiles["MP3"].Enabled);
			Assert.IsNotNull(fileSystem.SupportedFiles["M4A"]);
			Assert.IsFalse(fileSystem.SupportedFiles["M4A"].Enabled);
			Assert.IsNull(fileSystem.SupportedFiles["FLAC"]);
		}

		/// <summary>
		/// Passes only if an ExistingItemException escapes the method; a failing assertion earlier
		/// throws a different exception and fails the test, so the setup checks still guard it.
		/// </summary>
		[Test]
		[ExpectedException(typeof(ExistingItemException))]
		public void Duplicate()
		{
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);

			IFileSystemLibrary fileSystem = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			Assert.IsNotNull(fileSystem);

			Assert.AreEqual(2, fileSystem.Repositories.Count);
			// The third folder is created on disk before Add, as SetUp does for the first two.
			Directory.CreateDirectory(Repository3Path);

			fileSystem.Repositories.Add(Repository3Path);
			// Adding the same one twice raises an exception (ExistingItemException)
			fileSystem.Repositories.Add(Repository3Path);
		}

		[Test]
		public void AdditionRemoval()
		{
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);

			IFileSystemLibrary fileSystem = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			Assert.IsNotNull(fileSystem);

			Assert.AreEqual(2, fileSystem.Repositories.Count);
			Directory.CreateDirectory(Repository3Path);

			// Count goes from 2 to 3 after Add and back to 2 after Remove, and the indexer gives
			// null again once the path is removed.
			fileSystem.Repositories.Add(Repository3Path);
			Assert.AreEqual(3, fileSystem.Repositories.Count);
			Assert.IsNotNull(fileSystem.Repositories[Repository3Path]);
			fileSystem.Repositories.Remove(Repository3Path);
			Assert.AreEqual(2, fileSystem.Repositories.Count);
			Assert.IsNull(fileSystem.Repositories[Repository3Path]);
		}

		[Test]
		public void Persistence()
		{
			// Both bodies run on this instance first, leaving the changed aggregation mode, flags
			// and shuffle setting, and the repository list back at its two original entries
			// because AdditionRemoval removes what it adds.
			OverWrite();
			AdditionRemoval();
			// Save writes to ConfigurationFilePath and the component created next reads that same
			// file, so every assertion below checks saved values rather than in-memory ones.
			m_music.Configuration.Save();

			m_music = Component.Create(ConfigurationFilePath, TestCase.RepositoryFilePath,
			                           NullObject.ForType(typeof(Calbelia.StreamPoint.IO.IFilePersistence)) as
			                           StreamPoint.IO.IFilePersistence, m_streamPoint);
			m_music.Initialize();

			Assert.AreEqual(5, m_music.Applications.Count);

			// Windows Media
			Assert.AreEqual(MusicApplicationIds.WindowsMedia, m_music.Applications[MusicApplicationIds.WindowsMedia].Id);
			Assert.AreEqual("Windows Media", m_music.Applications[MusicApplicationIds.WindowsMedia].Name);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.WindowsMedia].Library);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.WindowsMedia].Player);
			Assert.AreEqual(
				AggregationMode.Disabled,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationMode);
			Assert.IsFalse(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.TracksAggregationEnabled);
			Assert.IsTrue(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.PlaylistsAggregationEnabled);
			Assert.IsFalse(m_music.Applications[MusicApplicationIds.WindowsMedia].Library.RadiosAggregationEnabled);

			// Generic
			Assert.AreEqual(MusicApplicationIds.Generic, m_music.Applications[MusicApplicationIds.Generic].Id);
			Assert.IsNull(m_music.Applications[MusicApplicationIds.Generic].Library);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.Generic].Player);

			// FileSystem
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);
			Assert.IsNull(m_music.Applications[MusicApplicationIds.FileSystem].Player);
			Assert.AreEqual(
				AggregationMode.Manual,
				m_music.Applications[MusicApplicationIds.FileSystem].Library.AggregationMode);

			IFileSystemLibrary fileSystem = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			Assert.IsNotNull(fileSystem);
			// Two, not three: the repository added in AdditionRemoval was removed before Save.
			Assert.AreEqual(2, fileSystem.Repositories.Count);
			Assert.IsNotNull(fileSystem.Repositories[Repository1Path]);
			Assert.IsNotNull(fileSystem.Repositories[Repository2Path]);
			Assert.IsNull(fileSystem.Repositories[Repository3Path]);

			// Database
			Assert.IsFalse(m_music.ShuffleMaximizeArtistVariety);
		}

		[Test]
		[Ignore(("Obsolete:apparently event not propagated anymore"))]
		public void Notifications_ComplexType_Addition()
		{
			Assert.AreEqual(MusicApplicationIds.FileSystem, m_music.Applications[MusicApplicationIds.FileSystem].Id);
			Assert.IsNotNull(m_music.Applications[MusicApplicationIds.FileSystem].Library);

			IFileSystemLibrary fileSystem = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			fileSystem.Repositories.Changed += OnRepositoriesChanged;

			Directory.CreateDirectory(Repository3Path);

			fileSystem.Repositories.Add(Repository3Path);
			Assert.IsTrue(m_repositoriesChangedOccured.WaitOne(WaitDelay, false));
		}

		[Test]
		public void PreferedPlayers_ReadModifAndRestore()
		{
			// Default priorities run 0 to 3 while current priorities run 1 to 4, one higher each:
			// Generic has 0 and 1, the next two have 1 and 2 and then 2 and 3, the last has 3 and
			// 4.
			Assert.AreEqual(
				0,
				m_music.Applications[MusicApplicationIds.Generic].Player.DefaultPriority);
			Assert.AreEqual(
				1,
				m_music.Applications[MusicApplicationIds.iTunes].Player.DefaultPriority);
			Assert.AreEqual(
				2,
				m_music.Applications[MusicApplicationIds.MusicMatch].Player.DefaultPriority);
			Assert.AreEqual(
				3,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Player.DefaultPriority);

			Assert.AreEqual(
				1,
				m_music.Applications[MusicApplicationIds.Generic].Player.Priority);
			Assert.AreEqual(
				2,
				m_music.Applications[MusicApplicationIds.iTunes].Player.Priority);
			Assert.AreEqual(
				3,
				m_music.Applications[MusicApplicationIds.MusicMatch].Player.Priority);
			Assert.AreEqual(
				4,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Player.Priority);

			// Each current priority goes up by one, giving 2 to 5; the default priorities are not
			// asserted again.
			m_music.Applications[MusicApplicationIds.Generic].Player.Priority += 1;
			m_music.Applications[MusicApplicationIds.iTunes].Player.Priority += 1;
			m_music.Applications[MusicApplicationIds.MusicMatch].Player.Priority += 1;
			m_music.Applications[MusicApplicationIds.WindowsMedia].Player.Priority += 1;

			Assert.AreEqual(
				2,
				m_music.Applications[MusicApplicationIds.Generic].Player.Priority);
			Assert.AreEqual(
				3,
				m_music.Applications[MusicApplicationIds.iTunes].Player.Priority);
			Assert.AreEqual(
				4,
				m_music.Applications[MusicApplicationIds.MusicMatch].Player.Priority);
			Assert.AreEqual(
				5,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Player.Priority);

			// Restoring returns the current priorities to 1 to 4, the values read at the start,
			// which are each default priority plus one rather than the default values themselves.
			m_music.RestoreDefaultPreferredPlayers();

			Assert.AreEqual(
				1,
				m_music.Applications[MusicApplicationIds.Generic].Player.Priority);
			Assert.AreEqual(
				2,
				m_music.Applications[MusicApplicationIds.iTunes].Player.Priority);
			Assert.AreEqual(
				3,
				m_music.Applications[MusicApplicationIds.MusicMatch].Player.Priority);
			Assert.AreEqual(
				4,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Player.Priority);
		}

		[Test]
		public void Libraries_AggregationOrderDefault()
		{
			// The first library's aggregation order reads 0 here, while Libraries_AggregationOrder
			// expects 1 for FileSystem, both as read from the copied configuration.
			Assert.AreEqual(
				0,
				m_music.Applications[MusicApplicationIds.WindowsMedia].Library.AggregationOrder);
		}

		[Test]
		public void Libraries_AggregationOrder()
		{
			Assert.AreEqual(
				1,
				m_music.Applications[MusicApplicationIds.FileSystem].Library.AggregationOrder);
		}

		[Test]
		public void Read_ComponentInternals()
		{
			// The component's list has five file types, each holding its own ordered list of
			// preferred player ids; for MP3 the order is Generic first, then two others, and OGG
			// has an empty list rather than null.
			Assert.AreEqual(5, m_musicComponent.SupportedFiles.Count);
			Assert.IsNotNull(m_musicComponent.SupportedFiles["MP3"]);
			Assert.IsNull(m_musicComponent.SupportedFiles["FLAC"]);
			Assert.AreEqual(3, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers.Count);
			Assert.AreEqual(MusicApplicationIds.Generic, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[0]);
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[1]);
			Assert.AreEqual(MusicApplicationIds.iTunes, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[2]);
			Assert.AreEqual(0, m_musicComponent.SupportedFiles["OGG"].PreferedPlayers.Count);
		}

		[Test]
		public void OverWrite_ComponentInternals()
		{
			// Moves the last MP3 entry to the front: Remove leaves two entries, then Insert at
			// index 0 shifts Generic and the other remaining id to indexes 1 and 2, which the
			// assertions check.
			m_musicComponent.SupportedFiles["MP3"].PreferedPlayers.Remove(MusicApplicationIds.iTunes);
			m_musicComponent.SupportedFiles["MP3"].PreferedPlayers.Insert(0, MusicApplicationIds.iTunes);
			Assert.AreEqual(MusicApplicationIds.Generic, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[1]);
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[2]);
		}

		[Test]
		public void Persistence_ComponentInternals()
		{
			OverWrite_ComponentInternals();
			// Saves the reordered list and reloads from the same file; m_musicComponent must be
			// cast again from the new m_music, since the old reference still points to the first
			// component.
			m_music.Configuration.Save();

			m_music = Component.Create(ConfigurationFilePath, TestCase.RepositoryFilePath,
			                           NullObject.ForType(typeof(Calbelia.StreamPoint.IO.IFilePersistence)) as
			                           StreamPoint.IO.IFilePersistence, m_streamPoint);
			m_music.Initialize();

			m_musicComponent = m_music as Calbelia.StreamPoint.Source.Music.Engine.Component;
			Assert.AreEqual(MusicApplicationIds.Generic, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[1]);
			Assert.AreEqual(MusicApplicationIds.MusicMatch, m_musicComponent.SupportedFiles["MP3"].PreferedPlayers[2]);
		}

		/// <summary>
		/// Handler for the repositories Changed event; it only signals the wait handle so a test
		/// can wait on it for WaitDelay milliseconds.
		/// </summary>
		private void OnRepositoriesChanged(object sender, EventArgs e)
		{
			m_repositoriesChangedOccured.Set();
		}

		[Test]
		[Category("Spike")]
		public void DateTimeSpikes()
		{
			DateTime dt = System.DateTime.MinValue;
			Console.WriteLine(dt.Ticks);
			Console.WriteLine(dt.ToString());
			DateTime specific = System.DateTime.Parse("17.08.2005 12:17:52");
			Console.WriteLine(specific.ToString());
			Console.WriteLine(specific.ToString());
		}
	}
}
