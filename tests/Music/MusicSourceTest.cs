/*
 * Builds the music source as the engine does, over a fresh temp folder that holds three tagged MP3
 * files and an M3U playlist. Setup points the library configuration at that folder, runs
 * Initialize and blocks until the first AggregationFinished. The tests read the repository and
 * data providers, or register a device with a CommandManager, prompt provider and mock remote
 * whose callbacks record what changed. Each wait on an AutoResetEvent has a timeout, so a missing
 * signal fails the test instead of hanging it.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Monitor;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Source.Music.Engine.Commands;
using NUnit.Framework;
using Component = Calbelia.StreamPoint.Source.Music.Engine.Component;

namespace Calbelia.StreamPoint.Tests.Music
{
	/// <summary>
	/// The music source as the engine makes it (Component.Create, Initialize, RegisterDevice) over
	/// a folder of tagged MP3 files and an M3U playlist, with the file-system library and the
	/// DirectX player of Music.xml.
	/// </summary>
	[TestFixture]
	public class MusicSourceTest
	{
		/// <summary>The engine the music source reaches for the device manager: no devices here.</summary>
		private class Engine : PublishedObject, IStreamPointEngine
		{
			private readonly DeviceManager m_deviceManager;

			/// <summary>
			/// Publishes itself under the engine's service type, so the music source can reach it
			/// as the running engine.
			/// </summary>
			public Engine() : base(StreamPointEngine.ServiceType)
			{
				m_deviceManager = new DeviceManager(this);
			}

			public IDeviceManager DeviceManager { get { return m_deviceManager; } }
			public ITest Test { get { return null; } }
			public void Exit() {}
			public void Automate(string[] args) {}
		}

		/// <summary>
		/// Reports no devices at all: the indexer gives null and Devices an empty array.
		/// </summary>
		private class DeviceManager : EventSender, IDeviceManager
		{
			private readonly IDeviceEngine m_engine;

			public DeviceManager(IDeviceEngine engine)
			{
				m_engine = engine;
			}

			public IDeviceEngine Engine { get { return m_engine; } }
			public IDevice this[IDeviceId id] { get { return null; } }
			public IDevice[] Devices { get { return new IDevice[0]; } }
			public void Stop() {}
			public void Restart() {}
		}

		private Engine m_engine;
		private string m_folder;
		private string m_musicFolder;
		private IMusic m_music;
		/// <summary>
		/// Set on every AggregationFinished, both the first one in SetUp and any started later by a
		/// test through Aggregate.
		/// </summary>
		private readonly AutoResetEvent m_aggregated = new AutoResetEvent(false);
		/// <summary>
		/// Wrapped as synchronized because the prompt callback adds to it while the test thread
		/// reads it.
		/// </summary>
		private readonly ArrayList m_promptTitles = ArrayList.Synchronized(new ArrayList());
		private readonly AutoResetEvent m_prompted = new AutoResetEvent(false);

		[OneTimeSetUp]
		public void PublishEngine()
		{
			// One engine serves every test in the fixture and is disposed only after the last one.
			m_engine = new Engine();
		}

		[OneTimeTearDown]
		public void WithdrawEngine()
		{
			m_engine.Dispose();
		}

		[SetUp]
		public void SetUp()
		{
			// NewFolder deletes any earlier folder of this name, so each test starts from the same
			// files.
			m_folder = MusicFiles.NewFolder("MusicSource");
			m_musicFolder = Path.Combine(m_folder, "My Music");
			Directory.CreateDirectory(m_musicFolder);
			string a = MusicFiles.Mp3(m_musicFolder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 1);
			MusicFiles.Mp3(m_musicFolder, "b.mp3", "So What", "Miles", "Kind", "Jazz", 2);
			// Three tracks on two albums (Kind, Giant Steps) by two artists (Miles, Coltrane).
			string c = MusicFiles.Mp3(m_musicFolder, "c.mp3", "Giant Steps", "Coltrane", "Giant Steps", "Jazz", 1);
			// The mix playlist names a and c by full path, with CRLF line endings.
			File.WriteAllText(Path.Combine(m_musicFolder, "mix.m3u"), a + "\r\n" + c + "\r\n");

			string configuration;
			using (StreamReader reader = new StreamReader(typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				configuration = reader.ReadToEnd();
			string configurationPath = Path.Combine(m_folder, "Music.xml");
			// Points the library's music folder at the test folder, so aggregation finds only the
			// files written here.
			File.WriteAllText(configurationPath, configuration.Replace(@"%USERPROFILE%\My Documents\My Music", m_musicFolder));

			MockStreamPoint streamPoint = new MockStreamPoint();
			MockSourceCollection sources = new MockSourceCollection();
			MockSourceEngine engine = new MockSourceEngine();
			engine.SoundController = NullObject.ForType(typeof(ISoundController), true) as ISoundController;
			sources["Engine"] = engine;
			streamPoint.Sources = sources;

			// The handler is attached before Initialize so the signal from the first aggregation
			// cannot be missed.
			m_music = Component.Create(configurationPath, Path.Combine(m_folder, "MusicRepository.xml"), new FilePersistence(), streamPoint);
			m_music.AggregationFinished += delegate { m_aggregated.Set(); };
			m_music.Initialize();
			Assert.IsTrue(m_aggregated.WaitOne(30000), "first aggregation");
		}

		[TearDown]
		public void TearDown()
		{
			m_music.Dispose();
		}

		[Test]
		public void AggregationFillsTheRepositoryAndFindsARemovedFileGone()
		{
			IMusicRepository repository = m_music.Repository;
			// a, b and c give 3 tracks; a and b share album Kind and artist Miles, which leaves 2
			// albums and 2 artists.
			Assert.AreEqual(3, repository.GetMusicTrackCount());
			Assert.AreEqual(2, repository.GetMusicAlbumCount());
			Assert.AreEqual(2, repository.GetMusicArtistCount());
			IMusicPlaylistCollection playlists = repository.SelectMusicPlaylists("Name = 'mix'", "");
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(2, playlists[0].Tracks.Count);

			File.Delete(Path.Combine(m_musicFolder, "b.mp3"));
			// Aggregating the file system again must notice that b.mp3 is gone: 3 tracks become 2,
			// and So What is gone.
			m_music.Aggregate(MusicApplicationIds.FileSystem);
			Assert.IsTrue(m_aggregated.WaitOne(30000), "second aggregation");

			Assert.AreEqual(2, repository.GetMusicTrackCount());
			Assert.AreEqual(0, repository.SelectMusicTracks("Name = 'So What'", "").Count);
		}

		[Test]
		public void AnM3UPlaylistWithLineFeedEndingsKeepsItsTracks()
		{
			// LF endings and no final newline, unlike the CRLF mix playlist from SetUp.
			File.WriteAllText(Path.Combine(m_musicFolder, "late.m3u"),
				Path.Combine(m_musicFolder, "b.mp3") + "\n" + Path.Combine(m_musicFolder, "c.mp3"));
			m_music.Aggregate(MusicApplicationIds.FileSystem);
			Assert.IsTrue(m_aggregated.WaitOne(30000), "second aggregation");

			IMusicPlaylistCollection playlists = m_music.Repository.SelectMusicPlaylists("Name = 'late'", "");
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(2, playlists[0].Tracks.Count);
		}
	
		/// <summary>The remote's prompts, each answering no button; the titles of the prompts are kept.</summary>
		private MockPromptProvider Prompts()
		{
			MockPromptProvider prompts = new MockPromptProvider();
			// Now-playing boxes are answered without being recorded; only titled prompts land in
			// m_promptTitles.
			prompts.CreateNowPlayingStringCallBack = delegate(string message) { return new MockPromptBox(); };
			prompts.CreatePromptStringStringPromptSubTypeCallBack = delegate(string title, string message, PromptSubType type)
			{
				m_promptTitles.Add(title);
				m_prompted.Set();
				return new MockPromptBox();
			};
			return prompts;
		}

		[Test]
		public void AlbumsProviderAnswersAQuery()
		{
			// Both of Miles's tracks are on Kind, so the query returns a single album.
			IItemCollection albums = m_music.DataProviders["DataProviders.MusicAlbums"].SelectItems(new Query("Artist = 'Miles'"));

			Assert.AreEqual(1, albums.Count);
			Assert.AreEqual("Kind", ((IMusicAlbum)albums.GetItem(0)).Album);
		}

		[Test]
		public void NextAndPreviousMoveThroughTheDJListAndClearEmptiesIt()
		{
			CommandManager commands = new CommandManager();
			MockMediaRemoteControl remote = new MockMediaRemoteControl();
			ArrayList marks = ArrayList.Synchronized(new ArrayList());
			// Stays at -1 until the remote rebuilds the DJ list menu; a null item collection
			// counts as empty.
			int djListCount = -1;
			AutoResetEvent changed = new AutoResetEvent(false);
			remote.RebuildMenuContentStringIItemCollectionCallBack = delegate(string menuId, IItemCollection items)
			{
				if (menuId == "DJList") { djListCount = items == null ? 0 : items.Count; changed.Set(); }
			};
			remote.UpdateDJListNowPlayingCheckMarkIntIntBoolCallBack = delegate(int key, int position, bool check)
			{
				// Only check marks are recorded: the positions in the DJ list that became the one
				// now playing.
				if (check) { marks.Add(position); changed.Set(); }
			};
			m_music.RegisterDevice(NullObject.ForType(typeof(Calbelia.StreamPoint.Device.Core.IDevice)) as Calbelia.StreamPoint.Device.Core.IDevice,
				commands, Prompts(), remote);

			IItemCollection tracks = m_music.DataProviders["DataProviders.MusicTracks"].SelectItems(new Query());
			for (int i = 0; i < tracks.Count; i++)
			{
				// Each append rebuilds the DJ list, and the wait consumes that signal before the
				// next append.
				tracks.GetItem(i).Handle.Process(AppendToDJList.CommandId, commands, i);
				Assert.IsTrue(changed.WaitOne(10000));
			}
			Assert.AreEqual(3, djListCount);

			commands.GetRoutedCommand(Next.CommandId).Execute(new Query());
			Assert.IsTrue(changed.WaitOne(10000));
			commands.GetRoutedCommand(Next.CommandId).Execute(new Query());
			Assert.IsTrue(changed.WaitOne(10000));
			commands.GetRoutedCommand(Previous.CommandId).Execute(new Query());
			Assert.IsTrue(changed.WaitOne(10000));
			// Next marks position 0, Next again marks 1, and Previous goes back to 0.
			Assert.AreEqual(new object[] { 0, 1, 0 }, marks.ToArray());

			commands.GetRoutedCommand(ClearDJList.CommandId).Execute(new Query());
			Assert.IsTrue(changed.WaitOne(10000));
			// Clearing rebuilds the DJ list menu with no items.
			Assert.AreEqual(0, djListCount);
		}
	
		[Test]
		public void MonitorsPlayAppendsTheSelectedTrackToTheDJList()
		{
			CommandManager commands = new CommandManager();
			MockMediaRemoteControl remote = new MockMediaRemoteControl();
			IItemCollection djList = null;
			AutoResetEvent changed = new AutoResetEvent(false);
			remote.RebuildMenuContentStringIItemCollectionCallBack = delegate(string menuId, IItemCollection items)
			{
				if (menuId == "DJList") { djList = items; changed.Set(); }
			};
			m_music.RegisterDevice(NullObject.ForType(typeof(Calbelia.StreamPoint.Device.Core.IDevice)) as Calbelia.StreamPoint.Device.Core.IDevice,
				commands, Prompts(), remote);

			// As the monitor's Sources > Data providers > Music > MusicTracks... opens it.
			using (DataProviderForm form = new DataProviderForm(new MockStreamPoint(), m_music.DataProviders["DataProviders.MusicTracks"]))
			{
				form.Show();
				// The form does not expose its list view, so the private field is read by
				// reflection.
				ListView list = (ListView)typeof(DataProviderForm).GetField("m_listItemCollection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				list.Items[1].Selected = true;
				list.ContextMenu.MenuItems[0].MenuItems[0].PerformClick(); // Item > Play

				Assert.IsTrue(changed.WaitOne(10000), "the DJ list changed");
				Assert.AreEqual(1, djList.Count);
				// Column 1 of the selected row must match the Name of the single track now in the
				// DJ list.
				Assert.AreEqual(list.Items[1].SubItems[1].Text, djList.GetItem(0)["Name"]);
			}
		}

		[Test]
		public void PlayingAFileThatIsGoneReportsThatTheSongCannotBeFound()
		{
			CommandManager commands = new CommandManager();
			m_music.RegisterDevice(NullObject.ForType(typeof(Calbelia.StreamPoint.Device.Core.IDevice)) as Calbelia.StreamPoint.Device.Core.IDevice,
				commands, Prompts(), new MockMediaRemoteControl());
			IItem track = m_music.DataProviders["DataProviders.MusicTracks"].SelectItems(new Query()).GetItem(0);
			// The track stays in the repository while its file is gone, so playing it has to fail.
			File.Delete(track["Url"]);

			track.Handle.Process(ReplaceDJListAndPlay.CommandId, commands, 0);

			Assert.IsTrue(m_prompted.WaitOne(10000));
			// Expects exactly one title, so no earlier prompt may remain in the shared list.
			Assert.AreEqual(new object[] { "Cannot find song" }, m_promptTitles.ToArray());
		}
	}
}
