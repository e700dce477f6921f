using System;
using System.Collections;
using System.IO;
using System.Threading;
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Base;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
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

			public Engine() : base(StreamPointEngine.ServiceType)
			{
				m_deviceManager = new DeviceManager(this);
			}

			public IDeviceManager DeviceManager { get { return m_deviceManager; } }
			public ITest Test { get { return null; } }
			public void Exit() {}
			public void Automate(string[] args) {}
		}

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
		private readonly AutoResetEvent m_aggregated = new AutoResetEvent(false);

		[OneTimeSetUp]
		public void PublishEngine()
		{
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
			m_folder = MusicFiles.NewFolder("MusicSource");
			m_musicFolder = Path.Combine(m_folder, "My Music");
			Directory.CreateDirectory(m_musicFolder);
			string a = MusicFiles.Mp3(m_musicFolder, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 1);
			MusicFiles.Mp3(m_musicFolder, "b.mp3", "So What", "Miles", "Kind", "Jazz", 2);
			string c = MusicFiles.Mp3(m_musicFolder, "c.mp3", "Giant Steps", "Coltrane", "Giant Steps", "Jazz", 1);
			File.WriteAllText(Path.Combine(m_musicFolder, "mix.m3u"), a + "\r\n" + c + "\r\n");

			string configuration;
			using (StreamReader reader = new StreamReader(typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				configuration = reader.ReadToEnd();
			string configurationPath = Path.Combine(m_folder, "Music.xml");
			File.WriteAllText(configurationPath, configuration.Replace(@"%USERPROFILE%\My Documents\My Music", m_musicFolder));

			MockStreamPoint streamPoint = new MockStreamPoint();
			MockSourceCollection sources = new MockSourceCollection();
			MockSourceEngine engine = new MockSourceEngine();
			engine.SoundController = NullObject.ForType(typeof(ISoundController)) as ISoundController;
			sources["Engine"] = engine;
			streamPoint.Sources = sources;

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
			Assert.AreEqual(3, repository.GetMusicTrackCount());
			Assert.AreEqual(2, repository.GetMusicAlbumCount());
			Assert.AreEqual(2, repository.GetMusicArtistCount());
			IMusicPlaylistCollection playlists = repository.SelectMusicPlaylists("Name = 'mix'", "");
			Assert.AreEqual(1, playlists.Count);
			Assert.AreEqual(2, playlists[0].Tracks.Count);

			File.Delete(Path.Combine(m_musicFolder, "b.mp3"));
			m_music.Aggregate(MusicApplicationIds.FileSystem);
			Assert.IsTrue(m_aggregated.WaitOne(30000), "second aggregation");

			Assert.AreEqual(2, repository.GetMusicTrackCount());
			Assert.AreEqual(0, repository.SelectMusicTracks("Name = 'So What'", "").Count);
		}
	}
}
