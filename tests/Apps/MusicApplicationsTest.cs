/*
 * Sets up a private music folder and data folder through XDG_MUSIC_DIR and XDG_DATA_HOME, writes
 * two MP3 files and the library file each program reads, runs register.sh, then creates the music
 * source once for the whole fixture and waits for its first aggregation. Every test shares that
 * one source, m_music, and the one event m_aggregated, which Aggregate uses to wait again after
 * each m_music.Aggregate call. The player tests take a player from the source's available
 * applications, play a track or radio, wait for Finished or a status, and call Exit in finally
 * even when an assertion fails. Teardown disposes the source and engine and restores both
 * variables.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Calbelia.Runtime;
using Calbelia.Runtime.Remoting;
using Calbelia.StreamPoint.Core;
using Calbelia.StreamPoint.IO;
using Calbelia.StreamPoint.Source.Core;
using Calbelia.StreamPoint.Source.Engine;
using Calbelia.StreamPoint.Source.Music.Applications.Core;
using Calbelia.StreamPoint.Source.Music.Applications.MusicMatch;
using Calbelia.StreamPoint.Source.Music.Core;
using Calbelia.StreamPoint.Source.Music.Engine;
using Calbelia.StreamPoint.Tests.Music;
using NUnit.Framework;
using Component = Calbelia.StreamPoint.Source.Music.Engine.Component;

namespace Calbelia.StreamPoint.Tests.Apps
{
	/// <summary>
	/// The music source (Component.Create, as the engine makes it) with iTunes, Windows Media
	/// Player and Musicmatch installed by stubs/MusicPrograms/register.sh: the built program files
	/// stand in for the programs, their libraries are files this fixture writes, read by the
	/// iTunesLib, WMPLib and DirectorLib stand-ins; Windows Media Player plays in
	/// Streampoint.WMPServer.exe, registered by its installer.
	/// </summary>
	[TestFixture]
	public class MusicApplicationsTest
	{
		/// <summary>
		/// Minimal engine, published under StreamPointEngine.ServiceType through its
		/// PublishedObject base; it is created in setup before the source and disposed in teardown,
		/// and Test, Exit and Automate do nothing.
		/// </summary>
		private class Engine : PublishedObject, IStreamPointEngine
		{
			private readonly DeviceManager m_deviceManager;
			public Engine() : base(StreamPointEngine.ServiceType) { m_deviceManager = new DeviceManager(this); }
			public IDeviceManager DeviceManager { get { return m_deviceManager; } }
			public ITest Test { get { return null; } }
			public void Exit() {}
			public void Automate(string[] args) {}
		}

		/// <summary>
		/// Device manager with no devices: the indexer returns null for any id, Devices is an empty
		/// array, Stop and Restart do nothing, and Engine hands back the engine passed in.
		/// </summary>
		private class DeviceManager : EventSender, IDeviceManager
		{
			private readonly IDeviceEngine m_engine;
			public DeviceManager(IDeviceEngine engine) { m_engine = engine; }
			public IDeviceEngine Engine { get { return m_engine; } }
			public IDevice this[IDeviceId id] { get { return null; } }
			public IDevice[] Devices { get { return new IDevice[0]; } }
			public void Stop() {}
			public void Restart() {}
		}

		/// <summary>
		/// ServerProcesses and the second-start test join this to the test directory, so only
		/// servers started from this build's directory are counted.
		/// </summary>
		private const string ServerName = "Streampoint.WMPServer.exe";
		/// <summary>
		/// The variables setup overrides; m_savedVariables keeps their earlier values at the same
		/// indexes so teardown can restore them.
		/// </summary>
		private static readonly string[] Variables = { "XDG_MUSIC_DIR", "XDG_DATA_HOME" };

		private string[] m_savedVariables;
		private Engine m_engine;
		private string m_folder;
		private string m_shortTrack;
		private IMusic m_music;
		/// <summary>
		/// Auto-reset: each Set wakes one WaitOne and is then consumed, and an aggregation that
		/// finishes before the wait starts leaves it set, so the wait returns at once.
		/// </summary>
		private readonly AutoResetEvent m_aggregated = new AutoResetEvent(false);

		[OneTimeSetUp]
		public void InstallTheProgramsAndCreateTheSource()
		{
			// Read before any variable is changed; a variable that was unset is saved as null, and
			// setting null in teardown removes it again.
			m_savedVariables = Array.ConvertAll(Variables, Environment.GetEnvironmentVariable);
			m_folder = MusicFiles.NewFolder("MusicApplications");
			string music = Path.Combine(m_folder, "Music");
			string local = Path.Combine(m_folder, "Local");
			Directory.CreateDirectory(music);
			// Set before register.sh starts, so its process inherits both values, and before the
			// source is created.
			Environment.SetEnvironmentVariable("XDG_MUSIC_DIR", music);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", local);

			// a and b are the full paths of the two tracks; the libraries written below refer to
			// them by these paths.
			string a = MusicFiles.Mp3(music, "a.mp3", "Blue", "Miles", "Kind", "Jazz", 1);
			string b = MusicFiles.Mp3(music, "b.mp3", "Giant Steps", "Coltrane", "Giant Steps", "Jazz", 1);
			// Copied from an embedded resource into m_folder, outside the Music folder and listed
			// in no library; tests play it directly through MusicTrack.Create.
			m_shortTrack = Path.Combine(m_folder, "short.mp3");
			using (Stream sound = Assembly.GetExecutingAssembly().GetManifestResourceStream("Calbelia.StreamPoint.Tests.TestSound.mp3"))
			using (FileStream file = File.Create(m_shortTrack))
				sound.CopyTo(file);

			// Runs before the library files are written and before the source exists; a non-zero
			// exit fails the one-time setup and with it every test of the fixture.
			Assert.AreEqual(0, Register(RegisterScript), "register.sh");

			// One library goes in a subfolder of the music folder and the other two under the data
			// folder; each Path.Combine is nested because only the two-argument overload is used.
			Directory.CreateDirectory(Path.Combine(music, "iTunes"));
			File.WriteAllText(Path.Combine(Path.Combine(music, "iTunes"), "iTunes Music Library.xml"), ITunesLibrary(a, b));
			string mediaPlayer = Path.Combine(Path.Combine(Path.Combine(local, "Microsoft"), "Media Player"), "CurrentDataBase_372.wmdb");
			Directory.CreateDirectory(Path.GetDirectoryName(mediaPlayer));
			// Written empty: the file exists but lists nothing.
			File.WriteAllText(mediaPlayer, "");
			string database = Path.Combine(local, @"Musicmatch/MIM/Database/Default.mdb");
			Directory.CreateDirectory(Path.GetDirectoryName(database));
			// Lists a and b, a playlist 'Late' holding b, and two radio categories with one
			// station each; the Musicmatch tests expect that playlist, only the savedStation
			// category's 'Jazz FM', and its id 17.
			File.WriteAllText(database, "<library><track path='" + a + "'/><track path='" + b + "'/>"
				+ "<playlist name='Late'><item path='" + b + "'/></playlist>"
				+ "<radio><category name='savedStation'><station name='Jazz FM' id='17'/></category>"
				+ "<category name='Blues'><station name='Blues Live' id='23'/></category></radio></library>");

			m_engine = new Engine();
			string configuration;
			// The default configuration comes from the resource embedded in the Component
			// assembly.
			using (StreamReader reader = new StreamReader(typeof(Component).Assembly.GetManifestResourceStream("Calbelia.StreamPoint.Source.Music.Engine.Music.xml")))
				configuration = reader.ReadToEnd();
			string configurationPath = Path.Combine(m_folder, "Music.xml");
			// Each occurrence of the user-profile music path is replaced with m_folder/Files,
			// created empty on the next line.
			File.WriteAllText(configurationPath, configuration.Replace(@"%USERPROFILE%\My Documents\My Music", Path.Combine(m_folder, "Files")));
			Directory.CreateDirectory(Path.Combine(m_folder, "Files"));

			MockStreamPoint streamPoint = new MockStreamPoint();
			MockSourceCollection sources = new MockSourceCollection();
			MockSourceEngine sourceEngine = new MockSourceEngine();
			// The source engine is registered under the key "Engine", with a sound controller that
			// NullObject.ForType builds for ISoundController.
			sourceEngine.SoundController = NullObject.ForType(typeof(ISoundController), true) as ISoundController;
			sources["Engine"] = sourceEngine;
			streamPoint.Sources = sources;
			m_music = Component.Create(configurationPath, Path.Combine(m_folder, "MusicRepository.xml"), new FilePersistence(), streamPoint);
			// Subscribed before Initialize, so the first aggregation's event cannot be missed.
			m_music.AggregationFinished += delegate { m_aggregated.Set(); };
			m_music.Initialize();
			// Consumes the first aggregation's signal, so each later Aggregate call waits for a
			// fresh one.
			Assert.IsTrue(m_aggregated.WaitOne(30000), "first aggregation");
		}

		[OneTimeTearDown]
		public void TearDown()
		{
			// The null checks cover a setup that failed before these fields were assigned.
			if (m_music != null)
				m_music.Dispose();
			if (m_engine != null)
				m_engine.Dispose();
			for (int i = 0; i < Variables.Length; i++)
				Environment.SetEnvironmentVariable(Variables[i], m_savedVariables[i]);
		}

		private static string RegisterScript
		{
			// Resolved from the test assembly's directory, one folder up.
			get { return Path.Combine(TestContext.CurrentContext.TestDirectory, "../stubs/MusicPrograms/register.sh"); }
		}

		/// <summary>Runs a register.sh in a process of its own; gives its exit code.</summary>
		private static int Register(string script)
		{
			// Output is read to the end before WaitForExit, since waiting first could block once
			// the script fills the redirected pipe.
			Process register = Process.Start(new ProcessStartInfo("bash", script) { UseShellExecute = false, RedirectStandardOutput = true });
			register.StandardOutput.ReadToEnd();
			register.WaitForExit();
			return register.ExitCode;
		}

		/// <summary>The library iTunes exports: two files, a playlist of one of them and a radio.</summary>
		private string ITunesLibrary(string a, string b)
		{
			// One plist track entry: {0} is both the dict key and the Track ID, then name, artist,
			// total time, track type and location.
			string track = "<key>{0}</key><dict><key>Track ID</key><integer>{0}</integer><key>Name</key><string>{1}</string>"
				+ "<key>Artist</key><string>{2}</string><key>Total Time</key><integer>{3}</integer>"
				+ "<key>Track Type</key><string>{4}</string><key>Location</key><string>{5}</string></dict>";
			// Three tracks, IDs 10 and 11 located at the file URIs of a and b and 12 a URL, and
			// two playlists: 'Library', marked Master, holding 10 and 11, and 'Night' holding only
			// 11.
			return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>Tracks</key><dict>"
				+ string.Format(track, 10, "Blue", "Miles", 2000, "File", new Uri(a).AbsoluteUri)
				+ string.Format(track, 11, "Giant Steps", "Coltrane", 60000, "File", new Uri(b).AbsoluteUri)
				+ string.Format(track, 12, "Jazz Radio", "", 0, "URL", "http://radio.invalid/jazz")
				+ "</dict><key>Playlists</key><array>"
				+ "<dict><key>Name</key><string>Library</string><key>Master</key><true/><key>Playlist Items</key><array>"
				+ "<dict><key>Track ID</key><integer>10</integer></dict><dict><key>Track ID</key><integer>11</integer></dict></array></dict>"
				+ "<dict><key>Name</key><string>Night</string><key>Playlist Items</key><array>"
				+ "<dict><key>Track ID</key><integer>11</integer></dict></array></dict>"
				+ "</array></dict></plist>";
		}

		private IMusicPlayer Player(MusicApplicationIds id)
		{
			// Casts to Component to reach AvailableApplications; the assertion names the id when
			// no player is registered under it.
			IMusicPlayer player = ((Component)m_music).AvailableApplications.Players[id];
			Assert.IsNotNull(player, id + " available");
			return player;
		}

		private void Aggregate(MusicApplicationIds id)
		{
			// Blocks until AggregationFinished sets m_aggregated, failing after 30 seconds.
			m_music.Aggregate(id);
			Assert.IsTrue(m_aggregated.WaitOne(30000), id + " aggregation");
		}

		[Test]
		public void ITunesLibraryIsAggregatedAndATrackPlaysThroughITunesToItsEnd()
		{
			Aggregate(MusicApplicationIds.iTunes);
			// 'Blue' is track 10 of the written library, the file a.
			IMusicTrackCollection tracks = m_music.Repository.SelectMusicTracks("Name = 'Blue'", "");
			Assert.AreEqual(1, tracks.Count);
			Assert.AreEqual(1, m_music.Repository.SelectMusicPlaylists("Name = 'Night'", "").Count);

			IMusicPlayer player = Player(MusicApplicationIds.iTunes);
			AutoResetEvent finished = new AutoResetEvent(false);
			// Subscribed before Play so the end of the track cannot be missed.
			player.Finished += delegate { finished.Set(); };
			try
			{
				// Not launched first: the play's use of the automation object starts the program.
				player.Play(tracks[0]);
				Assert.IsTrue(player.IsRunning);
				Assert.AreEqual(Status.Playing, player.Status);
				Assert.IsTrue(finished.WaitOne(15000), "finished");
			}
			finally
			{
				// Exit runs even after a failed assertion; IsRunning is checked false only once it
				// returns.
				player.Exit();
			}
			Assert.IsFalse(player.IsRunning);
		}

		[Test]
		public void ITunesStopsAfterATrackFinished()
		{
			IMusicPlayer player = Player(MusicApplicationIds.iTunes);
			AutoResetEvent finished = new AutoResetEvent(false);
			player.Finished += delegate { finished.Set(); };
			try
			{
				// The track is built from the file alone, so this test reads nothing from the
				// repository and needs no aggregation.
				player.Play(MusicTrack.Create(new FileInfo(m_shortTrack), "Tests"));
				Assert.IsTrue(finished.WaitOne(15000), "finished");
				// Stop after the track has already finished must still leave the status Stopped.
				player.Stop();
				Assert.AreEqual(Status.Stopped, player.Status);
			}
			finally
			{
				player.Exit();
			}
		}

		[Test]
		public void WmpPlayerPlaysAFileInTheServerProcessAndHearsItFinish()
		{
			IMusicPlayer player = Player(MusicApplicationIds.WMP);
			AutoResetEvent finished = new AutoResetEvent(false);
			player.Finished += delegate { finished.Set(); };
			// Launched before the process list is taken, so the expected count of one includes
			// this player's server.
			player.Launch();
			Process[] servers = ServerProcesses();
			try
			{
				Assert.AreEqual(1, servers.Length, "server processes");
				player.Play(MusicTrack.Create(new FileInfo(m_shortTrack), "Tests"));
				Assert.AreEqual(Status.Playing, player.Status);
				Assert.IsTrue(finished.WaitOne(15000), "finished");
			}
			finally
			{
				player.Exit();
			}
			// Checked after Exit: the server found at launch must end within 10 seconds.
			Assert.IsTrue(servers[0].WaitForExit(10000), "server exited");
		}

		[Test]
		public void WmpSeekForwardOnARadioAfterATrackKeepsItsPosition()
		{
			IMusicPlayer player = Player(MusicApplicationIds.WMP);
			AutoResetEvent finished = new AutoResetEvent(false);
			player.Finished += delegate { finished.Set(); };
			try
			{
				player.Play(MusicTrack.Create(new FileInfo(m_shortTrack), "Tests"));
				Assert.IsTrue(finished.WaitOne(15000), "finished");
				// A radio replaces the finished track; after SeekForward the position set to 10
				// must not have moved below 10.
				player.Play(Radio.Create("Jazz Radio", "Jazz", "http://radio.invalid/jazz", "Tests"));
				player.CurrentPosition = 10;
				player.SeekForward();
				Assert.GreaterOrEqual(player.CurrentPosition, 10);
			}
			finally
			{
				player.Exit();
			}
		}

		[Test]
		public void WmpPlaysARadioWhileATrackPlaysWithoutReportingTheTrackFinished()
		{
			IMusicPlayer player = Player(MusicApplicationIds.WMP);
			AutoResetEvent finished = new AutoResetEvent(false);
			player.Finished += delegate { finished.Set(); };
			try
			{
				player.Play(MusicTrack.Create(new FileInfo(m_shortTrack), "Tests"));
				// The radio replaces the short track while it still plays; Finished must not
				// arrive within 2 seconds, so replacing a track does not count as its end.
				player.Play(Radio.Create("Jazz Radio", "Jazz", "http://radio.invalid/jazz", "Tests"));
				Assert.AreEqual(Status.Playing, player.Status);
				Assert.IsFalse(finished.WaitOne(2000), "finished");
			}
			finally
			{
				player.Exit();
			}
		}

		[Test]
		public void SecondServerStartRunsAsClientAndExits()
		{
			IMusicPlayer player = Player(MusicApplicationIds.WMP);
			player.Launch();
			Process[] servers = ServerProcesses();
			try
			{
				// Starts the server file through the current process's executable, with the path
				// quoted as one argument; this second copy must exit with code 0 within 20 seconds
				// while the first keeps running.
				Process second = Process.Start(new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
					"\"" + Path.Combine(TestContext.CurrentContext.TestDirectory, ServerName) + "\"") { UseShellExecute = false });
				Assert.IsTrue(second.WaitForExit(20000), "second start exited");
				Assert.AreEqual(0, second.ExitCode);
				Assert.AreEqual(1, ServerProcesses().Length, "the first still runs");
			}
			finally
			{
				player.Exit();
			}
			// A later launch must not reach this server while it ends.
			Assert.IsTrue(servers[0].WaitForExit(10000), "server exited");
		}

		[Test]
		public void MusicmatchLibraryAndRadioListAreRead()
		{
			Aggregate(MusicApplicationIds.MusicMatch);
			// Only b's track with a Source containing MusicMatch counts, so the same track
			// aggregated from another library does not.
			Assert.AreEqual(1, m_music.Repository.SelectMusicTracks("Name = 'Giant Steps' AND Source LIKE '%MusicMatch%'", "").Count);
			Assert.AreEqual(1, m_music.Repository.SelectMusicPlaylists("Name = 'Late'", "").Count);

			// The IMusicMatch object is reached through the MusicMatchApplication registered in
			// AvailableApplications; it is launched before the query and exited in finally.
			IMusicMatch musicMatch = ((MusicMatchApplication)((Component)m_music).AvailableApplications[MusicApplicationIds.MusicMatch]).MusicMatch;
			musicMatch.Launch();
			try
			{
				// The answer to Queries.GetRadios with "saved" is parsed by
				// MusicMatchRadioSerializer; MyStations must hold only the savedStation category's
				// station.
				IRadioCollection stations = new MusicMatchRadioSerializer(musicMatch.Get(Queries.GetRadios, "saved", 10000)).MyStations;
				Assert.AreEqual(1, stations.Count);
				Assert.AreEqual("Jazz FM", stations[0].Name);
			}
			finally
			{
				musicMatch.Exit();
			}
		}

		[Test]
		public void MusicmatchPlayerStatusFollowsPlayAndPause()
		{
			IMusicPlayer player = Player(MusicApplicationIds.MusicMatch);
			player.Launch();
			try
			{
				// "17" is the id written for 'Jazz FM' in the library file.
				player.Play(Radio.Create("Jazz FM", "Jazz", "17", "Tests"));
				WaitForStatus(player, Status.Playing);
				player.Pause();
				WaitForStatus(player, Status.Paused);
			}
			finally
			{
				player.Exit();
			}
		}

		private static void WaitForStatus(IMusicPlayer player, Status status)
		{
			// Polls every 100 ms up to 100 times, about 10 seconds, stopping once the status
			// matches; the assertion then reads the status once more.
			for (int i = 0; i < 100 && player.Status != status; i++)
				Thread.Sleep(100);
			Assert.AreEqual(status, player.Status);
		}

		/// <summary>
		/// register.sh of another clone, then of this one, each in a process of its own after this
		/// process read the registry: the programs are looked for where the last run put them.
		/// </summary>
		[Test]
		public void ProgramsAreFoundWhereTheLastRegistrationPutThem()
		{
			// A second tree under m_folder: an empty bin folder and a copy of this register.sh.
			string clone = Path.Combine(m_folder, "Clone");
			Directory.CreateDirectory(Path.Combine(clone, "bin"));
			Directory.CreateDirectory(Path.Combine(clone, "stubs/MusicPrograms"));
			File.Copy(RegisterScript, Path.Combine(clone, "stubs/MusicPrograms/register.sh"));
			try
			{
				// Its bin/ holds no program: the registry names them, and its installer fails.
				Register(Path.Combine(clone, "stubs/MusicPrograms/register.sh"));
				// Read after the other tree's script ran: both programs must count as not
				// installed.
				Assert.IsFalse(MusicMatch.Installed, "Musicmatch in the other clone");
				Assert.IsFalse(Source.Music.Applications.iTunes.iTunes.Installed, "iTunes in the other clone");
			}
			finally
			{
				// Runs in finally, so the programs are registered from this tree again even when
				// the assertions above fail; the other tree's exit code is never checked.
				Assert.AreEqual(0, Register(RegisterScript), "register.sh");
			}
			Assert.IsTrue(MusicMatch.Installed, "Musicmatch");
			Assert.IsTrue(Source.Music.Applications.iTunes.iTunes.Installed, "iTunes");
		}

		private static Process[] ServerProcesses()
		{
			// Matches processes whose /proc/<id>/cmdline contains this build's server path; a
			// process that has ended or cannot be read counts as no match through the catch.
			return Array.FindAll(Process.GetProcesses(), delegate(Process process)
			{
				try
				{
					return File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains(Path.Combine(TestContext.CurrentContext.TestDirectory, ServerName));
				}
				catch (Exception)
				{
					return false;
				}
			});
		}
	}
}
