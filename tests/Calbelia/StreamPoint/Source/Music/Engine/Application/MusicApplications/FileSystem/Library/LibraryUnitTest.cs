/*
 * Tests for the file-system music library: each test copies sample audio files into folders under
 * the test folder and checks how many tracks, radios and playlists the library reports. SetUp
 * builds fresh state for every test. It creates the folder layout, copies a configuration file
 * from the shared resource folder, and wires mock stream point, source collection and source
 * engine objects together. It then creates and initialises the music component with that
 * configuration and takes the file-system library from its applications. The tests rely on that
 * configuration making folders A and B visible to the library.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using NUnit.Framework;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications;
using Calbelia.StreamPoint.Source.Music.Applications.Common;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.IO;
using Calbelia.Runtime;

namespace Calbelia.StreamPoint.Source.Music.Engine.Application.MusicApplications.FileSystem.Library
{
	[TestFixture]
	public class LibraryUnitTest : Calbelia.Testing.TestCase
	{
		#region Fields

		/// <summary>
		/// ExpandEnvironmentVariables replaces %Streampoint% with that variable's value; if it is
		/// not set, the text stays as is and the copy in SetUp finds no source file.
		/// </summary>
		private static readonly string ConfigurationFilesFolderPath = System.Environment.ExpandEnvironmentVariables("%Streampoint%\\Application\\Sources\\Music\\Engine\\Test\\Resource\\");

		private static readonly string FileSystemConfigurationFilePath = ConfigurationFilesFolderPath + "FileSystemConfiguration.xml";

		private static readonly string ConfigurationFileName = "Configuration.xml";
		/// <summary>
		/// The configuration is copied into the per-test folder so each test works on its own copy
		/// rather than the shared resource.
		/// </summary>
		private static readonly string ConfigurationFilePath = Calbelia.Testing.TestCase.TestFolderPath + ConfigurationFileName;

		/// <summary>
		/// Layout: A and B sit side by side under the test folder, and C is nested inside A, so A's
		/// contents depend on whether subfolders are included.
		/// </summary>
		private static readonly string FirstFolderPath = Calbelia.Testing.TestCase.TestFolderPath + "A\\";
		private static readonly string EmbeddedFolderPath = FirstFolderPath + "C\\";
		private static readonly string SecondFolderPath = Calbelia.Testing.TestCase.TestFolderPath + "B\\";

		private static readonly string Mp311InFirstFolderPath = FirstFolderPath + "File11.mp3";
		/// <summary>
		/// File111 lives in A\C, one level below A; only the IncludeSubfolders tests use it.
		/// </summary>
		private static readonly string Mp3111InEmbeddedFolderPath = EmbeddedFolderPath + "File111.mp3";
		private static readonly string Mp312InFirstFolderPath = FirstFolderPath + "File12.mp3";
		private static readonly string Mp321InSecondFolderPath = SecondFolderPath + "File21.mp3";
		/// <summary>
		/// The .wav file shares folder A with the mp3 files; the tests expect it to be left out of
		/// the track count.
		/// </summary>
		private static readonly string WavInFirstFolderPath = FirstFolderPath + "File.wav";

		private IMusic m_music;
		private IFileSystemLibrary m_fileSystemLibrary;

		/// <summary>
		/// Each pair holds the same object twice: once through its interface for passing on, once
		/// as the mock type so its settable members can be used.
		/// </summary>
		private Calbelia.StreamPoint.Core.IStreamPoint m_streamPoint;
		private Calbelia.StreamPoint.Core.MockStreamPoint m_mockStreamPoint;

		private Calbelia.StreamPoint.Source.Core.ISourceCollection m_sourceCollection;
		private Calbelia.StreamPoint.Source.Core.MockSourceCollection m_mockSourceCollection;

		private Calbelia.StreamPoint.Source.Engine.IEngine m_sourceEngine;
		private Calbelia.StreamPoint.Source.Engine.MockSourceEngine m_mockSourceEngine;

		#endregion
		#region Tests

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
			// CreateDirectory also makes any missing parent folders and does nothing if the folder
			// already exists.
			System.IO.Directory.CreateDirectory(FirstFolderPath);
			System.IO.Directory.CreateDirectory(EmbeddedFolderPath);
			System.IO.Directory.CreateDirectory(SecondFolderPath);

			// File.Copy without the overwrite flag throws if the target already exists, so a
			// configuration left from an earlier run makes SetUp fail here.
			System.IO.File.Copy(FileSystemConfigurationFilePath, ConfigurationFilePath);
			FileServices.EnableDeletion(ConfigurationFilePath);

			m_streamPoint = new Calbelia.StreamPoint.Core.MockStreamPoint();
			m_mockStreamPoint = m_streamPoint as Calbelia.StreamPoint.Core.MockStreamPoint;

			m_sourceCollection = new Calbelia.StreamPoint.Source.Core.MockSourceCollection();
			m_mockSourceCollection = m_sourceCollection as Calbelia.StreamPoint.Source.Core.MockSourceCollection;

			m_sourceEngine = new Calbelia.StreamPoint.Source.Engine.MockSourceEngine();
			m_mockSourceEngine = m_sourceEngine as Calbelia.StreamPoint.Source.Engine.MockSourceEngine;

			// The source engine is registered under the key "Engine", and the collection is
			// attached before Component.Create receives m_streamPoint.
			m_mockStreamPoint.Sources = m_sourceCollection;
			m_mockSourceCollection["Engine"] = m_mockSourceEngine;

			// A null-object sound controller lets the engine mock be used without any real sound
			// output.
			m_mockSourceEngine.SoundController = NullObject.ForType(typeof(Calbelia.StreamPoint.Source.Engine.ISoundController)) as Calbelia.StreamPoint.Source.Engine.ISoundController;

			// File persistence is also a null object, so the component is built without a real
			// persistence backend.
			m_music = Component.Create(ConfigurationFilePath, RepositoryFilePath, NullObject.ForType(typeof(Calbelia.StreamPoint.IO.IFilePersistence)) as Calbelia.StreamPoint.IO.IFilePersistence, m_streamPoint);
			m_music.Initialize();
			// Clearing the repository makes every count start at zero, which the Empty test checks
			// directly.
			m_music.Repository.Clear();
			m_fileSystemLibrary = m_music.Applications[MusicApplicationIds.FileSystem].Library as IFileSystemLibrary;
			// The `as` cast gives null if the library is not an IFileSystemLibrary; this assert
			// stops the test there instead of failing later on a null reference.
			Assert.IsNotNull(m_fileSystemLibrary);

			// All expected counts below are computed with aggregation turned off.
			m_fileSystemLibrary.AggregationMode = AggregationMode.None;
		}

		[TearDown]
		public override void TearDown()
		{
			base.TearDown();
		}

		[Test]
		public void Empty()
		{
			// SetUp created the folders but copied no audio, so all three collections are empty.
			Assert.AreEqual(0, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		[Test]
		public void OneFolder_OneTrackFound()
		{
			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp311InFirstFolderPath);
			FileServices.EnableDeletion(Mp311InFirstFolderPath);

			Assert.AreEqual(1, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		[Test]
		public void OneFolder_TwoTracksFound_OneTrackFiltered()
		{
			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp311InFirstFolderPath);
			FileServices.EnableDeletion(Mp311InFirstFolderPath);

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp312InFirstFolderPath);
			FileServices.EnableDeletion(Mp312InFirstFolderPath);

			System.IO.File.Copy(TestUtilities.TestWavPath, WavInFirstFolderPath);
			FileServices.EnableDeletion(WavInFirstFolderPath);

			// Three files are copied, two .mp3 and one .wav, and only the two mp3 files are
			// expected as tracks.
			Assert.AreEqual(2, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		[Test]
		public void TwoFolders_OneTrackFoundInEach_OneTrackFiltered()
		{
			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp311InFirstFolderPath);
			FileServices.EnableDeletion(Mp311InFirstFolderPath);

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp321InSecondFolderPath);
			FileServices.EnableDeletion(Mp321InSecondFolderPath);

			System.IO.File.Copy(TestUtilities.TestWavPath, WavInFirstFolderPath);
			FileServices.EnableDeletion(WavInFirstFolderPath);

			// One mp3 in A plus one mp3 in B gives 2; the .wav in A again adds nothing.
			Assert.AreEqual(2, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		[Test]
		public void TwoEmbeddedFolders_OneTrackFoundInEach()
		{
			// With subfolders included, the mp3 in A\C counts alongside the one in A, giving 2.
			m_fileSystemLibrary.IncludeSubfolders = true;

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp311InFirstFolderPath);
			FileServices.EnableDeletion(Mp311InFirstFolderPath);

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp3111InEmbeddedFolderPath);
			FileServices.EnableDeletion(Mp3111InEmbeddedFolderPath);

			Assert.AreEqual(2, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		[Test]
		public void TwoEmbeddedFolders_OneTrackFoundInRoot()
		{
			// With subfolders excluded, only File11 directly in A counts, giving 1 instead of the
			// 2 expected above.
			m_fileSystemLibrary.IncludeSubfolders = false;

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp311InFirstFolderPath);
			FileServices.EnableDeletion(Mp311InFirstFolderPath);

			System.IO.File.Copy(TestUtilities.TestMp3Path, Mp3111InEmbeddedFolderPath);
			FileServices.EnableDeletion(Mp3111InEmbeddedFolderPath);

			Assert.AreEqual(1, m_fileSystemLibrary.Tracks.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Radios.Count);
			Assert.AreEqual(0, m_fileSystemLibrary.Playlists.Count);
		}

		#endregion
	}
}
